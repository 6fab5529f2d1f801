/*
 * Window kinds; each name also forms the prefab path under Windows.
 */
namespace ObreDor
{
    public enum WindowType { FinishGameWindow, LevelUpWindow }
}
