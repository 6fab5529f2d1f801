/*
 * Plays the assigned particle effect on press down, not on release.
 */
using UnityEngine;
public class VFXButtonClick : MonoBehaviour
{
	public ParticleSystem effect;
	void OnPress(bool press)
	{
        if (press)
        {
            effect.Play();
        }
	}
}
