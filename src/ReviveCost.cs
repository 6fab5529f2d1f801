/*
 * Shows the current race's revive cost each time the object is enabled.
 */
using UnityEngine;

public class ReviveCost : MonoBehaviour
{
    public UILabel costLabel;
    
    void OnEnable()
    {
        Race currentRace = DataModel.RaceManager.CurrentRace;
        costLabel.text = currentRace.ReviveCost.ToString();
    }
}
