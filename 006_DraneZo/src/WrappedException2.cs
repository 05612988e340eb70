/// <summary>
/// Script-level exception whose inner exception is an ExceptionDetails carrying the thrown script
/// value, a source range and a stack trace string. Each constructor builds the details as
/// InnerException and keeps a typed reference to it. The getters and the chaining methods
/// WithContext and WithLocation all read or change that one object, and the chaining methods return
/// this. GetDescription renders the details' own text rather than this exception's message.
/// </summary>
internal sealed class WrappedException2 : ExceptionBase
{
    private readonly ExceptionDetails details;

    internal WrappedException2(ElementRenderer2 renderer)
        : base(string.Empty, new ExceptionDetails(renderer.EvaluateName(null), string.Empty))
    {
        details = (ExceptionDetails)InnerException;
    }

    /// <summary>
    /// A null message reaches ExceptionDetails as null, which then falls back to FormatMessage of
    /// the evaluated name.
    /// </summary>
    public WrappedException2(ElementRenderer2 renderer, string message = null)
        : base(message, new ExceptionDetails(renderer.EvaluateName(message), message))
    {
        details = (ExceptionDetails)InnerException;
    }

    /// <summary>
    /// FormatMessage runs twice, once for this exception's message and once for the details.
    /// </summary>
    public WrappedException2(ScriptValue2 value)
        : base(FormatMessage(value), new ExceptionDetails(value, FormatMessage(value)))
    {
        details = (ExceptionDetails)InnerException;
    }

    /// <summary>
    /// Returns null for a null value. An ArrayObject is described by the result of
    /// dpxl(BindFlags.elnz) converted with ToString; other values use ToString or Checks.gapq,
    /// depending on BigNumberHelper.exan.
    /// </summary>
    private static string FormatMessage(ScriptValue2 value)
    {
        string result = null;
        ArrayObject array = value as ArrayObject;
        if ((ScriptValue2)array != null)
        {
            result = array.dpxl(BindFlags.elnz).ToString();
        }
        else if (value != null)
        {
            result = ((!BigNumberHelper.exan(value)) ? Checks.gapq(value) : value.ToString());
        }
        return result;
    }

    internal string GetStackTrace()
    {
        return details.StackTrace;
    }

    internal SourceRange GetCause()
    {
        return details.GetLocation();
    }

    internal ScriptValue2 GetRecord()
    {
        return details.GetPayload();
    }

    public string GetDescription()
    {
        return details.ToString();
    }

    public WrappedException2 WithContext(Context6 context, SourceRange range, bool refresh)
    {
        details.Capture(context, range, refresh);
        return this;
    }

    public WrappedException2 WithLocation(SourceRange range)
    {
        details.SetLocation(range);
        return this;
    }

    private sealed class ExceptionDetails : ExceptionBase
    {
        private string capturedTrace;

        private SourceRange location;

        private ScriptValue2 payload;

        /// <summary>
        /// An explicit message wins; only a null one is replaced by the formatted payload, so an
        /// empty string stays empty.
        /// </summary>
        internal ExceptionDetails(ScriptValue2 payload, string message = null)
            : base(message ?? WrappedException2.FormatMessage(payload))
        {
            SetPayload(payload);
        }

        public ScriptValue2 GetPayload()
        {
            return payload;
        }

        private void SetPayload(ScriptValue2 value)
        {
            payload = value;
        }

        public SourceRange GetLocation()
        {
            return location;
        }

        internal void SetLocation(SourceRange range)
        {
            location = range;
        }

        /// <summary>
        /// Always records range, then picks the trace. A payload that exag does not resolve to an
        /// ArrayObject gets a fresh trace from the context. An array whose elog check passes keeps
        /// the value read from it unless refresh is set. Otherwise a fresh trace is computed and
        /// written to the array under elog, so later captures can reuse it.
        /// </summary>
        internal void Capture(Context6 context, SourceRange range, bool refresh)
        {
            location = range;
            ArrayObject array = (BigNumberHelper.exag(GetPayload()) ? BigNumberHelper.exar(GetPayload()) : null);
            if ((ScriptValue2)array == null)
            {
                capturedTrace = context.fitf.dpsc(range);
                return;
            }
            if (array.__ncf08ab43de7e412ee79116da(BindFlags.elog) && !refresh)
            {
                capturedTrace = BigNumberHelper.exay(array.dpxl(BindFlags.elog));
                return;
            }
            capturedTrace = context.fitf.dpsc(range);
            array.fkod(BindFlags.elog.dmry, new ValueDescriptor((ScriptValue2)capturedTrace, false, false, false));
        }

        /// <summary>
        /// Prefers the trace stored by Capture, then the elog value of an array payload unless ewzz
        /// rejects it, and otherwise returns null.
        /// </summary>
        public override string StackTrace
        {
            get
            {
                if (capturedTrace != null)
                {
                    return capturedTrace;
                }
                if (GetPayload() is ArrayObject)
                {
                    ScriptValue2 trace = ((ArrayObject)GetPayload()).dpxl(BindFlags.elog, GetPayload());
                    if (!BigNumberHelper.ewzz(trace))
                    {
                        return BigNumberHelper.exay(trace);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Builds a fixed prefix, then the message after a separator when it is non-empty, then the
        /// stack trace on a new line when one exists.
        /// </summary>
        public override string ToString()
        {
            MessageBuilder builder = new MessageBuilder(0);
            builder.drvu(StringDecoder2.GetString(1580487510));
            string message = Message;
            if (!string.IsNullOrEmpty(message))
            {
                builder.drvu(StringDecoder2.GetString(1580445852));
                builder.drvu(message);
            }
            string stackTrace = StackTrace;
            if (stackTrace != null)
            {
                builder.drvu(System.Environment.NewLine);
                builder.drvu(stackTrace);
            }
            return builder.ToString();
        }
    }
}
