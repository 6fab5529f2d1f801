/*
 * Shows the near-miss combo as a draining slider and label. ComboManager's appear event refills
 * the bar, Update drains it at a speed scaled by combo level, and when the bar empties the visual
 * itself breaks the combo in ComboManager. The ComboManager subscriptions are dropped when the
 * race finishes or is aborted.
 */
using UnityEngine;

public class ComboVisual : MonoBehaviour
{
    public static ComboVisual instance;
    public UISlider slider;
    public UILabel label;
    float val;
    private bool combo = false;
    
    public float speed = 5;
    private float _speed = 5;
    
    void Start()
    {
        instance = this;
        _speed = speed;
        Race race = DataModel.RaceManager.CurrentRace;
        if (race != null)
            race.RaceStatusChanged += OnRaceComplete;

        ComboManager.getInstance().OnNMComboAppear += OnCombo;
        ComboManager.getInstance().OnNMComboBreak += OnBreak;

        BreakCombo(0);
    }

    public void SetCombo(int power)
    {
        combo = true;
        val = 1;
        // Integer division: power 1 to 9 keeps the base speed and 10 to 19 doubles it, e.g. power
        // 15 gives speed*(1+1).
        _speed = speed*(1 + power/10);
        slider.alpha = 1;
        label.text = Localization.Get("COMBOKey") + " x" + power + "!";
        label.alpha = 1;
    }

    public void BreakCombo(int power)
    {
        val = 0;
        combo = false;
        slider.alpha = 0;
        label.alpha = 0;
    }

    void Update()
    {
        if (val > 0)
        {
            val -= _speed * Time.deltaTime;
            slider.value = val;
        }
        else
        {
            // The combo flag makes an empty bar break only once, since BreakCombo clears it.
            if (combo)
            {
                ComboManager.getInstance().breakNearMissCombo();
                BreakCombo(0);
            }
        }
    }

    public void OnCombo(int val)
    {
        SetCombo(val);
    }

    public void OnBreak(int val)
    {
        BreakCombo(val);
    }

    private void OnRaceComplete(Race race)
    {
        if (race.Status == RaceState.Finished || race.Status == RaceState.Aborted)
        {
            ComboManager.getInstance().OnNMComboAppear -= OnCombo;
            ComboManager.getInstance().OnNMComboBreak -= OnBreak;
        }
    }
}
