/// <summary>
/// Two modes, Block as zero and Line as one, so Block is the default value.
/// </summary>
internal enum LineMode
{
    Block = 0,
    Line = 1
}
