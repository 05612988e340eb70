/*
 * Holds a string value together with a UnitFormulaErr, and supports value equality and cloning.
 */
using System;

namespace Aspose.Diagram
{
	public class StrValue : ICloneable
	{
		internal virtual bool IsDefault
		{
			get
			{
				// Counts as default only when the string is empty and the attached
				// UnitFormulaErr's agcl() check also returns true.
				return !(m_Value != string.Empty) && this.m_Ufe.agcl();
			}
		}
		private string m_Value = string.Empty;
		private UnitFormulaErr m_Ufe;
		/// <summary>
		/// Without a UnitFormulaErr, the unit is MeasureConst.Undefined and the other two arguments
		/// are empty strings.
		/// </summary>
		public StrValue(string value)
			: this(value, new UnitFormulaErr(MeasureConst.Undefined, string.Empty, string.Empty))
		{
		}

		public StrValue(string value, UnitFormulaErr ufe)
		{
			m_Value = value;
			m_Ufe = ufe;
		}

		public StrValue(string value, MeasureConst unit)
		{
			m_Value = value;
			m_Ufe = new UnitFormulaErr(unit, string.Empty, string.Empty);
		}

		public string Value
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

		public UnitFormulaErr Ufe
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
			bool flag = false;
			if (value is StrValue)
			{
				StrValue strValue = (StrValue)value;
				// Both the string and the UnitFormulaErr must match; any object that is not a
				// StrValue gives false.
				flag = m_Value == strValue.m_Value && m_Ufe.Equals(strValue.m_Ufe);
			}
			return flag;
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		[ConditionalWrite(true)]
		public object Clone()
		{
			// MemberwiseClone makes a shallow copy, and PropertyCloner then processes that copy
			// before it is returned.
			object result = MemberwiseClone();
			PropertyCloner.CloneProperties(result);
			return result;
		}
	}
}
