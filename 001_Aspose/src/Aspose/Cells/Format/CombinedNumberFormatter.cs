/*
 * Builds a number formatter for patterns mixing placeholders with other text: after the common
 * pre-pass it feeds each field to a CombinedPartBuilder, closes the integer or decimal part, and
 * passes the result to FinishBuilder. Values are rounded to the pattern's decimal count, and
 * formatted numbers split at their first decimal character.
 */
using System.Text;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Format
{
	internal class CombinedNumberFormatter : AbstractCombinedNumberFormatter
	{
		internal CombinedNumberFormatter(CellsFormatterParams formatterParams, string filteredPattern)
			: base(formatterParams)
		{
			if (filteredPattern == null)
			{
				filteredPattern = formatterParams.Pattern;
			}

			InitLocaleVars(m_Params.FormatRelInfo);

			char[] cs = filteredPattern.ToCharArray();
			StringBuilder sb = new StringBuilder(cs.Length);
			if (this.FixCommonPattern(cs, 0, cs.Length, sb))//处理%等前缀、后缀，针对数字模式的预处理
			{
				if (sb.Length > 0)
				{
					cs = PalString.ToCharArray(sb);
					sb.Length = 0;
				}
			}

			int start = 0;
			int end = cs.Length;
			int sepIdx = 0;
			StringBuilder sb2 = new StringBuilder(cs.Length);
			CombinedPartBuilder cib = new CombinedPartBuilder(m_Params, sb, sb2);
			// Reset so a non-negative DecimalPos after the scan can only come from this scan, not
			// the pre-pass.
			m_PatternInfo.DecimalPos = -1;
			while (start < end)
			{
				// A negative return -(i)-1 means everything before i is already taken into the
				// builder.
				start = this.ProcessPatternField(cs, start, end, sepIdx, cib);

				if (start < 0)
				{
					start = -start - 1;
					sepIdx = start;
				}
			}

			if (sepIdx < end)
			{
				sb.Append(cs, sepIdx, end - sepIdx);
			}

			// Without a decimal point the whole pattern buffer is one part; otherwise the part
			// ends just after the decimal position.
			if (m_PatternInfo.DecimalPos < 0)
			{
				cib.FinishOneAppendPart(true, cib.PatternBuffer.Length);
			}
			else
			{
				cib.FinishOneAppendPart(false, m_PatternInfo.DecimalPos + 1);
			}

			this.FinishBuilder(cib, sb2.ToString());
		}

		protected override double GetDisplayValue(double dv)
		{
			if (NumberHelper.IsZero(dv))
			{
				return 0;
			}

			dv = PalDouble.Round(dv, m_PatternInfo.Precision, true);

			return dv;
		}

		/// <summary>
		/// Only the first m_DecimalChar counts: its index goes to splitPos[1] with separator count
		/// 1; with none, both arrays stay unchanged.
		/// </summary>
		protected override char[] SplitFormattedValue(char[] formattedNumber, int[] splitPos, int[] splitSepCount)
		{
			int e;
			for (e = 0; e < formattedNumber.Length; e++)
			{
				if (formattedNumber[e] == this.m_DecimalChar)
				{
					splitPos[1] = e;
					splitSepCount[1] = 1;
					break;
				}
			}
			return formattedNumber;
		}



	}
}
