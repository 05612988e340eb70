#nullable disable

/// <summary>
/// Holds one 32-bit and four 16-bit unsigned parts. They are set only in the constructor and read
/// through getters, and no member of the class writes them afterwards.
/// </summary>
internal sealed class VersionInfo
{
    private uint part1;
    private ushort part2;
    private ushort part3;
    private ushort part4;
    private ushort part5;

    internal VersionInfo(uint part1, ushort part2, ushort part3, ushort part4, ushort part5)
    {
        this.part1 = part1;
        this.part2 = part2;
        this.part3 = part3;
        this.part4 = part4;
        this.part5 = part5;
    }

    internal uint GetPart1() => this.part1;

    internal ushort GetPart2() => this.part2;

    internal ushort GetPart3() => this.part3;

    internal ushort GetPart4() => this.part4;

    internal ushort GetPart5() => this.part5;
}
