/// <summary>
/// Loaded item with first, second and third range parts, each paired with a presence check and
/// range info, plus index comparison and binding.
/// </summary>
internal interface IRangedItem : LoadedItem, ILoadable
{
    int Compare(int index, CompareSettings settings);

    void Bind(BindSettings settings);

    RangePart GetFirst();

    bool HasFirst();

    RangePart GetSecond();

    bool HasSecond();

    RangePart GetThird();

    bool HasThird();

    RangeInfo GetFirstRange();

    RangeInfo GetSecondRange();

    RangeInfo GetThirdRange();
}
