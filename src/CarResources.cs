/*
 * Links a car object to its CarVisuals, through which Preview repaints the body.
 */
using UnityEngine;

public class CarResources : MonoBehaviour
{
    public CarVisuals carVisuals;
}
