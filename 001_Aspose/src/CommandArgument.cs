/*
 * Holds one command argument as a kind, a value and a data type, and writes the value encoded by
 * that type followed by a marker for the kind. When no data type is given, one is chosen from the
 * kind through a fixed table.
 */
using System;

internal sealed class CommandArgument
{
	private readonly ArgumentKind kind;

	private readonly object value;

	private readonly DataTypeCode dataType;

	internal CommandArgument(ArgumentKind kind, object value, DataTypeCode dataType)
	{
		this.kind = kind;
		this.value = value;
		this.dataType = dataType;
	}

	internal CommandArgument(ArgumentKind kind, object value)
	{
		this.kind = kind;
		this.value = value;
		dataType = GetDefaultDataType(kind);
	}

	/// <summary>
	/// The value is written first and the kind marker second, so reordering these calls changes the
	/// output bytes.
	/// </summary>
	internal void Write(BinaryPropertyWriter writer)
	{
		writer.WriteValue(value, dataType);
		writer.WriteExtendedMarker(kind);
	}

	/// <summary>
	/// Maps each supported kind to its wire type: enumeration-like settings to Ubyte, counts and
	/// sizes to Uint16, StreamDataLength to Uint32, angles and sizes of characters to Real32,
	/// coordinate pairs to the Xy codes, and names, colors and spacing or text runs to array codes.
	/// For example, PenWidth gives Uint16 and Point gives Sint16Xy. Any other kind throws
	/// NotSupportedException, so adding an ArgumentKind needs a case here unless every caller
	/// passes a data type through the three-argument constructor.
	/// </summary>
	private static DataTypeCode GetDefaultDataType(ArgumentKind kind)
	{
		switch (kind)
		{
		case ArgumentKind.ColorSpace:
		case ArgumentKind.NullBrush:
		case ArgumentKind.NullPen:
		case ArgumentKind.MediaSize:
		case ArgumentKind.MediaSource:
		case ArgumentKind.Orientation:
		case ArgumentKind.CustomMediaSizeUnits:
		case ArgumentKind.SimplexPageMode:
		case ArgumentKind.LineCapStyle:
		case ArgumentKind.LineJoinStyle:
		case ArgumentKind.ClipRegion:
		case ArgumentKind.ClipMode:
		case ArgumentKind.ColorDepth:
		case ArgumentKind.ColorMapping:
		case ArgumentKind.CompressMode:
		case ArgumentKind.DataOrg:
		case ArgumentKind.Measure:
		case ArgumentKind.SourceType:
		case ArgumentKind.ErrorReport:
		case ArgumentKind.FontFormat:
			return DataTypeCode.Ubyte;
		case ArgumentKind.PageCopies:
		case ArgumentKind.DashOffset:
		case ArgumentKind.MiterLength:
		case ArgumentKind.PenWidth:
		case ArgumentKind.BlockHeight:
		case ArgumentKind.SourceHeight:
		case ArgumentKind.SourceWidth:
		case ArgumentKind.StartLine:
		case ArgumentKind.CharCode:
		case ArgumentKind.CharDataSize:
		case ArgumentKind.FontHeaderLength:
		case ArgumentKind.SymbolSet:
			return DataTypeCode.Uint16;
		case ArgumentKind.StreamDataLength:
			return DataTypeCode.Uint32;
		case ArgumentKind.CharAngle:
		case ArgumentKind.CharSize:
		case ArgumentKind.CharBoldValue:
			return DataTypeCode.Real32;
		case ArgumentKind.DestinationSize:
		case ArgumentKind.UnitsPerMeasure:
			return DataTypeCode.Uint16Xy;
		case ArgumentKind.PageOrigin:
		case ArgumentKind.EndPoint:
		case ArgumentKind.Point:
		case ArgumentKind.ControlPoint1:
		case ArgumentKind.ControlPoint2:
			return DataTypeCode.Sint16Xy;
		case ArgumentKind.PageScale:
		case ArgumentKind.CustomMediaSize:
		case ArgumentKind.CharScale:
		case ArgumentKind.CharShear:
			return DataTypeCode.Real32Xy;
		case ArgumentKind.RGBColor:
		case ArgumentKind.StreamName:
		case ArgumentKind.FontName:
			return DataTypeCode.UbyteArray;
		case ArgumentKind.LineDashStyle:
		case ArgumentKind.TextData:
			return DataTypeCode.Uint16Array;
		case ArgumentKind.XSpacingData:
		case ArgumentKind.YSpacingData:
			return DataTypeCode.Sint16Array;
		default:
			throw new NotSupportedException(StringTable.xjd(-301250795) + kind);
		}
	}
}
