/// <summary>
/// Exception that carries a script value inside a private ErrorDetail, which it passes to the base
/// as its inner exception. Each constructor builds that detail and then reads it back from
/// InnerException, because a field cannot be set before the base constructor runs. The accessors
/// forward to the detail. WithLocation and WithContext change the detail in place and return the
/// same instance, so calls can be chained.
/// </summary>
internal sealed class IHandlerResult : ExceptionBase
{
    private readonly ErrorDetail detail;

    /// <summary>
    /// The empty message is passed on as is: it is not null, so ErrorDetail does not fall back to
    /// DescribeValue.
    /// </summary>
    internal IHandlerResult(ErrorSource source)
        : base(string.Empty, new ErrorDetail(source.CreateValue(null), string.Empty))
    {
        detail = (ErrorDetail)InnerException;
    }

    public IHandlerResult(ErrorSource source, string message = null)
        : base(message, new ErrorDetail(source.CreateValue(message), message))
    {
        detail = (ErrorDetail)InnerException;
    }

    public IHandlerResult(Value2 value)
        : base(DescribeValue(value), new ErrorDetail(value, DescribeValue(value)))
    {
        detail = (ErrorDetail)InnerException;
    }

    /// <summary>
    /// An ArgumentNode yields the text of its message member. Values that BigIntegerHelper calls
    /// primitive use ToString, other values go through NameFormatter2, and null stays null.
    /// </summary>
    private static string DescribeValue(Value2 value)
    {
        string text = null;
        ArgumentNode node = value as ArgumentNode;
        if (node != null)
        {
            text = node.GetMember(Default2.MessageKey).ToString();
        }
        else if (value != null)
        {
            text = BigIntegerHelper.IsPrimitive(value) ? value.ToString() : NameFormatter2.Format(value);
        }
        return text;
    }

    internal string GetStackTrace()
    {
        return detail.StackTrace;
    }

    internal CallSite GetContext()
    {
        return detail.GetContext();
    }

    internal Value2 GetDetails()
    {
        return detail.GetData();
    }

    public string DescribeError()
    {
        return detail.ToString();
    }

    public IHandlerResult WithLocation(ExecutionContext context, CallSite site, bool refresh)
    {
        detail.ResolveStackTrace(context, site, refresh);
        return this;
    }

    public IHandlerResult WithContext(CallSite site)
    {
        detail.SetContext(site);
        return this;
    }

    private sealed class ErrorDetail : ExceptionBase
    {
        private string stackTrace;
        private CallSite site;
        private Value2 data;

        /// <summary>
        /// A null message falls back to the text DescribeValue derives from the data.
        /// </summary>
        internal ErrorDetail(Value2 data, string message = null)
            : base(message ?? IHandlerResult.DescribeValue(data))
        {
            SetData(data);
        }

        public Value2 GetData()
        {
            return data;
        }

        private void SetData(Value2 value)
        {
            data = value;
        }

        public CallSite GetContext()
        {
            return site;
        }

        internal void SetContext(CallSite value)
        {
            site = value;
        }

        /// <summary>
        /// Data that is not an object gets a fresh trace from the call stack. An object that
        /// already has a stack member keeps it unless refresh is set; otherwise a new trace is
        /// formatted and written back onto the object, so later reads of the value see it.
        /// </summary>
        internal void ResolveStackTrace(ExecutionContext context, CallSite callSite, bool refresh)
        {
            site = callSite;
            ArgumentNode node = BigIntegerHelper.IsObject(GetData()) ? BigIntegerHelper.AsObject(GetData()) : null;
            if (node == null)
            {
                stackTrace = context.CallStack.Format(callSite, 0);
                return;
            }

            if (node.HasMember(Default2.StackKey) && !refresh)
            {
                stackTrace = BigIntegerHelper.ToText(node.GetMember(Default2.StackKey));
                return;
            }

            stackTrace = context.CallStack.Format(callSite, 0);
            node.SetMember(Default2.StackKey.Name, new FlaggedValue((Value2)stackTrace, false, false, false));
        }

        /// <summary>
        /// The trace cached by ResolveStackTrace comes first. Without it, an ArgumentNode's stack
        /// member is used, and an undefined member gives null.
        /// </summary>
        public override string StackTrace
        {
            get
            {
                if (stackTrace != null)
                    return stackTrace;
                if (!(GetData() is ArgumentNode))
                    return null;

                Value2 value = ((ArgumentNode)GetData()).GetMember(Default2.StackKey, GetData());
                if (!BigIntegerHelper.IsUndefined(value))
                    return BigIntegerHelper.ToText(value);
                return null;
            }
        }

        /// <summary>
        /// Output is a fixed prefix, then a separator and the message if the message is non-empty,
        /// then a newline and the trace if there is one.
        /// </summary>
        public override string ToString()
        {
            TextBuilder4 builder = new TextBuilder4(0);
            builder.Append(StringTable5.Lookup(-844762103));
            string message = Message;
            if (!string.IsNullOrEmpty(message))
            {
                builder.Append(StringTable5.Lookup(-845016053));
                builder.Append(message);
            }

            string trace = StackTrace;
            if (trace != null)
            {
                builder.Append(System.Environment.NewLine);
                builder.Append(trace);
            }
            return builder.ToString();
        }
    }
}
