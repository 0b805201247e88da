// Stand-ins for the racing simulation (car physics, AI, track), which is not rebuilt: plain
// components with the members the scripts use. They drive nothing; their values are fields that
// the example's `set` and the tests write, and TrackManager orders its cars by their positions.
using System.Collections;
using System.Linq;
using UnityEngine;

public class TrackManager : MonoBehaviour
{
    static TrackManager mInstance;

    public Transform _PlayerCar;
    public bool _IsStarted;
    ArrayList mCarList = new ArrayList();

    /// <summary>The cars' transforms in race order: the car furthest along the track (z) first.</summary>
    public ArrayList _carList
    {
        get
        {
            Transform[] order = mCarList.Cast<Transform>().OrderByDescending(t => t.position.z).ToArray();
            mCarList.Clear();
            mCarList.AddRange(order);
            return mCarList;
        }
    }

    public static TrackManager GetInstance() { return mInstance; }

    void Awake() { mInstance = this; }

    public int GetCarNumbers() { return _carList.Count; }
}

public class RaceCount : MonoBehaviour
{
    public int UseMissileCount;
    public float _curDriftDist;

    public float getCurDriftDist() { return _curDriftDist; }
}

public class Car : MonoBehaviour
{
    public string _driverName = string.Empty;
    public Transform _wheelFL;
    public Transform _wheelFR;
    public float _driftValue;
    public float _currentSpeed;
    public float _maxSpeed = 60f;
}

public class CarWheel : MonoBehaviour
{
    public float _currentWheelAngle;
}

public class CarControl : MonoBehaviour
{
}

public class CarAudio : MonoBehaviour
{
    public void PlayGold(float volume)
    {
        AudioSource source = GetComponent<AudioSource>();
        source.volume = volume;
        source.Play();
    }
}

public class LaunchSocket : MonoBehaviour
{
    public int _launchCount;

    public void Launch()
    {
        _launchCount++;
        Debug.Log("[race] missile launched");
    }
}
