/// <summary>
/// Tagged block with tag 2132 whose InitializeHeader fills a fixed 12-byte payload, setting byte 4
/// from kind.
/// </summary>
internal sealed class HeaderPacket : TaggedBlock {
    internal HeaderPacket() {
        SetTag(2132);
    }

    internal void InitializeHeader(int kind) {
        SetSize(12);
        Data = new byte[12];
        Data[0] = 84;
        Data[1] = 8;
        Data[4] = (byte)kind;
        if (kind == 17) {
            Data[8] = 9;
        }
    }
}
