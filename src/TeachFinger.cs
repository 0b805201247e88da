/*
 * Sets timeScale to 1 so the 0.2 s Invoke can fire. It then tweens the finger 100 units right and
 * 100 down from where it stands, and sets timeScale to 0.
 */
using UnityEngine;

public class TeachFinger : MonoBehaviour
{
    TweenPosition _tp;
    void Start()
    {
        Time.timeScale = 1f;
        Invoke("StartTweenPos", 0.2f);
    }

    void StartTweenPos()
    {
        _tp = GetComponent<TweenPosition>();
        _tp.from = transform.localPosition;
        _tp.to = new Vector3(_tp.from.x + 100, _tp.from.y - 100, _tp.from.z);
        _tp.enabled = true;
        Time.timeScale = 0f;
    }
}
