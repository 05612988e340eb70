/*
 * Builds a string record with record code 632 and a buffer of 4 bytes plus 2 per character, for
 * example 10 bytes for "abc". The text is written from offset 0, and a null text throws on Length.
 */
namespace Aspose.Cells
{
    internal sealed class StringRecord7 : RecordBase
    {
        internal StringRecord7(string text)
        {
            syh = 632;
            syg = new byte[4 + text.Length * 2];
            int offset = 0;
            offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, text);
        }
    }
}
