/*
 * Applies hard-coded font corrections. The first AdjustSize widens or scales a width by font name,
 * cell alignment and wrapping. The double overload swaps specific measured values for corrected
 * ones. The two string overloads return a replacement size, or -1 when no rule matches.
 */
using Aspose.Cells;

internal sealed class FontSizeAdjuster
{
	/// <summary>
	///  * Handling TextLen
	///  
	/// </summary>
	internal static float AdjustSize(float width, Aspose.Cells.Font font, float step, ShapeVisitor visitor, WorksheetCellModel cell)
	{
	  var name = font.Name;
	  if (name.Equals("Geneva"))
	  {
		// Example: a width of 30 becomes 20.
		width = width * 2.0f / 3.0f;
	  }
	  else
	  {
		if (name.Equals("Monotype.com"))
		{
		  // Monotype.com returns here in every case except a FontFormatting visitor at DoubleSize
		  // 7, which continues to the later checks.
		  if (!(visitor is FontFormatting) || font.DoubleSize != 7.0)
		  {
			// Top alignment adds one step and wrapping adds another, so width 10 with step 2
			// becomes 14.
			if (cell.CellStyle() != null && cell.CellStyle().VerticalAlignment == TextAlignmentType.Top)
			{
			  width = width + step;
			  if (cell.CellStyle().IsTextWrapped)
			  {
				width = width + step;
			  }
			}
			return width;
		  }
		}
		if (name.Equals("Micro Sans Serif") && font.DoubleSize == 5.0)
		{
		  if (cell.CellStyle() != null)
		  {
			if (cell.CellStyle().VerticalAlignment == TextAlignmentType.Top)
			{
			  if (cell.CellStyle().IsTextWrapped)
			  {
				width = width + step;
			  }
			}
		  }
		}
		else
		{
		  if (name.Equals("Monaco"))
		  {
			width = width * 2.7f;
		  }
		  else
		  {
			if (name.Equals("Courier"))
			{
			  width = width + 1.25f * step;
			}
			else
			{
			  // Unlike the other names, this one is compared after the FontCatalog lookup.
			  if (FontCatalog.atnc().amyb(name).Equals("Courier New"))
			  {
				width = width * 1.125f + step;
			  }
			  else
			  {
				if (visitor is DocumentRenderer && name.Equals("Comic Sans"))
				{
				  width = width + 2.0f * step;
				}
			  }
			}
		  }
		}
	  }
	  return width;
	}

	internal static float AdjustSize(string name, float size, float scale)
	{
	  // Exact float equality, so only these literal values match.
	  if (size == 6.48f && scale == 1.0f)
	  {
		if (name.Equals("Micro Sans Serif"))
		{
		  return 0.0f;
		}
	  }
	  if (size == 6.96f && name.Equals("Courier"))
	  {
		return 2.2f;
	  }
	  if (size == 10.0f && name.Equals("Copperplate"))
	  {
		return 8.0f;
	  }
	  return (-1.0f);
	}

	internal static double AdjustSize(double value, Aspose.Cells.Font font, double scale)
	{
	  if (value == 14.1)
	  {
		return 13.97;
	  }
	  if (value == 12.95)
	  {
		return 12.87;
	  }
	  if (value == 18.6)
	  {
		return 18.5;
	  }
	  if (value == 20.1)
	  {
		return 19.96;
	  }
	  if (value == 15.6)
	  {
		return 15.5;
	  }
	  if (value == 17.1)
	  {
		return 16.97;
	  }
	  if (value == 21.95)
	  {
		return 21.92;
	  }
	  if (value == 15.95)
	  {
		return 15.94;
	  }
	  // Reached only when no exact value above matched; for example, value 12 with scale 1.2 gives
	  // 12 * 0.96 / 1.2 = 9.6.
	  if (value <= 12.75)
	  {
		if (font.Name.Equals("ËÎÌå AJ2312.12"))
		{
		  if (font.Size == 11)
		  {
			return value * 0.96 / scale;
		  }
		}
	  }
	  return value;
	}

	internal static float AdjustSize(string name, double size)
	{
	  if (size == 6.5)
	  {
		if (name == "Micro Sans Serif")
		{
		  return 12.0f;
		}
	  }
	  if (size == 8.0)
	  {
		if (name == "Micro Sans Serif")
		{
		  return 14.0f;
		}
	  }
	  if (size == 7.5)
	  {
		if (name == "Monotype.com")
		{
		  return 13.0f;
		}
	  }
	  return (-1.0f);
	}
}
