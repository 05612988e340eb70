/*
 * Record whose payload is one short code followed by 12 bytes.
 */
using System.IO;

internal sealed class ShortRecord : RecordBase
{
    #region Fields

    private short code;

    #endregion

    #region Properties

    internal short Code()
    {
        return code;
    }

    internal void SetCode(short value)
    {
        code = value;
    }

    #endregion

    #region Methods

    protected override void ReadPayload(BinaryReader reader)
    {
        SetCode(BinaryHelper.dyug(reader));
        // The 12 bytes after the code are read and skipped; writing emits 12 zero bytes in their
        // place.
        reader.ReadBytes(12);
    }

    protected override void WritePayload(BinaryWriter writer)
    {
        BinaryHelper.dyuj(writer, Code());
        writer.Write(new byte[12]);
    }

    #endregion
}
