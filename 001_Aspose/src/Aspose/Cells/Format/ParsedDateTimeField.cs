/*
 * Describes one date or time field found by the inspector, with end offsets into the input.
 */
namespace Aspose.Cells.Format
{
    internal class ParsedDateTimeField
    {
        internal DateTimeFieldType FieldType;
        internal int Value;
        internal string Format;
        internal int PrefixEnd;
        internal int ValueEnd;
        internal int SuffixEnd;
    }
}
