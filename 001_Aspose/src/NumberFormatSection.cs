/*
 * Parses a text-section number format into literal segments split at each '@' placeholder, plus
 * fill markers from '*' and '_', and then formats values against it. The constructor does all
 * parsing once and keeps the results in readonly fields. FormatValue routes by TypeCode into
 * FormatDouble or FormatString. These either splice the value's text between the segments, return
 * the literal segments alone through BuildLiteral, or pass numbers to another format. Fill marker
 * offsets are recorded relative to their own segment and are rebased onto output positions each
 * time a string is formatted.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells;

internal sealed class NumberFormatSection : CharSkipper
{
	/// <summary>
	/// One char array per '@'-separated piece of literal text, in order. An entry is null when its
	/// piece is empty. There is always one more entry than there are '@' characters, so the array
	/// is never empty.
	/// </summary>
	private readonly char[][] segments;
	/// <summary>
	/// Sum of the lengths of the non-null segments, used to size the output buffer in FormatString.
	/// </summary>
	private readonly int totalLength;
	
	/// <summary>
	/// Segment index of each fill marker, parallel to fillOffsets and ascending because markers are
	/// recorded in parse order; null when the format has no usable '*' or '_' marker.
	/// </summary>
	private readonly int[] fillSegments;
	/// <summary>
	/// Per-marker value packed by ConvertedValue.brti from the marker kind, its position within its
	/// segment and the character that follows it.
	/// </summary>
	private readonly int[] fillOffsets;
	
	internal NumberFormatSection(FormatContext2 context, System.String format):base(context)
	{
		// A null format is replaced by the string context.alkq() returns before parsing.
		if (format == null)
			format = context.alkq();
		
		int pos;
		char[] chars = format.ToCharArray();
		System.Text.StringBuilder builder;
		System.Collections.ArrayList parts;
		builder = new System.Text.StringBuilder(chars.Length);
		parts = new System.Collections.ArrayList(3);
		
		int index;
		int length = 0;
		IndexList fillSegmentList = null;
		IndexList fillOffsetList = null;
		
		pos = 0;
		while (pos < chars.Length)
		{
			switch (chars[pos])
			{
				
				// Text between double quotes is copied verbatim. The inner loop stops on the
				// closing quote, which the pos++ after the switch then skips. An unterminated
				// quote takes the rest of the format as literal text.
				case '\"': 
					pos++;
					for (; pos < chars.Length && chars[pos] != '\"'; pos++)
					{
						builder.Append(chars[pos]);
					}
					
					break;
				
				// Each '@' closes the current segment and stores null rather than an empty string
				// when no text preceded it; for example "@@" yields three null segments.
				case '@': 
					if (builder.Length > 0)
					{
						parts.Add(builder.ToString());
						builder.Length = 0;
					}
					else
					{
						parts.Add(null);
					}
					break;
				
				
				// A backslash makes the next character literal; a trailing backslash is dropped.
				case '\\': 
					pos++;
					if (pos < chars.Length)
					{
						builder.Append(chars[pos]);
					}
					break;
				
				
				// '*' and '_' consume the next character as their argument, so it never lands in
				// segment text; a marker in the last position is ignored. parts.Count is the index
				// the current segment will get, and builder.Length is the marker's offset inside
				// it.
				case '*': 
				case '_': 
					if (pos + 1 < chars.Length)
					{
						if (fillSegmentList == null)
						{
							fillSegmentList = new IndexList(3);
							fillOffsetList = new IndexList(3);
						}
						fillSegmentList.lxu(parts.Count);
						fillOffsetList.lxu(ConvertedValue.brti(chars[pos] == '*', builder.Length, chars[pos + 1]));
						pos++;
					}
					break;
				
				// Bracketed sections are skipped: FormatInfo.alkp returns the index to resume
				// from, so continue bypasses the pos++ below.
				case '[': 
					pos = FormatInfo.alkp(chars, pos, chars.Length, null, true);
					continue;
				
				
				default: 
					builder.Append(chars[pos]);
					break;
				
			}
			pos++;
		}
		
		
		// The trailing text becomes the last segment, so a format with no '@' has exactly one
		// segment.
		if (builder.Length > 0)
		{
			parts.Add(builder.ToString());
		}
		else
		{
			parts.Add(null);
		}
		segments = new char[parts.Count][];
		
		// Segments are turned into arrays and their lengths summed; null parts stay null and add
		// nothing. Example: "Name: "@"!" (quotes included) gives segments "Name: " and "!" with
		// totalLength 7.
		for (index = segments.Length - 1; index > - 1; index--)
		{
			System.Object part = parts[index];
			if (part != null)
			{
				chars = ((System.String) part).ToCharArray();
				segments[index] = chars;
				length += chars.Length;
			}
		}
		totalLength = length;
		
		// Both lists are created together, so testing one covers both; lxu(false) yields plain int
		// arrays.
		if (fillOffsetList != null)
		{
			fillOffsets = fillOffsetList.lxu(false);
			fillSegments = fillSegmentList.lxu(false);
		}
		else
		{
			fillOffsets = null;
			fillSegments = null;
		}
	}
	
	/// <summary>
	/// Returns the field's array itself, so a change made by the caller would alter every later
	/// result.
	/// </summary>
	internal int[] GetFillOffsets()
	{
		return fillOffsets;
	}
	
	internal int GetTotalLength()
	{
		return totalLength;
	}
	
	/// <summary>
	/// True when the format has no '@', leaving nowhere to place the value's text.
	/// </summary>
	internal bool IsSingleSection()
	{
		return segments.Length < 2;
	}
	
	public override ConvertedValue FormatValue(FormatContext context, TypeCode typeCode, System.Object value, FormatFlags flags)
	{
		return FormatByTypeCode(context, typeCode, value, flags, false);
	}
	
	/// <summary>
	/// Casts value directly by typeCode, so the two must match, and value must be non-null for the
	/// default ToString branch; literalOnly is forwarded unchanged.
	/// </summary>
	internal ConvertedValue FormatByTypeCode(FormatContext context, TypeCode typeCode, System.Object value, FormatFlags flags, bool literalOnly)
	{
		switch (typeCode)
		{
			
			case TypeCode.DateTime: 
				return FormatDouble(context, bbrx((System.DateTime) value), literalOnly, flags);
			
			case TypeCode.Int32: 
				return FormatDouble(context, (double) ((System.Int32)value), literalOnly, flags);
			
			case TypeCode.Double: 
				return FormatDouble(context, (double) value, literalOnly, flags);
			
			case TypeCode.Boolean: 
				// Booleans use "TRUE"/"FALSE" unless context.ahdu() supplies its own text for the
				// value.
				return FormatString(context, context.ahdu() == null?((bool) value)?"TRUE":"FALSE":context.ahdu().GetBooleanValueString((bool) value), literalOnly, flags);
			
			
			default: 
				return FormatString(context, value.ToString(), literalOnly, flags);
			
		}
	}
	
	/// <summary>
	/// Without '@', only the literal text is returned, prefixed with '-' for negatives. With '@',
	/// literalOnly gives a result built from flags and 0 alone; otherwise the number goes to the
	/// format returned by FormatInfo.alkr().xpe().
	/// </summary>
	private ConvertedValue FormatDouble(FormatContext context, double value, bool literalOnly, FormatFlags flags)
	{
		if (IsSingleSection())
			return BuildLiteral(flags, value < 0);
		if (literalOnly)
			return ConvertedValue.brti(flags, 0);
        return FormatInfo.alkr().xpe().FormatValue(context, System.TypeCode.Double, value, flags);
	}
	
	/// <summary>
	/// Splices text into every '@' position. The buffer holds all literal characters plus one copy
	/// of text per placeholder: for segments "Name: " and "!" and text "Bob", 7 + 3 × 1 = 10
	/// characters, giving "Name: Bob!".
	/// </summary>
	private ConvertedValue FormatString(FormatContext context, System.String text, bool literalOnly, FormatFlags flags)
	{
		if (IsSingleSection())
		{
			if (literalOnly)
				return BuildLiteral(flags, false);
			return ConvertedValue.brti(flags, 0, text);
		}
		int pos;
		char[] segment;
		int fillIndex;
		char[] result;
		
		char[] textChars = text.ToCharArray();
		result = new char[totalLength + textChars.Length * (segments.Length - 1)];
		
		pos = 0;
		segment = segments[0];
		
		int[] offsets;
		// Without fill markers, segments and text copies are written in turn, and null segments
		// add nothing.
		if (fillOffsets == null)
		{
			if (segment != null)
			{
				System.Array.Copy(segment, 0, result, pos, segment.Length);
				pos += segment.Length;
			}
			for (int index = 1; index < segments.Length; index++)
			{
				System.Array.Copy(textChars, 0, result, pos, textChars.Length);
				pos += textChars.Length;
				segment = segments[index];
				if (segment != null)
				{
					System.Array.Copy(segment, 0, result, pos, segment.Length);
					pos += segment.Length;
				}
			}
			return ConvertedValue.brti(flags, FormatInfo.alku(), result);
		}
		
		
		// Markers in segment 0 already sit at their final positions and are copied as they are.
		fillIndex = 0;
		// A fresh array keeps the stored fillOffsets unchanged across calls.
		offsets = new int[fillOffsets.Length];
		for (; fillIndex < offsets.Length && fillSegments[fillIndex] == 0; fillIndex++)
			offsets[fillIndex] = fillOffsets[fillIndex];
		
		if (segment != null)
		{
			System.Array.Copy(segment, 0, result, pos, segment.Length);
			pos += segment.Length;
		}
		for (int index = 1; index < segments.Length; index++)
		{
			System.Array.Copy(textChars, 0, result, pos, textChars.Length);
			pos += textChars.Length;
			// Markers of segment index are rebased with pos, where that segment starts after the
			// preceding copy of text; this needs fillSegments in ascending order.
			for (; fillIndex < offsets.Length && fillSegments[fillIndex] == index; fillIndex++)
				offsets[fillIndex] = ConvertedValue.brti(fillOffsets[fillIndex], pos);
			
			segment = segments[index];
			if (segment != null)
			{
				System.Array.Copy(segment, 0, result, pos, segment.Length);
				pos += segment.Length;
			}
		}
		return ConvertedValue.brti(flags, FormatInfo.alku(), result, offsets);
	}
	
	/// <summary>
	/// Returns only the first segment, with a leading '-' when negative, or just "-" if there is no
	/// literal text. Each fill offset is then shifted one place through brti(offset, 1). The
	/// non-negative path passes a copy of fillOffsets, so the stored array never leaves through a
	/// result.
	/// </summary>
	private ConvertedValue BuildLiteral(FormatFlags flags, bool negative)
	{
		char[] first = segments[0];
		char[] result;
		int[] offsets;
		int index;
		if (negative)
		{
			if (first == null)
			{
				result = new char[]{'-'};
			}
			else
			{
				result = new char[first.Length + 1];
				System.Array.Copy(first, 0, result, 1, segments[0].Length);
				result[0] = '-';
			}
			
			if (fillOffsets == null)
				return ConvertedValue.brti(flags, FormatInfo.alku(), result);
			
			offsets = new int[fillOffsets.Length];
			for (index = 0; index < offsets.Length; index++)
			{
				offsets[index] = ConvertedValue.brti(fillOffsets[index], 1);
			}
			return ConvertedValue.brti(flags, FormatInfo.alku(), result, offsets);
		}
		if (fillOffsets == null)
			return ConvertedValue.brti(flags, FormatInfo.alku(), first);
		
		int[] copy = new int[fillOffsets.Length];
		System.Array.Copy(fillOffsets, 0, copy, 0, copy.Length);
		return ConvertedValue.brti(flags, FormatInfo.alku(), first, copy);
	}
	
	/// <summary>
	/// Reports a text category with FormatFlags.Zero, and SupportsValue accepts any ChartFormat.
	/// </summary>
	public override FormatFlags NumberCategory()
	{
		return FormatFlags.Zero;
	}
	
	public override Aspose.Cells.NumberCategoryType CategoryType()
	{
		return NumberCategoryType.Text;
	}
	
	public override bool SupportsValue(ChartFormat format)
	{
		return true;
	}
}
