/*
 * Supplies the end-of-race results list to a scroll view. Enabling it aborts the current race and
 * calls the full-screen ad counter, while Start fills the points and gold labels and may open the
 * level-up window. The stat rows are built lazily on the first Count read: distance, time on
 * speed, oncoming lane and near misses with their money, the car's prestige bonus, then gold and
 * points bonus rows, which DoublePointsFinishGame expects at the end. ScrollViewDelegate is the
 * abstract contract of a count plus a view factory by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameFinishScrollDelegate : ScrollViewDelegate 
{
    public ScrollItemPropertyView prefab;
    bool initialized = false;
    List<ItemProperty> itemProperties;

    public UILabel pointsLabel;
    public UILabel goldLabel;
    
    public void OnEnable()
    {
        DataModel.RaceManager.AbortRace();
        ShowFullScreenAds.ShowAdsOnCount();
    }

    public void Start()
    {
        Race race = DataModel.RaceManager.CurrentRace;
        pointsLabel.text = ((int)race.PointsWithBonus).ToString();
        goldLabel.text = race.Gold.ToString();

        SocialPlayer.UpdateOnFinish();

        if (LevelNotifier.showLevel)
        {
            // The flag is cleared first so the level-up window opens once per notification.
            LevelNotifier.showLevel = false;
            ObreDor.Windows.Show(ObreDor.WindowType.LevelUpWindow);
        }
    }

    public void Init()
    {
        Race race = DataModel.RaceManager.CurrentRace;
        float prestigeBonus = race.car.CarBonus;

        itemProperties = new List<ItemProperty>()
        {
            new ItemProperty(Localization.Get("DistanceStatKey"), race.Distance.ToString("F2"), race.DistanceMoney.ToString() ),
            new ItemProperty(Localization.Get("TimeSpeedStatKey"), race.TimeOnSpeed.ToString("F2"), race.TimeOnSpeedMoney.ToString() ),
            new ItemProperty(Localization.Get("OncomingLaneStatKey"), race.TimeOnLane.ToString("F2"), race.TimeOnLaneMoney.ToString() ),
            new ItemProperty(Localization.Get("NearmissStatKey"), race.nearMissCombos.ToString(), race.NearMissMoney.ToString() ),
            new ItemProperty(Localization.Get("PrestigeStatKey"), prestigeBonus.PlusPercent(), null)
        };


        RaceCombos raceCombos = Race.raceCombos;

        itemProperties.Add(new ItemProperty(Localization.Get("ExtraGoldKey"), raceCombos.goldBonus.PlusPercent()));
        itemProperties.Add(new ItemProperty(Localization.Get("ExtraPointsKey"), raceCombos.pointsBonus.PlusPercent()));

        initialized = true;
    }

    public override int Count
    {
        get
        {
            if (!initialized) Init();
            return itemProperties.Count;
        }
    }

    public override GameObject ObjectAtIndex(int index)
    {
        // Each call instantiates a fresh prefab copy, and index must lie in 0..Count-1.
        ScrollItemPropertyView propertyView = Instantiate(prefab) as ScrollItemPropertyView;
        propertyView.Init(itemProperties[index]);
        return propertyView.gameObject;
    }
}

public abstract class ScrollViewDelegate : MonoBehaviour
{
    public abstract int Count { get; }
    public abstract GameObject ObjectAtIndex(int index);
}
