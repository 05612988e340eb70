/*
 * Holds several independent helpers: a four-channel color kept as 0–255 integers or 0–1 floats, a
 * codec that parses a token chain into a name/percentage list and expands function references,
 * render event arguments that build a segment cache on first use, a stack command that offsets the
 * current point, a glyph encoder that writes outline data into three in-memory byte streams,
 * dictionary helpers, and several fixed-result overrides. The classes share no state; the only
 * common dependency is StringTable5, which supplies format strings, names and messages. The
 * encoder is the most involved part: WriteFeatures drives per-glyph writers, and callers read the
 * results through the three Get...Bytes methods.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;

/// <summary>
/// Components sit in the inherited ewls array in alpha, red, green, blue order; format records
/// whether they hold 0–255 integers or 0–1 floats, and that choice drives both the text form and
/// the Color conversion.
/// </summary>
internal sealed class ColorValue5 : ColorValue3
{
	private enum ComponentFormat
	{
		Byte,
		Float
	}

	private ComponentFormat format;

	internal ColorValue5(float alpha, float red, float green, float blue)
	{
		if (alpha < 0f || alpha > 1f || red < 0f || red > 1f || green < 0f || green > 1f || blue < 0f || blue > 1f)
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844207121L), alpha, red, green, blue));
		}
		format = ComponentFormat.Float;
		ewls = new float[4];
		ewls[0] = alpha;
		ewls[1] = red;
		ewls[2] = green;
		ewls[3] = blue;
	}

	internal ColorValue5(int alpha, int red, int green, int blue)
	{
		// Any one channel outside 0–255 rejects the whole color, and the message is formatted from
		// all four inputs.
		if (alpha < 0 || alpha > 255 || red < 0 || red > 255 || green < 0 || green > 255 || blue < 0 || blue > 255)
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844207121L), alpha, red, green, blue));
		}
		format = ComponentFormat.Byte;
		ewls = new float[4];
		// Integers are stored as floats; every value from 0 to 255 is exact in a float, so the
		// later casts back to int return the same numbers.
		ewls[0] = alpha;
		ewls[1] = red;
		ewls[2] = green;
		ewls[3] = blue;
	}

	/// <summary>
	/// Only Clone calls this; it skips validation and leaves ewls unset, so the caller must fill
	/// the array.
	/// </summary>
	private ColorValue5(ComponentFormat componentFormat)
	{
		format = componentFormat;
	}

	/// <summary>
	/// Float colors get a prefix, '#', alpha, a separator and then comma-separated red, green and
	/// blue in invariant culture; byte colors get '#' and all four channels back to back, each with
	/// the same integer format string and no separators.
	/// </summary>
	internal override string __nfacf423a96b7632d031facba()
	{
		checked
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			string prefix;
			if (format == ComponentFormat.Byte)
			{
				prefix = string.Empty;
			}
			else
			{
				prefix = StringTable5.Lookup(-844658781L);
			}
			System.Text.StringBuilder stringBuilder2 = stringBuilder.Append(prefix).Append('#');
			string str;
			if (format == ComponentFormat.Float)
			{
				str = ewls[0].ToString(StringTable5.Lookup(-845040315L), CultureInfo.InvariantCulture);
			}
			else
			{
				str = ((int)ewls[0]).ToString(StringTable5.Lookup(-844782588L));
			}
			stringBuilder2.Append(str).Append((format == ComponentFormat.Byte) ? string.Empty : StringTable5.Lookup(-844753871L));
			if (format == ComponentFormat.Byte)
			{
				stringBuilder.Append(((int)ewls[1]).ToString(StringTable5.Lookup(-844782588L))).Append(((int)ewls[2]).ToString(StringTable5.Lookup(-844782588L))).Append(((int)ewls[3]).ToString(StringTable5.Lookup(-844782588L)));
			}
			else
			{
				stringBuilder.Append(ewls[1].ToString(StringTable5.Lookup(-845040315L), CultureInfo.InvariantCulture)).Append(',').Append(ewls[2].ToString(StringTable5.Lookup(-845040315L), CultureInfo.InvariantCulture))
					.Append(',')
					.Append(ewls[3].ToString(StringTable5.Lookup(-845040315L), CultureInfo.InvariantCulture));
			}
			return stringBuilder.ToString();
		}
	}

	/// <summary>
	/// Byte colors map straight to Color.FromArgb; float colors pass through ConvertToColor, which
	/// also turns the unit alpha into a channel value.
	/// </summary>
	public override Color __na55c29a7816abba4f1fa36ad()
	{
		if (format != ComponentFormat.Byte)
		{
			return ConvertToColor(ewls[0], ewls[1], ewls[2], ewls[3]);
		}
		return Color.FromArgb((int)ewls[0], (int)ewls[1], (int)ewls[2], (int)ewls[3]);
	}

	/// <summary>
	/// Applies two 3×3 matrices in turn. For red 1, green 0, blue 0, the first gives x, y, z of
	/// about 0.577, 0.297, 0.027, and the second maps these back to about 1, 0, 0 before
	/// ToByteChannel turns each result into a channel.
	/// </summary>
	private static Color ConvertToColor(float alpha, float red, float green, float blue)
	{
		double x = (double)red * 0.5767309 + (double)green * 0.185554 + (double)blue * 0.1881852;
		double y = (double)red * 0.2973769 + (double)green * 0.6273491 + (double)blue * 0.0752741;
		double z = (double)red * 0.0270343 + (double)green * 0.0706872 + (double)blue * 0.9911085;
		int outRed = ColorValue3.ToByteChannel(x * 2.041369 + y * -0.5649464 + z * -0.3446944);
		int outGreen = ColorValue3.ToByteChannel(x * -0.969266 + y * 1.8760108 + z * 0.041556);
		int outBlue = ColorValue3.ToByteChannel(x * 0.0134474 + y * -0.1183897 + z * 1.0154096);
		return Color.FromArgb(ColorValue3.ToByteChannel(alpha), outRed, outGreen, outBlue);
	}

	/// <summary>
	/// The component array is cloned, not shared, so changing the copy's components leaves this
	/// instance unchanged.
	/// </summary>
	internal override ColorValue3 Clone()
	{
		EnsureNotFrozen();
		ColorValue5 copy = new ColorValue5(format);
		copy.ewls = (float[])ewls.Clone();
		return copy;
	}
}
/// <summary>
/// Reads a value made of names and percentages into a ValueList; one registered keyword instead
/// stands for the shared default value.
/// </summary>
internal sealed class ValueCodec : CodecBase
{
	/// <summary>
	/// Filled once by the static constructor with a single keyword mapped to the default value;
	/// ReadValue checks every kind-35 token against it.
	/// </summary>
	private static Registry2<CssValue> knownValues;

	[System.Runtime.CompilerServices.SpecialName]
	public override string Name()
	{
		return StringTable5.Lookup(-845016545L);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind3 TypeCode()
	{
		return (ValueKind3)89;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsComposite()
	{
		return false;
	}

	public override CssValue DefaultValue()
	{
		return Registry6.Defaults.emys;
	}

	public override Registry2<CssValue> KnownValues()
	{
		return knownValues;
	}

	/// <summary>
	/// Walks the chain through each token's next-token accessor, which is also the one checked
	/// against null by the keyword and percentage rules.
	/// </summary>
	public override CssValue ReadValue(Token4 token, ParseContext context)
	{
		ValueList list = new ValueList();
		while (token != null)
		{
			switch (token.__n8122039cc8f56f8135d1af73())
			{
			case 35:
				// A registered keyword must stand alone: if either linked-token accessor returns a
				// token, parsing throws; otherwise the default value is returned without building
				// a list.
				if (KnownValues().guzd(token.__nbdf3de18be5b39524ca52f8e()) != null)
				{
					if (token.__nf1d6064fea5ed108b9f77ad0() != null || token.__n9974b8eb284b77717ada0960() != null)
					{
						throw ParseErrors.fapb(token.__nbdf3de18be5b39524ca52f8e());
					}
					return Registry6.Defaults.emys;
				}
				list.hbeh(CssTextValue.CreateWide(token.__nbdf3de18be5b39524ca52f8e()));
				break;
			case 13:
				// Two adjacent percentage tokens throw, so a name is followed by at most one
				// percentage.
				if (token.__n9974b8eb284b77717ada0960() != null && token.__n9974b8eb284b77717ada0960().__n8122039cc8f56f8135d1af73() == 13)
				{
					throw ParseErrors.fapf(Name());
				}
				list.hbeh(new PercentageValue2(token.__n137516753794460db5f646f2(), 1));
				break;
			case 66:
				// Kind 66 ends parsing at once and returns this call's result in place of the list
				// collected so far.
				return CssValue2.dhno(token);
			default:
				throw ParseErrors.fapd(token.__n8122039cc8f56f8135d1af73());
			}
			token = token.__n9974b8eb284b77717ada0960();
		}
		return list;
	}

	/// <summary>
	/// Rewrites a parsed list into strict pairs: each primitive item is copied and followed by the
	/// next item when that item reports PrimitiveType 1, otherwise by a zero PercentageValue2. With
	/// the percentages reporting type 1, [a, 50%, b] becomes [a, 50%, b, 0].
	/// </summary>
	public override CssValue ExpandList(Element6 element, ParseContext context, DataType2 dataType, CssStyleDeclaration style, CssValue value, int depth)
	{
		if (value == Registry6.Defaults.emys)
		{
			return value;
		}
		ValueList list = (ValueList)value;
		ValueList result = new ValueList();
		for (int i = 0; i < list.Length; i = checked(i + 1))
		{
			if (list[i] is PrimitiveValue)
			{
				result.hbeh(list[i]);
				if (checked(i + 1) == list.Length || ((PrimitiveValue)list[checked(i + 1)]).PrimitiveType != 1)
				{
					result.hbeh(new PercentageValue2(0, 1));
					continue;
				}
				result.hbeh(list[checked(i + 1)]);
				i = checked(i + 1);
			}
			else
			{
				// Any non-primitive item is cast to FunctionCall; its first argument names a
				// declaration found through the context, whose tokens are read and expanded by the
				// same two methods and spliced in place. depth is passed through unchanged.
				PrimitiveValue name = (PrimitiveValue)((FunctionCall)list[i]).gomj()[0];
				lqr declaration = (lqr)context.eafu(context.eaft(name.GetStringValue()));
				ValueList expanded = (ValueList)ExpandList(element, context, dataType, style, ReadValue(declaration.cuna(), context), depth);
				foreach (CssValue item in expanded)
				{
					result.hbeh(item);
				}
			}
		}
		return result;
	}

	static ValueCodec()
	{
		knownValues = new Registry2<CssValue>();
		knownValues.guzc(StringTable5.Lookup(-844747028L), Registry6.Defaults.emys);
	}
}
/// <summary>
/// Brush, pen, clip and timestamp are fixed in the constructor through private setters; everything
/// about the primary item comes from a SegmentCollection built on first request.
/// </summary>
internal sealed class RenderContextArgs : EventArgs
{
	private readonly ExecutionContext context;

	private readonly CallSite callSite;

	private readonly Value2 value;

	private SegmentCollection cache;

	private wpf brush;

	private bpx pen;

	private Expression4 clip;

	private long timestamp;

	internal RenderContextArgs(ExecutionContext context, Expression4 clip, CallSite callSite, Value2 value, long timestamp, wpf brush, bpx pen)
	{
		this.context = context;
		SetClip(clip);
		this.callSite = callSite;
		this.value = value;
		SetTimestamp(timestamp);
		SetBrush(brush);
		SetPen(pen);
	}

	internal wpf GetBrush()
	{
		return brush;
	}

	private void SetBrush(wpf newBrush)
	{
		brush = newBrush;
	}

	internal bpx GetPen()
	{
		return pen;
	}

	private void SetPen(bpx newPen)
	{
		pen = newPen;
	}

	/// <summary>
	/// Built on the first call and reused afterwards; it is made from the context, the call site,
	/// the context's aldm and the value.
	/// </summary>
	internal SegmentCollection GetCache()
	{
		if (cache == null)
		{
			cache = new SegmentCollection(context, callSite, context.aldm, value);
		}
		return cache;
	}

	internal Expression4 GetClip()
	{
		return clip;
	}

	private void SetClip(Expression4 newClip)
	{
		clip = newClip;
	}

	internal CallSite GetSource()
	{
		return GetPrimaryItem().fjfa();
	}

	internal long GetTimestamp()
	{
		return timestamp;
	}

	private void SetTimestamp(long newTimestamp)
	{
		timestamp = newTimestamp;
	}

	/// <summary>
	/// GetSource, GetFormat and GetLayout all read the first segment through here, so whichever
	/// runs first triggers the cache build.
	/// </summary>
	internal uqe GetPrimaryItem()
	{
		return GetCache()[0];
	}

	internal wkm GetFormat()
	{
		return GetPrimaryItem().fjfc();
	}

	internal Value2 GetLayout()
	{
		return GetPrimaryItem().fjfe();
	}
}
[Serializable]
internal sealed class TranslateCommand : EmptyPayload, ISerializable
{
	public override string OperationName()
	{
		return StringTable5.Lookup(-845026523L);
	}

	private void InitializeOperandTypes()
	{
		coxn = new Type[2]
		{
			typeof(ActionTypeBase),
			typeof(ActionTypeBase)
		};
	}

	public override bool Execute(EvalStack stack)
	{
		// Without a current point an error is reported and nothing moves; the marker is released
		// on both paths.
		Nullable<PointF> nullable = stack.__n9ceaa4ac80af10b144b7e2f3().__n22d0a57dfc1c81944ef089fd();
		if (!nullable.HasValue)
		{
			DocumentItem.ReportError(stack, new PlaceholderOperator());
		}
		else
		{
			// The first operand read becomes the y offset and the second the x offset.
			ActionTypeBase offsetY = stack.PeekAsStringValue();
			ActionTypeBase offsetX = stack.PeekAsStringValue();
			// From a current point (10, 20) with x offset 5 and y offset -3, bjxd receives (15,
			// 17).
			stack.__n9ceaa4ac80af10b144b7e2f3().__n35f86d5dd72b665fdfbbca49().bjxd(nullable.Value.X + offsetX.__n45e1e132ab7d4f0057d922af(), nullable.Value.Y + offsetY.__n45e1e132ab7d4f0057d922af());
		}
		stack.ReleaseMarker();
		// Always returns true; failure goes through ReportError, not the result.
		return true;
	}
}
internal sealed partial class ObjectReference2 : ujj
{
	internal sealed class ObjectReferenceFactory : ujl
	{
		protected override ElementResult Create(ElementCursor cursor)
		{
			return new ObjectReference2(cursor, fhpf());
		}
	}

	/// <summary>
	/// Ignores index and returns tgc.fbfl for every input.
	/// </summary>
	public override int ResolveIndex(int index)
	{
		return tgc.fbfl;
	}

	public override int Count()
	{
		return 0;
	}

	/// <summary>
	/// Returns null rather than an empty iterator, so callers must check before iterating.
	/// </summary>
	public override IIterator<int> __n4bf72c49cd641c757a8fbee3()
	{
		return null;
	}
}
/// <summary>
/// Writes glyphs into three MemoryStreams: the opcode stream (counts, contour sizes, point flags,
/// coordinate bytes, composite data), the value stream (push arguments) and the literal stream (raw
/// instruction bytes). Bytes go straight to each BaseStream, so the writers' text buffering never
/// holds data.
/// </summary>
internal sealed class BinaryStreamEncoder
{
	/// <summary>
	/// When true, leading push instructions are moved into the value stream; when false,
	/// instructions are copied whole to the literal stream with a push count of 0.
	/// </summary>
	private readonly bool compressPushes;

	private readonly StreamWriter opcodeWriter;

	private readonly StreamWriter valueWriter;

	private readonly StreamWriter literalWriter;

	public BinaryStreamEncoder(bool compressPushes)
	{
		this.compressPushes = compressPushes;
		opcodeWriter = new StreamWriter(new MemoryStream());
		opcodeWriter.AutoFlush = true;
		valueWriter = new StreamWriter(new MemoryStream());
		valueWriter.AutoFlush = true;
		literalWriter = new StreamWriter(new MemoryStream());
		literalWriter.AutoFlush = true;
	}

	/// <summary>
	/// Reads each glyph by offset and length from the location table and writes them back to back;
	/// no separator is written, so a reader must decode each glyph fully to find the next.
	/// </summary>
	public void WriteFeatures(CharsetCodes codes)
	{
		xyr locations = (xyr)codes.dujm(jsi.ckiq);
		int count = locations.gbkd();
		ejo glyphs = (ejo)codes.dujm(jsi.ckip);
		for (int i = 0; i < count; i = checked(i + 1))
		{
			int offset = locations.gbke(i);
			int length = locations.gbkf(i);
			vhd glyph = glyphs.bhzp(offset, length);
			WriteGlyph(glyph);
		}
	}

	/// <summary>
	/// A null glyph or one whose azdl is 0 writes a contour count of 0; an IOException from the
	/// writers is rewrapped in a plain Exception.
	/// </summary>
	private void WriteGlyph(vhd glyph)
	{
		try
		{
			if (glyph == null || glyph.azdl() == 0)
			{
				WriteShort(0);
			}
			else if (glyph is byc)
			{
				WriteSimpleGlyph((byc)glyph);
			}
			else if (glyph is iqx)
			{
				WriteCompositeGlyph((iqx)glyph);
			}
		}
		catch (IOException innerException)
		{
			throw new Exception(StringTable5.Lookup(-844766925L), innerException);
		}
	}

	private void WriteInstructions(vhd glyph)
	{
		if (compressPushes)
		{
			WritePushInstructions(glyph);
			return;
		}
		int length = glyph.__n4fd3d257e8da2b6c89ddaff6();
		Write255UShort(opcodeWriter, 0);
		Write255UShort(opcodeWriter, length);
		if (length > 0)
		{
			glyph.__n844b8afac6e2ae7c9ce7d4a8().goyc(literalWriter);
		}
	}

	/// <summary>
	/// Layout per simple glyph: contour count, each contour's point count, all flag bytes, then all
	/// coordinate bytes, then instructions.
	/// </summary>
	private void WriteSimpleGlyph(byc glyph)
	{
		int contourCount = glyph.fndo();
		WriteShort(contourCount);
		checked
		{
			for (int i = 0; i < contourCount; i++)
			{
				// Only the first contour's count is reduced by one: contours of 4 and 3 points
				// write 3 and 3.
				Write255UShort(opcodeWriter, glyph.asut(i) - ((i == 0) ? 1 : 0));
			}
			// Coordinate bytes collect in this temporary stream while flag bytes go straight to
			// the opcode stream, so all flags precede all coordinates.
			StreamWriter streamWriter = new StreamWriter(new MemoryStream());
			streamWriter.AutoFlush = true;
			int lastX = 0;
			int lastY = 0;
			for (int j = 0; j < contourCount; j++)
			{
				int pointCount = glyph.asut(j);
				for (int k = 0; k < pointCount; k++)
				{
					int x = glyph.asuu(j, k);
					int y = glyph.asuv(j, k);
					// Deltas run across contour boundaries from an origin of (0, 0): points (10,
					// 0) then (10, 50) give (10, 0) then (0, 50).
					int dx = x - lastX;
					int dy = y - lastY;
					WriteTriplet(streamWriter, glyph.asuw(j, k), dx, dy);
					lastX = x;
					lastY = y;
				}
			}
			byte[] buffer = ((MemoryStream)streamWriter.BaseStream).ToArray();
			opcodeWriter.BaseStream.Write(buffer, 0, buffer.Length);
			if (contourCount > 0)
			{
				WriteInstructions(glyph);
			}
		}
	}

	private void WriteCompositeGlyph(iqx glyph)
	{
		bool hasInstructions = false;
		// -1 as the contour count marks a composite glyph; four 16-bit values follow.
		WriteShort(-1);
		WriteShort(glyph.fndp());
		WriteShort(glyph.fndr());
		WriteShort(glyph.fndq());
		WriteShort(glyph.fnds());
		for (int i = 0; i < glyph.cerd(); i++)
		{
			int flags = glyph.cerc(i);
			WriteShort(flags);
			// Overwritten for each component, so only the last component's flag decides whether
			// instructions are written.
			hasInstructions = ((flags & iqx.cequ) != 0);
			WriteShort(glyph.cere(i));
			if ((flags & iqx.ceqm) != 0)
			{
				WriteShort(glyph.cerf(i));
				WriteShort(glyph.cerg(i));
			}
			else
			{
				// The cast keeps only the low 8 bits of each argument.
				opcodeWriter.BaseStream.WriteByte((byte)glyph.cerf(i));
				opcodeWriter.BaseStream.WriteByte((byte)glyph.cerg(i));
			}
			if (glyph.cerh(i) != 0)
			{
				try
				{
					byte[] buffer = glyph.ceri(i);
					opcodeWriter.BaseStream.Write(buffer, 0, buffer.Length);
				}
				catch (IOException)
				{
				}
			}
		}
		if (hasInstructions)
		{
			WriteInstructions(glyph);
		}
	}

	/// <summary>
	/// Big-endian low 16 bits: 300 writes 1, 44 and -1 writes 255, 255.
	/// </summary>
	private void WriteShort(int value)
	{
		opcodeWriter.BaseStream.WriteByte((byte)(value >> 8));
		opcodeWriter.BaseStream.WriteByte((byte)value);
	}

	/// <summary>
	/// Values under 253 take one byte; 255 and 254 prefix one byte offset by 253 or 506; 253
	/// prefixes two big-endian bytes. 300 gives 255, 47; 600 gives 254, 94; 1000 gives 253, 3, 232.
	/// Negative input throws.
	/// </summary>
	private static void Write255UShort(StreamWriter writer, int value)
	{
		if (value < 0)
		{
			throw new InvalidOperationException();
		}
		if (value < 253)
		{
			writer.BaseStream.WriteByte((byte)value);
		}
		else if (value < 506)
		{
			writer.BaseStream.WriteByte(byte.MaxValue);
			writer.BaseStream.WriteByte((byte)(value - 253));
		}
		else if (value < 762)
		{
			writer.BaseStream.WriteByte(254);
			writer.BaseStream.WriteByte((byte)(value - 506));
		}
		else
		{
			writer.BaseStream.WriteByte(253);
			writer.BaseStream.WriteByte((byte)(value >> 8));
			writer.BaseStream.WriteByte((byte)value);
		}
	}

	/// <summary>
	/// A 250 byte marks a negative value, then the magnitude follows with thresholds 250, 500 and
	/// 756: -300 gives 250, 255, 50.
	/// </summary>
	private static void Write255Short(StreamWriter writer, int value)
	{
		int magnitude = Math.Abs(value);
		if (value < 0)
		{
			writer.BaseStream.WriteByte(250);
		}
		if (magnitude < 250)
		{
			writer.BaseStream.WriteByte((byte)magnitude);
		}
		else if (magnitude < 500)
		{
			writer.BaseStream.WriteByte(byte.MaxValue);
			writer.BaseStream.WriteByte((byte)(magnitude - 250));
		}
		else if (magnitude < 756)
		{
			writer.BaseStream.WriteByte(254);
			writer.BaseStream.WriteByte((byte)(magnitude - 500));
		}
		else
		{
			writer.BaseStream.WriteByte(253);
			writer.BaseStream.WriteByte((byte)(magnitude >> 8));
			writer.BaseStream.WriteByte((byte)magnitude);
		}
	}

	/// <summary>
	/// Puts one flag byte in the opcode stream and 1 to 4 coordinate bytes in writer; flag bit 7
	/// marks an off-curve point, and each sign bit is 1 for a non-negative delta. A zero delta on
	/// one axis only reaches the minus-one cases below when the other axis is 1280 or more, which
	/// only the last two cases accept.
	/// </summary>
	private void WriteTriplet(StreamWriter writer, bool onCurve, int dx, int dy)
	{
		int absX = Math.Abs(dx);
		int absY = Math.Abs(dy);
		int onCurveFlag = onCurve ? 0 : 128;
		int xSign = (dx < 0) ? 0 : 1;
		int ySign = (dy < 0) ? 0 : 1;
		int signs = xSign + 2 * ySign;
		if (dx == 0 && absY < 1280)
		{
			// Flags 0–9: with dy 300, (300 & 0xF00) >> 7 is 2, plus sign 1 gives flag 3, and the
			// data byte is 44.
			opcodeWriter.BaseStream.WriteByte((byte)(onCurveFlag + ((absY & 0xF00) >> 7) + ySign));
			writer.BaseStream.WriteByte((byte)absY);
			return;
		}
		if (dy == 0 && absX < 1280)
		{
			opcodeWriter.BaseStream.WriteByte((byte)(10 + onCurveFlag + ((absX & 0xF00) >> 7) + xSign));
			writer.BaseStream.WriteByte((byte)absX);
			return;
		}
		if (absX < 65 && absY < 65)
		{
			// Flags 20–83 hold two bits of each of absX-1 and absY-1, with the low four bits of
			// each sharing one byte: dx -5, dy 7 give flag 22 and byte 70.
			opcodeWriter.BaseStream.WriteByte((byte)(20 + onCurveFlag + (absX - 1 & 0x30) + ((absY - 1 & 0x30) >> 2) + signs));
			writer.BaseStream.WriteByte((byte)(((absX - 1 & 0xF) << 4) | ((uint)(absY - 1) & 0xFu)));
			return;
		}
		if (absX < 769 && absY < 769)
		{
			opcodeWriter.BaseStream.WriteByte((byte)(84 + onCurveFlag + 12 * ((absX - 1 & 0x300) >> 8) + ((absY - 1 & 0x300) >> 6) + signs));
			writer.BaseStream.WriteByte((byte)(absX - 1));
			writer.BaseStream.WriteByte((byte)(absY - 1));
			return;
		}
		if (absX < 4096 && absY < 4096)
		{
			opcodeWriter.BaseStream.WriteByte((byte)(120 + onCurveFlag + signs));
			writer.BaseStream.WriteByte((byte)(absX >> 4));
			writer.BaseStream.WriteByte((byte)(((absX & 0xF) << 4) | (absY >> 8)));
			writer.BaseStream.WriteByte((byte)absY);
		}
		else
		{
			opcodeWriter.BaseStream.WriteByte((byte)(124 + onCurveFlag + signs));
			writer.BaseStream.WriteByte((byte)(absX >> 8));
			writer.BaseStream.WriteByte((byte)absX);
			writer.BaseStream.WriteByte((byte)(absY >> 8));
			writer.BaseStream.WriteByte((byte)absY);
		}
	}

	/// <summary>
	/// Scans leading TrueType push instructions: 64 and 65 read a count byte and push bytes or
	/// words, 176–191 encode count and size in the opcode. Scanning stops at any other opcode or
	/// when arguments would run past the end. Bytes 176, 5 followed by three others give values [5]
	/// and 3 remaining bytes.
	/// </summary>
	private void WritePushInstructions(vhd glyph)
	{
		int length = glyph.__n4fd3d257e8da2b6c89ddaff6();
		ElementCursor code = glyph.__n844b8afac6e2ae7c9ce7d4a8();
		int offset = 0;
		List<int> values = new List<int>();
		while (offset + 1 < length)
		{
			int position = offset;
			int opcode = code.goxm(position++);
			int count;
			int size;
			if (opcode == 64 || opcode == 65)
			{
				count = code.goxm(position++);
				size = (opcode & 1) + 1;
			}
			else
			{
				if (opcode < 176 || opcode >= 192)
				{
					break;
				}
				count = 1 + (opcode & 7);
				size = ((opcode & 8) >> 3) + 1;
			}
			if (position + size * count > length)
			{
				break;
			}
			for (int i = 0; i < count; i++)
			{
				values.Add((size == 1) ? code.goxm(position) : code.goxr(position));
				position += size;
			}
			offset = position;
		}
		int pushCount = values.Count;
		int remaining = length - offset;
		Write255UShort(opcodeWriter, pushCount);
		Write255UShort(opcodeWriter, remaining);
		WritePushValues(valueWriter, values);
		if (remaining > 0)
		{
			((ElementCursor)code.__ndcc5ab5082bf8c7be41600a8(offset)).goyc(literalWriter);
		}
	}

	/// <summary>
	/// Hop codes replace values equal to the one two places back: 251 covers positions i and i+2,
	/// 252 covers i, i+2 and i+4. The skip bit pattern writes the values in between and omits the
	/// covered ones: [7, 1, 7, 2, 7, 3, 7] writes 7, 1, 252, 2, 3.
	/// </summary>
	private static void WritePushValues(StreamWriter writer, List<int> values)
	{
		int count = values.Count;
		int skip = 0;
		checked
		{
			for (int i = 0; i < count; i++)
			{
				if ((skip & 1) == 0)
				{
					int value = values[i];
					if (skip == 0 && i >= 2 && i + 2 < count && value == values[i - 2] && value == values[i + 2])
					{
						if (i + 4 < count && value == values[i + 4])
						{
							writer.BaseStream.WriteByte(252);
							skip = 20;
						}
						else
						{
							writer.BaseStream.WriteByte(251);
							skip = 4;
						}
					}
					else
					{
						Write255Short(writer, values[i]);
					}
				}
				skip >>= 1;
			}
		}
	}

	/// <summary>
	/// ToArray copies the whole stream, so these can be read at any point and reflect everything
	/// written so far.
	/// </summary>
	public byte[] GetOpcodeBytes()
	{
		return ((MemoryStream)opcodeWriter.BaseStream).ToArray();
	}

	public byte[] GetValueBytes()
	{
		return ((MemoryStream)valueWriter.BaseStream).ToArray();
	}

	public byte[] GetLiteralBytes()
	{
		return ((MemoryStream)literalWriter.BaseStream).ToArray();
	}
}
internal static class DictionaryExtensions2
{
	/// <summary>
	/// Reads pairs as key, value; an odd trailing element is ignored, and reverse, when given, gets
	/// each value mapped back to its key. [a, 1, b, 2] adds a→1, b→2 and 1→a, 2→b.
	/// </summary>
	public static void AddPairs(object[] pairs, IDictionary<object, object> forward, IDictionary<object, object> reverse)
	{
		int count = checked(pairs.Length / 2);
		for (int i = 0; i < count; i = checked(i + 1))
		{
			forward.Add(pairs[checked(i * 2)], pairs[checked(i * 2 + 1)]);
			if (reverse != null)
			{
				reverse.Add(pairs[checked(i * 2 + 1)], pairs[checked(i * 2)]);
			}
		}
	}

	/// <summary>
	/// A null key, missing key or null stored value falls back to defaultValue; if that is also
	/// null, it throws with the key in the message.
	/// </summary>
	public static TValue GetOrDefault<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue) where TValue : class
	{
		if ((object)key != null)
		{
			TValue value = default(TValue);
			dictionary.TryGetValue(key, out value);
			if (value != null)
			{
				return value;
			}
		}
		if (defaultValue != null)
		{
			return defaultValue;
		}
		throw new InvalidOperationException(string.Format(StringTable5.Lookup(-844769645L), key));
	}

	public static TValue GetOrNull<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key) where TValue : class
	{
		if (key == null)
		{
			return null;
		}
		TValue value;
		dictionary.TryGetValue(key, out value);
		return value;
	}

	/// <summary>
	/// True only when all bits of flag are set in value; a flag of 0 is always true.
	/// </summary>
	public static bool HasFlag(int value, int flag)
	{
		return (value & flag) == flag;
	}
}
internal sealed class RendererFactory4 : uoo
{
	/// <summary>
	/// Ignores renderer; only the context reaches the session.
	/// </summary>
	public IRenderingSession Create(IRenderContext context, IRenderer renderer)
	{
		return new aabn(context);
	}

	public void Reset()
	{
	}
}
internal sealed class IdentityTransformer : MatrixTransformBase
{
	/// <summary>
	/// Every output is set to 0 whatever the eight input coordinates.
	/// </summary>
	public override void __n7102807eefa71fabad004834(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, out float resultX, out float resultY, out float resultWidth, out float resultHeight)
	{
		resultX = 0f;
		resultY = 0f;
		resultWidth = 0f;
		resultHeight = 0f;
	}

	public override Vector4 __n7102807eefa71fabad004834(Vector4 first, Vector4 second)
	{
		return Vector4.Zero();
	}
}
internal sealed class NamedSource2 : LabelProviderBase
{
	protected override string ProviderName()
	{
		return StringTable5.Lookup(-844737131L);
	}
}
internal sealed class ImageResourceLoader : MessageDispatcher
{
	public override bool HandleMessage(ActionArgs args)
	{
		// Handles the message only while the resource has no value yet.
		return args.gfnr().eloj() == null;
	}

	public override void HandleRelease(ActionArgs args)
	{
		ContentTypeValue image;
		byte[] data;
		// The page image lookup is tried first; LoadImage runs only when it finds nothing, and the
		// result, possibly null, is stored before forwarding.
		bool found = PageImageLookup.TryGetImage(args, out image, out data);
		ContentTypeValue value = found ? image : LoadImage(args.gfnt(), args.gfnr());
		args.gfnr().elok(value);
		Forward(args);
	}

	private ContentTypeValue LoadImage(Context2 context, rjv resource)
	{
		using (ChecksumScope scope = new ChecksumScope(context.bqpz()))
		{
			ContentResponse response = new ContentResponse(resource.eloi());
			response.cmco(new CaseInsensitiveToken(StringTable5.Lookup(-844939357L)));
			using (response)
			{
				using (DocumentStream2 stream = context.bqqj(response, !(resource is aajz)))
				{
					// Returns null when the stream reports no content; otherwise it returns the
					// value read through the stream.
					return stream.edbv() ? stream.edbm().exli().ftim() : null;
				}
			}
		}
	}
}
