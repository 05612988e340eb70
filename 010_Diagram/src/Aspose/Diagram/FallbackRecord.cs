/*
 * A TextNodeBase fixed to value 1, a table label and code 16593.
 */
namespace Aspose.Diagram;

internal sealed class FallbackRecord : TextNodeBase
{
    public FallbackRecord()
        : base(1, StringTable.GetString2(-231465201), 16593)
    {
    }
}
