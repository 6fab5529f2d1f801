/// <summary>
/// One row of a stats list: its caption, its value and the money it earned, if any.
/// </summary>
public class ItemProperty
{
    public string caption;
    public string value;
    public string money;

    public ItemProperty(string caption, string value, string money = null)
    {
        this.caption = caption;
        this.value = value;
        this.money = money;
    }
}
