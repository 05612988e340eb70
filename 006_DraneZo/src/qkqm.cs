/*
 * Decodes a bitmap region from a JBIG2 stream by predicting each pixel from a reference bitmap,
 * and also holds several small helpers: a settings dictionary that stores typed values as
 * pipe-separated strings, a stream copier, metric logging, a disposable writer scope and a rule
 * for choosing between two tag descriptors. In the decoder, OnInitialized reads the header flags
 * and adaptive offsets and resolves the reference grid before the decode override runs
 * DecodeGenericRegion. That method walks the region row by row and builds an arithmetic-coding
 * context from pixels already decoded in the region and from nearby reference pixels.
 * TypedSettings writes into itself, and its reads fall back to a second dictionary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
/// <summary>
/// Header state is filled by OnInitialized and then consumed by the decode override, so
/// initialization must run first.
/// </summary>
internal sealed class GenericRegionDecoder : BoundedRecord
{
	/// <summary>
	/// Bit 0 selects the template and bit 1 enables typical prediction.
	/// </summary>
	private int flags;
	private int template;
	private bool typicalPrediction;
	/// <summary>
	/// Filled only for template 0, with two entries each: index 0 offsets a pixel in the region
	/// being decoded, index 1 offsets a pixel in the reference grid.
	/// </summary>
	private sbyte[] adaptiveX;
	private sbyte[] adaptiveY;
	/// <summary>
	/// The grid each pixel is predicted from, taken either from the single referred record or from
	/// the trailer section.
	/// </summary>
	private BitGrid reference;
	protected override void OnInitialized()
	{
		base.OnInitialized();
		flags = Reader.ReadBits(1);
		template = flags & 1;
		typicalPrediction = (flags >> 1 & 1) != 0;
		if (template == 0)
		{
			// The four bytes are interleaved as x0, y0, x1, y1 and reinterpreted as signed, so
			// offsets from -128 to 127 are possible.
			byte[] atBytes = Reader.ReadBytes(4);
			adaptiveX = new sbyte[2];
			adaptiveY = new sbyte[2];
			int index = 0;
			for (int i = 0; i < 2; i++)
			{
				adaptiveX[i] = (sbyte)atBytes[index++];
				adaptiveY[i] = (sbyte)atBytes[index++];
			}
		}
		// At most one referred record is accepted; two or more abort initialization.
		if (GetIndices().Length > 1)
		{
			throw new CorruptDataException("Multiple data supplied in JBIG2 stream");
		}
		if (GetIndices().Length == 1)
		{
			// The referred record must be a BoundedRecord, and its decoded state becomes the
			// reference; any other record type throws.
			RecordReaderBase record = Reader.FindRecord(GetIndices()[0]);
			if (record is BoundedRecord)
			{
				reference = (record as BoundedRecord).GetState();
				return;
			}
			throw new System.Exception("Named object is not a data object");
		}
		// With no referred record, the reference is cut from the trailer section using this
		// record's own bounds.
		if (GetIndices() == null || GetIndices().Length == 0)
		{
			reference = Reader.GetTrailerSection().Extract(GetRight(), GetBottom(), GetLeft(), GetTop());
		}
	}
	/// <summary>
	/// Passes GetLeft() and GetTop() as the width and height and uses zero reference offsets, so
	/// region and reference pixels line up.
	/// </summary>
	protected override BitGrid __nd47fc4320eac9d58ccbed47d()
	{
		return DecodeGenericRegion(Reader, GetLeft(), GetTop(), template, reference, 0, 0, typicalPrediction, adaptiveX, adaptiveY);
	}
	/// <summary>
	/// Primes a three-pixel window starting one column left of x, so after the call bits holds
	/// pixels x-1, x and x+1. For example, pixels 1, 0, 1 give bits 5, and each later ReadNext
	/// shifts in the next column.
	/// </summary>
	private static void ReadNeighbourhood(BitGrid grid, int x, int y, out BitGrid.BitCursor cursor, out int bits)
	{
		cursor = grid.GetCursor(x - 1, y);
		bits = grid.ReadNext(ref cursor);
		bits = (bits << 1) | grid.ReadNext(ref cursor);
		bits = (bits << 1) | grid.ReadNext(ref cursor);
	}
	/// <summary>
	/// Decodes each pixel from left to right, one row at a time. Every pixel reads one decision
	/// from the inflater using a context built from sliding bit windows. referenceDx and
	/// referenceDy shift the reference grid against the region, and the region rows above are
	/// already final when a row is decoded.
	/// </summary>
	internal static BitGrid DecodeGenericRegion(RecordReader3 reader, int width, int height, int template, BitGrid reference, int referenceDx, int referenceDy, bool typicalPrediction, sbyte[] atX, sbyte[] atY)
	{
		BitGrid region = new BitGrid(width, height);
		// The typical-row flag toggles rather than being reset, so its state carries from one row
		// to the next.
		bool typicalRow = false;
		// A fixed context, 8 for template 1 and 16 for template 0, used only for the per-row
		// typical flag.
		uint typicalContext = (uint)((template != 0) ? 8 : 16);
		BitGrid.BitCursor predictionAbove = default(BitGrid.BitCursor);
		BitGrid.BitCursor predictionRow = default(BitGrid.BitCursor);
		BitGrid.BitCursor predictionBelow = default(BitGrid.BitCursor);
		int predictionAboveBits = 0;
		int predictionRowBits = 0;
		int predictionBelowBits = 0;
		for (int y = 0; y < height; y++)
		{
			if (template != 0)
			{
				// The region-above window is primed with column 0, so the first shift inside the
				// loop yields columns x-1 to x+1, with column -1 reading as zero.
				BitGrid.BitCursor regionAbove = region.GetCursor(0, y - 1);
				int regionAboveBits = region.ReadNext(ref regionAbove);
				BitGrid.BitCursor regionLeft = region.GetCursor(-1, y);
				BitGrid.BitCursor referenceAbove = reference.GetCursor(-referenceDx, y - 1 - referenceDy);
				BitGrid.BitCursor referenceRow = reference.GetCursor(-1 - referenceDx, y - referenceDy);
				// Priming reference columns -1 and 0 lets the loop's first shift produce the
				// window x-1, x, x+1.
				int referenceRowBits = reference.ReadNext(ref referenceRow);
				referenceRowBits = (referenceRowBits << 1) | reference.ReadNext(ref referenceRow);
				BitGrid.BitCursor referenceBelow = reference.GetCursor(-referenceDx, y + 1 - referenceDy);
				int referenceBelowBits = reference.ReadNext(ref referenceBelow);
				if (typicalPrediction)
				{
					if (reader.GetInflater().aowi(typicalContext, reader.HighBuffer) != 0)
					{
						typicalRow = !typicalRow;
					}
					// Three reference windows centred on x, at rows y-1, y and y+1, checked to see
					// whether the 3x3 neighbourhood is uniform.
					ReadNeighbourhood(reference, -1 - referenceDx, y - referenceDy - 1, out predictionAbove, out predictionAboveBits);
					ReadNeighbourhood(reference, -1 - referenceDx, y - referenceDy, out predictionRow, out predictionRowBits);
					ReadNeighbourhood(reference, -1 - referenceDx, y - referenceDy + 1, out predictionBelow, out predictionBelowBits);
				}
				for (int x = 0; x < width; x++)
				{
					// The masks fix the window widths: three region pixels above, three reference
					// pixels in the row and two reference pixels below (x and x+1).
					regionAboveBits = ((regionAboveBits << 1) | region.ReadNext(ref regionAbove)) & 7;
					referenceRowBits = ((referenceRowBits << 1) | reference.ReadNext(ref referenceRow)) & 7;
					referenceBelowBits = ((referenceBelowBits << 1) | reference.ReadNext(ref referenceBelow)) & 3;
					if (typicalPrediction)
					{
						predictionAboveBits = ((predictionAboveBits << 1) | reference.ReadNext(ref predictionAbove)) & 7;
						predictionRowBits = ((predictionRowBits << 1) | reference.ReadNext(ref predictionRow)) & 7;
						predictionBelowBits = ((predictionBelowBits << 1) | reference.ReadNext(ref predictionBelow)) & 7;
						// The row flag is decoded once per row, before its pixels, and only rows
						// marked typical take the solid-neighbourhood checks below.
						// When the 3x3 reference neighbourhood is all zero, the pixel is copied as
						// clear and no pixel context is decoded.
						if (typicalRow && predictionAboveBits == 0 && predictionRowBits == 0 && predictionBelowBits == 0)
						{
							region.ClearBit(x, y);
							continue;
						}
						if (typicalRow && predictionAboveBits == 7 && predictionRowBits == 7 && predictionBelowBits == 7)
						{
							region.SetBit(x, y);
							continue;
						}
					}
					// The template 1 context has ten bits: the region-above window at bits 7 to 9,
					// the region pixel left of x at bit 6, the reference pixel above x at bit 5,
					// the reference row at bits 2 to 4 and the reference-below pair at bits 0 and
					// 1. For example, all ones give 1023.
					uint context = (uint)((regionAboveBits << 7) | (region.ReadNext(ref regionLeft) << 6) | (reference.ReadNext(ref referenceAbove) << 5) | (referenceRowBits << 2) | referenceBelowBits);
					// Only a decoded 1 writes the pixel; a 0 leaves it as the new grid held it.
					if (reader.GetInflater().aowi(context, reader.HighBuffer) != 0)
					{
						region.SetBit(x, y);
					}
				}
			}
			else
			{
				// Template 0 uses two region pixels above (x, x+1) and two reference pixels above,
				// but three reference pixels in both the current row and the row below.
				BitGrid.BitCursor regionAbove = region.GetCursor(0, y - 1);
				int regionAboveBits = region.ReadNext(ref regionAbove);
				BitGrid.BitCursor regionLeft = region.GetCursor(-1, y);
				BitGrid.BitCursor referenceAbove = reference.GetCursor(-referenceDx, y - 1 - referenceDy);
				int referenceAboveBits = reference.ReadNext(ref referenceAbove);
				BitGrid.BitCursor referenceRow = reference.GetCursor(-1 - referenceDx, y - referenceDy);
				int referenceRowBits = reference.ReadNext(ref referenceRow);
				referenceRowBits = (referenceRowBits << 1) | reference.ReadNext(ref referenceRow);
				BitGrid.BitCursor referenceBelow = reference.GetCursor(-1 - referenceDx, y + 1 - referenceDy);
				int referenceBelowBits = reference.ReadNext(ref referenceBelow);
				referenceBelowBits = (referenceBelowBits << 1) | reference.ReadNext(ref referenceBelow);
				// The adaptive cursors start at the signed offsets, so each ReadNext returns the
				// pixel at (x + atX, y + atY) for the current x.
				BitGrid.BitCursor regionAdaptive = region.GetCursor(atX[0], y + atY[0]);
				BitGrid.BitCursor referenceAdaptive = reference.GetCursor(atX[1] - referenceDx, y + atY[1] - referenceDy);
				if (typicalPrediction)
				{
					if (reader.GetInflater().aowi(typicalContext, reader.HighBuffer) != 0)
					{
						typicalRow = !typicalRow;
					}
					ReadNeighbourhood(reference, -1 - referenceDx, y - referenceDy - 1, out predictionAbove, out predictionAboveBits);
					ReadNeighbourhood(reference, -1 - referenceDx, y - referenceDy, out predictionRow, out predictionRowBits);
					ReadNeighbourhood(reference, -1 - referenceDx, y - referenceDy + 1, out predictionBelow, out predictionBelowBits);
				}
				for (int x = 0; x < width; x++)
				{
					regionAboveBits = ((regionAboveBits << 1) | region.ReadNext(ref regionAbove)) & 3;
					referenceAboveBits = ((referenceAboveBits << 1) | reference.ReadNext(ref referenceAbove)) & 3;
					referenceRowBits = ((referenceRowBits << 1) | reference.ReadNext(ref referenceRow)) & 7;
					referenceBelowBits = ((referenceBelowBits << 1) | reference.ReadNext(ref referenceBelow)) & 7;
					if (typicalPrediction)
					{
						predictionAboveBits = ((predictionAboveBits << 1) | reference.ReadNext(ref predictionAbove)) & 7;
						predictionRowBits = ((predictionRowBits << 1) | reference.ReadNext(ref predictionRow)) & 7;
						predictionBelowBits = ((predictionBelowBits << 1) | reference.ReadNext(ref predictionBelow)) & 7;
						if (typicalRow && predictionAboveBits == 0 && predictionRowBits == 0 && predictionBelowBits == 0)
						{
							region.ClearBit(x, y);
							continue;
						}
						if (typicalRow && predictionAboveBits == 7 && predictionRowBits == 7 && predictionBelowBits == 7)
						{
							region.SetBit(x, y);
							continue;
						}
					}
					// The thirteen-bit template 0 context places the region-above pair at bits 11
					// and 12, the left pixel at bit 10, the reference-above pair at bits 8 and 9,
					// the reference row at bits 5 to 7, the reference below at bits 2 to 4, and
					// the two adaptive pixels at bits 1 and 0. For example, all ones give 8191.
					uint context = (uint)((regionAboveBits << 11) | (region.ReadNext(ref regionLeft) << 10) | (referenceAboveBits << 8) | (referenceRowBits << 5) | (referenceBelowBits << 2) | (region.ReadNext(ref regionAdaptive) << 1) | reference.ReadNext(ref referenceAdaptive));
					if (reader.GetInflater().aowi(context, reader.HighBuffer) != 0)
					{
						region.SetBit(x, y);
					}
				}
			}
		}
		return region;
	}
}
/// <summary>
/// Serializes the animated value when the text state flag is set and the base value otherwise.
/// </summary>
internal sealed class SvgLengthFormatter : TypedHandler<BoolPredicate>
{
	public override string Format(BoolPredicate predicate, TextState2 state)
	{
		bool value = ((!state.GetFlag()) ? predicate.BaseVal : predicate.AnimVal);
		return SerializerRegistry.Serialize(value);
	}
}
/// <summary>
/// Creates a writer through the chunk's model and disposes it with the scope. GetEngine reads
/// through self, which Dispose sets to null, so GetEngine only works before disposal.
/// </summary>
internal sealed class ExecutionScope : IDisposable
{
	private ExecutionScope self;
	private NodeWriter2 writer;
	public ExecutionScope(TextWriter output, ValueHolder21 chunk, OutputMode2 info)
	{
		self = this;
		writer = chunk.GetModel().efow(info, chunk, output);
	}
	internal NodeWriter2 GetEngine()
	{
		return self.writer;
	}
	public void Dispose()
	{
		self = null;
		if (writer != null)
		{
			writer.Dispose();
			writer = null;
		}
	}
}
/// <summary>
/// Reports the element name and runs LoadBindings on itself when the element ends. Its begin hook
/// and its other node hook do nothing.
/// </summary>
internal sealed class DefaultState : ReportElement
{
	public override string ElementName()
	{
		return "SmilTimingProperties";
	}
	public override void EmitEnd()
	{
		LoadBindings(this);
	}
	public override void __n50b323796cabb963a867b9cc(LayoutNode6 node)
	{
	}
	public override void EmitBegin(LayoutNode6 node)
	{
	}
}
/// <summary>
/// A mutable box; ToTuple captures whatever value the box holds at the time of the call.
/// </summary>
internal sealed class ValueHolder3<T0>
{
	private T0 value;
	public ValueHolder3(T0 tObj)
	{
		SetValue(tObj);
	}
	internal T0 GetValue()
	{
		return value;
	}
	internal void SetValue(T0 newValue)
	{
		value = newValue;
	}
	public Tuple<T0> ToTuple()
	{
		return new Tuple<T0>(GetValue());
	}
}
internal static class StreamCopier
{
	/// <summary>
	/// A seekable input is rewound to its start first, so the whole stream is copied whatever its
	/// current position. Non-seekable input is copied from where it stands, in chunks of
	/// bufferSize, until Read returns 0. The output is neither flushed nor rewound.
	/// </summary>
	public static void CopyStream(Stream input, Stream output, int bufferSize)
	{
		if (input.CanSeek)
		{
			input.Flush();
			input.Position = 0L;
		}
		byte[] buffer = new byte[bufferSize];
		int count;
		do
		{
			int read = input.Read(buffer, 0, buffer.Length);
			count = read;
			if (read == 0)
			{
				break;
			}
			output.Write(buffer, 0, count);
		}
		while (count > 0);
	}
}
internal sealed class MemoryDiagnostics
{
	internal static void LogMegabytes(long bytes)
	{
		// A size of zero logs nothing.
		if (bytes == 0L)
		{
			return;
		}
		try
		{
			// Divides by 1024 * 1024, so 3145728 bytes becomes 3.0 megabytes.
			double megabytes = (double)bytes / 1048576.0;
			MetricsCollector collector = MetricsCollector.GetInstance();
			decimal value = (decimal)megabytes;
			// The metric is recorded only when the configuration status is non-zero. The
			// collector, the value as a decimal and true are passed as the call arguments.
			if (AppConfiguration.GetStatus() != 0)
			{
				object[] args = new object[3] { collector, value, true };
				ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "S8W.XCi+&7", args);
			}
		}
		catch (Exception ex)
		{
			// Any failure is rethrown as a plain Exception that keeps only the inner message text.
			throw new Exception("Unable to calculate moved file size: " + ex.Message);
		}
	}
	/// <summary>
	/// Maps a value to buckets 20 wide, where everything up to 40 falls in bucket 1. For example,
	/// 45 gives (25 / 20) + 1 = 2, 60 gives 3, and negative values give 1.
	/// </summary>
	internal static int GetBucketIndex(double value)
	{
		double num = value;
		num -= 20.0;
		if (num < 0.0)
		{
			num = 0.0;
		}
		return (int)(num / 20.0) + 1;
	}
	/// <summary>
	/// Records a count of 1, gated on the same configuration status as LogMegabytes.
	/// </summary>
	internal static void LogUnit()
	{
		MetricsCollector collector = MetricsCollector.GetInstance();
		long value = 1L;
		if (AppConfiguration.GetStatus() != 0)
		{
			object[] args = new object[3] { collector, value, true };
			ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "Mf3?GCi+&9", args);
		}
	}
}
/// <summary>
/// Stores typed values as strings, joining fields with "|" and writing null as the literal "null".
/// Each setter has a static variant that works on any dictionary, and every getter falls back to
/// the fallback dictionary when the entry is missing here.
/// </summary>
internal sealed class TypedSettings : Dictionary<string, string>
{
	/// <summary>
	/// Read only when this dictionary lacks the key or holds null for it. The third constructor may
	/// leave it null, and the readers check for that.
	/// </summary>
	protected internal Dictionary<string, string> fallback;
	public TypedSettings()
	{
		fallback = new Dictionary<string, string>();
	}
	public TypedSettings(Dictionary<string, string> d)
		: base(d)
	{
		fallback = new Dictionary<string, string>();
	}
	public TypedSettings(Dictionary<string, string> d, Dictionary<string, string> defaults)
		: base(d)
	{
		fallback = defaults;
	}
	/// <summary>
	/// Returns a snapshot with this dictionary's keys first and the fallback keys after them. A key
	/// present in both appears twice.
	/// </summary>
	public IEnumerator<string> EnumerateAllKeys()
	{
		IList<string> list = new List<string>();
		IEnumerator<string> enumerator = Keys.GetEnumerator();
		while (enumerator.MoveNext())
		{
			list.Add(enumerator.Current);
		}
		if (fallback != null)
		{
			IEnumerator<string> enumerator2 = fallback.Keys.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				list.Add(enumerator2.Current);
			}
		}
		return list.GetEnumerator();
	}
	/// <summary>
	/// Existing keys are overwritten, and each value passes through SetText.
	/// </summary>
	public void CopyFrom(Dictionary<string, string> d)
	{
		IEnumerator<string> enumerator = d.Keys.GetEnumerator();
		while (enumerator.MoveNext())
		{
			string current = enumerator.Current;
			SetText(current, d[current].ToString());
		}
	}
	public object SetText(string key, string value)
	{
		// A null value is stored as the text "null", which GetStringArray and GetMargin turn back
		// into null.
		base[key] = value ?? "null";
		return base[key];
	}
	public object SetStringArray(string key, string[] values)
	{
		return SetStringArrayIn(this, key, values);
	}
	public static object SetStringArrayIn(Dictionary<string, string> dict, string key, string[] values)
	{
		// For example, {"a", "b"} is stored as "a|b" and an empty array as "". Reading uses
		// RemoveEmptyEntries, so empty elements do not come back.
		if (values == null)
		{
			dict[key] = "null";
			return dict[key];
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < values.Length; i++)
		{
			if (i != 0)
			{
				stringBuilder.Append("|");
			}
			stringBuilder.Append(values[i]);
		}
		dict[key] = stringBuilder.ToString();
		return dict[key];
	}
	public object SetColor(string key, Color value)
	{
		return SetColorIn(this, key, value);
	}
	public static object SetColorIn(Dictionary<string, string> dict, string key, Color value)
	{
		// The channel order is R|G|B|A, for example "255|0|0|128"; GetColorOrDefault reads index 3
		// back as the alpha.
		dict[key] = value.R.ToString() + "|" + value.G.ToString() + "|" + value.B.ToString() + "|" + value.A.ToString();
		return dict[key];
	}
	public object SetRectangle(string key, Rectangle value)
	{
		return SetRectangleIn(this, key, value);
	}
	public static object SetRectangleIn(Dictionary<string, string> dict, string key, Rectangle value)
	{
		// The order is X|Y|Width|Height, the same order GetRectangleFOrDefault parses.
		dict[key] = value.X.ToString() + "|" + value.Y + "|" + value.Width + "|" + value.Height;
		return dict[key];
	}
	public object SetMargin(string key, IntQuad value)
	{
		return SetMarginIn(this, key, value);
	}
	public static object SetMarginIn(Dictionary<string, string> dict, string key, IntQuad value)
	{
		dict[key] = ((value == null) ? "null" : (value.First.ToString() + "|" + value.flbu.ToString() + "|" + value.Third.ToString() + "|" + value.Fourth.ToString()));
		return dict[key];
	}
	public object SetSize(string key, Size value)
	{
		return SetSizeIn(this, key, value);
	}
	public static object SetSizeIn(Dictionary<string, string> dict, string key, Size value)
	{
		dict[key] = value.Width.ToString() + "|" + value.Height;
		return dict[key];
	}
	public object SetInt(string key, int value)
	{
		return SetIntIn(this, key, value);
	}
	public static object SetIntIn(Dictionary<string, string> dict, string key, int value)
	{
		// Convert.ToString uses the current culture, as do the matching Convert calls in the
		// getters.
		dict[key] = Convert.ToString(value);
		return dict[key];
	}
	public object SetDouble(string key, double value)
	{
		return SetDoubleIn(this, key, value);
	}
	public static object SetDoubleIn(Dictionary<string, string> dict, string key, double value)
	{
		dict[key] = Convert.ToString(value);
		return dict[key];
	}
	public object SetFloat(string key, float value)
	{
		return SetFloatIn(this, key, value);
	}
	public static object SetFloatIn(Dictionary<string, string> dict, string key, float value)
	{
		dict[key] = Convert.ToString(value);
		return dict[key];
	}
	public object SetBool(string key, bool value)
	{
		return SetBoolIn(this, key, value);
	}
	public static object SetBoolIn(Dictionary<string, string> dict, string key, bool value)
	{
		dict[key] = Convert.ToString(value);
		return dict[key];
	}
	/// <summary>
	/// An own entry wins unless it is null. After that the fallback is tried, and null is returned
	/// when neither has the key.
	/// </summary>
	public string GetText(string key)
	{
		string value;
		if (TryGetValue(key, out value) && value != null)
		{
			return value;
		}
		if (fallback != null && fallback.TryGetValue(key, out value))
		{
			return value;
		}
		return null;
	}
	public string GetTextOrDefault(string key, string defaultValue)
	{
		return GetText(key) ?? defaultValue;
	}
	public string[] GetStringArray(string key)
	{
		return GetStringArrayOrDefault(key, null);
	}
	/// <summary>
	/// The stored text "null" yields null, while a missing key yields defaultValue.
	/// </summary>
	public string[] GetStringArrayOrDefault(string key, string[] defaultValue)
	{
		string text = GetText(key);
		if (text != null)
		{
			if (text.Equals("null"))
			{
				return null;
			}
			return text.Split(new string[1] { "|" }, StringSplitOptions.RemoveEmptyEntries);
		}
		return defaultValue;
	}
	public Color GetColor(string key)
	{
		return GetColorOrDefault(key, Color.Empty);
	}
	public Color GetColorOrDefault(string key, Color defaultValue)
	{
		string text = GetText(key);
		if (text != null)
		{
			string[] array = text.Split(new string[1] { "|" }, StringSplitOptions.RemoveEmptyEntries);
			// Color.FromArgb takes alpha first, so index 3 is passed ahead of the red, green and
			// blue fields.
			return Color.FromArgb(int.Parse(array[3]), int.Parse(array[0]), int.Parse(array[1]), int.Parse(array[2]));
		}
		return defaultValue;
	}
	public RectangleF GetRectangleF(string key)
	{
		return GetRectangleFOrDefault(key, RectangleF.Empty);
	}
	public RectangleF GetRectangleFOrDefault(string key, RectangleF defaultValue)
	{
		string text = GetText(key);
		if (text != null)
		{
			string[] array = text.Split(new string[1] { "|" }, StringSplitOptions.RemoveEmptyEntries);
			// The four fields are parsed as integers into a Rectangle, which converts to the
			// RectangleF return type.
			return new Rectangle(int.Parse(array[0]), int.Parse(array[1]), int.Parse(array[2]), int.Parse(array[3]));
		}
		return defaultValue;
	}
	public IntQuad GetMargin(string key)
	{
		return GetMarginOrDefault(key, null);
	}
	public IntQuad GetMarginOrDefault(string key, IntQuad defaultValue)
	{
		string text = GetText(key);
		if (text != null)
		{
			if (text.Equals("null"))
			{
				return null;
			}
			string[] array = text.Split(new string[1] { "|" }, StringSplitOptions.RemoveEmptyEntries);
			return new IntQuad(int.Parse(array[0]), int.Parse(array[1]), int.Parse(array[2]), int.Parse(array[3]));
		}
		return defaultValue;
	}
	public Size GetSize(string key)
	{
		return GetSizeOrDefault(key, Size.Empty);
	}
	public Size GetSizeOrDefault(string key, Size defaultValue)
	{
		string text = GetText(key);
		if (text != null)
		{
			string[] array = text.Split(new string[1] { "|" }, StringSplitOptions.RemoveEmptyEntries);
			return new Size(int.Parse(array[0]), int.Parse(array[1]));
		}
		return defaultValue;
	}
	public int GetInt(string key)
	{
		return GetIntOrDefault(key, 0);
	}
	public int GetIntOrDefault(string key, int defaultValue)
	{
		// The default is formatted and then parsed back, so a missing key returns defaultValue.
		// Stored text that is not a number makes Convert throw.
		return Convert.ToInt32(GetTextOrDefault(key, Convert.ToString(defaultValue)));
	}
	public double GetDouble(string key)
	{
		return GetDoubleOrDefault(key, 0.0);
	}
	public double GetDoubleOrDefault(string key, double defaultValue)
	{
		return Convert.ToDouble(GetTextOrDefault(key, Convert.ToString(defaultValue)));
	}
	public float GetFloat(string key)
	{
		return GetFloatOrDefault(key, 0.0f);
	}
	public float GetFloatOrDefault(string key, float defaultValue)
	{
		return Convert.ToSingle(GetTextOrDefault(key, Convert.ToString(defaultValue)));
	}
	public bool GetBool(string key)
	{
		return GetBoolOrDefault(key, false);
	}
	public bool GetBoolOrDefault(string key, bool defaultValue)
	{
		// Convert.ToString writes "True" or "False", and Convert.ToBoolean reads them back without
		// regard to case.
		return Convert.ToBoolean(GetTextOrDefault(key, Convert.ToString(defaultValue)));
	}
}
internal sealed class NamedComponent : ValueResolver5
{
	/// <summary>
	/// The resource this resolver looks up is named "svg".
	/// </summary>
	protected override string GetResourceName()
	{
		return "svg";
	}
}
internal sealed class BestCandidateSelector : PriorityStrategy
{
	/// <summary>
	/// When treatWordAsSpecial is set, a descriptor whose component answers true to
	/// __n35e03e11ecb9ef1ccd98b434 loses to the other descriptor. If both answer true, a new
	/// descriptor with the default layer and 0 is returned. Otherwise the general rule decides.
	/// </summary>
	public override FoTagDescriptor Combine(FoTagDescriptor first, FoTagDescriptor second, bool treatWordAsSpecial)
	{
		StyleSpec.StyleLayer firstLayer = first.GetTarget();
		StyleSpec.StyleLayer secondLayer = second.GetTarget();
		if (treatWordAsSpecial)
		{
			if (firstLayer.GetComponent().__n35e03e11ecb9ef1ccd98b434())
			{
				if (secondLayer.GetComponent().__n35e03e11ecb9ef1ccd98b434())
				{
					return new FoTagDescriptor(StyleSpec.GetDefaultLayer(), 0);
				}
				return second;
			}
			if (secondLayer.GetComponent().__n35e03e11ecb9ef1ccd98b434())
			{
				return first;
			}
		}
		return Combine(first, second);
	}
	/// <summary>
	/// Checks run in a fixed order. Kind 57 wins, and the first descriptor is tested first. Kind 95
	/// then loses, the larger component size wins, and equal sizes fall through to ComparePriority
	/// on kinds and then to CompareTablePriority on resolutions.
	/// </summary>
	public override FoTagDescriptor Combine(FoTagDescriptor first, FoTagDescriptor second)
	{
		StyleSpec.StyleLayer firstLayer = first.GetTarget();
		StyleSpec.StyleLayer secondLayer = second.GetTarget();
		if (firstLayer.GetKind() == 57)
		{
			return first;
		}
		if (secondLayer.GetKind() == 57)
		{
			return second;
		}
		if (secondLayer.GetKind() == 95)
		{
			return first;
		}
		if (firstLayer.GetKind() == 95)
		{
			return second;
		}
		int firstSize = firstLayer.GetComponentSize();
		int secondSize = secondLayer.GetComponentSize();
		// For example, sizes 5 and 3 return first, while 3 and 5 return second through the else
		// branch.
		if (firstSize > secondSize)
		{
			return first;
		}
		if (firstSize == secondSize)
		{
			int priority = PriorityStrategy.ComparePriority(firstLayer.GetKind(), secondLayer.GetKind());
			if (priority > 0)
			{
				return first;
			}
			if (priority < 0)
			{
				return second;
			}
		}
		else
		{
			return second;
		}
		int tablePriority = PriorityStrategy.CompareTablePriority(first.GetResolution(), second.GetResolution());
		if (tablePriority > 0)
		{
			return first;
		}
		if (tablePriority < 0)
		{
			return second;
		}
		// A full tie on every criterion returns null, so callers must handle a missing winner.
		return null;
	}
}
