/*
 * Holds a numeric cell value converted to inches, together with its unit, formula and error record
 * and a theme flag. Only the unit-taking constructor converts the input; Value returns and sets
 * the stored number unchanged. Equals compares values rounded to five decimal places, plus the
 * UnitFormula objects.
 */
using System;

namespace Aspose.Diagram
{
	public class DoubleValue : System.ICloneable
	{
		private bool m_isThemed = false;
		private double m_Value;
        private double m_ActualValue;
		private UnitFormulaErr m_Ufe;

		public DoubleValue(double value, MeasureConst unit)
		{
			m_Value = value;

			m_Ufe = new UnitFormulaErr(unit, string.Empty, string.Empty);

			// Converts to inches, so 5.08 CM gives 2.0 and 2 FT gives 24; any unit not listed
			// keeps the value unchanged.
			switch (unit)
			{
				case (MeasureConst.CM):
					{
						m_Value /= 2.54;
						break;
					}
				case (MeasureConst.FT):
				case (MeasureConst.F_I):
					{
						m_Value *= 12;
						break;
					}
				case (MeasureConst.KM):
					{
                        // A kilometre is 1,000,000 mm, so 1 KM becomes 1,000,000 / 25.4, about
                        // 39370.08.
                        m_Value = m_Value/25.4*1000*1000;
						break;
					}
				case (MeasureConst.M):
					{
                        m_Value = m_Value/25.4*1000;
						break;
					}
				case (MeasureConst.MM):
					{
						m_Value /= 25.4;
						break;
					}
				case (MeasureConst.P_PT):
				case (MeasureConst.PT):
					{
						m_Value = UnitConverter2.PointsToInches(m_Value);
						break;
					}
			}
		}

		public DoubleValue()
		{

		}

		//if the DoubleValue is initial value, it's default.
		internal bool IsDefault
		{
			get
			{
				// The value must equal double.MinValue. With the parameterless constructor Value
				// starts at 0, so IsDefault stays false until Value is set.
				return m_Value == double.MinValue && m_Ufe.IsDefault() && !m_isThemed;
			}
		}

		/// <remarks>
		/// type: double
		/// </remarks>
		public double Value
		{
			get
			{
				return m_Value;
			}

			set
			{
				m_Value = value;
			}

		}

		internal double ActualValue
		{
			get
			{
				return m_ActualValue;
			}

			set
			{
				m_ActualValue = value;
			}

		}

		internal bool IsValueThemed
		{
			get
			{
				return m_isThemed;
			}

		}

		public bool IsThemed
		{
			get
			{
				return m_isThemed || (m_Ufe != null && m_Ufe.F == "THEMEVAL('LineWeight')");
			}

			set
			{
				m_isThemed = value;
			}

		}

		public UnitFormulaErr UnitFormula
		{
			get
			{
				return m_Ufe;
			}

			set
			{
				m_Ufe = value;
			}

		}

		public override bool Equals(object value)
		{
			bool result = false;
			if (value is DoubleValue)
			{
				DoubleValue dValue = (DoubleValue) value;
				result = (Math.Round(m_Value, 5) == Math.Round(dValue.m_Value, 5) && UnitFormula.Equals(dValue.UnitFormula));
			}
			return result;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		[ConditionalWrite(true)]
		public object Clone()
		{
			object o = this.MemberwiseClone();
			PropertyCloner.CloneProperties(o);
			return o;
		}
	}
}
