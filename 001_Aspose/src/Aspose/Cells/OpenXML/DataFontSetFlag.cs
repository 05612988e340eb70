/*
 * Keeps a bit mask of the font properties assigned so far; bits are only ever added, never
 * cleared.
 */
namespace Aspose.Cells.OpenXML
{
	internal class DataFontSetFlag
	{
		private uint m_SetFlag = 0;
		internal bool IsFlagSet(DataFontSetFlagEnum flag)
		{
			return (m_SetFlag & (uint)flag) != 0;
		}

		internal void SetFlag(DataFontSetFlagEnum flag)
		{
			m_SetFlag |= (uint)flag;
		}
	}
}
