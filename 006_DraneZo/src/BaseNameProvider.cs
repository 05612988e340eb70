/// <summary>
/// Returns its name as a resource string looked up by a fixed numeric key.
/// </summary>
internal abstract class BaseNameProvider : frt
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return ResourceStrings.GetText(-924382466);
    }
}
