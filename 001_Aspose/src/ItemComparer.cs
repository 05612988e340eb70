/*
 * Orders ObjectPair items ascending by the GetMargin value of their Primary drawing object and
 * returns 0 when the margins are equal. Both arguments must be ObjectPair instances, or the casts
 * throw.
 */
using static adg;
using System.Collections;
using System.Web;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;
using System.Security;
using System.Collections.Generic;
/// <summary>
/// 排序Pair.
/// </summary>
internal sealed class ItemComparer : IComparer
{
	/// <summary>
	/// 创建排序器.
	/// </summary>
	public ItemComparer()
	{
	}
	/// <summary>
	/// 比较方法.
	/// </summary>
	public int Compare(object o1, object o2)
	{
		DrawingObject first = ((ObjectPair)o1).Primary;
		DrawingObject second = ((ObjectPair)o2).Primary;
		if (first.GetMargin() > second.GetMargin())
		{
			return 1;
		}
		else if (first.GetMargin() < second.GetMargin())
		{
			return -1;
		}
		return 0;
	}
}
