/*
 * Exposes an OLE object embedded in a worksheet as an attachment with position, size, preview
 * image and link details. Every member reads or writes the wrapped OleObject directly, so changes
 * reach the workbook at once. The shape holds its position in pixels, which is converted to points
 * on each read and write. Sizes are read and written in points with no conversion.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Search;
using System;

namespace GalnoRas.Watermark.Contents.Spreadsheet;

public class SpreadsheetAttachment : Attachment, ITwoDObject
{
	private OleObject oleObject;

	/// <summary>
	/// Position of the OLE object in its sheet collection when this wrapper was created.
	/// </summary>
	private int index;

	public override byte[] Content => GetOleObject().ObjectData;

	public byte[] PreviewImageContent
	{
		get
		{
			return GetOleObject().ImageData;
		}
		set
		{
			try
			{
				GetOleObject().ImageData = value;
			}
			catch (CellsException e)
			{
				HandleCellsException(e);
			}
		}
	}

	public bool IsLink => GetOleObject().IsLink;

	public string SourceFullName => GetOleObject().ObjectSourceFullName;

	public string AlternativeText
	{
		get
		{
			return ((Shape)GetOleObject()).AlternativeText;
		}
		set
		{
			((Shape)GetOleObject()).AlternativeText = value;
		}
	}

	internal OleObject GetOleObject()
	{
		return oleObject;
	}

	private void SetOleObject(OleObject value)
	{
		oleObject = value;
	}

	internal int GetIndex()
	{
		return index;
	}

	private void SetIndex(int value)
	{
		index = value;
	}

	internal SpreadsheetAttachment(OleObject oleObject, int index)
	{
		SetIndex(index);
		SetOleObject(oleObject);
	}

	/// <summary>
	/// Always throws. An invalid-data error from the library becomes ArgumentException and any
	/// other code is rethrown unchanged, so control never returns to the caller.
	/// </summary>
	internal static void HandleCellsException(CellsException exception)
	{
		if (exception.Code == ExceptionType.InvalidData)
		{
			throw new ArgumentException(StringLookup.Get(1145197046));
		}
		throw exception;
	}

	internal void ValidateObjectType()
	{
		// Rejects an object whose image type is the enum's zero value.
		if (GetOleObject().ImageType == (ImageType)0)
		{
			throw new ArgumentException(StringLookup.Get(1145197046));
		}
	}

	private void ValidateValue(double value)
	{
		ArgumentChecker.CheckNotLessThan(StringLookup.Get(1145195239), value, 0.0);
	}

	public double X
	{
		get
		{
			return UnitConverter.PixelsToPoints(((Shape)GetOleObject()).X, Dimension.Width);
		}
		set
		{
			// A negative coordinate is refused before conversion. Otherwise the point value is
			// turned into pixels and rounded to an integer, because the shape stores whole pixels.
			ValidateValue(value);
			((Shape)GetOleObject()).X = AngleConverter.RoundToInt(UnitConverter.PointsToPixels(value, Dimension.Width));
		}
	}

	public double Y
	{
		get
		{
			return UnitConverter.PixelsToPoints(((Shape)GetOleObject()).Y, Dimension.Height);
		}
		set
		{
			ValidateValue(value);
			((Shape)GetOleObject()).Y = AngleConverter.RoundToInt(UnitConverter.PointsToPixels(value, Dimension.Height));
		}
	}

	public double Width
	{
		get
		{
			return ((Shape)GetOleObject()).WidthPt;
		}
		set
		{
			ValidateValue(value);
			((Shape)GetOleObject()).WidthPt = value;
		}
	}

	public double Height
	{
		get
		{
			return ((Shape)GetOleObject()).HeightPt;
		}
		set
		{
			ValidateValue(value);
			((Shape)GetOleObject()).HeightPt = value;
		}
	}
}
