/*
 * Adjusts control sensitivity in 0.1 steps on a slider, reading and saving it under
 * "control_sensitivity" with 0.5 as default.
 */
using UnityEngine;

public class SensitivityOptions : MonoBehaviour
{
    public UISlider slider;

    private void Start()
    {
    }

    private void OnEnable()
    {
        slider.value = PlayerPrefs.GetFloat("control_sensitivity", 0.5f);
    }

    public void OnClickMinus()
    {
        changeSence(-0.1f);
    }

    private void changeSence(float val)
    {
        slider.value += val;
        PlayerPrefs.SetFloat("control_sensitivity", slider.value);
    }

    public void OnClickPlus()
    {
        changeSence(+0.1f);
    }
}
