using System.Collections.Generic;
using UnityEngine;

namespace ObreDor
{
    /// <summary>
    /// Opens windows from their prefabs under Resources/Windows and keeps the open ones, oldest first.
    /// </summary>
    public static class Windows
    {
        public static readonly List<Window> created = new List<Window>();

        public static Window Show(WindowType type)
        {
            GameObject go = Object.Instantiate(Resources.Load("Windows/" + type)) as GameObject;
            Window window = go.GetComponent<Window>();
            created.Add(window);
            return window;
        }

        public static int GetCountCreated()
        {
            return created.Count;
        }

        public static Window GetLastWindow()
        {
            return created[created.Count - 1];
        }
    }
}
