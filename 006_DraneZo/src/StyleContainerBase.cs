/// <summary>
/// Abstract qol that holds a dyk and a mau as public fields.
/// </summary>
internal abstract class StyleContainerBase : qol
{
    public dyk FirstItem;
    public mau SecondItem;
}
