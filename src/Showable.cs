/*
 * Moves its transform to showGO's or hideGO's position, tweened over time seconds with easeType or
 * at once via HideImmediate, and records the state in showed.
 */
using Holoville.HOTween;
using UnityEngine;

public class Showable : MonoBehaviourExt
{
    public GameObject showGO;
    public GameObject hideGO;
    public bool showed = true;
    public EaseType easeType = EaseType.EaseInOutSine;
    public float time = 0.3f;

    [ContextMenu("Show")]
    public void Show()
    {
        // The target position is copied at call time, and showed flips immediately rather than
        // when the tween ends.
        HOTween.To(transform, time, new TweenParms().Prop("position", showGO.transform.position).Ease(easeType));
        showed = true;
    }

    [ContextMenu("Hide")]
    public void Hide()
    {
        HOTween.To(transform, time, new TweenParms().Prop("position", hideGO.transform.position).Ease(easeType));
        showed = false;
    }

    public void HideImmediate()
    {
        transform.position = hideGO.transform.position;
        showed = false;
    }

    public void SetState(bool newState)
    {
        if (newState)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }
}
