/*
 * A car the player can own, with its id, full tank, points bonus and body paint. Preview puts that
 * paint on a car's body renderer.
 */
using UnityEngine;

public class CarBuyableItem
{
    public string id;
    public float baseCarFuel;
    // The prestige bonus on points: 0.1 is +10%.
    public float CarBonus;
    public Material bodyMaterial;

    public void Preview(CarResources resources)
    {
        resources.carVisuals.bobyMesh.material = bodyMaterial;
    }
}
