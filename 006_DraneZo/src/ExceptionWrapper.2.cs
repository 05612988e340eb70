/// <summary>
/// Exception that wraps either another exception or any other object and records a stack trace for
/// it. Its fields, message and unwrapped exception are also exposed through integer ids. GetField,
/// SetField, GetNumberField and SetNumberField switch on those ids for fields. InvokeMethod does
/// the same for four method ids. Ids a switch does not know fall through to InvokeMember, GetNumber
/// or the Fail methods, which return a default or throw MemberAccessException. FromObject and Wrap
/// convert between arbitrary objects and wrappers in opposite directions.
/// </summary>
class ExceptionWrapper : System.Exception, IPropertyAccessor
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public System.Diagnostics.StackTrace CapturedStack;
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public bool CapturedHere;
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public int ErrorCode;
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public System.Exception OriginalException;
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public ExceptionWrapper PreviousError;

    /// <summary>
    /// The wrapped object o decides both OriginalException and where the stack trace comes from. s
    /// becomes the message and e the inner exception.
    /// </summary>
    public ExceptionWrapper(string s, ExceptionWrapper e, object o) : base(s, e == null ? null : e)
    {
        ErrorCode = 0;
        PreviousError = e;
        if (o != null && o is System.Exception)
        {
            OriginalException = (System.Exception)o;
            // An exception that was never thrown has a null StackTrace. In that case the current
            // stack is captured, skipping this constructor's frame and including file and line
            // data where available.
            if (OriginalException.StackTrace == null)
            {
                CapturedStack = new System.Diagnostics.StackTrace(1, true);
                CapturedHere = true;
            }
            else
            {
                CapturedStack = new System.Diagnostics.StackTrace(OriginalException, true);
                CapturedHere = false;
            }
        }
        else
        {
            // A non-exception payload is not stored here. The wrapper stands in as its own
            // original exception.
            OriginalException = this;
            CapturedStack = new System.Diagnostics.StackTrace(1, true);
            CapturedHere = true;
        }
    }

    /// <summary>
    /// An existing wrapper is returned as is. Another exception is wrapped under its own message.
    /// Any other object becomes a DynamicValueNode built from o.
    /// </summary>
    public static ExceptionWrapper FromObject(object o)
    {
        if (o is ExceptionWrapper) return (ExceptionWrapper)o;
        if (o is System.Exception) return new ExceptionWrapper(((System.Exception)o).Message, null, o);
        return new DynamicValueNode(o, null, o);
    }

    /// <summary>
    /// Works the reverse way from FromObject. A wrapper unwraps to OriginalException, which is the
    /// wrapper itself when it holds no exception. A plain exception passes through unchanged.
    /// </summary>
    public static object Wrap(object o)
    {
        if (o is ExceptionWrapper) return ((ExceptionWrapper)o).GetException();
        if (o is System.Exception) return o;
        DynamicValueNode c = new DynamicValueNode(o, null, null);
        // A node that captured its own stack leaves with ErrorCode raised by one.
        if (c.CapturedHere) c.ErrorCode++;
        return c;
    }

    public virtual object GetExceptionObject() => OriginalException;

    /// <summary>
    /// GetMessageText reaches Message through DescribeMessage. Overriding either one therefore also
    /// changes ToString.
    /// </summary>
    public virtual string GetMessageText() => DescribeMessage();

    public virtual string DescribeMessage() => Message;

    public object GetException() => OriginalException;

    public virtual object InvokeMember(string bc, int bd, bool be, bool bf)
    {
        // bf is tested before be. When both are true, this returns ValueConverter2.cpzb rather
        // than throwing.
        if (bf == true) return ValueConverter2.cpzb;
        if (be == true) throw new System.MemberAccessException(StringTable5.Lookup(-843928266));
        return null;
    }

    public virtual double GetNumber(string bc, int bd, bool be)
    {
        if (be == true) throw new System.MemberAccessException(StringTable5.Lookup(-843928113));
        return 0;
    }

    public virtual object FailSetField(string bc, int bd, object val) { throw new System.MemberAccessException(StringTable5.Lookup(-843928067)); }
    public virtual double FailSetNumberField(string bc, int bd, double val) { throw new System.MemberAccessException(StringTable5.Lookup(-843928154)); }

    public virtual double SetNumberField(string bc, int bd, double val, bool bf)
    {
        // Only the ErrorCode id is writable as a number. The cast truncates, so 2.9 is stored as
        // 2, while the original double is returned.
        if (bd == 1177754921) { ErrorCode = (int)val; return val; }
        return FailSetNumberField(bc, bd, val);
    }

    /// <summary>
    /// Five ids are assigned directly, with casts that throw when val has another type. The
    /// original val is returned, not the converted value, and bf is not read.
    /// </summary>
    public virtual object SetField(string bc, int bd, object val, bool bf)
    {
        switch (bd)
        {
            case 78945784: PreviousError = (ExceptionWrapper)val; return val;
            case 221637784: OriginalException = (System.Exception)val; return val;
            case 1177754921: ErrorCode = ValueConverter2.cpzl(val); return val;
            case 1460447810: CapturedHere = ValueConverter2.cqac(val); return val;
            case 863972113: CapturedStack = (System.Diagnostics.StackTrace)val; return val;
        }
        return FailSetField(bc, bd, val);
    }

    public virtual object GetField(string bc, int bd, bool be, bool bf, bool nf)
    {
        switch (bd)
        {
            // The four ids that InvokeMethod dispatches return a PropertyAccessor bound to this
            // wrapper, a name and the same id, rather than a value.
            case 312752480: return new PropertyAccessor(this, StringTable5.Lookup(-843927974), 312752480);
            case 537630174: return new PropertyAccessor(this, StringTable5.Lookup(-843927959), 537630174);
            case 946786476: return new PropertyAccessor(this, StringTable5.Lookup(-844386471), 946786476);
            case 1825849507: return new PropertyAccessor(this, StringTable5.Lookup(-843928057), 1825849507);
            case 1177754921: return ErrorCode;
            case 1460447810: return CapturedHere;
            case 78945784: return PreviousError;
            case 863972113: return CapturedStack;
            case 221637784: return OriginalException;
            case 437335495: return DescribeMessage();
            case 572311959: return GetException();
        }
        return InvokeMember(bc, bd, be, bf);
    }

    public virtual double GetNumberField(string bc, int bd, bool be, bool bf)
    {
        switch (bd)
        {
            case 1177754921: return ErrorCode;
            // The unwrapped exception is converted through ValueConverter2.cpzk.
            case 572311959: return (double)ValueConverter2.cpzk(GetException());
        }
        return GetNumber(bc, bd, be);
    }

    public virtual object InvokeMethod(string bc, int bd, object[] argl)
    {
        switch (bd)
        {
            case 312752480: return GetException();
            case 537630174: return DescribeMessage();
            case 946786476: return GetMessageText();
            case 1825849507: return GetExceptionObject();
        }

        // Other ids are read through GetField with be set to true, so an id that GetField does not
        // know throws MemberAccessException. A known field's value is cast to ComparerBase and
        // called with argl.
        return ((ComparerBase)GetField(bc, bd, true, false, false)).__nae37b36b248b086ce4ea9966(argl);
    }

    public virtual void ListProperties(ElementList3<string> info)
    {
        info.Add(StringTable5.Lookup(-843928054));
        info.Add(StringTable5.Lookup(-843928032));
        info.Add(StringTable5.Lookup(-843928008));
        info.Add(StringTable5.Lookup(-843927850));
        info.Add(StringTable5.Lookup(-843927835));

        info.Add(StringTable5.Lookup(-844379419));
        info.Add(StringTable5.Lookup(-844764738));
    }

    public override string ToString() => GetMessageText();
}
