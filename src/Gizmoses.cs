using UnityEngine;

/// <summary>
/// Base of the pickups (DengLong, HongBao); nothing of it is used.
/// </summary>
public class Gizmoses : MonoBehaviour
{
}
