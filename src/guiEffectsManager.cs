/*
 * Shows floating near-miss and coin labels from small pools. Each call takes the first label whose
 * alpha is 0, makes it visible, restarts its animation and sets the text, and the event is dropped
 * when every label is visible. Coin labels are fed by the current race's near-miss money event,
 * and near-miss labels by NearMissDetector through the static instance.
 */
using UnityEngine;

public class guiEffectsManager : MonoBehaviour
{
    private static guiEffectsManager instance;
    public LabelProvider[] NearMissLabels;
    public LabelProvider[] CoinsLabels;
    

    void Start()
    {
        // Set in Start, so getInstance returns null before this runs.
        instance = this;

        DataModel.RaceManager.CurrentRace.NearMissMoneyChangedEvent += ShowCash;
    }

    void OnDestroy()
    {
        // Unsubscribes from whichever race is current at destroy time.
        DataModel.RaceManager.CurrentRace.NearMissMoneyChangedEvent -= ShowCash;
    }

    public static guiEffectsManager getInstance()
    {
        return instance;
    }

    public void NearMiss(int comboValue)
    {

        foreach (LabelProvider labelProvider in NearMissLabels)
        {
            if (labelProvider.label.alpha == 0)
            {
                labelProvider.label.alpha = 1;
                labelProvider.anim.Stop();
                labelProvider.anim.Play();

                string result = "NEARMISS! ";

                string color = "ffffff";

                #region нагибание комбов
                // Levels 2 through 7 each get their own color, while 0, 1 and negative values keep
                // the default.
                switch (comboValue)
                {
                    case 2:
                        {
                            color = "fff77b";
                            break;
                        }
                    case 3:
                        {
                            color = "fff000";
                            break;
                        }
                    case 4:
                        {
                            color = "ffa63d";
                            break;
                        }
                    case 5:
                        {
                            color = "ff8a00";
                            break;
                        }
                    case 6:
                        {
                            color = "ff4e00";
                            break;
                        }
                    case 7:
                        {
                            color = "ff0000";
                            break;
                        }
                }

                // Levels above 7 reuse the level-7 color.
                if (comboValue > 7)
                {
                    color = "ff0000";
                }
                #endregion

                // The bracketed hex is an inline label color tag, e.g. combo 3 gives "NEARMISS!
                // [fff000]x3".
                result += "[" + color + "]x" + comboValue;

                labelProvider.label.text = result;
                return;
            }

        }
    }

    public void ShowCash(Race race,int val)
    {
       
        foreach (LabelProvider labelProvider in CoinsLabels)
        {
            if (labelProvider.label.alpha == 0)
            {
                labelProvider.label.alpha = 1;
                labelProvider.anim.Stop();
                labelProvider.anim.Play();

                string result = "+"+val;
              
                labelProvider.label.text = result;
                return;
            }

        }
    }
}
