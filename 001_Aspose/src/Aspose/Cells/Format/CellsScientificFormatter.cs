/*
 * Formats numbers in scientific notation from a significand formatter and an exponent formatter
 * supplied by the caller. The significand's integer digit count, m_ExpBase, decides normalization:
 * one digit gives d.ddd, none gives .ddd, and more give an exponent that is a multiple of
 * m_ExpBase. FormatNumber derives the exponent from Log10 and scales the value into range;
 * FormatWith joins the formatted significand, an E marker and the unsigned exponent.
 */
using System;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Format
{
	internal class CellsScientificFormatter : AbstractNumberFormatter
	{
		private readonly int m_ExpBase;
		private readonly bool m_HasPlus;
		private readonly double m_Limit;
		private readonly AbstractNumberFormatter m_ZeroSignificand;
		private readonly AbstractNumberFormatter m_Significand;
		private readonly AbstractNumberFormatter m_Exponent;

		internal CellsScientificFormatter(CellsFormatterParams formatterParam, bool hasPlus, AbstractNumberFormatter significand, AbstractNumberFormatter exponent, AbstractNumberFormatter significandZero)
			: base(formatterParam)
		{
			this.m_HasPlus = hasPlus;
			// Shares the significand's pattern info, so Precision, Significand and Coefficient
			// here are the significand's.
			this.m_PatternInfo = significand.NumberPatternInfo;
			this.m_ZeroSignificand = significandZero == null ? significand : significandZero;
			this.m_Significand = significand;
			this.m_Exponent = exponent;

			this.m_ExpBase = this.m_PatternInfo.Significand - this.m_PatternInfo.Precision;

			// m_Limit is the smallest scaled value that would round into an extra integer digit.
			// "0.00E+00": m_ExpBase 1, Precision 2, limit 10 - 0.005 = 9.995, so 9.996 becomes
			// 1.00E+01.
			if (this.m_ExpBase > 0)
			{
				this.m_Limit = Math.Pow(10, m_ExpBase) - Math.Pow(10, -m_PatternInfo.Precision) * 0.5;
			}
			else
			{
				this.m_Limit = 1 - Math.Pow(10, -m_PatternInfo.Precision) * 0.5;
			}
		}

		protected override double GetDisplayValue(double dv)
		{
			if (NumberHelper.IsZero(dv))
			{
				return 0;
			}

			return PalDouble.Round(dv, m_PatternInfo.Precision + 1, false);
		}

		internal override FormattedInfo FormatNumber(FormatOptions options, double dv, NumberPatternType npt)
		{
			if (NumberHelper.IsZero(dv))
			{
				// Zero uses the zero significand formatter with exponent 0.
				return this.FormatWith(options, 0, 0, this.m_ZeroSignificand, this.m_Exponent, npt);
			}

			//v3.5(C1)公式计算结果有时候会有精度误差，直接使用Floor计算指数可能会产生错误，所以需要使用临时值
			double tempDouble = Math.Abs(dv);
			int exp = (int)Math.Floor(Math.Log10(tempDouble));

			if (m_ExpBase == 1)
			{
				if (exp != 0)
				{
					tempDouble /= Math.Pow(10, exp);
				}

				if (tempDouble >= m_Limit)
				{
					tempDouble /= 10;
					exp++;
				}
				if (dv < 0)
				{
					tempDouble = -tempDouble;
				}

				return this.FormatWith(options, tempDouble, exp, this.m_Significand, this.m_Exponent, npt);
			}
			else if (m_ExpBase == 0)
			{
				// No integer digits: the significand lies in [0.1, 1); exp -1 already fits,
				// otherwise exp + 1 is used, so 123 gives 0.123 with exp 3.
				if (exp == -1)
				{
					exp = 0;
				}
				else
				{
					exp++;
					tempDouble /= Math.Pow(10, exp);
				}

				if (tempDouble >= m_Limit)
				{
					exp++;
					tempDouble /= 10;
				}
				return this.FormatWith(options, (dv < 0) ? -tempDouble : tempDouble, exp, this.m_Significand, this.m_Exponent, npt);
			}
			else//ExpBase > 1
			{
				// Round exp down to a multiple of m_ExpBase. With m_ExpBase 3, 12345 has exp 4,
				// lowered to 3 for 12.345; 0.00012 has exp -4, lowered to -6 for 120.
				if (exp < 0)
				{
					int minus = -exp % m_ExpBase;
					if (minus != 0)
					{
						exp -= m_ExpBase - minus;
					}
				}
				else
				{
					exp -= exp % m_ExpBase;
				}

				tempDouble /= Math.Pow(10, exp);

				if (tempDouble >= m_Limit)
				{
					exp += m_ExpBase;

					if (exp != 0)
					{
						// Recomputed from the signed dv, so this branch needs no separate sign
						// step.
						tempDouble = dv / Math.Pow(10, exp);
					}
					else
					{
						tempDouble = dv;
					}
				}
				else if (dv < 0)
				{
					tempDouble = -tempDouble;
				}

				return this.FormatWith(options, tempDouble, exp, this.m_Significand, this.m_Exponent, npt);
			}
		}

		private FormattedInfo FormatWith(FormatOptions options, double significand, int exponent, AbstractNumberFormatter sf, AbstractNumberFormatter ef, NumberPatternType npt)
		{
			// FormatNumber is called directly, so the significand is not scaled by a Coefficient
			// again.
			FormattedInfo inf = sf.FormatNumber(options, significand, npt);

			if (exponent < 0)
			{
				inf = inf.AppendValue("E-");
			}
			else if (this.m_HasPlus)
			{
				inf = inf.AppendValue("E+");
			}
			else
			{
				inf = inf.AppendValue("E");
			}
			// The exponent's sign is already in the E marker, so its absolute value is formatted.
			return inf.Append(ef.FormatNumber(options, Math.Abs(exponent), npt), npt);
		}


		public override bool OnFormatRelInfoChanged(FormatRelInfo relInfo)
		{
			if (!this.m_ZeroSignificand.OnFormatRelInfoChanged(relInfo))
			{
				return false;
			}
			if (!this.m_Significand.OnFormatRelInfoChanged(relInfo))
			{
				return false;
			}

			return this.m_Exponent.OnFormatRelInfoChanged(relInfo);
		}

		public override NumberPatternType NumberPatternType
		{
			get
			{
				return NumberPatternType.Scientific;
			}
		}

		public override NumberCategoryType NumberCategoryType
		{
			get
			{
				return NumberCategoryType.Scientific;
			}
		}
	}
}
