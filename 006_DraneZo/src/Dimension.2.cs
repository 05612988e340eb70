/*
 * A value with a unit, whose arithmetic and comparisons are delegated to hsx.hsz. Unit conversion
 * goes through one shared static converter. Sums and differences are converted from
 * left.ckfy().bvfl() back into the left operand's unit before being wrapped in a new Dimension.
 * Equality checks reference identity first, then a null left side, then Equals.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[jcd((oad)3)]
internal sealed class Dimension: ArithmeticBase {
    internal Dimension(double value, gmh unit)
        : base(value, unit) {
        // Every new instance applies the mode from cics() through Configure, and that includes the
        // results built by the + and - operators.
        Configure(cics());
    }
    /// <summary>
    /// Static, so all instances and operators share the same converter and its __nf0a2b...
    /// conversion.
    /// </summary>
    static readonly tfv converter = new tfv();
    internal void Configure(ied.iee mode) {
        cicv(mode);
    }
    protected override double Compute(double value, gmh from, gmh to) {
        return converter.__nf0a2b1f550365fc666871ae4(value, from, to);
    }
    public static Dimension operator +(Dimension left, Dimension right) {
        double result = hsx.hsz.cidb(left, right);
        // The result carries the left operand's unit, so a + b and b + a can come back in
        // different units.
        result = converter.__nf0a2b1f550365fc666871ae4(result, left.ckfy().bvfl(), left.ckfy());
        return new Dimension(result, left.ckfy());
    }
    public static Dimension operator -(Dimension left, Dimension right) {
        double result = hsx.hsz.cidc(left, right);
        result = converter.__nf0a2b1f550365fc666871ae4(result, left.ckfy().bvfl(), left.ckfy());
        return new Dimension(result, left.ckfy());
    }
    public static bool operator <(Dimension left, Dimension right) {
        return hsx.hsz.cide(left, right);
    }
    public static bool operator >(Dimension left, Dimension right) {
        return hsx.hsz.cidg(left, right);
    }
    public static bool operator <=(Dimension left, Dimension right) {
        return hsx.hsz.cidf(left, right);
    }
    public static bool operator >=(Dimension left, Dimension right) {
        return hsx.hsz.cidh(left, right);
    }
    public static bool operator ==(Dimension left, Dimension right) {
        if (ReferenceEquals(left, right)) {
            return true;
        }
        // Reached only when the references differ. A null left with a non-null right gives false,
        // while two nulls already returned true above.
        if (left is null) {
            return false;
        }
        return left.Equals(right);
    }
    public static bool operator !=(Dimension left, Dimension right) {
        // Defined as the negation of ==, so its null handling is the same.
        return !(left == right);
    }
};
