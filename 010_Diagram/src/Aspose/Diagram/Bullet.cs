/*
 * Pairs a BulletValue with a UnitFormulaErr whose unit is Undefined and whose two strings start
 * empty. Ufe has no setter, so callers can change only the object it returns.
 */
using System;
using System.Security;
using System.Security.Cryptography;

namespace Aspose.Diagram
{
	public class Bullet
	{
		private BulletValue m_Value;

		private UnitFormulaErr m_Ufe;

		/// <summary>
		/// True only for an Undefined value whose m_Ufe.agcl() also holds.
		/// </summary>
		internal bool IsDefault
		{
			get
			{
				if (m_Value == BulletValue.Undefined)
				{
					return m_Ufe.agcl();
				}
				return false;
			}
		}

		public BulletValue Value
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
		}

		public Bullet(BulletValue value)
		{
			m_Value = value;
			m_Ufe = new UnitFormulaErr(MeasureConst.Undefined, string.Empty, string.Empty);
		}

		/// <summary>
		/// Null or any non-Bullet argument yields false.
		/// </summary>
		public override bool Equals(object value)
		{
			bool result = false;
			if (value is Bullet)
			{
				Bullet bullet = (Bullet)value;
				result = m_Value == bullet.Value && m_Ufe.Equals(bullet.Ufe);
			}
			return result;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
