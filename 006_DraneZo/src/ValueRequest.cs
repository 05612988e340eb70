/// <summary>
/// Holds a readonly template pair and optional options for a request, plus completion, completed
/// flag and error message fields that start out null or false.
/// </summary>
internal sealed class ValueRequest<T> where T : struct {
    public readonly Pair5<T> Template;

    public readonly NamedItemMap Options;

    public PdfTextStreamParser Completion;

    public bool Completed;

    public string ErrorMessage;

    public ValueRequest(Pair5<T> template, NamedItemMap options = null) {
        Template = template;
        Options = options;
        Completed = false;
        ErrorMessage = null;
        Completion = null;
    }
}
