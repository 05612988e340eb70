/*
 * Appends a Japanese era marker for a date, choosing the era by comparing the serial date value
 * with ascending thresholds and the marker's form by the token length stored at construction.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;

internal sealed class EraFormatter : DateFormatBase
{
	/// <summary>
	/// Token length: 1 gives a Latin initial, above 2 a string from StringTable, and any other
	/// value a kanji.
	/// </summary>
	private readonly int eraLength;

	internal EraFormatter(FormatContext2 context, int position, int length, string token, string literal)
		: base(context, position, token, literal)
	{
		eraLength = length;
	}

	protected override void AppendEra(FormatContext context, DateTime date, double serial, StringBuilder builder)
	{
		// Bounds are tested lowest first, so 5000 lands in the 'T' branch; serials at or above
		// 43586 fall through to 'R'.
		if (serial < 4595.0)
		{
			if (eraLength > 2)
			{
				builder.Append(StringTable.xjd(-301455865));
				return;
			}
			builder.Append((eraLength == 1) ? 'M' : '明');
		}
		else if (serial < 9856.0)
		{
			if (eraLength > 2)
			{
				builder.Append(StringTable.xjd(-301455748));
				return;
			}
			builder.Append((eraLength == 1) ? 'T' : '大');
		}
		else if (serial < 32516.0)
		{
			if (eraLength > 2)
			{
				builder.Append(StringTable.xjd(-301455767));
				return;
			}
			builder.Append((eraLength == 1) ? 'S' : '昭');
		}
		else if (serial < 43586.0)
		{
			if (eraLength > 2)
			{
				builder.Append(StringTable.xjd(-301455770));
				return;
			}
			builder.Append((eraLength == 1) ? 'H' : '平');
		}
		else
		{
			if (eraLength > 2)
			{
				builder.Append(StringTable.xjd(-301455789));
				return;
			}
			builder.Append((eraLength == 1) ? 'R' : '令');
		}
	}
}
