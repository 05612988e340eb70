/*
 * Holds a boolean formula operand in IsTrue and returns it as one of two shared boxed objects. The
 * overrides expose the value through IsEmpty, and CopyFrom and IsSameAs read the other operand's
 * value through that property.
 */
using System;

internal sealed class BooleanValue : Operand2
{
    internal bool IsTrue;

    internal BooleanValue(bool isTrue)
    {
        this.IsTrue = isTrue;
    }

    internal static BooleanValue TrueValue = new BooleanValue(true);
    internal static BooleanValue FalseValue = new BooleanValue(false);

    internal override object GetValue(bool value)
    {
        if (!this.IsTrue)
        {
            return WorkbookConstants.BoxedFalse;
        }
        return WorkbookConstants.BoxedTrue;
    }

    internal override ValueKind7 GetKind
    {
        get
        {
            return ValueKind7.Boolean;
        }
    }

    /// <summary>
    /// Returns IsTrue itself, so for this type IsEmpty is true exactly when the value is true.
    /// </summary>
    internal override bool IsEmpty
    {
        get
        {
            return this.IsTrue;
        }
    }

    internal override void CopyFrom(Operand2 operand)
    {
        base.CopyFrom(operand);
        this.IsTrue = operand.IsEmpty;
    }

    /// <summary>
    /// Equal only when the base comparison passes and the other operand's IsEmpty matches this
    /// value.
    /// </summary>
    internal override bool IsSameAs(Operand2 operand)
    {
        return base.IsSameAs(operand) && this.IsTrue == operand.IsEmpty;
    }
}
