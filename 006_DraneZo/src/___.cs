/*
 * Holds several small internal classes. The largest check is on a signed document. It reads a
 * four-number range list from a dictionary, scans the document's raw bytes one byte at a time for
 * fixed patterns and a bracketed number list, and passes only if that text agrees with the list. A
 * second large class works out a scaled size and an offset rectangle from mid, high and low bound
 * values and mode codes. It stores the results in fields while it is being constructed. The rest
 * are a two-entry metadata holder, a fixed-limit singleton, a name-copying stage, a style property
 * bag and two small overrides.
 */
using System;

/// <summary>
/// Checks that the number list written in the raw bytes after a key pattern equals the range values
/// in the dictionary. It also checks that this text lies inside a region the ranges describe.
/// </summary>
internal sealed class PackageValidator : SignatureHandler
{
	private readonly byte[] keyBytes;

	private readonly byte[] markerBytes;

	private readonly byte[] terminatorBytes;

	internal PackageValidator()
	{
		// The same decoded string is used both as the dictionary key for the ranges in Validate
		// and as the byte pattern searched for in the raw stream.
		keyBytes = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1581150510));
		markerBytes = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580249440));
		terminatorBytes = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580249007));
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetName()
	{
		return StringDecoder2.GetString(1581072529);
	}

	public override bool Validate(INamedValueMap dictionary, IPdfDocument document)
	{
		// Returns true when there is no data to check: no segments, one byte or less of content,
		// no range entry, or fewer than four range values. It returns false only when a check
		// fails.
		if (document.GetAnnotations().__n74b1fb1dc4916e6590343cda().GetSegments() == null)
		{
			return true;
		}
		if (document.GetAnnotations().__n74b1fb1dc4916e6590343cda().GetLength() <= 1)
		{
			return true;
		}
		if (!dictionary.ContainsKey(StringDecoder2.GetString(1581150510)))
		{
			return true;
		}
		IMutableNodeList ranges = dictionary[StringDecoder2.GetString(1581150510)].GetSdl();
		if (ranges == null || ranges.GetCount() < 4)
		{
			return true;
		}
		// Every range entry must carry a numeric value. One missing value fails the check, even
		// when there are more than four entries.
		foreach (IStreamObject item in ranges)
		{
			if (!item.HasSm())
			{
				return false;
			}
		}
		int start = ranges[0].GetSm().__n7796159589c0445f16baeadc();
		int firstLength = ranges[1].GetSm().__n7796159589c0445f16baeadc();
		int secondOffset = ranges[2].GetSm().__n7796159589c0445f16baeadc();
		int secondLength = ranges[3].GetSm().__n7796159589c0445f16baeadc();
		// Only the first four values are checked for shape. For example, [0, 100, 200, 50] passes:
		// it starts at 0, the first length 100 is positive, 200 lies past 100, and 50 is positive.
		if (start != 0 || firstLength <= 0 || secondOffset <= firstLength || secondLength <= 0)
		{
			return false;
		}
		long offset = dictionary.__nc60cc3f67e48acf5ebd0111e().__n7264d9351cd0146d3f46d593().eoks();
		byte[] bytes;
		long end;
		// The terminator is searched for with no upper limit, starting at the dictionary's offset.
		// Its position becomes the end of the window that the later searches and the second offset
		// must fall within.
		if (!FindSequence(document.GetAnnotations().__n74b1fb1dc4916e6590343cda(), terminatorBytes, offset, out end))
		{
			return false;
		}
		if (secondOffset < offset || secondOffset > end)
		{
			return false;
		}
		if (!FindSequence(document.GetAnnotations().__n74b1fb1dc4916e6590343cda(), markerBytes, offset, end, out var markerPosition))
		{
			return false;
		}
		if (!FindSequence(document.GetAnnotations().__n74b1fb1dc4916e6590343cda(), keyBytes, offset, end, out var keyPosition))
		{
			return false;
		}
		long afterKey = keyPosition + keyBytes.Length;
		// The byte 91 is ASCII '['. It must appear within the first ten bytes after the key
		// pattern. The matching 93, ASCII ']', may appear anywhere after the key.
		if (!FindByte(document.GetAnnotations().__n74b1fb1dc4916e6590343cda(), 91, afterKey, afterKey + 10, out var openPosition))
		{
			return false;
		}
		if (!FindByte(document.GetAnnotations().__n74b1fb1dc4916e6590343cda(), 93, afterKey, out var closePosition))
		{
			return false;
		}
		// When the key comes after the marker, the bracketed text must lie inside the second
		// range. Otherwise it must end within the first length.
		if (keyPosition > markerPosition)
		{
			if (secondOffset > openPosition || secondOffset + secondLength < closePosition)
			{
				return false;
			}
		}
		else if (firstLength < closePosition)
		{
			return false;
		}
		// Reads the bytes from '[' to ']' inclusive, parses them as ASCII integers and compares
		// them with the ranges. A count mismatch fails, so a fifth range value also needs a fifth
		// number in the text.
		bytes = new byte[closePosition - openPosition + 1];
		document.GetAnnotations().__n74b1fb1dc4916e6590343cda().ReadBlock(bytes, (int)openPosition, 0, bytes.Length);
		return MatchesRanges(CommonHelpers.ParseIntArray(System.Text.Encoding.ASCII.GetString(bytes)), ranges);
	}

	/// <summary>
	/// Compares the values in order. Both the count and each value must be equal.
	/// </summary>
	private static bool MatchesRanges(int[] values, IMutableNodeList ranges)
	{
		if (values.Length != ranges.GetCount())
		{
			return false;
		}
		for (int i = 0; i < values.Length; i++)
		{
			if (ranges[i].GetSm().__n7796159589c0445f16baeadc() != values[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Searches naively from from to to, both inclusive. On a mismatch after k matched bytes, the
	/// scan steps back to one past where the partial match began. For example, pattern "ab" in
	/// "aab" fails at index 1, restarts at 1 and returns position 1. A read result of -1 ends the
	/// search with no match.
	/// </summary>
	private static bool FindSequence(IDataStreamSource source, byte[] pattern, long from, long to, out long position)
	{
		position = -1L;
		// A window shorter than the pattern fails at once, without reading anything.
		if (to - from < pattern.Length)
		{
			return false;
		}
		long num = from;
		int num2 = 0;
		byte[] array = new byte[1];
		while (num <= to)
		{
			if (source.ReadBlock(array, (int)num, 0, 1) == -1)
			{
				break;
			}
			byte b2 = array[0];
			num++;
			if (b2 == pattern[num2])
			{
				num2++;
				if (num2 == pattern.Length)
				{
					// num is one past the last matched byte, so subtracting the pattern length
					// gives the index of the first matched byte.
					position = num - pattern.Length;
					return true;
				}
			}
			else
			{
				num -= num2;
				num2 = 0;
			}
			if (num > to)
			{
				break;
			}
		}
		return false;
	}

	/// <summary>
	/// Searches with no upper limit, so only a read result of -1 or a match ends the scan.
	/// </summary>
	private static bool FindSequence(IDataStreamSource source, byte[] pattern, long from, out long position)
	{
		return FindSequence(source, pattern, from, long.MaxValue, out position);
	}

	/// <summary>
	/// Returns the index of the first byte equal to value in the range from to to, inclusive. A
	/// range with to equal to from is rejected without reading, so a single-byte range never
	/// matches.
	/// </summary>
	private static bool FindByte(IDataStreamSource source, byte value, long from, long to, out long position)
	{
		position = -1L;
		if (to == from)
		{
			return false;
		}
		long num = from;
		byte[] array = new byte[1];
		while (num <= to)
		{
			if (source.ReadBlock(array, (int)num, 0, 1) == -1)
			{
				break;
			}
			if (array[0] == value)
			{
				position = num;
				return true;
			}
			num++;
			if (num > to)
			{
				break;
			}
		}
		return false;
	}

	/// <summary>
	/// Searches with no upper limit, using long.MaxValue as the end of the range.
	/// </summary>
	private static bool FindByte(IDataStreamSource source, byte value, long from, out long position)
	{
		return FindByte(source, value, from, long.MaxValue, out position);
	}
}
/// <summary>
/// Stores a name and an owner and exposes them as two keyed entries.
/// </summary>
internal sealed class MetadataDescriptor : IResources
{
	private string name;

	private BoolFlagValue owner;

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public BoolFlagValue GetOwner()
	{
		return owner;
	}

	public void SetOwner(BoolFlagValue value)
	{
		owner = value;
	}

	/// <summary>
	/// Always returns exactly two entries, in this order: the name and the owner cast to
	/// IIdentified2. Either one may be null if it was never set.
	/// </summary>
	public ItemDescriptor2[] BuildEntries()
	{
		System.Collections.Generic.List<ItemDescriptor2> list = new System.Collections.Generic.List<ItemDescriptor2>();
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719538), name));
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580709356), (IIdentified2)owner));
		return list.ToArray();
	}

	/// <summary>
	/// Always returns an empty array.
	/// </summary>
	public ItemDescriptor4[] BuildLinkEntries()
	{
		return new ItemDescriptor4[0];
	}
}
internal sealed class DefaultSizeLimiter : Argument2
{
	private static Argument2 instance;

	/// <summary>
	/// Returns 100000 whatever value and node are passed.
	/// </summary>
	public int GetLimit(int value, TreeNodeBase node)
	{
		return 100000;
	}

	/// <summary>
	/// Creates the instance on the first call and returns that same instance on later calls.
	/// </summary>
	public static Argument2 GetInstance()
	{
		if (instance == null)
		{
			instance = new DefaultSizeLimiter();
		}
		return instance;
	}
}
internal sealed class NamedStage : ModelBase
{
	/// <summary>
	/// Stores the name in eqwd and the element in target. The override below later copies eqwd into
	/// eqwe.
	/// </summary>
	public NamedStage(string name, ReportElement element)
	{
		eqwd = name;
		target = element;
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
		eqwe = eqwd;
	}

	/// <summary>
	/// Does nothing with the element.
	/// </summary>
	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}
}
/// <summary>
/// Works out a target size and an offset rectangle for source within bounds. Recalculate runs in
/// the constructor, so the getters return values fixed at construction.
/// </summary>
internal sealed class ScaleLayout2
{
	private gws source;

	private Argument2 context;

	private System.Drawing.Size bounds;

	private System.Drawing.RectangleF layoutRect;

	private bool isScaled;

	/// <summary>
	/// Holds -1 by -1 until Recalculate assigns the real target size.
	/// </summary>
	private System.Drawing.Size targetSize = new System.Drawing.Size(-1, -1);

	public ScaleLayout2(gws source, Argument2 context, System.Drawing.Size bounds)
	{
		this.source = source;
		this.context = context;
		this.bounds = bounds;
		Recalculate();
	}

	/// <summary>
	/// A value kind of 9 is treated as absent throughout. Width and height are first taken from the
	/// mid bounds, then from the low bounds. flag records whether a bound or one of the relative
	/// mode kinds 125, 187 or 188 applied. The height switch runs last, so when it applies, its
	/// result decides flag.
	/// </summary>
	protected void Recalculate()
	{
		int height = -1;
		int width = -1;
		bool flag = false;
		BlockValue current = source.__nb0be5bee2b63944f35277bf9().GetMidBound(context).__na0ba9654c4432c8d4b8ad9cf();
		BlockValue midHeight = current;
		if (current.__n89fb19598f301a1da5586b5c() != 9)
		{
			height = ((ITimingValues)current).GetSlot(context);
			flag = true;
		}
		BlockValue maxHeight = source.__nb0be5bee2b63944f35277bf9().GetHighBound(context).__na0ba9654c4432c8d4b8ad9cf();
		BlockValue minHeight = source.__nb0be5bee2b63944f35277bf9().GetLowBound(context).__na0ba9654c4432c8d4b8ad9cf();
		current = minHeight;
		if (height == -1 && current.__n89fb19598f301a1da5586b5c() != 9)
		{
			height = ((ITimingValues)current).GetSlot(context);
			flag = true;
		}
		BlockValue midWidth = current = source.__n502d0b8f059884e57a5faba8().GetMidBound(context).__na0ba9654c4432c8d4b8ad9cf();
		if (current.__n89fb19598f301a1da5586b5c() != 9)
		{
			width = ((ITimingValues)current).GetSlot(context);
			flag = true;
		}
		BlockValue maxWidth = source.__n502d0b8f059884e57a5faba8().GetHighBound(context).__na0ba9654c4432c8d4b8ad9cf();
		BlockValue minWidth = current = source.__n502d0b8f059884e57a5faba8().GetLowBound(context).__na0ba9654c4432c8d4b8ad9cf();
		if (width == -1 && current.__n89fb19598f301a1da5586b5c() != 9)
		{
			width = ((ITimingValues)current).GetSlot(context);
			flag = true;
		}
		int scaledWidth = -1;
		int scaledHeight = -1;
		// Uses the second value when the first is absent or a low height bound exists; otherwise
		// it uses the first.
		current = (source.__n25bb4ccc4e697dbebacff68c().__n89fb19598f301a1da5586b5c() == 9 || minHeight.__n89fb19598f301a1da5586b5c() != 9) ? source.__n850967466c020e111b99f48b() : source.__n25bb4ccc4e697dbebacff68c();
		if (current.__n89fb19598f301a1da5586b5c() != 9)
		{
			switch (current.__n89fb19598f301a1da5586b5c())
			{
			case 125:
				if (width != -1)
				{
					scaledWidth = width;
				}
				flag = true;
				break;
			// Kind 187 keeps the explicit width only when bounds are wider than it. Kind 188 keeps
			// it only when bounds are narrower.
			case 187:
				if (width != -1 && bounds.Width > width)
				{
					scaledWidth = width;
				}
				flag = true;
				break;
			case 188:
				if (width != -1 && bounds.Width < width)
				{
					scaledWidth = width;
				}
				flag = true;
				break;
			// Any other kind supplies the scaled width directly and clears flag.
			default:
				scaledWidth = ((ITimingValues)current).GetSlot(context);
				flag = false;
				break;
			}
		}
		current = (source.__n43313c44e1707ad4463fa261().__n89fb19598f301a1da5586b5c() == 9 || minWidth.__n89fb19598f301a1da5586b5c() != 9) ? source.__n8c2898b482ce8a7545e4ee42() : source.__n43313c44e1707ad4463fa261();
		if (current.__n89fb19598f301a1da5586b5c() != 9)
		{
			switch (current.__n89fb19598f301a1da5586b5c())
			{
			case 125:
				if (height != -1)
				{
					scaledHeight = height;
				}
				flag = true;
				break;
			case 187:
				if (height != -1 && bounds.Height > height)
				{
					scaledHeight = height;
				}
				flag = true;
				break;
			case 188:
				if (height != -1 && bounds.Height < height)
				{
					scaledHeight = height;
				}
				flag = true;
				break;
			default:
				scaledHeight = ((ITimingValues)current).GetSlot(context);
				flag = false;
				break;
			}
		}
		System.Drawing.Size size;
		// With flag set, bounds are clamped by ComputeConstrainedSize. Without it, bounds are used
		// as they are, but a width above the high bound caps scaledWidth at that bound.
		if (flag)
		{
			size = ComputeConstrainedSize(bounds, maxHeight, midHeight, minHeight, maxWidth, midWidth, minWidth);
		}
		else
		{
			size = bounds;
			if (maxWidth.__n89fb19598f301a1da5586b5c() != 9 && bounds.Width > ((ITimingValues)maxWidth).GetSlot(context))
			{
				scaledWidth = ((ITimingValues)maxWidth).GetSlot(context);
			}
		}
		// Fills in any scaled dimension still at -1, keeping the aspect ratio of size.
		System.Drawing.Size size2 = ComputeAspectSize(scaledWidth, scaledHeight, size);
		scaledWidth = size2.Width;
		scaledHeight = size2.Height;
		// A width or height that no bound set falls back to the scaled value, clamped by the
		// bounds.
		if (width == -1)
		{
			width = ClampToBounds(scaledWidth, source.__n502d0b8f059884e57a5faba8(), source.__n850967466c020e111b99f48b());
		}
		if (height == -1)
		{
			height = ClampToBounds(scaledHeight, source.__nb0be5bee2b63944f35277bf9(), source.__n8c2898b482ce8a7545e4ee42());
		}
		isScaled = false;
		int mode = source.__n734f7f7d8d3105331cc15b2d();
		if (mode == 57 || mode == 42)
		{
			isScaled = true;
		}
		// The offsets place the scaled box inside the target size according to the alignment
		// codes.
		int x = ComputeHorizontalOffset(width, scaledWidth);
		int y = ComputeVerticalOffset(height, scaledHeight);
		targetSize = new System.Drawing.Size(width, height);
		layoutRect = new System.Drawing.Rectangle(x, y, scaledWidth, scaledHeight);
	}

	/// <summary>
	/// Applies the high bound with Min first, then the low bound with Max, so the low bound wins
	/// when they conflict. For example, value 500 with high 300 and low 400 gives 300, then 400.
	/// Mode kind 187 skips the low bound and 188 skips the high bound. A slot of -1 is ignored.
	/// </summary>
	private int ClampToBounds(int value, BoundsTracker3 limits, BlockValue mode)
	{
		bool applyLow = mode.__n89fb19598f301a1da5586b5c() != 187;
		bool applyHigh = mode.__n89fb19598f301a1da5586b5c() != 188;
		BlockValue limit = limits.GetHighBound(context).__na0ba9654c4432c8d4b8ad9cf();
		if (limit.__n89fb19598f301a1da5586b5c() != 9)
		{
			int num = ((ITimingValues)limit).GetSlot(context);
			if (num != -1 && applyHigh)
			{
				value = Math.Min(value, num);
			}
		}
		limit = limits.GetLowBound(context).__na0ba9654c4432c8d4b8ad9cf();
		if (limit.__n89fb19598f301a1da5586b5c() != 9)
		{
			int num2 = ((ITimingValues)limit).GetSlot(context);
			if (num2 != -1 && applyLow)
			{
				value = Math.Max(value, num2);
			}
		}
		return value;
	}

	private System.Drawing.Size ComputeConstrainedSize(System.Drawing.Size size, BlockValue maxHeight, BlockValue midHeight, BlockValue minHeight, BlockValue maxWidth, BlockValue midWidth, BlockValue minWidth)
	{
		System.Drawing.Size result = new System.Drawing.Size(size.Height, size.Width);
		int num = ClampToBounds(size.Width, source.__n502d0b8f059884e57a5faba8(), source.__n850967466c020e111b99f48b());
		int num2 = ClampToBounds(size.Height, source.__nb0be5bee2b63944f35277bf9(), source.__n8c2898b482ce8a7545e4ee42());
		int num3 = source.__nf71b248ce4f8b1eba3f74a03();
		// When any of the six bounds is absent and the source code is 154, the smaller of the two
		// clamp ratios is applied to both sides. For example, size 200x100 clamped to 100x100
		// gives ratios 0.5 and 1.0, so the result is 100x50.
		if ((maxHeight.__n89fb19598f301a1da5586b5c() == 9 || midHeight.__n89fb19598f301a1da5586b5c() == 9 || minHeight.__n89fb19598f301a1da5586b5c() == 9 || maxWidth.__n89fb19598f301a1da5586b5c() == 9 || midWidth.__n89fb19598f301a1da5586b5c() == 9 || minWidth.__n89fb19598f301a1da5586b5c() == 9) && num3 == 154)
		{
			double num4 = (double)num / (double)size.Width;
			double num5 = (double)num2 / (double)size.Height;
			if (num4 < num5)
			{
				result.Width = num;
				result.Height = (int)(num4 * (double)size.Height);
			}
			else if (num4 > num5)
			{
				result.Width = (int)(num5 * (double)size.Width);
				result.Height = num2;
			}
			else
			{
				result.Width = num;
				result.Height = num2;
			}
		}
		else
		{
			result.Width = num;
			result.Height = num2;
		}
		// The explicit min and max limits are applied last, with max after min, so max wins when
		// they conflict.
		if (minWidth.__n89fb19598f301a1da5586b5c() != 9 && result.Width < ((ITimingValues)minWidth).GetSlot(context))
		{
			result.Width = ((ITimingValues)minWidth).GetSlot(context);
		}
		if (maxWidth.__n89fb19598f301a1da5586b5c() != 9 && result.Width > ((ITimingValues)maxWidth).GetSlot(context))
		{
			result.Width = ((ITimingValues)maxWidth).GetSlot(context);
		}
		if (minHeight.__n89fb19598f301a1da5586b5c() != 9 && result.Height < ((ITimingValues)minHeight).GetSlot(context))
		{
			result.Height = ((ITimingValues)minHeight).GetSlot(context);
		}
		if (maxHeight.__n89fb19598f301a1da5586b5c() != 9 && result.Height > ((ITimingValues)maxHeight).GetSlot(context))
		{
			result.Height = ((ITimingValues)maxHeight).GetSlot(context);
		}
		return result;
	}

	/// <summary>
	/// Missing sides are derived from the ratio of size. For example, size 200x100 with height 50
	/// gives width 100. A zero side in size yields 0 instead of dividing.
	/// </summary>
	private System.Drawing.Size ComputeAspectSize(int width, int height, System.Drawing.Size size)
	{
		System.Drawing.Size result = new System.Drawing.Size(width, height);
		{
			if (width == -1 && height == -1)
			{
				result.Width = size.Width;
				result.Height = size.Height;
			}
			else if (width == -1)
			{
				if (size.Height == 0)
				{
					result.Width = 0;
				}
				else
				{
					result.Width = (int)((double)size.Width * (double)height / (double)size.Height);
				}
			}
			else if (height == -1)
			{
				if (size.Width == 0)
				{
					result.Height = 0;
				}
				else
				{
					result.Height = (int)((double)size.Height * (double)width / (double)size.Width);
				}
			}
			else if (size.Width == 0 || size.Height == 0)
			{
				result.Width = 0;
				result.Height = 0;
			}
			else
			{
				// When both sides are given, the side with the larger ratio is shrunk so the box
				// fits. For example, 100x100 against 200x100 gives ratios 0.5 and 1.0, so the
				// height becomes 50.
				double num = (double)width / (double)size.Width;
				double num2 = (double)height / (double)size.Height;
				if (num < num2)
				{
					result.Height = (int)(num * (double)size.Height);
				}
				else if (num > num2)
				{
					result.Width = (int)(num2 * (double)size.Width);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Code 23 gives half the spare space and code 39 gives all of it. Any other code gives 0. For
	/// example, available 300 and used 100 give 100 and 200.
	/// </summary>
	public int ComputeHorizontalOffset(int available, int used)
	{
		int result = 0;
		switch (source.__nc3e448f29657ae7395c5c0cf())
		{
		case 23:
			result = (available - used) / 2;
			break;
		case 39:
			result = available - used;
			break;
		}
		return result;
	}

	/// <summary>
	/// Code 3 gives the whole spare space and code 23 gives half. Any other code gives 0.
	/// </summary>
	public int ComputeVerticalOffset(int available, int used)
	{
		int result = 0;
		switch (source.__nb7487f64ed653d432ac9f58c())
		{
		case 3:
			result = available - used;
			break;
		case 23:
			result = (available - used) / 2;
			break;
		}
		return result;
	}

	public System.Drawing.RectangleF GetLayoutRect()
	{
		return layoutRect;
	}

	public System.Drawing.Size GetTargetSize()
	{
		return targetSize;
	}

	public System.Drawing.Size GetBounds()
	{
		return bounds;
	}

	public bool GetIsScaled()
	{
		return isScaled;
	}
}
/// <summary>
/// A plain property bag. Both colors start as Color.Empty, and ToString returns the caption, which
/// is null until it is set.
/// </summary>
internal class TextStyle4 : IVisitorTarget
{
	private string caption;

	private System.Drawing.Color foreColor = System.Drawing.Color.Empty;

	private System.Drawing.Color backColor = System.Drawing.Color.Empty;

	private TextFont handler;

	private bool isRequired;

	private float weight;

	private bool isLocked;

	private float opacity;

	private float spacing;

	private bool isHidden;

	public TextStyle4()
	{
	}

	public bool GetIsLocked()
	{
		return isLocked;
	}

	public void SetIsLocked(bool value)
	{
		isLocked = value;
	}

	public bool GetIsHidden()
	{
		return isHidden;
	}

	public void SetIsHidden(bool value)
	{
		isHidden = value;
	}

	public bool GetIsRequired()
	{
		return isRequired;
	}

	public void SetIsRequired(bool value)
	{
		isRequired = value;
	}

	public string GetCaption()
	{
		return caption;
	}

	public void SetCaption(string value)
	{
		caption = value;
	}

	public System.Drawing.Color GetForeColor()
	{
		return foreColor;
	}

	public void SetForeColor(System.Drawing.Color value)
	{
		foreColor = value;
	}

	public System.Drawing.Color GetBackColor()
	{
		return backColor;
	}

	public void SetBackColor(System.Drawing.Color value)
	{
		backColor = value;
	}

	internal float GetWeight()
	{
		return weight;
	}

	internal void SetWeight(float value)
	{
		weight = value;
	}

	public float GetOpacity()
	{
		return opacity;
	}

	public void SetOpacity(float value)
	{
		opacity = value;
	}

	internal TextFont GetHandler()
	{
		return handler;
	}

	internal void SetHandler(TextFont value)
	{
		handler = value;
	}

	internal float GetSpacing()
	{
		return spacing;
	}

	internal void SetSpacing(float value)
	{
		spacing = value;
	}

	public virtual void __n8434553e4cedd6c23429b2a2(IVisitor5 visitor)
	{
		// Passes this object to the visitor's Visit overload for this type.
		visitor.Visit(this);
	}

	public override string ToString()
	{
		return caption;
	}
}
internal sealed class CloneFactory : ColorFilterBase
{
	/// <summary>
	/// Returns a new instance on every call.
	/// </summary>
	public override IChainable2 GetTag()
	{
		return new CloneFactory();
	}
}
[Serializable]
internal sealed class VisitableNode6 : StatementList
{
	[System.Diagnostics.DebuggerStepThrough]
	public override void __n8434553e4cedd6c23429b2a2(IElementVisitor visitor)
	{
		// Dispatches to VisitError, not to a node-specific visit method.
		visitor.VisitError(this);
	}
}
