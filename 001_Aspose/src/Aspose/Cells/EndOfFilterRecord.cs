/*
 * A fixed record with tag 427 and a two-byte payload, built entirely in the constructor.
 */
namespace Aspose.Cells
{
    internal sealed class EndOfFilterRecord : TaggedBlock
    {
        public EndOfFilterRecord()
        {
            SetTag(427);
            SetSize(2);
            Data = new byte[] { 1, 0 };
        }
    }
}
