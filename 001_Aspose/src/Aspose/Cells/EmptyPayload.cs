/*
 * Class with no fields; its constructor does nothing.
 */
namespace Aspose.Cells
{
    internal sealed class EmptyPayload
    {
        public EmptyPayload()
        {
        }
    }
}
