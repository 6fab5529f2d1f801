using Holoville.HOTween;
using UnityEngine;

public class Window : MonoBehaviour
{
    public void Hide(float delay)
    {
        // Off the open list at once; the object goes after the delay.
        ObreDor.Windows.created.Remove(this);
        HOTween.To(this, delay, new TweenParms().OnComplete(() => Destroy(gameObject)));
    }
}
