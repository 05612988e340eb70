/*
 * Text node subtype that only fixes the arguments passed to its base.
 */
namespace Aspose.Diagram
{
    internal sealed class SecondaryCodeSpec : TextNodeBase
    {
        public SecondaryCodeSpec() : base((short)1, "StepEdge", 0x40D2)
        {
        }
    }
}
