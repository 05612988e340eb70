/*
 * Wraps a BOOL setting together with a UnitFormulaErr, and tracks whether the setting comes from a
 * theme. Equality compares only the value and the UnitFormulaErr, so the theme flag and
 * ActualValue are ignored. Clone makes a memberwise copy and then passes it to PropertyCloner.
 */
using System;
using System.Security;
using System.Security.Cryptography;

namespace Aspose.Diagram
{
	public class BoolValue : ICloneable
	{
		private bool m_isThemed;

		private BOOL m_Value;

		private BOOL m_ActualValue;

		private UnitFormulaErr m_Ufe;

		/// <summary>
		/// Counts as default only when the value is False, m_Ufe.agcl() holds and the theme flag is
		/// unset.
		/// </summary>
		internal bool IsDefault
		{
			get
			{
				if (m_Value == BOOL.False && m_Ufe.agcl())
				{
					return !m_isThemed;
				}
				return false;
			}
		}

		public BOOL Value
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

		internal BOOL ActualValue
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

		/// <summary>
		/// Reports themed when the flag is set or when the formula equals the fixed shadow theme
		/// formula, so IsValueThemed can be false while this returns true.
		/// </summary>
		public bool IsThemed
		{
			get
			{
				if (!m_isThemed)
				{
					return m_Ufe.F == "THEMEVAL(\"LineStyle\",\"HasShadow\")";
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

		public BoolValue(BOOL value, MeasureConst unit)
		{
			m_Value = value;
			m_Ufe = new UnitFormulaErr(unit, string.Empty, string.Empty);
		}

		public override bool Equals(object value)
		{
			bool result = false;
			if (value is BoolValue)
			{
				BoolValue boolValue = (BoolValue)value;
				result = m_Value == boolValue.m_Value && m_Ufe.Equals(boolValue.m_Ufe);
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
			object obj = MemberwiseClone();
			PropertyCloner.CloneProperties(obj);
			return obj;
		}
	}
}
