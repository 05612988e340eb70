/*
 * Stores a single mode byte that is read and written as exactly one byte of a binary record, and
 * turns that mode into a ByteQuad3 whose bytes are set from a fixed table.
 */
using System.IO;

internal sealed class ModeSetting2 : BinaryRecord10
{
    private byte mode;

    internal byte GetValue()
    {
        return mode;
    }

    internal void SetValue(byte value)
    {
        mode = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        SetValue(reader.ReadByte());
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write(GetValue());
    }

    /// <summary>
    /// Modes 2 to 8 set combinations of the first three bytes to 255, and modes 9 to 15 repeat the
    /// same combinations with 128; for example mode 5 sets the first and third bytes to 255, and
    /// mode 12 sets those same two bytes to 128. Mode 16 sets all three to 192, and mode 0 sets
    /// only the fourth byte to 255.
    /// </summary>
    internal ByteQuad3 BuildFlags()
    {
        ByteQuad3 flags = new ByteQuad3();
        switch (GetValue()) {
            case 0:
                flags.SetFourthByte(255);
                break;
            case 2:
                flags.SetThirdByte(255);
                break;
            case 3:
                flags.SetThirdByte(255);
                flags.SetSecondByte(255);
                break;
            case 4:
                flags.SetSecondByte(255);
                break;
            case 5:
                flags.SetFirstByte(255);
                flags.SetThirdByte(255);
                break;
            case 6:
                flags.SetFirstByte(255);
                break;
            case 7:
                flags.SetFirstByte(255);
                flags.SetSecondByte(255);
                break;
            case 8:
                flags.SetFirstByte(255);
                flags.SetSecondByte(255);
                flags.SetThirdByte(255);
                break;
            case 9:
                flags.SetThirdByte(128);
                break;
            case 10:
                flags.SetSecondByte(128);
                flags.SetThirdByte(128);
                break;
            case 11:
                flags.SetSecondByte(128);
                break;
            case 12:
                flags.SetFirstByte(128);
                flags.SetThirdByte(128);
                break;
            case 13:
                flags.SetFirstByte(128);
                break;
            case 14:
                flags.SetFirstByte(128);
                flags.SetSecondByte(128);
                break;
            case 15:
                flags.SetFirstByte(128);
                flags.SetSecondByte(128);
                flags.SetThirdByte(128);
                break;
            case 16:
                flags.SetFirstByte(192);
                flags.SetSecondByte(192);
                flags.SetThirdByte(192);
                break;
            // Mode 1 and any value above 16 land here and return the quad exactly as its
            // constructor left it.
            default:
                break;
        }
        return flags;
    }
}
