/// <summary>
/// Sets a level given as a 16-bit short.
/// </summary>
internal interface ILevelSetter
{
    void SetLevel(short level);
}
