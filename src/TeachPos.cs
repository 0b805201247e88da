using UnityEngine;

/// <summary>
/// A tutorial point on the track. When the player's car enters it, its step shows and time stops
/// until the step calls Free.
/// </summary>
public class TeachPos : MonoBehaviour
{
    public GameObject _step;

    void OnTriggerEnter(Collider colliderInfo)
    {
        if (LayerMask.LayerToName(colliderInfo.gameObject.layer) == "Player")
        {
            _step.SetActive(true);
            Time.timeScale = 0f;
        }
    }

    public void Free()
    {
        _step.SetActive(false);
        Time.timeScale = 1f;
    }
}
