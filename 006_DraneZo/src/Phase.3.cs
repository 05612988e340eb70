/// <summary>
/// Seven ordered stages with implicit values 0 through 6.
/// </summary>
internal enum Phase
{
    Stage0,
    Stage1,
    Stage2,
    Stage3,
    Stage4,
    Stage5,
    Stage6
}
