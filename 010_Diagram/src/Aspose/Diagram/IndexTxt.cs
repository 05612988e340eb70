/*
 * A text element that holds an integer index. Its Value puts the index, formatted with the
 * invariant culture, between two table strings, and the renderer handles it through ApplyTabStops.
 */
using System.Diagnostics;
namespace Aspose.Diagram
{
	public class IndexTxt : FormatTxt
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int index;

		public IndexTxt(int IX)
		{
			this.index = IX;
		}

		public override string Value
		{
			get
			{
				return StringTable.GetString2(-231301351) + ValueFormatter.FormatIntInvariant(this.index) + StringTable.GetString2(-231415801);
			}
		}

		internal int GetIndex()
		{
			return this.index;
		}

		internal override void Accept(TextShapeRenderer e)
		{
			e.ApplyTabStops(this);
		}
	}
}
