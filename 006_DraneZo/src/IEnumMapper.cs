/// <summary>
/// Maps an integer to one of the JoiningType values.
/// </summary>
internal interface IEnumMapper
{
    JoiningType MapValue(int p0);
}
