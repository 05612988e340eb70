/// <summary>
/// Merges two values, either returning the result or writing it into a target.
/// </summary>
internal interface IMerger
{
    qso Merge(qso first, qso second);
    void MergeInto(qso first, qso second, qso target);
}
