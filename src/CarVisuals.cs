/*
 * Holds a car's renderers, body collider and four light objects. setupVisuals enables the body
 * renderer and turns the four lights on or off together. It reads GamePlayManager.instance, so it
 * needs the gameplay manager to exist.
 */
using UnityEngine;

public class CarVisuals : MonoBehaviour
{
    // [0] is the body's collider.
    public Collider[] ignoredColliders;
    public Renderer MeshFR;
    public Renderer bobyMesh;
    public GameObject backReflectionFlares;
    public GameObject backFlares;
    public GameObject lightPoint;
    public GameObject lightBeam;

    public void setupVisuals()
    {
        bobyMesh.enabled = true;

        // The lights are on only in the night environments.
        GamePlayManager.EnvironmentSitation environment = GamePlayManager.instance.environment;
        // NIGHT_DRY and NIGHT_RAIN are the only environments that count as night here.
        bool night = environment == GamePlayManager.EnvironmentSitation.NIGHT_DRY || environment == GamePlayManager.EnvironmentSitation.NIGHT_RAIN;
        backReflectionFlares.SetActive(night);
        backFlares.SetActive(night);
        lightPoint.SetActive(night);
        lightBeam.SetActive(night);
    }
}
