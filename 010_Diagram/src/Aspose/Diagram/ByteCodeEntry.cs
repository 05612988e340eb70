/*
 * Fixed text node subtype that passes constant arguments to its base and overrides the opacity
 * with 122.
 */
namespace Aspose.Diagram
{
    internal sealed class ByteCodeEntry : TextNodeBase
    {
        public ByteCodeEntry() : base((short)3, "CrotchetedLine", (short)0x40a2)
        {
        }

        protected override byte GetOpacity()
        {
            return 122;
        }
    }
}
