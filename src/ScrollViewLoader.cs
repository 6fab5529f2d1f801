using UnityEngine;

/// <summary>
/// Pages a scroll view: one item at a time is moved to where the view stands.
/// </summary>
public class ScrollViewLoader : MonoBehaviour
{
    public Transform content;
    public Transform[] items;
    public int current;

    public void MoveNext(bool forward)
    {
        int next = current + (forward ? 1 : -1);
        // Stays put at either end.
        if (next < 0 || next >= items.Length) return;

        current = next;
        content.position += transform.position - items[current].position;
    }
}
