/// <summary>
/// Answers a single yes-or-no question through IsMarked, with no setter.
/// </summary>
internal interface IMarker
{
    bool IsMarked();
}
