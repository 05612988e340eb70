/// <summary>
/// Item writer whose GetItemCount override reports a fixed count of five.
/// </summary>
internal sealed class LegacyTypeCode : ItemWriterBase
{
    protected override int GetItemCount()
    {
        return 5; // hardcoded
    }
}
