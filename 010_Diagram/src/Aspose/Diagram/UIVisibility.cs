/*
 * Pairs a UIVisibilityValue with a UnitFormulaErr that starts with an undefined unit and empty
 * strings. IsUndefined needs both parts to be undefined, and Equals compares both.
 */
using System;
using System.Diagnostics;
namespace Aspose.Diagram
{
	public class UIVisibility : ICloneable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private UIVisibilityValue value;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private UnitFormulaErr ufe;

		public UIVisibility(UIVisibilityValue value)
		{
			this.value = value;
			this.ufe = new UnitFormulaErr(MeasureConst.Undefined, string.Empty, string.Empty);
		}

		internal bool IsUndefined()
		{
			return this.value == UIVisibilityValue.Undefined && this.ufe.IsUndefined();
		}

		public UIVisibilityValue Value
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
			if (value is UIVisibility)
			{
				UIVisibility uivisibility = (UIVisibility)value;
				result = (this.value == uivisibility.Value && this.ufe.Equals(uivisibility.Ufe));
			}
			return result;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// The copy gets the same value through the constructor and its own clone of the
		/// UnitFormulaErr.
		/// </summary>
		public object Clone()
		{
			UIVisibility uivisibility = new UIVisibility(this.value);
			uivisibility.ufe = (UnitFormulaErr)this.ufe.Clone();
			return uivisibility;
		}
	}
}
