using UnityEngine;

public class PauseManager
{
    private static float prevTimeScaleValue = 1f;
    public static void setPause(bool val, bool forceOne = false)
    {
        // Saves the scale in effect on the first pause, so unpausing restores slow motion if it was running.
        if (val && !paused) prevTimeScaleValue = Time.timeScale;
        paused = val;
        if (val)
        {
            Time.timeScale = 0;

        }
        else
        {
            // forceOne resumes at normal speed whatever was saved.
            if (forceOne) prevTimeScaleValue = 1;
            Time.timeScale = prevTimeScaleValue;
        }
    }

    public static bool isPaused()
    {
        return paused;
    }

    public static bool togglePause()
    {
        setPause(!paused);
        return paused;
    }

    private static bool paused = false;
}
