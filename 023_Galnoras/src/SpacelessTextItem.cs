/// <summary>
/// A positioned string whose Position is the string's length with all spaces removed, regardless of
/// the position given to the constructor.
/// </summary>
internal sealed class SpacelessTextItem : PositionedItem<string>
{
    public SpacelessTextItem(string imageUrl, int position) : base(position)
    {
        this.SetValue(imageUrl);
    }

    public override int Position
    {
        get
        {
            return System.StringExtenstion.RemoveAllSpaces(this.GetValue()).Length;
        }
    }
}
