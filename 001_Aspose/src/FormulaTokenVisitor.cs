/// <summary>
/// Forwards formula token callbacks to a wrapped FormulaTokenReader. Each On... handler calls the
/// method of the same name on the inner reader and then returns false, so a subclass can override
/// one token kind and keep the default forwarding for all the rest. ReportUnsupported is the only
/// member that returns true, and it does not touch the reader. The reader is fixed at construction
/// and is exposed both as a field and through GetInner.
/// </summary>
internal class FormulaTokenVisitor : ExpressionSource2
{
    /// <summary>
    /// This field is shared with subclasses and callers. Every handler assumes it is non-null,
    /// because a null reader makes each On... call throw NullReferenceException.
    /// </summary>
    internal readonly FormulaTokenReader inner;

    public FormulaTokenVisitor(FormulaTokenReader reader)
    {
        this.inner = reader;
    }

    internal FormulaTokenReader GetInner()
    {
        return this.inner;
    }

    /// <summary>
    /// The expression and table handlers come first. Like every handler here, they return false
    /// whatever the inner reader does.
    /// </summary>
    public virtual bool OnExp()
    {
        this.inner.OnExp();
        return false;
    }

    public virtual bool OnTbl()
    {
        this.inner.OnTbl();
        return false;
    }

    /// <summary>
    /// From here through OnNotEqual there is one handler per binary arithmetic, concatenation or
    /// comparison operator token.
    /// </summary>
    public virtual bool OnAdd()
    {
        this.inner.OnAdd();
        return false;
    }

    public virtual bool OnSub()
    {
        this.inner.OnSub();
        return false;
    }

    public virtual bool OnMul()
    {
        this.inner.OnMul();
        return false;
    }

    public virtual bool OnDiv()
    {
        this.inner.OnDiv();
        return false;
    }

    public virtual bool OnPower()
    {
        this.inner.OnPower();
        return false;
    }

    public virtual bool OnConcat()
    {
        this.inner.OnConcat();
        return false;
    }

    public virtual bool OnLessThan()
    {
        this.inner.OnLessThan();
        return false;
    }

    public virtual bool OnLessEqual()
    {
        this.inner.OnLessEqual();
        return false;
    }

    public virtual bool OnEqual()
    {
        this.inner.OnEqual();
        return false;
    }

    public virtual bool OnGreaterEqual()
    {
        this.inner.OnGreaterEqual();
        return false;
    }

    public virtual bool OnGreaterThan()
    {
        this.inner.OnGreaterThan();
        return false;
    }

    public virtual bool OnNotEqual()
    {
        this.inner.OnNotEqual();
        return false;
    }

    /// <summary>
    /// The intersection, union and range operator handlers forward the same way as the arithmetic
    /// operators.
    /// </summary>
    public virtual bool OnIntersect()
    {
        this.inner.OnIntersect();
        return false;
    }

    public virtual bool OnUnion()
    {
        this.inner.OnUnion();
        return false;
    }

    public virtual bool OnRange()
    {
        this.inner.OnRange();
        return false;
    }

    /// <summary>
    /// Unary plus, unary minus, parenthesis and percent tokens each have their own handler, which
    /// forwards without any local handling.
    /// </summary>
    public virtual bool OnUnaryPlus()
    {
        this.inner.OnUnaryPlus();
        return false;
    }

    public virtual bool OnUnaryMinus()
    {
        this.inner.OnUnaryMinus();
        return false;
    }

    public virtual bool OnParen()
    {
        this.inner.OnParen();
        return false;
    }

    public virtual bool OnPercent()
    {
        this.inner.OnPercent();
        return false;
    }

    public virtual bool OnMissingArg()
    {
        this.inner.OnMissingArg();
        return false;
    }

    /// <summary>
    /// The constant-style handlers (string, extended, attribute, error, boolean, integer, number
    /// and array) follow. None of them reads operand data in this class.
    /// </summary>
    public virtual bool OnStr()
    {
        this.inner.OnStr();
        return false;
    }

    public virtual bool OnExtended()
    {
        this.inner.OnExtended();
        return false;
    }

    public virtual bool OnAttr()
    {
        this.inner.OnAttr();
        return false;
    }

    public virtual bool OnErr()
    {
        this.inner.OnErr();
        return false;
    }

    public virtual bool OnBool()
    {
        this.inner.OnBool();
        return false;
    }

    public virtual bool OnInt()
    {
        this.inner.OnInt();
        return false;
    }

    public virtual bool OnNum()
    {
        this.inner.OnNum();
        return false;
    }

    public virtual bool OnArray()
    {
        this.inner.OnArray();
        return false;
    }

    /// <summary>
    /// Fixed-argument and variable-argument function tokens are forwarded separately, so an
    /// override can target just one of them.
    /// </summary>
    public virtual bool OnFunc()
    {
        this.inner.OnFunc();
        return false;
    }

    public virtual bool OnFuncVar()
    {
        this.inner.OnFuncVar();
        return false;
    }

    /// <summary>
    /// The reference handlers cover the plain, N, 3-D and error variants, each mapped one-to-one
    /// onto the reader method of the same name.
    /// </summary>
    public virtual bool OnRef()
    {
        this.inner.OnRef();
        return false;
    }

    public virtual bool OnArea()
    {
        this.inner.OnArea();
        return false;
    }

    public virtual bool OnRefN()
    {
        this.inner.OnRefN();
        return false;
    }

    public virtual bool OnAreaN()
    {
        this.inner.OnAreaN();
        return false;
    }

    public virtual bool On3dRef()
    {
        this.inner.On3dRef();
        return false;
    }

    public virtual bool OnArea3d()
    {
        this.inner.OnArea3d();
        return false;
    }

    public virtual bool OnRefErr()
    {
        this.inner.OnRefErr();
        return false;
    }

    public virtual bool OnAreaErr()
    {
        this.inner.OnAreaErr();
        return false;
    }

    public virtual bool OnRefErr3d()
    {
        this.inner.OnRefErr3d();
        return false;
    }

    public virtual bool OnAreaErr3d()
    {
        this.inner.OnAreaErr3d();
        return false;
    }

    public virtual bool OnName()
    {
        this.inner.OnName();
        return false;
    }

    public virtual bool OnNameX()
    {
        this.inner.OnNameX();
        return false;
    }

    /// <summary>
    /// The Mem handlers complete the set. Overriding any one of them leaves the others forwarding.
    /// </summary>
    public virtual bool OnMemAreaN()
    {
        this.inner.OnMemAreaN();
        return false;
    }

    public virtual bool OnMemNoMemN()
    {
        this.inner.OnMemNoMemN();
        return false;
    }

    public virtual bool OnMemArea()
    {
        this.inner.OnMemArea();
        return false;
    }

    public virtual bool OnMemErr()
    {
        this.inner.OnMemErr();
        return false;
    }

    public virtual bool OnMemNoMem()
    {
        this.inner.OnMemNoMem();
        return false;
    }

    public virtual bool OnMemFunc()
    {
        this.inner.OnMemFunc();
        return false;
    }

    /// <summary>
    /// Returns true without consulting the inner reader, so a subclass can change this answer only
    /// by overriding this method.
    /// </summary>
    public virtual bool ReportUnsupported()
    {
        return true;
    }
}
