/*
 * Labeled integer token with fixed constructor arguments and no behavior of its own.
 */
namespace Aspose.Diagram
{
    internal sealed class PlainTextSpec : LabeledIntToken
    {
        public PlainTextSpec() : base((short)1, "Callout1", 0x40000098)
        {
        }
    }
}
