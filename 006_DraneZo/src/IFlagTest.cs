/// <summary>
/// HasFlag reports whether the given integer flag applies to the implementer.
/// </summary>
internal interface IFlagTest
{
    bool HasFlag(int p0);
}
