/*
 * Keeps TextParagraph items in insertion order. Add appends an item and returns its new index,
 * while m_Xml and Loaded are stored with no logic here.
 */
namespace Aspose.Cells.Drawing.Texts
{
	/// <summary>
	/// Represents a collection of TextStyle.
	/// </summary>
	internal class LevelTextStyleCollection : CollectionBase<TextParagraph>
	{
		internal string m_Xml;
		new public TextParagraph this[int index] => base.InnerList[index];

		internal int Add(TextParagraph p)
		{
			base.InnerList.Add(p);
			return base.InnerList.Count - 1;
		}

		internal bool Loaded = false;
	}
}
