/*
 * Compares one mob car's bounds with the player's collider each frame to detect a near miss. The
 * mob becomes a candidate while the bounds comparison gives negative z and x under 1 at a player
 * speed above 1.1. Once z turns positive the pass counts, raising the combo, playing a sound and
 * showing the GUI label. After nearMissed is set this detector stops checking the mob.
 */
using UnityEngine;

public class NearMissDetector : MonoBehaviour
{
    public MobCar mob;
    public ME.MECollider me_collider = null;
    public ME.MECollider other = null;
    
    void Start()
    {
        
    }

    void Update()
    {
        // The player's collider is picked up lazily, on the first frame a player instance exists.
        if (other == null && PlayerControl.instance != null)
        {
            other = PlayerControl.instance.mecollider;
        }

        if (me_collider == null || other == null)
        {
            return;
        }
        if (mob.nearMissed || !mob.isAlive)
        {
            return;
        }

        Vector3 delta = me_collider.GetBounds().Intersects_values(other.GetBounds());

        if (delta.z < 0 && delta.x < 1)
        {
            onNearMissEnter();
        }
        if (mob.nearMissCondidate && delta.z > 0)
        {
            NearMiss();
        }
    }

    void onNearMissEnter()
    {
        if (PlayerControl.instance.control.currentSpeed > 1.1f)
        {
            mob.nearMissCondidate = true;
        }
    }

    void NearMiss()
    {
        ComboManager comboManager = ComboManager.getInstance();
        
        int comboNow = comboManager.AddNearMissCombo();
        mob.nearMissCondidate = false;
        mob.nearMissed = true;
        // Pitch rises 0.2 per combo level with a cap of 2, e.g. combo 3 gives 1.6 and combo 5 and
        // up gives 2.
        MasterAudio.PlaySoundAndForget("nearmiss", 1f, Mathf.Clamp(1 + comboNow * 0.2f, 1, 2));
        guiEffectsManager.getInstance().NearMiss(comboNow);

    }
}
