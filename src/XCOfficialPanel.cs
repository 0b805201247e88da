using UnityEngine;

/// <summary>
/// The official account panel that RaceUI makes under the UIManager.
/// </summary>
public class XCOfficialPanel : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
        transform.localPosition = Vector3.zero;
    }
}
