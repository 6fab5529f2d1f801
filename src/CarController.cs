using UnityEngine;

public class CarController : MonoBehaviour
{
    // Set by the player's input: 1 is cruising, 1.1 and more is overspeed.
    public float currentSpeed;
}
