/*
 * Pairs a TypeConnectionValue with a UnitFormulaErr that starts with an undefined unit and empty
 * strings. IsUndefined needs both parts to be undefined, Equals compares both, and Clone copies
 * the value plus a clone of the formula part.
 */
using System;
using System.Diagnostics;
namespace Aspose.Diagram
{
	public class TypeConnection
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private TypeConnectionValue value;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private UnitFormulaErr ufe;

		public TypeConnection(TypeConnectionValue value)
		{
			this.value = value;
			this.ufe = new UnitFormulaErr(MeasureConst.Undefined, string.Empty, string.Empty);
		}

		internal bool IsUndefined()
		{
			return this.value == TypeConnectionValue.Undefined && this.ufe.IsUndefined();
		}

		public TypeConnectionValue Value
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
			if (value is TypeConnection)
			{
				TypeConnection typeConnection = (TypeConnection)value;
				// Any object of another type, including null, gives false; otherwise both the enum
				// value and the UnitFormulaErr must match.
				result = (this.value == typeConnection.Value && this.ufe.Equals(typeConnection.Ufe));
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
			TypeConnection typeConnection = new TypeConnection(TypeConnectionValue.Undefined);
			typeConnection.ufe = new UnitFormulaErr(MeasureConst.Undefined, string.Empty, string.Empty);
			typeConnection.ufe = (UnitFormulaErr)this.ufe.Clone();
			typeConnection.value = this.value;
			return typeConnection;
		}
	}
}
