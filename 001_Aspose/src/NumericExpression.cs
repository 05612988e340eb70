/*
 * Numeric literal tokens for formulas. CreateInt and CreateDouble pick an integer or double
 * literal, and each token keeps formatFlags that FromIndex merges, Reset clears and Index reports.
 * When the flags are set, ToString puts BitOps.awxg's rendering of them before the formatted
 * number.
 */
using System.Runtime.CompilerServices;
using System.Text;

internal abstract class NumericExpression : VisitableNode2
{
    /// <summary>
    /// Zero means no formatting; both literal subclasses print the bare number in that case.
    /// </summary>
    internal int formatFlags;

    public abstract double ToDouble();

    public abstract int ToInt();
    public abstract NumericExpression Negate();

    protected NumericExpression() { }

    public static NumericExpression CreateInt(int val)
    {
        return new IntLiteral(val);
    }

    public static NumericExpression CreateDouble(double val)
    {
        // A whole value that survives the int round trip becomes an integer literal. For example,
        // 3.0 gives IntLiteral(3), while 2.5 stays a DoubleLiteral.
        if ((int)val == val)
        {
            return new IntLiteral((int)val);
        }
        return new DoubleLiteral(val);
    }

    [SpecialName]
    public override ValueKind6 Peek()
    {
        return ValueKind6.MEMFUNC;
    }

    [SpecialName]
    public override int Index()
    {
        return formatFlags;
    }

    public override Token2 FromIndex(int modifier)
    {
        // A zero modifier leaves the flags untouched; any other value is merged into the existing
        // flags through BitOps.awxh instead of replacing them.
        if (modifier != 0)
        {
            formatFlags = BitOps.awxh(formatFlags, modifier);
        }

        return this;
    }

    public override Token2 Reset()
    {
        formatFlags = 0;
        return this;
    }

    /// <summary>
    /// The character array and parser context are ignored; output goes only through the
    /// StringBuilder overload.
    /// </summary>
    public override void AppendTo(char[] formResultArray, FormulaParser3 ctx, StringBuilder sb)
    {
        AppendTo(sb);
    }

    private sealed class DoubleLiteral : NumericExpression
    {
        private readonly double value;

        internal DoubleLiteral(double val)
        {
            value = val;
        }

        public override string ToString()
        {
            if (formatFlags != 0)
            {
                // Flag rendering is written first, then the number, so the flags act as a prefix.
                StringBuilder stringBuilder = new StringBuilder(32);
                BitOps.awxg(formatFlags, stringBuilder);
                stringBuilder.Append(NumberFormatter.apeg(value));
                return stringBuilder.ToString();
            }

            return NumberFormatter.apeg(value);
        }
    }

    private sealed class IntLiteral : NumericExpression
    {
        private readonly int value;

        internal IntLiteral(int val)
        {
            value = val;
        }

        public override string ToString()
        {
            if (formatFlags != 0)
            {
                StringBuilder stringBuilder = new StringBuilder(32);
                BitOps.awxg(formatFlags, stringBuilder);
                stringBuilder.Append(NumberFormatter.aped(value));
                return stringBuilder.ToString();
            }

            return NumberFormatter.aped(value);
        }
    }
}
