/// <summary>
/// Eight Format overloads pair one source with four option kinds. Each kind can write either to a
/// path string or to stream options, and every overload returns the same result type.
/// </summary>
internal interface IFormatter {
    olx Format(tah source, IOlxOptions options, string path);
    olx Format(tah source, IOlxOptions options, IStreamOptions output);
    olx Format(tah source, IWwwOptions options, string path);
    olx Format(tah source, IWwwOptions options, IStreamOptions output);
    olx Format(tah source, IUzzSource options, string path);
    olx Format(tah source, IUzzSource options, IStreamOptions output);
    olx Format(tah source, IByw options, string path);
    olx Format(tah source, IByw options, IStreamOptions output);
}
