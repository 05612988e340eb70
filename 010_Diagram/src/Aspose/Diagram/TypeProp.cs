/*
 * Pairs a TypePropValue with a UnitFormulaErr that starts with an undefined unit and empty
 * strings. IsUndefined needs both parts to be undefined, and Equals compares both.
 */
using System;
using System.Diagnostics;
namespace Aspose.Diagram
{
	public class TypeProp
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private TypePropValue value;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private UnitFormulaErr ufe;

		public TypeProp(TypePropValue value)
		{
			this.value = value;
			this.ufe = new UnitFormulaErr(MeasureConst.Undefined, string.Empty, string.Empty);
		}

		internal bool IsUndefined()
		{
			return this.value == TypePropValue.Undefined && this.ufe.IsUndefined();
		}

		public TypePropValue Value
		{
			get
			{
				return this.value;
			}
			set
			{
				this.value = value;
			}
		}

		public UnitFormulaErr Ufe
		{
			get
			{
				return this.ufe;
			}
			// Unlike the value, the whole UnitFormulaErr object can be replaced here.
			set
			{
				this.ufe = value;
			}
		}

		public override bool Equals(object value)
		{
			bool result = false;
			if (value is TypeProp)
			{
				TypeProp typeProp = (TypeProp)value;
				result = (this.value == typeProp.Value && this.ufe.Equals(typeProp.Ufe));
			}
			return result;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
