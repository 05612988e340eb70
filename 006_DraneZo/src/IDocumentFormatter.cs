/// <summary>
/// Formats an EvaluationContext2 either into a returned string or onto a TextWriter. The two method
/// families mirror each other: each has overloads taking nothing extra, a timestamp, an indent
/// flag, both a timestamp and an indent flag, or an IFormatFlags, which gives five Format and five
/// FormatTo variants.
/// </summary>
internal interface IDocumentFormatter
{
    string Format(EvaluationContext2 context);
    string Format(EvaluationContext2 context, ITimestamp timestamp);
    string Format(EvaluationContext2 context, bool indent);
    string Format(EvaluationContext2 context, ITimestamp timestamp, bool indent);
    string Format(EvaluationContext2 context, IFormatFlags flags);
    void FormatTo(EvaluationContext2 context, System.IO.TextWriter writer);
    void FormatTo(EvaluationContext2 context, System.IO.TextWriter writer, ITimestamp timestamp);
    void FormatTo(EvaluationContext2 context, System.IO.TextWriter writer, bool indent);
    void FormatTo(EvaluationContext2 context, System.IO.TextWriter writer, ITimestamp timestamp, bool indent);
    void FormatTo(EvaluationContext2 context, System.IO.TextWriter writer, IFormatFlags flags);
}
