/*
 * A TextNodeBase fixed to value 1, a table label and code 16520, whose opacity is always 122.
 */
namespace Aspose.Diagram;

internal sealed class LetterRecord : TextNodeBase
{
    public LetterRecord()
        : base(1, StringTable.GetString2(-231447354), 16520)
    {
    }

    protected override byte GetOpacity()
    {
        return 122;
    }
}
