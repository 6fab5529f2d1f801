using UnityEngine;

/// <summary>
/// A traffic car.
/// </summary>
public class MobCar : MonoBehaviour
{
    public bool nearMissed;
    public bool nearMissCondidate;
    public bool isAlive = true;
}
