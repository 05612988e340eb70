/*
 * Holds an integer value with its unit, formula and error data, an internal actual value and a
 * themed flag. Equality compares only Value and Ufe, and Clone makes a memberwise copy that
 * PropertyCloner then processes.
 */
using System;

namespace Aspose.Diagram
{
	public class IntValue : ICloneable
	{
		private bool m_isThemed;

		private int m_Value;

		private int m_ActualValue;

		private UnitFormulaErr m_Ufe;

		public int Value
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

		internal int ActualValue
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

		internal bool IsValueThemed => m_isThemed;

		internal bool IsDefault
		{
			get
			{
				// With Value at int.MinValue, an empty Ufe and the flag unset, this is true; if
				// any of these differs, it is false.
				if (m_Value == int.MinValue && m_Ufe.IsEmpty())
				{
					return !m_isThemed;
				}
				return false;
			}
		}

		public bool IsThemed
		{
			get
			{
				if (!m_isThemed)
				{
					// Even with the flag false, a formula equal to this string-table entry counts
					// as themed, so setting false need not read back false.
					return m_Ufe.F == StringTable.GetString2(-231421085);
				}
				return true;
			}
			set
			{
				m_isThemed = value;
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

		public IntValue(int value, MeasureConst unit)
			: base()
		{
			m_Value = value;
			m_Ufe = new UnitFormulaErr(unit, string.Empty, string.Empty);
		}

		public override bool Equals(object value)
		{
			if (!(value is IntValue))
			{
				return false;
			}
			IntValue intValue = (IntValue)value;
			if (m_Value == intValue.m_Value)
			{
				return m_Ufe.Equals(intValue.m_Ufe);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		[ConditionalWrite(true)]
		public object Clone()
		{
			object obj = MemberwiseClone();
			PropertyCloner.CloneProperties(obj);
			return obj;
		}
	}
}
