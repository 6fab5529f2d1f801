using UnityEngine;

public class PauseManager
{
    private static float prevTimeScaleValue = 1f;
    public static void setPause(bool val, bool forceOne = false)
    {
        paused = val;
        if (val)
        {
            // Saves the scale in effect, so unpausing restores slow motion if it was running.
            prevTimeScaleValue = Time.timeScale;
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
