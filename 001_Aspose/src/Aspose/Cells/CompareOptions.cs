/*
 * Empty internal options class whose only member is a no-argument constructor.
 */
namespace Aspose.Cells
{
	internal class CompareOptions
	{
        public CompareOptions()
        {
            
        }
    }
}
