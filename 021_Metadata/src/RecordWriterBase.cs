/*
 * Checks that a table record's tag matches the subclass signature, moves the reader to the
 * record's offset and lets the subclass handle it, throwing if that consumed more bytes than the
 * record's length.
 */
using GalnoRas.Metadata.Exceptions;

internal abstract class RecordWriterBase
{
    #region Public Methods

    public abstract string Signature();

    public abstract void WriteSignature(BinaryFieldReader s);

    public void WriteRecord(OpenTypeTableRecord tag, BinaryFieldReader s)
    {
        if (tag.GetTag() != this.Signature())
        {
            throw new InvalidFormatException(); // tag not recognized
        }

        s.SetPosition(tag.GetOffset());

        this.WriteSignature(s);

        if (s.GetPosition() - tag.GetOffset() > tag.GetLength())
        {
            throw new InvalidFormatException(); // overread
        }
    }

    #endregion
}
