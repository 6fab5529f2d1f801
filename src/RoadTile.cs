/*
 * A road tile component that holds one Transform reference, endPoint.
 */
using UnityEngine;

public class RoadTile : MonoBehaviour
{
    public Transform endPoint;
}
