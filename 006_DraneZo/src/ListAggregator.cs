/// <summary>
/// Converts between a plain item list and an animated list value. Convert appends the items in
/// order to a fresh accumulator, then hands it to Combine along with a converter.
/// </summary>
internal abstract class ListAggregator<TList, TAccumulator, TItem> : ConverterBase2<TList, System.Collections.Generic.List<TItem>> where TList : AnimatedValue<TAccumulator> where TAccumulator : TrackedList<TItem>
{
    protected abstract TAccumulator CreateAccumulator();
    protected abstract TList Combine(TAccumulator accumulator, System.Func<TAccumulator, TAccumulator> converter);
    protected override TList Convert(System.Collections.Generic.List<TItem> items)
    {
        return Combine(BuildAccumulator(items), CreateConverter<TAccumulator>());
    }
    private TAccumulator BuildAccumulator(System.Collections.Generic.List<TItem> items)
    {
        TItem current = default;
        TAccumulator result = CreateAccumulator();
        foreach (TItem item in items)
        {
            current = item;
            result.AppendItem(current);
        }
        return result;
    }
    /// <summary>
    /// Empties this binding's base list and refills it with the target's base items in order,
    /// inside a FlagTask scope opened on that list.
    /// </summary>
    protected override void ApplyValue(TList target)
    {
        using (FlagTask flag = new FlagTask((FlaggedDisposable)GetTypedValue().BaseVal))
        {
            GetTypedValue().BaseVal.Clear();
            foreach (TItem value in target.BaseVal)
            {
                GetTypedValue().BaseVal.AppendItem(value);
            }
        }
    }
}
