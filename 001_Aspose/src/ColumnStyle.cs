using Aspose.Cells;
using System.Runtime.CompilerServices;

/// <summary>
/// Represents the column width with Excel system unit.
/// </summary>
internal sealed class ColumnStyle
{
	private double width;

	private string widthLabel;

	private PageBreakMode widthUnit;

	internal double GetWidth()
	{
		return width;
	}

	internal void SetWidth(double value)
	{
		width = value;
	}

	internal string GetWidthLabel()
	{
		return widthLabel;
	}

	internal void SetWidthLabel(string value)
	{
		widthLabel = value;
	}

	internal PageBreakMode GetWidthUnit()
	{
		return widthUnit;
	}

	internal void SetWidthUnit(PageBreakMode value)
	{
		widthUnit = value;
	}

	/// <summary>
	/// Determines whether the width information is equals to the specified
	///
	///     column's width information.
	/// </summary>
	/// <param name="size">The spacified column width.</param>
	/// <param name="type">The spacified column width type.</param>
	/// <returns> <c>true</c> if the width information is equals; otherwise, <c>false</c></returns>
	internal bool MatchesColumn(Column column, double size, PageBreakMode type)
	{
		// column is not consulted. Widths must be exactly equal as doubles, and widthLabel is not
		// compared.
		if (width != size)
		{
			return false;
		}
		if (widthUnit != type)
		{
			return false;
		}
		return true;
	}

	internal ColumnStyle()
	{
		widthUnit = PageBreakMode.Auto;
	}

	/// <summary>
	///
	///     Constructor with pixel information.
	/// </summary>
	internal ColumnStyle(Aspose.Cells.Cells cells, int widthPix)
	{
		// widthUnit is not assigned here, so it keeps the enum's default value. The label is a
		// fixed prefix followed by the pixel count.
		width = cells.StandardWidthInch;
		widthLabel = StringTable.GetString(-301453645) + ConversionHelper.FormatInt(widthPix);
	}

	/// <summary>
	///
	///     Constructor with speccificed column width informaiton.
	/// </summary>
	internal ColumnStyle(Column column, double size, PageBreakMode type)
	{
		// widthLabel stays null with this constructor.
		width = size;
		widthUnit = type;
	}
}
