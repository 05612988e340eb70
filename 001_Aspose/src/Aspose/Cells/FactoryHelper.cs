/*
 * Sealed class with no members beyond an empty non-public constructor, so it cannot be created
 * from outside.
 */
namespace Aspose.Cells
{
    internal sealed class FactoryHelper
    {
        protected FactoryHelper()
        {
        }
    }
}
