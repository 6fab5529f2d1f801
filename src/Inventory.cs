/// <summary>
/// What the player owns: the car they drive and their gold.
/// </summary>
public class Inventory
{
    public CarBuyableItem CurrentCar;
    public int Gold;
}
