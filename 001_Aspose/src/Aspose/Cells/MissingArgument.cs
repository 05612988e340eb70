/*
 * A formula value with no content: GetObjectValue returns null and GetKind returns kind 4.
 */
namespace Aspose.Cells;

internal sealed class MissingArgument : FormulaValue3
{
    internal MissingArgument()
    {
    }

    internal override object GetObjectValue(bool flag)
    {
        return null;
    }

    internal override ValueKind7 GetKind()
    {
        return (ValueKind7)4;
    }
}
