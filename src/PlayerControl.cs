using UnityEngine;

/// <summary>
/// The player's car: while active it drives forward at the controller's speed, counts distance and
/// burns fuel, and ends the run when the fuel or the car is used up.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    public static PlayerControl instance;

    public bool isActive = true;
    // How far the car goes in a second at speed 1.
    public float cruiseSpeed = 20;
    public ME.MECollider mecollider;
    public CarController control;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (!isActive) return;

        float speed = control.currentSpeed;
        transform.position += transform.forward * speed * cruiseSpeed * Time.deltaTime;
        GamePlayManager.instance.SetDistance(speed);
        GamePlayManager.instance.UseFuel(speed);

        Race race = DataModel.RaceManager.CurrentRace;
        if (race.Fuel <= 0 || race.Health <= 0)
        {
            GamePlayManager.instance.GameOver();
        }
    }
}
