/*
 * Rewinds the active stream to its start, then parses every vCard in it into an array.
 */
using System.IO;

using GalnoRas.Metadata.Formats.BusinessCard;

internal sealed class VCardReader2 : BinaryStreamBase
{
    public VCardCard[] ReadVCards()
    {
        ActiveStream().Seek(0L, SeekOrigin.Begin);
        var reader = new VCardReader(ActiveStream());
        return reader.ReadCards();
    }
}
