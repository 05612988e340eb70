/*
 * Holds a reference type, a reference name and a number, all set by the constructor.
 */
namespace Aspose.Cells.Kindle
{
	internal class GuideItem
	{
		internal string RefType;

		internal string RefName;

		internal int Num;

		public GuideItem(string refType, string refName, int num)
		{
			RefType = refType;
			RefName = refName;
			Num = num;
		}
	}
}
