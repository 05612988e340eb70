using System;
using System.Security.Cryptography;
using Aspose.Cells;

/// <summary>
/// A helper class for cells border calulation.
/// </summary>
internal sealed class BorderWidthCalculator
{

	public BorderWidthCalculator()
	{
	}
	/// <summary>
	/// Gets the difference between two borders.
	/// </summary>
	/// <param name="cells">A collection of cells</param>
	/// <param name="rowe">row index of the left top cell</param>
	/// <param name="cole">column index of the left top cell</param>
	/// <param name="rows">row index of the right bottom cell</param>
	/// <param name="cols">column index of the right bottom cell</param>
	/// <param name="bt1">The first border type</param>
	/// <param name="rowe1">The row index of the cell for the second border</param>
	/// <param name="cole1">The column index of the cell for the second border</param>
	/// <param name="bt2">The second border type</param>
	/// <returns>The difference</returns>
	internal static float ComputeCornerBorderWidth(Cells cells, int rowe, int cole, int rows, int cols
		, BorderType bt1, int rowe1, int cole1
		, BorderType bt2
		)
	{
		Cell cell = null;
		Cell cell1 = null;
		Cell cell2 = null;

		Border bd = null;
		Border bd1 = null;
		Border bd2 = null;

		cell = null;
		cell1 = null;
		cell2 = null;

		// For each side, a missing cell falls back to the neighbour across that edge and reads its
		// opposite border, so a shared edge is found from either cell.
		switch (bt1)
		{
			case BorderType.LeftBorder:
				//For left cell, get the left border
				cell = cells.CheckCell(rowe, cole);
				if (cell != null)
				{
					bd = GetBorder(cell, BorderType.LeftBorder);
				}
				else
				{
					cell = cells.CheckCell(rowe, cole - 1);
					bd = GetBorder(cell, BorderType.RightBorder);
				}
				
				//For right cell, get the left border
				cell1 = cells.CheckCell(rows, cols);
				if (cell1 != null)
				{
					bd1 = GetBorder(cell1, BorderType.LeftBorder);
				}
				else
				{
					cell1 = cells.CheckCell(rows, cols - 1);
					bd1 = GetBorder(cell1, BorderType.RightBorder);
				}					 
				break;
			case BorderType.TopBorder:
				//For left cell, get the top border
				cell = cells.CheckCell(rowe, cole);
				if (cell != null)
				{
					bd = GetBorder(cell, BorderType.TopBorder);
				}
				else
				{
					cell = cells.CheckCell(rowe - 1, cole);
					bd = GetBorder(cell, BorderType.BottomBorder);
				}

				//For right cell, get the top border
				cell1 = cells.CheckCell(rows, cols);
				if (cell1 != null)
				{
					bd1 = GetBorder(cell1, BorderType.TopBorder);
				}
				else
				{
					cell1 = cells.CheckCell(rows - 1, cols);
					bd1 = GetBorder(cell1, BorderType.BottomBorder);
				}
				
				break;
			case BorderType.RightBorder:
				//For left cell, get the right border
				cell = cells.CheckCell(rowe, cole);
				if (cell != null)
				{
					bd = GetBorder(cell, BorderType.RightBorder);
				}
				else
				{
					cell = cells.CheckCell(rowe, cole + 1);
					bd = GetBorder(cell, BorderType.LeftBorder);
				}  

				//For right cell, get the right border
				cell1 = cells.CheckCell(rows, cols);
				if (cell1 != null)
				{
					bd1 = GetBorder(cell1, BorderType.RightBorder);
				}
				else
				{
					cell1 = cells.CheckCell(rows, cols + 1);
					bd1 = GetBorder(cell1, BorderType.LeftBorder);
				}   
				
				break;
			case BorderType.BottomBorder:
				//For left cell, get the bottom border
				cell = cells.CheckCell(rowe, cole);
				if (cell != null)
				{
					bd = GetBorder(cell, BorderType.BottomBorder);
				}
				else
				{
					cell = cells.CheckCell(rowe + 1, cole);
					bd = GetBorder(cell, BorderType.TopBorder);
				}

				//For right cell, get the bottom border
				cell1 = cells.CheckCell(rows, cols);
				if (cell1 != null)
				{
					bd1 = GetBorder(cell1, BorderType.BottomBorder);
				}
				else
				{
					cell1 = cells.CheckCell(rows + 1, cols);
					bd1 = GetBorder(cell1, BorderType.TopBorder);
				}
				break;
				
			default:break;
		}

		// The third border, at the joining cell, is found with the same fallback to the
		// neighbouring cell.
		switch (bt2)
		{
			case BorderType.LeftBorder:
				cell2 = cells.CheckCell(rowe1, cole1);
				if (cell2 != null)
				{
					bd2 = GetBorder(cell2, BorderType.LeftBorder);
				}
				else
				{
					cell2 = cells.CheckCell(rowe1, cole1 - 1);
					bd2 = GetBorder(cell2, BorderType.RightBorder);
				}  
				break;
			case BorderType.TopBorder:
				cell2 = cells.CheckCell(rowe1, cole1);
				if (cell2 != null)
				{
					bd2 = GetBorder(cell2, BorderType.TopBorder);
				}
				else
				{
					cell2 = cells.CheckCell(rowe1 - 1, cole1);
					bd2 = GetBorder(cell2, BorderType.BottomBorder);
				}  
				break;
			case BorderType.RightBorder:
				cell2 = cells.CheckCell(rowe1, cole1);
				if (cell2 != null)
				{
					bd2 = GetBorder(cell2, BorderType.RightBorder);
				}
				else
				{
					cell2 = cells.CheckCell(rowe1, cole1 + 1);
					bd2 = GetBorder(cell2, BorderType.LeftBorder);
				} 
				break;
			case BorderType.BottomBorder:
				cell2 = cells.CheckCell(rowe1, cole1);
				if (cell2 != null)
				{
					bd2 = GetBorder(cell2, BorderType.BottomBorder);
				}
				else
				{
					cell2 = cells.CheckCell(rowe1 + 1, cole1);
					bd2 = GetBorder(cell2, BorderType.TopBorder);
				} 
				break;
			default:break;
		}

		return ResolveCornerWidth(bd, bd1, bd2);
	}

	/// <summary>
	/// Returns null when the cell is null, has no style, or its style has no borders.
	/// </summary>
	private static Border GetBorder(Cell cell, BorderType bt)
	{
		Style stl = null;
		Border bd = null;
		if (cell != null)
		{
			stl = cell.GetStyle();
		}
		if (stl != null)
		{
			bd = stl.HasBorders ? stl.GetBorders()[bt] : null;
		}
		return bd;
	}

	/// <summary>
	/// Gets the difference of two cells' border
	/// </summary>
	/// <param name="cells">The cell collection</param>
	/// <param name="rowe">The row index of the left top cell</param>
	/// <param name="cole">The column index of the left top cell</param>
	/// <param name="rows">The row index of the right bottom cell</param>
	/// <param name="cols">The column index of the right bottom cell</param>
	/// <param name="bt">The border position to compare.</param>
	/// <returns></returns>
	internal static float ComputeBorderWidth(Cells cells, int rowe, int cole, int rows, int cols, BorderType bt)
	{
		Border bd = null;
		Border bd1 = null;
		Cell cell = null;
		Cell cell1 = null;

		switch (bt)
		{
			case BorderType.LeftBorder:
				//For left cell, get the left border
				cell = cells.CheckCell(rowe, cole);
				if (cell != null)
				{
					bd = GetBorder(cell, BorderType.LeftBorder);
				}
				else
				{
					cell = cells.CheckCell(rowe, cole - 1);
					bd = GetBorder(cell, BorderType.RightBorder);
				}
				
				//For right cell, get the left border
				cell1 = cells.CheckCell(rows, cols);
				if (cell1 != null)
				{
					bd1 = GetBorder(cell1, BorderType.LeftBorder);
				}
				else
				{
					cell1 = cells.CheckCell(rows, cols - 1);
					bd1 = GetBorder(cell1, BorderType.RightBorder);
				}
				break;
			case BorderType.TopBorder:
				//For left cell, get the top border
				cell = cells.CheckCell(rowe, cole);
				if (cell != null)
				{
					bd = GetBorder(cell, BorderType.TopBorder);
				}
				else
				{
					cell = cells.CheckCell(rowe - 1, cole);
					bd = GetBorder(cell, BorderType.BottomBorder);
				}

				//For right cell, get the top border
				cell1 = cells.CheckCell(rows, cols);
				if (cell1 != null)
				{
					bd1 = GetBorder(cell1, BorderType.TopBorder);
				}
				else
				{
					cell1 = cells.CheckCell(rows - 1, cols);
					bd1 = GetBorder(cell1, BorderType.BottomBorder);
				}
				break;
			case BorderType.RightBorder:
				//For left cell, get the right border
				cell = cells.CheckCell(rowe, cole);
				if (cell != null)
				{
					bd = GetBorder(cell, BorderType.RightBorder);
				}
				else
				{
					cell = cells.CheckCell(rowe, cole + 1);
					bd = GetBorder(cell, BorderType.LeftBorder);
				}  

				//For right cell, get the right border
				cell1 = cells.CheckCell(rows, cols);
				if (cell1 != null)
				{
					bd1 = GetBorder(cell1, BorderType.RightBorder);
				}
				else
				{
					cell1 = cells.CheckCell(rows, cols + 1);
					bd1 = GetBorder(cell1, BorderType.LeftBorder);
				}   
				break;
			case BorderType.BottomBorder:
				//For left cell, get the bottom border
				cell = cells.CheckCell(rowe, cole);
				if (cell != null)
				{
					bd = GetBorder(cell, BorderType.BottomBorder);
				}
				else
				{
					cell = cells.CheckCell(rowe + 1, cole);
					bd = GetBorder(cell, BorderType.TopBorder);
				}

				//For right cell, get the bottom border
				cell1 = cells.CheckCell(rows, cols);
				if (cell1 != null)
				{
					bd1 = GetBorder(cell1, BorderType.BottomBorder);
				}
				else
				{
					cell1 = cells.CheckCell(rows + 1, cols);
					bd1 = GetBorder(cell1, BorderType.TopBorder);
				}
				break;
			default:break;
		}

		return ResolveWidth(bd, bd1);
	}

	/// <summary>
	/// Gets the difference of two cells' border.
	/// </summary>
	/// <param name="cells">The cell collection</param>
	/// <param name="rowe">The row index of the left top cell</param>
	/// <param name="cole">The column index of the left top cell</param>
	/// <param name="rows">The row index of the right bottom cell</param>
	/// <param name="cols">The column index of the right bottom cell</param>
	/// <param name="bt">The border position to compare.</param>
	/// <returns>The difference</returns>
	internal static float ComputeAdjustedBorderWidth(Cells cells, int rowe, int cole, int rows, int cols, BorderType bt)
	{
		Border bd = null;
		Border bd1 = null;
		Cell cell = null;
		Cell cell1 = null;

		switch (bt)
		{
			case BorderType.LeftBorder:
				//For left cell, get the left border
				cell = cells.CheckCell(rowe, cole);
				if (cell != null)
				{
					bd = GetBorder(cell, BorderType.LeftBorder);
				}
				else
				{
					cell = cells.CheckCell(rowe, cole - 1);
					bd = GetBorder(cell, BorderType.RightBorder);
				}
				
				//For right cell, get the left border
				cell1 = cells.CheckCell(rows, cols);
				if (cell1 != null)
				{
					bd1 = GetBorder(cell1, BorderType.LeftBorder);
				}
				else
				{
					cell1 = cells.CheckCell(rows, cols - 1);
					bd1 = GetBorder(cell1, BorderType.RightBorder);
				}
				break;
			case BorderType.TopBorder:
				//For left cell, get the top border
				cell = cells.CheckCell(rowe, cole);
				if (cell != null)
				{
					bd = GetBorder(cell, BorderType.TopBorder);
				}
				else
				{
					cell = cells.CheckCell(rowe - 1, cole);
					bd = GetBorder(cell, BorderType.BottomBorder);
				}

				//For right cell, get the top border
				cell1 = cells.CheckCell(rows, cols);
				if (cell1 != null)
				{
					bd1 = GetBorder(cell1, BorderType.TopBorder);
				}
				else
				{
					cell1 = cells.CheckCell(rows - 1, cols);
					bd1 = GetBorder(cell1, BorderType.BottomBorder);
				}
				break;
			case BorderType.RightBorder:
				//For left cell, get the right border
				cell = cells.CheckCell(rowe, cole);
				if (cell != null)
				{
					bd = GetBorder(cell, BorderType.RightBorder);
				}
				else
				{
					cell = cells.CheckCell(rowe, cole + 1);
					bd = GetBorder(cell, BorderType.LeftBorder);
				}  

				//For right cell, get the right border
				cell1 = cells.CheckCell(rows, cols);
				if (cell1 != null)
				{
					bd1 = GetBorder(cell1, BorderType.RightBorder);
				}
				else
				{
					cell1 = cells.CheckCell(rows, cols + 1);
					bd1 = GetBorder(cell1, BorderType.LeftBorder);
				}   
				break;
			case BorderType.BottomBorder:
				//For left cell, get the bottom border
				cell = cells.CheckCell(rowe, cole);
				if (cell != null)
				{
					bd = GetBorder(cell, BorderType.BottomBorder);
				}
				else
				{
					cell = cells.CheckCell(rowe + 1, cole);
					bd = GetBorder(cell, BorderType.TopBorder);
				}

				//For right cell, get the bottom border
				cell1 = cells.CheckCell(rows, cols);
				if (cell1 != null)
				{
					bd1 = GetBorder(cell1, BorderType.BottomBorder);
				}
				else
				{
					cell1 = cells.CheckCell(rows + 1, cols);
					bd1 = GetBorder(cell1, BorderType.TopBorder);
				}
				break;
			default:break;
		}
		return ResolveAdjustedWidth(bd, bd1);	
		
	}
	private static float ResolveCornerWidth(Border bd, Border bd1, Border bd2)
	{
		bool bIsDouble = false;
		bool bIsDouble1 = false;
		bool bIsDouble2 = false;

		if (bd == null)
		{
			bIsDouble = false;
		}
		else if (bd.LineStyle == CellBorderType.Double)
		{
			bIsDouble = true;
		}
		else
		{
			bIsDouble = false;
		}
		if (bd1 == null)
		{
			bIsDouble1 = false;
		}
		else if (bd1.LineStyle == CellBorderType.Double)
		{
			bIsDouble1 = true;
		}
		else
		{
			bIsDouble1 = false;
		}
		if (bd2 == null)
		{
			bIsDouble2 = false;
		}
		else if (bd2.LineStyle == CellBorderType.Double)
		{
			bIsDouble2 = true;
		}
		else
		{
			bIsDouble2 = false;
		}

		int compareResult = CompareCornerDoubles(bIsDouble, bIsDouble1, bIsDouble2);

		// The weight checks use only the first two borders; the third affects only the double-line
		// result. Example: a thick border with result 1 gives 1, a thin one gives 0.5.
		if (GetBorderLineWeight(bd) == 3 || GetBorderLineWeight(bd1) == 3)
		{
			// A double border uses the result unscaled, as the other variants do.
			return (compareResult);
		}
		if (GetBorderLineWeight(bd) == 2 || GetBorderLineWeight(bd1) == 2)
		{
			return (compareResult);
		}
		if (GetBorderLineWeight(bd) == 1 || GetBorderLineWeight(bd1) == 1)
		{
			return (compareResult * 0.5f);
		}
		if (GetBorderLineWeight(bd) == 0.5f || GetBorderLineWeight(bd1) == 0.5f)
		{
			return (compareResult * 0.25f);
		}
		return 0;

	}

	private static float ResolveWidth(Border bd, Border bd1)
	{
		bool bIsDouble = false;
		bool bIsDouble1 = false;

		if (bd == null)
		{
			bIsDouble = false;
		}
		else if (bd.LineStyle == CellBorderType.Double)
		{
			bIsDouble = true;
		}
		else
		{
			bIsDouble = false;
		}
		if (bd1 == null)
		{
			bIsDouble1 = false;
		}
		else if (bd1.LineStyle == CellBorderType.Double)
		{
			bIsDouble1 = true;
		}
		else
		{
			bIsDouble1 = false;
		}

		int compareResult = CompareDoubles(bIsDouble, bIsDouble1);

		if (GetBorderLineWeight(bd) == 3 || GetBorderLineWeight(bd1) == 3)
		{
			return (compareResult);
		}
		if (GetBorderLineWeight(bd) == 2 || GetBorderLineWeight(bd1) == 2)
		{
			return (compareResult);
		}
		if (GetBorderLineWeight(bd) == 1 || GetBorderLineWeight(bd1) == 1)
		{
			return (compareResult * (float)0.5);
		}
		if (GetBorderLineWeight(bd) == 0.5f || GetBorderLineWeight(bd1) == 0.5f)
		{
			return (compareResult * (float)0.25);
		}
		return 0;

	}

	private static float ResolveAdjustedWidth(Border bd, Border bd1)
	{
		bool bIsDouble = false;
		bool bIsDouble1 = false;

		if (bd == null)
		{
			bIsDouble = false;
		}
		else if (bd.LineStyle == CellBorderType.Double)
		{
			bIsDouble = true;
		}
		else
		{
			bIsDouble = false;
		}
		if (bd1 == null)
		{
			bIsDouble1 = false;
		}
		else if (bd1.LineStyle == CellBorderType.Double)
		{
			bIsDouble1 = true;
		}
		else
		{
			bIsDouble1 = false;
		}

		int compareResult = CompareDoublesAdjusted(bIsDouble, bIsDouble1);

		if (GetBorderLineWeight(bd) == 3 || GetBorderLineWeight(bd1) == 3)
		{
			return (compareResult);
		}
		if (GetBorderLineWeight(bd) == 2 || GetBorderLineWeight(bd1) == 2)
		{
			return (compareResult);
		}
		if (GetBorderLineWeight(bd) == 1 || GetBorderLineWeight(bd1) == 1)
		{
			return (compareResult * (float)0.5);
		}
		if (GetBorderLineWeight(bd) == 0.5f || GetBorderLineWeight(bd1) == 0.5f)
		{
			return (compareResult * (float)0.25);
		}
		return 0;

	}

	/// <summary>
	/// Gets the difference of two cells' border.
	/// </summary>
	/// <param name="cells">The cell collection</param>
	/// <param name="rowe"> The row index of the left top cell</param>
	/// <param name="cole">The column index of the left top cell</param>
	/// <param name="rows">The row index of the right bottom cell</param>
	/// <param name="cols">The columns index of the right bottom cell</param>
	/// <param name="bt1">The cell border to compare</param>
	/// <param name="rowe1">left top cell's 3rd related cell's row index</param>
	/// <param name="cole1">left top cell's 3rd related cell's column index</param>
	/// <param name="bt2">The 3rd border that need compare</param>
	/// <returns>The difference</returns>
	internal static float ComputeJoinedCornerBorderWidth(Cells cells, int rowe, int cole, int rows, int cols
		, BorderType bt1, int rowe1, int cole1
		, BorderType bt2
		)
	{
		Cell cell = null;
		Cell cell1 = null;
		Cell cell2 = null;

		Border bd = null;
		Border bd1 = null;
		Border bd2 = null;

		cell = null;
		cell1 = null;
		cell2 = null;

		switch (bt1)
		{
			case BorderType.LeftBorder:
				//For left cell, get the left border
				cell = cells.CheckCell(rowe, cole);
				if (cell != null)
				{
					bd = GetBorder(cell, BorderType.LeftBorder);
				}
				else
				{
					cell = cells.CheckCell(rowe, cole - 1);
					bd = GetBorder(cell, BorderType.RightBorder);
				}
				
				//For right cell, get the left border
				cell1 = cells.CheckCell(rows, cols);
				if (cell1 != null)
				{
					bd1 = GetBorder(cell1, BorderType.LeftBorder);
				}
				else
				{
					cell1 = cells.CheckCell(rows, cols - 1);
					bd1 = GetBorder(cell1, BorderType.RightBorder);
				}
				break;
			case BorderType.TopBorder:
				//For left cell, get the top border
				cell = cells.CheckCell(rowe, cole);
				if (cell != null)
				{
					bd = GetBorder(cell, BorderType.TopBorder);
				}
				else
				{
					cell = cells.CheckCell(rowe - 1, cole);
					bd = GetBorder(cell, BorderType.BottomBorder);
				}

				//For right cell, get the top border
				cell1 = cells.CheckCell(rows, cols);
				if (cell1 != null)
				{
					bd1 = GetBorder(cell1, BorderType.TopBorder);
				}
				else
				{
					cell1 = cells.CheckCell(rows - 1, cols);
					bd1 = GetBorder(cell1, BorderType.BottomBorder);
				}
				break;
			case BorderType.RightBorder:
				//For left cell, get the right border
				cell = cells.CheckCell(rowe, cole);
				if (cell != null)
				{
					bd = GetBorder(cell, BorderType.RightBorder);
				}
				else
				{
					cell = cells.CheckCell(rowe, cole + 1);
					bd = GetBorder(cell, BorderType.LeftBorder);
				}  

				//For right cell, get the right border
				cell1 = cells.CheckCell(rows, cols);
				if (cell1 != null)
				{
					bd1 = GetBorder(cell1, BorderType.RightBorder);
				}
				else
				{
					cell1 = cells.CheckCell(rows, cols + 1);
					bd1 = GetBorder(cell1, BorderType.LeftBorder);
				}   
				
				break;
			case BorderType.BottomBorder:
				//For left cell, get the bottom border
				cell = cells.CheckCell(rowe, cole);
				if (cell != null)
				{
					bd = GetBorder(cell, BorderType.BottomBorder);
				}
				else
				{
					cell = cells.CheckCell(rowe + 1, cole);
					bd = GetBorder(cell, BorderType.TopBorder);
				}

				//For right cell, get the bottom border
				cell1 = cells.CheckCell(rows, cols);
				if (cell1 != null)
				{
					bd1 = GetBorder(cell1, BorderType.BottomBorder);
				}
				else
				{
					cell1 = cells.CheckCell(rows + 1, cols);
					bd1 = GetBorder(cell1, BorderType.TopBorder);
				}
				break;
				
			default:break;
		}

		switch (bt2)
		{
			case BorderType.LeftBorder:
				cell2 = cells.CheckCell(rowe1, cole1);
				if (cell2 != null)
				{
					bd2 = GetBorder(cell2, BorderType.LeftBorder);
				}
				else
				{
					cell2 = cells.CheckCell(rowe1, cole1 - 1);
					bd2 = GetBorder(cell2, BorderType.RightBorder);
				}  
				break;
			case BorderType.TopBorder:
				cell2 = cells.CheckCell(rowe1, cole1);
				if (cell2 != null)
				{
					bd2 = GetBorder(cell2, BorderType.TopBorder);
				}
				else
				{
					cell2 = cells.CheckCell(rowe1 - 1, cole1);
					bd2 = GetBorder(cell2, BorderType.BottomBorder);
				}  
				break;
			case BorderType.RightBorder:
				cell2 = cells.CheckCell(rowe1, cole1);
				if (cell2 != null)
				{
					bd2 = GetBorder(cell2, BorderType.RightBorder);
				}
				else
				{
					cell2 = cells.CheckCell(rowe1, cole1 + 1);
					bd2 = GetBorder(cell2, BorderType.LeftBorder);
				} 
				break;
			case BorderType.BottomBorder:
				cell2 = cells.CheckCell(rowe1, cole1);
				if (cell2 != null)
				{
					bd2 = GetBorder(cell2, BorderType.BottomBorder);
				}
				else
				{
					cell2 = cells.CheckCell(rowe1 + 1, cole1);
					bd2 = GetBorder(cell2, BorderType.TopBorder);
				} 
				break;
			default:break;
		}
		// The border types are passed along but the resolver does not use them in its result.
		return ResolveJoinedBorderWidth(bd, bd1
			, bt1, bd2
			, bt2
			);
	}


	internal static float ResolveJoinedBorderWidth(Border cbd, Border cbd1, BorderType bt1, Border cbd2, BorderType bt2)
	{
		bool bIsDouble = false;
		bool bIsDouble1 = false;
		bool bIsDouble2 = false;

		if(cbd== null)
			bIsDouble = false;
		else if(cbd.LineStyle == CellBorderType.Double)
			bIsDouble = true;
		else
			bIsDouble = false;

		if(cbd1== null)
			bIsDouble1 = false;
		else if(cbd1.LineStyle == CellBorderType.Double)
			bIsDouble1 = true;
		else
			bIsDouble1 = false;

		if(cbd2== null)
			bIsDouble2 = false;
		else if(cbd2.LineStyle == CellBorderType.Double)
			bIsDouble2 = true;
		else
			bIsDouble2 = false;

		int compareResult = CompareJoinedDoubles(bIsDouble, bIsDouble1, bIsDouble2);
		// Weight order matters: the heaviest of the two borders sets the scale, so double and
		// thick give the full result, thin half and dashed styles a quarter.
		if(GetBorderLineWeight(cbd) == 3|| GetBorderLineWeight(cbd1) == 3)
		{
			return compareResult;
		}
		if(GetBorderLineWeight(cbd) == 2|| GetBorderLineWeight(cbd1) == 2)
		{
			return compareResult;
		}
		if(GetBorderLineWeight(cbd) == 1 || GetBorderLineWeight(cbd1) == 1)
		{
			return compareResult*(float)0.5;
		}
		if(GetBorderLineWeight(cbd) == 0.5f || GetBorderLineWeight(cbd1) == 0.5f)
		{
			return compareResult*(float)0.25;
		}
		// Reached when neither border exists or both have a style with no weight.
		return 0;
	}

	/// <summary>
	/// Gets the border weight.
	/// </summary>
	/// <param name="bd">A border</param>
	/// <returns>The weight of the border</returns>
	internal static float GetBorderLineWeight(Border bd)
	{
		if (bd == null)
		{
			return 0;
		}
		switch (bd.LineStyle)
		{
			case CellBorderType.Dashed:
			case CellBorderType.Dotted:
			case CellBorderType.Hair:
			case CellBorderType.DashDot:
			case CellBorderType.DashDotDot:
			case CellBorderType.SlantedDashDot: return (float)0.5;
			case CellBorderType.Thin:
			case CellBorderType.Medium:
			case CellBorderType.MediumDashed:
			case CellBorderType.MediumDashDot: return 1;
			case CellBorderType.Thick: return 2;
			case CellBorderType.Double: return 3;
			default: return 0;
		}
	}

	/// <summary>
	/// Gives -1 only when the second border is double and the first is not; every other case gives
	/// 0.
	/// </summary>
	private static int CompareDoubles(bool bIsDouble, bool bIsDouble1)
	{
		if (!bIsDouble && !bIsDouble1)
		{
			return 0;
		}
		if (bIsDouble && !bIsDouble1)
		{
			return 0;
		}
		if (bIsDouble)
		{
			if (bIsDouble1)
			{
				return 0;
			}
		}
		if (!bIsDouble)
		{
			if (bIsDouble1)
			{
				return -1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Gives -1 only when the first border is double and the second is not; the mirror of the
	/// unadjusted comparison.
	/// </summary>
	private static int CompareDoublesAdjusted(bool bIsDouble, bool bIsDouble1)
	{
		if (!bIsDouble && !bIsDouble1)
		{
			return 0;
		}
		if (bIsDouble && !bIsDouble1)
		{
			return -1;
		}
		if (bIsDouble)
		{
			if (bIsDouble1)
			{
				return 0;
			}
		}
		if (!bIsDouble)
		{
			return 0;
		}
		return 0;
	}

	/// <summary>
	/// With no doubles among the first two, the third decides between -1 and 1; exactly one double
	/// gives -1 and two give 0.
	/// </summary>
	private static int CompareCornerDoubles(bool bIsDouble,bool bIsDouble1,bool bIsDouble2)
	{
		if(!bIsDouble && !bIsDouble1)
		{
			if(bIsDouble2) return -1;
			return 1;
		}
		if(bIsDouble && !bIsDouble1
			|| !bIsDouble && bIsDouble1)
		{
			return -1;
		}
		if(bIsDouble && bIsDouble1)
		{
			return 0;
		}
		return 1;
	}

	/// <summary>
	/// Counts doubles among three borders: none gives -1, one gives 0 only if it is the third, two
	/// or more give 1.
	/// </summary>
	private static int CompareJoinedDoubles(bool bIsDouble,bool bIsDouble1,bool bIsDouble2)
	{
		int nDoubleCount = 0;
		if(bIsDouble) 
			nDoubleCount ++;
		if(bIsDouble1) 
			nDoubleCount ++;
		if(bIsDouble2) 
			nDoubleCount ++;
		
		if(nDoubleCount == 0)
			return -1;
		if(nDoubleCount == 1 && !bIsDouble2)
			return -1;
		if(nDoubleCount == 1 && bIsDouble2)
			return 0;
		if(nDoubleCount >= 2)
			return 1;
		
		return 0;
	}	
}
