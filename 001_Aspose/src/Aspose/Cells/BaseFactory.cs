/*
 * Abstract base type with no state and only an empty protected constructor.
 */
namespace Aspose.Cells
{
    internal abstract class BaseFactory
    {
        protected BaseFactory()
        {
        }
    }
}
