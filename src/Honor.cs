using UnityEngine;

/// <summary>
/// The honour panel shown after an honour race.
/// </summary>
public class Honor : MonoBehaviour
{
    public UIPanel _panel;

    public void Show()
    {
        _panel.gameObject.SetActive(true);
    }
}
