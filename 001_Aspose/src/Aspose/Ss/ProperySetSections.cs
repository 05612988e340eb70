/*
 * An ArrayList with a typed indexer for PropertySetSection items; an item of any other type reads
 * as null.
 */
namespace Aspose.Ss
{
    /// <summary>
    /// Collection of PropertySetSection
    /// </summary>
	internal class ProperySetSections : System.Collections.ArrayList
	{
		public new PropertySetSection this[int index]
		{
			get
			{
				return base[index] as PropertySetSection;
			}
			set
			{
				base[index] = value;
			}
		}
	}
}
