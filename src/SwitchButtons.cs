/*
 * On click, moves the linked loader forward or backward according to the forward flag.
 */
using UnityEngine;

public class SwitchButtons : MonoBehaviour
{
    public bool forward = false;
    public ScrollViewLoader scrollViewLoader;

    private void OnClick()
    {
        scrollViewLoader.MoveNext(forward);
    }
}
