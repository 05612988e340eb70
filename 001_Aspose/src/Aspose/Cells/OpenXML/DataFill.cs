/*
 * Builds the fill record for a Style, holding a gradient fill when Style.IsGradient is true and a
 * pattern fill otherwise, and compares two such records part by part.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Rendering;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.OpenXML
{
	internal class DataFill
	{
		internal int Index;

		//单色填充时使用
		internal DataPatternFill PatternFill;
		//渐变填充时使用
		internal DataCellGradientFill GradFill;
					
		internal static DataFill GetDataExpFill(Style style, bool isDxf)
		{
			DataFill df = new DataFill();

			if(style.IsGradient)//gradient
				df.GradFill = DataCellGradientFill.ToGradientFill(style);
			else
				df.PatternFill= DataPatternFill.GetPatternFillInfo(style, isDxf);

			return df;
		}
				
		
		/// <summary>
		/// Two nulls are equal and one null is not; otherwise both the pattern parts and the
		/// gradient parts must match under their own IsEquals.
		/// </summary>
		internal static bool IsEquals(DataFill obj1, DataFill obj2)
		{
			if(obj1 == null && obj2 == null)
				return true;
			else if(obj1 != null && obj2 != null)
			{
				if(!DataPatternFill.IsEquals(obj1.PatternFill, obj2.PatternFill))
					return false;
				else if(!DataCellGradientFill.IsEquals(obj1.GradFill, obj2.GradFill))
					return false;
				else
					return true;
			}
			else 
				return false;
		}
	}

}
