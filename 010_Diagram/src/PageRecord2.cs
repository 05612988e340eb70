/*
 * Text node record built with the fixed arguments 1, a constant name and 0x4052.
 */
using Aspose.Diagram.Saving;

internal sealed class PageRecord2 : TextNodeBase

{
    public PageRecord2()
        : base(1, StringTable.GetString2(-231447322), 0x4052)
    {
    }
}
