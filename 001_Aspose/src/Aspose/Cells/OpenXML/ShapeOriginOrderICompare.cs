/*
 * Orders shapes ascending by ZOrderPosition for IComparer-based sorting; null sorts before any
 * shape and two nulls compare equal.
 */
using Aspose.Cells.Drawing;
using System;
using System.Collections;

namespace Aspose.Cells.OpenXML
{
	class ShapeOriginOrderICompare : IComparer
	{
		#region IComparer 成员

		int IComparer.Compare(object obj1, object obj2)
		{
			if (obj1 == null && obj2 == null)
				return 0;
			else if (obj1 == null)
				return -1;
			else if (obj2 == null)
				return 1;
			else
			{
				Shape shp1 = (Shape)obj1;
				Shape shp2 = (Shape)obj2;
				return (shp1.ZOrderPosition.CompareTo(shp2.ZOrderPosition));
			}
		}
		#endregion
	}
}
