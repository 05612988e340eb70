/*
 * Pairs a TypeFieldValue with a UnitFormulaErr that starts with an undefined unit and empty
 * strings. IsUndefined needs both parts to be undefined, Equals compares both, and Clone copies
 * the value plus a clone of the formula part.
 */
using System;
using System.Diagnostics;
namespace Aspose.Diagram
{
	public class TypeField
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private TypeFieldValue value;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private UnitFormulaErr ufe;

		public TypeField(TypeFieldValue value)
		{
			this.value = value;
			this.ufe = new UnitFormulaErr(MeasureConst.Undefined, string.Empty, string.Empty);
		}

		internal bool IsUndefined()
		{
			return this.value == TypeFieldValue.Undefined && this.ufe.IsUndefined();
		}

		public TypeFieldValue Value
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
		}

		public override bool Equals(object value)
		{
			bool result = false;
			if (value is TypeField)
			{
				TypeField typeField = (TypeField)value;
				// Any object of another type, including null, gives false.
				result = (this.value == typeField.Value && this.ufe.Equals(typeField.Ufe));
			}
			return result;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		[ConditionalWriteAttribute(true)]
		public object Clone()
		{
			TypeField typeField = new TypeField(TypeFieldValue.Undefined);
			typeField.ufe = new UnitFormulaErr(MeasureConst.Undefined, string.Empty, string.Empty);
			typeField.ufe = (UnitFormulaErr)this.ufe.Clone();
			typeField.value = this.value;
			return typeField;
		}
	}
}
