/*
 * Offers a rewarded video on the finish screen, showing the button only when a video can be shown.
 * A fully watched video doubles the race's score and money combos and refreshes the finish labels.
 * It also rewrites the list's last two rows with the new gold and points bonuses.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class DoublePointsFinishGame : MonoBehaviour
{
    public GameFinishScrollDelegate finishScrollDelegate;
    public DynamicScrollView scrollView;

    void Start()
    {
        gameObject.SetActive(VideoManager.CanShowVideo());        
    }

    void OnClick()
    {
        VideoManager.ShowVideo((showResult) =>
        {
            // A skipped or failed view grants nothing and leaves the button visible.
            if (showResult != ShowResult.Finished)
            {
                return;
            }

            gameObject.SetActive(false);

            Race.raceCombos.Multiply(BoosterType.Scores, 2f);
            Race.raceCombos.Multiply(BoosterType.Money, 2f);


            finishScrollDelegate.Start();
            // Count does not rebuild the item list once it is initialized, so the two bonus rows
            // are rewritten directly on their views.
            int count = finishScrollDelegate.Count;


            RaceCombos raceCombos = Race.raceCombos;
            // Relies on the delegate listing the gold row second to last and the points row last.
            this.Process(scrollView.GetObjectAt(count - 2), "ExtraGoldKey", raceCombos.goldBonus.PlusPercent());
            this.Process(scrollView.GetObjectAt(count - 1), "ExtraPointsKey", raceCombos.pointsBonus.PlusPercent());
            
        });
    }

    private void Process(GameObject go, string caption, string value)
    {
        ScrollItemPropertyView propertyView = go.GetComponent<ScrollItemPropertyView>();
        ItemProperty itemProperty = new ItemProperty(Localization.Get(caption), value);
        propertyView.Init(itemProperty);
    }
}
