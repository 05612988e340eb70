/*
 * Stack values hold one of four kinds: a bool, an int, a double or an instruction, and kind
 * records which constructor filled it. Kind is set only in constructors, so it never changes
 * afterwards. The As accessors check the kind and throw ArgumentException on a mismatch, except
 * that AsInt and AsDouble each accept both the int and the double kinds. The explicit casts also
 * reject null with a separate message. The implicit casts from the four kinds let operators push
 * plain values, as NotOperator does.
 */
using System;

internal sealed class StackValue {
    private int intValue;
    private bool boolValue;
    private double doubleValue;
    private ValidatedArgumentBase instruction;
    private ArgumentKind2 kind;

    public StackValue(bool a) {
        boolValue = a;
        kind = ArgumentKind2.Bool;
    }

    public StackValue(int a) {
        intValue = a;
        kind = ArgumentKind2.Int;
    }

    public StackValue(double a) {
        doubleValue = a;
        kind = ArgumentKind2.Double;
    }

    public StackValue(ValidatedArgumentBase a) {
        instruction = a;
        kind = ArgumentKind2.Instruction;
    }

    public ArgumentKind2 GetKind() {
        return kind;
    }

    public bool IsDouble() {
        return kind == ArgumentKind2.Double;
    }

    public bool IsInt() {
        return kind == ArgumentKind2.Int;
    }

    public bool IsInstruction() {
        return kind == ArgumentKind2.Instruction;
    }

    public bool AsBool() {
        if (kind != ArgumentKind2.Bool) {
            throw new ArgumentException(StringDecoder2.GetString(1581140086));
        }

        return boolValue;
    }

    public int AsInt() {
        if (kind == ArgumentKind2.Int) {
            return intValue;
        }

        if (kind == ArgumentKind2.Double) {
            // Truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
            return (int)doubleValue;
        }

        throw new ArgumentException(StringDecoder2.GetString(1581140086));
    }

    public double AsDouble() {
        if (kind == ArgumentKind2.Int) {
            // An int widens to a double with no loss.
            return intValue;
        }

        if (kind == ArgumentKind2.Double) {
            return doubleValue;
        }

        throw new ArgumentException(StringDecoder2.GetString(1581140086));
    }

    public ValidatedArgumentBase AsInstruction() {
        if (kind != ArgumentKind2.Instruction) {
            throw new ArgumentException(StringDecoder2.GetString(1581140086));
        }

        return instruction;
    }

    /// <summary>
    /// A null operand throws ArgumentException, not NullReferenceException, with a message that
    /// differs from the kind-mismatch message.
    /// </summary>
    public static explicit operator bool(StackValue a) {
        if (a == null) {
            throw new ArgumentException(StringDecoder2.GetString(1580704460));
        }

        return a.AsBool();
    }

    public static explicit operator int(StackValue a) {
        if (a == null) {
            throw new ArgumentException(StringDecoder2.GetString(1580704460));
        }

        return a.AsInt();
    }

    public static explicit operator double(StackValue a) {
        if (a == null) {
            throw new ArgumentException(StringDecoder2.GetString(1580704460));
        }

        return a.AsDouble();
    }

    public static explicit operator ValidatedArgumentBase(StackValue a) {
        if (a == null) {
            throw new ArgumentException(StringDecoder2.GetString(1580704460));
        }

        return a.AsInstruction();
    }

    public static explicit operator TransformFilter(StackValue a) {
        if (a == null) {
            throw new ArgumentException(StringDecoder2.GetString(1580704460));
        }

        // Reads the instruction and casts it to TransformFilter; this throws InvalidCastException
        // when the instruction is not one, and the operand throws ArgumentException when it is not
        // an instruction.
        return (TransformFilter)(object)a.AsInstruction();
    }

    public static implicit operator StackValue(bool a) {
        return new StackValue(a);
    }

    public static implicit operator StackValue(int a) {
        return new StackValue(a);
    }

    public static implicit operator StackValue(double a) {
        return new StackValue(a);
    }

    public static implicit operator StackValue(ValidatedArgumentBase a) {
        return new StackValue(a);
    }

    /// <summary>
    /// Values of different kinds never match, so int 1 and double 1.0 are not the same. Doubles
    /// compare with ==, so NaN never matches itself. Instructions are compared with Equals.
    /// </summary>
    public bool SameAs(StackValue a) {
        if (kind != a.kind) {
            return false;
        }

        switch (kind) {
        case ArgumentKind2.Int:
            return intValue == a.intValue;
        case ArgumentKind2.Bool:
            return boolValue == a.boolValue;
        case ArgumentKind2.Double:
            return doubleValue == a.doubleValue;
        case ArgumentKind2.Instruction:
            return instruction.Equals(a.instruction);
        default:
            return false;
        }
    }
}
