using UnityEngine;

/// <summary>
/// The nitro button that TeachNo2UI holds; nothing of it is used.
/// </summary>
public class No2UI : MonoBehaviour
{
}
