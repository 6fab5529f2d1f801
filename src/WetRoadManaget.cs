/*
 * Loops over a wetness curve for its full length and drives road material parameters and the
 * reflection camera from it each frame.
 */
using UnityEngine;

public class WetRoadManaget : MonoBehaviour
{
    public ReflectionFx fxCamera;

    public AnimationCurve wetCurve;

    public Material[] mats;

    float time = 0;

    void Start()
    {
    }

    void Update()
    {
        time += Time.deltaTime;

        // Time wraps to 0 at the curve's last key.
        if (time >= wetCurve.keys[wetCurve.keys.Length-1].time)
        {
            time = 0;
        }

        float curveValue = wetCurve.Evaluate(time);

        if (curveValue > 0.9f)
        {
            fxCamera.isActive = false;
        }
        else
        {
            fxCamera.isActive = true;
        }

        foreach (Material mat in mats)
        {
            // Example: curve value 0.5 gives wet power 0.7 and sky power and reflection 0.25,
            // while above 0.9 the reflection camera is off.
            mat.SetFloat("_WetPower", Mathf.Clamp01(0.2f + curveValue));
            mat.SetFloat("_Sky_power", (1 - curveValue) / 2);
            mat.SetFloat("_ReflAmount", (1 - curveValue) / 2);
        }
    }
}
