using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list whose rows its delegate gives: they are placed under the content in order on Start.
/// </summary>
public class DynamicScrollView : MonoBehaviour
{
    public ScrollViewDelegate viewDelegate;
    public Transform content;
    private List<GameObject> rows;

    void Start()
    {
        rows = new List<GameObject>();
        for (int i = 0; i < viewDelegate.Count; i++)
        {
            GameObject row = viewDelegate.ObjectAtIndex(i);
            row.transform.SetParent(content);
            rows.Add(row);
        }
    }

    public GameObject GetObjectAt(int index)
    {
        return rows[index];
    }
}
