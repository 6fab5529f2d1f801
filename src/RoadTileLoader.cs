/*
 * Awake stores the latest loader in static instance; nextTile holds a tile.
 */
using UnityEngine;

public class RoadTileLoader : MonoBehaviour
{
    public static RoadTileLoader instance;

    public RoadTile nextTile;

    void Awake()
    {
        instance = this;
    }
}
