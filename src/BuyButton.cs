/*
 * Keeps the most recently awoken buy button in Instance, together with the panel it shows.
 */
using UnityEngine;

public class BuyButton : MonoBehaviour
{
    public static BuyButton Instance;

    public Showable root;

    void Awake()
    {
        Instance = this;
    }
}
