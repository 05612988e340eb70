/*
 * Builds a 20-byte record tagged 4105 that describes a chart series marker. The constructor sets
 * defaults, and WriteMarker overwrites fields from a Marker. Bytes 0–2 and 4–6 hold the foreground
 * and background RGB, byte 8 the shape code and byte 10 the flag bits. Bytes 12 and 14 hold the
 * palette indices, and bytes 16–17 hold the size times 20.
 */
using System;
using System.Drawing;
using Aspose.Cells.Charts;

/// <summary>
/// 系列标记数据包。
/// </summary>
internal sealed class MarkerRecordWriter : TaggedBlock
{
	#region 字段

	/// <summary>
	/// 颜色表
	/// </summary>
	private ColorPalette2 palette;

	/// <summary>
	///  构造函数
	/// </summary>
	/// <param name="palette">颜色表</param>
	internal MarkerRecordWriter(ColorPalette2 palette)
	{
		this.SetTag((short)4105);
		this.palette = palette;
		this.SetSize(20);
		this.Data = new byte[20];
		// Defaults: flag bit 0 set, both palette indices 77, and a size field of 60, which is what
		// SetMarkerSize writes for size 3.
		this.Data[10] = 1;
		this.Data[12] = 77;
		this.Data[14] = 77;
		this.Data[16] = 60;
	}

	#endregion

	#region 方法

	/// <summary>
	/// 为数据标记赋值
	/// </summary>
	/// <param name="marker">标记</param>
	/// <param name="index">Series 索引</param>
	internal void WriteMarker(Marker marker, int index)
	{
		if (marker.MarkerStyle == ChartMarkerType.Automatic)
		{
			// Bit 0 stays set only when the style and both colour types are automatic and ccjo is
			// true; any other case clears it.
			if(marker.ForegroundColorSetType != FormattingType.Automatic || marker.BackgroundColorSetType != FormattingType.Automatic || !marker.ccjo)
			{
				this.Data[10] &= 0xFE;
			}
			else
			{
				this.Data[10] |= 0x1;
			}
		}
		else
		{
			this.Data[10] &= 0xFE; 
		}
		switch (marker.ForegroundColorSetType)
		{
			case(FormattingType.Automatic):
				// Automatic colours cycle through the palette by series index: index 0 gives 32,
				// and index 30 gives 62 % 56 = 6.
				this.Data[12] = (byte)((32 + index) % 56);
				break;
			case(FormattingType.Custom):
				// An empty custom colour leaves the previous RGB bytes and index in place.
				if(!ColorHelper2.IsEmptyColor(marker.ForegroundColor))
				{
					int v = palette.FindPaletteIndex(marker.ForegroundColor);
					this.SetForegroundColor(marker.ForegroundColor, v);
				}
				break;
			case(FormattingType.None):
				// Bits 0x20 and 0x10 are only ever set here, so a second WriteMarker call on the
				// same instance keeps them.
				this.Data[10] |= 0x20;
				break;
			default:
				break;
		}
		switch (marker.BackgroundColorSetType)
		{
			case(FormattingType.Automatic):
				this.Data[14] = (byte)((32 + index) % 56);
				break;
			case(FormattingType.Custom):
				if(!ColorHelper2.IsEmptyColor(marker.BackgroundColor))
				{
					int v = palette.FindPaletteIndex(marker.BackgroundColor);
					this.SetBackgroundColor(marker.BackgroundColor, v);
				}
				break;
			case(FormattingType.None):
				this.Data[10] |= 0x10; 
				break;
			default:
				break;
		}
		this.SetMarkerType(marker.MarkerStyle, index);
		this.SetMarkerSize(marker.MarkerSize);
	}

	/// <summary>
	/// 设置颜色
	/// </summary>
	/// <param name="color">颜色</param>
	/// <param name="index">索引</param>
	private void SetForegroundColor(Color color, int index)
	{
		// A colour not found in the palette (-1) falls back to the nearest entry, and the exact
		// RGB is still written.
		if(index == -1)
		{
			index = palette.FindNearestIndex(color);
		}
		this.Data[0] = color.R;
		this.Data[1] = color.G;
		this.Data[2] = color.B;
		this.Data[12] = (byte)index;
	}

	/// <summary>
	/// 设置背景颜色
	/// </summary>
	/// <param name="color">颜色</param>
	/// <param name="index">索引</param>
	private void SetBackgroundColor(Color color, int index)
	{
		if(index == -1)
		{
			index = palette.FindNearestIndex(color);
		}
		this.Data[4] = color.R;
		this.Data[5] = color.G;
		this.Data[6] = color.B;
		this.Data[14] = (byte)index;
	}

	/// <summary>
	/// 设置尺寸
	/// </summary>
	/// <param name="size">尺寸</param>
	private void SetMarkerSize(int size)
	{
		// Writes the low two bytes of size × 20 in the machine's byte order: size 7 writes 140,
		// and sizes above 3276 lose their high bits.
		Array.Copy(BitConverter.GetBytes(size * 20),0,this.Data,16,2);
	}

	/// <summary>
	/// 修正标记。
	/// </summary>
	/// <param name="type">类型</param>
	/// <param name="index">索引</param>
	private void SetMarkerType(ChartMarkerType type, int index)
	{
		if(type == ChartMarkerType.Automatic)
		{
			type = this.GetDefaultMarkerType(index);
		}
		// Shapes not listed leave byte 8 unchanged, and Diamond shares code 2 with the automatic
		// case.
		switch(type)
		{
			case(ChartMarkerType.Automatic):
				this.Data[8] = 2;
				break;
			case(ChartMarkerType.Circle):
				this.Data[8] = 8;
				break;
			case(ChartMarkerType.Dash):
				this.Data[8] = 7;
				break;
			case(ChartMarkerType.Diamond):
				this.Data[8] = 2;
				break;
			case(ChartMarkerType.Dot):
				this.Data[8] = 6;
				break;
			case(ChartMarkerType.None):
				this.Data[8] = 0;
				break;
			case(ChartMarkerType.Square):
				this.Data[8] = 1;
				break;
			case(ChartMarkerType.SquarePlus):
				this.Data[8] = 9;
				break;
			case(ChartMarkerType.SquareStar):
				this.Data[8] = 5;
				break;
			case(ChartMarkerType.SquareX):
				this.Data[8] = 4;
				break;
			case(ChartMarkerType.Triangle):
				this.Data[8] = 3;
				break;
		}
	}

	/// <summary>
	/// 求默认的标记。
	/// </summary>
	/// <param name="index">索引</param>
	/// <returns>类型</returns>
	private ChartMarkerType GetDefaultMarkerType(int index)
	{
		if(index == -1)
		{
			return ChartMarkerType.Square;
		}
		// Non-negative indices cycle through nine shapes: 0 becomes 2 (Diamond) and 10 becomes 3
		// (Square). A negative index other than -1 stays negative after % and falls to None.
		index %= 9;
		index += 2;
		switch(index)
		{
			case 2:
				return ChartMarkerType.Diamond;
			case 3:
				return ChartMarkerType.Square;
			case 4:
				return ChartMarkerType.Triangle;
			case 5:
				return ChartMarkerType.SquareX;
			case 6:
				return ChartMarkerType.SquareStar;
			case 7:
				return ChartMarkerType.Circle;
			case 8:
				return ChartMarkerType.SquarePlus;
			case 9:
				return ChartMarkerType.Dot;
			case 10:
				return ChartMarkerType.Dash;
			default:
				return ChartMarkerType.None;
		}
	}

	#endregion
}
