/// <summary>
/// Read-only part exposing three strings and an item collection through getter methods.
/// </summary>
internal interface IContentPart
{
    string GetSweepMode();

    string GetName();

    string GetValue();

    IItemCollection2 GetItems();
}
