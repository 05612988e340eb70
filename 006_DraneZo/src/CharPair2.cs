/// <summary>
/// Packs two chars into one 32-bit value, High in the upper 16 bits and Low in the lower 16, and
/// uses that value as the hash code; Equals compares both chars.
/// </summary>
internal sealed class CharPair2 {
    public char High;

    public char Low;

    public uint ToUInt() {
        var self = this;
        // For example High 'A' (0x41) and Low 'B' (0x42) give 0x00410042.
        int num = self.High << 16;
        return (uint)(num + self.Low);
    }

    public override int GetHashCode() {
        uint code;
        code = ToUInt();

        return (int)code;
    }

    public override bool Equals(object other) {
        if (other is CharPair2 && other != null) {
            var pair = (CharPair2) other;
            return pair.High == High && pair.Low == Low;
        }

        return false;
    }
}
