/*
 * Holds a composite of a pair, a token chain, a context and optional extra tokens, and derives a
 * status value from their contents when it is constructed. The status is computed once and stored,
 * while the static Evaluate path reruns the same rule so callers can get its number without
 * building an object. Open writes all five parts into a vector in a fixed order.
 */
using System;

sealed partial class FormulaExpression: WritableContent
{
    private readonly Asn1Integer status;
    private readonly PairExpression pair;
    private readonly Chain tokens;
    private readonly FormulaContext context;
    private readonly Chain extraTokens;
    public FormulaExpression(PairExpression c, Chain e, FormulaContext g, Chain i)
    {
        status       = ComputeStatus(c, e, i);
        pair       = c;
        tokens       = e ?? throw new ArgumentNullException(StringTable.xjd(-301986690));
        context       = g ?? throw new ArgumentNullException(StringTable.xjd(-301986709));
        extraTokens       = i;
    }
    /// <summary>
    /// Wraps the single value into a chain through Chain.bboa so both constructors share one path.
    /// </summary>
    public FormulaExpression(PairExpression c, Chain e, FormulaContext g, ValueWrapper3 i): this(c, e, g, Chain.bboa(i))
    {
    }
    public static FormulaExpression FromObject(object c)
    {
        // Null maps to null and an existing instance is returned as it is; anything else is
        // converted through Asn1Collection first.
        if (c == null)
        {
            return null;
        }
        FormulaExpression e           = c as FormulaExpression;
        if (e != null)
        {
            return e;
        }
        return new FormulaExpression(Asn1Collection.FromObject(c));
    }
    public static FormulaExpression FromReference(CellRangeExpression c, bool e)
    {
        return new FormulaExpression(Asn1Collection.FromStream(c, e));
    }
    public static FormulaExpression FromReferenceStrict(CellRangeExpression c, bool e)
    {
        return new FormulaExpression(Asn1Collection.FromStreamOptional(c, e));
    }
    public Asn1Integer GetOperand()
    {
        return status;
    }
    public PairExpression GetSource()
    {
        return pair;
    }
    public Chain GetTokens()
    {
        return tokens;
    }
    public FormulaContext GetContext()
    {
        return context;
    }
    public Chain GetExtraTokens()
    {
        return extraTokens;
    }
    public override BinaryObject Open()
    {
        // Element order fixes the output layout: status, the pair with flag false and number 0,
        // tokens with context, then extra tokens with number 1.
        Asn1Vector c      = new Asn1Vector(5);
        c.aguv(status);
        c.aguv(false, 0, pair);
        c.aguv(tokens, context);
        c.aguv(false, 1, extraTokens);
        return new CompositeComponent(c);
    }
    public static int Evaluate(PairExpression c, Chain e, Chain g)
    {
        return ComputeStatus(c, e, g).axfx();
    }
    private static Asn1Integer ComputeStatus(PairExpression c, Chain e, Chain g)
    {
        // Checks run in a fixed priority: a right-side range matching 1 wins, then a left range
        // matching 3, then any left range matching 2 gives axfo. A left range matching 3 still
        // wins after an earlier match of 2, because the loop only records the 2 and keeps going.
        if (c != null)
        {
            Chain right  = c.GetRight();
            if (right != null)
            {
                foreach (WritableContent i in right)
                {
                    CellRangeExpression o   = CellRangeExpression.FromSourceStrict(i);
                    if (o != null && o.MatchesColumn(1))
                    {
                        return Asn1Integer.axfp;
                    }
                }
            }
            Chain left  = c.GetLeft();
            if (left != null)
            {
                bool partial = false;
                foreach (WritableContent item in left)
                {
                    CellRangeExpression range = CellRangeExpression.FromSourceStrict(item);
                    if (range != null)
                    {
                        if (range.MatchesColumn(3))
                        {
                            return Asn1Integer.axfp;
                        }
                        partial = partial || range.MatchesColumn(2);
                    }
                }
                if (partial)
                {
                    return Asn1Integer.axfo;
                }
            }
        }
        // Any token whose result reports arta gives axfo at once; otherwise allMatch stays true
        // only if every result reports arsz, and it is also true for an empty chain. Example: no
        // pair, no extra chain and empty tokens give axfl.
        bool allMatch      = true;
        foreach (WritableContent i2 in e)
        {
            EncryptionResult result     = EncryptionResult.arsw(i2);
            if (result.arta())
            {
                return Asn1Integer.axfo;
            }
            allMatch         = (allMatch && result.arsz());
        }
        if (c == null && g == null && allMatch)
        {
            return Asn1Integer.axfl;
        }
        return Asn1Integer.axfn;
    }
}
