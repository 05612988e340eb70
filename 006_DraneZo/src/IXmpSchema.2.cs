/// <summary>
/// XMP property contract that adds a validity check.
/// </summary>
internal interface IXmpSchema : IXmpProperty, Countable
{
    bool IsValid();
}
