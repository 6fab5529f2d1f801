using UnityEngine;

public class ScrollItemPropertyView : MonoBehaviour
{
    public UILabel captionLabel;
    public UILabel valueLabel;
    public UILabel moneyLabel;

    public void Init(ItemProperty itemProperty)
    {
        captionLabel.text = itemProperty.caption;
        valueLabel.text = itemProperty.value;
        // A row without money leaves its money label empty.
        moneyLabel.text = itemProperty.money ?? "";
    }
}
