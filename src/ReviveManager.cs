/*
 * Controls the post-crash revive offer. Show slides in the free, gold and finish panels unless
 * video revives are all used, in which case it goes straight to the finish window. HideAndContinue
 * snaps the panels away after a revive. HideAndShowFinishWindow closes every open window and fades
 * in the finish window. isShown lets both hide paths act only while the offer is up, and waitFlag,
 * set by WaitForContinue, holds back the finish window until HideAndContinue clears it.
 */
using Holoville.HOTween;
using UnityEngine;

public class ReviveManager : MonoBehaviour
{
    public static ReviveManager Instance { get; private set; }

    public Showable reviveFreeGO;
    public Showable reviveGoldGO;
    public Showable finishGO;

    private bool isShown = false;
    private bool waitFlag = false;

    void Awake()
    {
        Instance = this;
    }

    public void Show()
    {
        isShown = true;
        if (DataModel.RaceManager.CurrentRace.CanRevive(ReviveReason.Video) == ReviveStatus.AllUsed)
        {
            // isShown is set first, since HideAndShowFinishWindow returns without acting
            // otherwise.
            HideAndShowFinishWindow();
            return;
        }

        if (reviveFreeGO != null) { reviveFreeGO.gameObject.SetActive(true); reviveFreeGO.Show(); }
        if (reviveGoldGO != null) { reviveGoldGO.gameObject.SetActive(true); reviveGoldGO.Show(); }
        if (finishGO != null) { finishGO.gameObject.SetActive(true); finishGO.Show(); }
    }

    public void HideAndShowFinishWindow()
    {
        BannerAds.HideAd();
        if (!isShown || waitFlag) return;

        SetOnPlace();

        // Closes windows from the last one back until none remain.
        while (ObreDor.Windows.GetCountCreated() > 0)
        {
            ObreDor.Windows.GetLastWindow().Hide(0);
        }

        Window window = ObreDor.Windows.Show(ObreDor.WindowType.FinishGameWindow);
        
        UIPanel panel = window.GetComponentInChildren<UIPanel>();

        panel.alpha = 0;
        HOTween.To(panel, 0.1f, new TweenParms().Prop("alpha", 1).Ease(EaseType.Linear));
    }
    
    public void WaitForContinue()
    {
        waitFlag = true;
        PauseManager.setPause(false, false);
    }

    public void HideAndContinue()
    {

        if (!isShown)
            return;

        SetOnPlace();

        waitFlag = false;
    }

    void SetOnPlace()
    {
        isShown = false;
        if (reviveFreeGO != null)
        {
            reviveFreeGO.HideImmediate();
            reviveFreeGO.gameObject.SetActive(false);

        }
        if (reviveGoldGO != null)
        {
            reviveGoldGO.HideImmediate();
            reviveGoldGO.gameObject.SetActive(false);
        }

        if (finishGO != null)
        {
            finishGO.HideImmediate();
            finishGO.gameObject.SetActive(false);
        }
    }

}
