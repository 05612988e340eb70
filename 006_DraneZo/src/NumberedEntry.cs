/// <summary>
/// A node keyed by an integer code, with an optional details renderer. WriteTo prints the code's
/// message if one exists, lets the details write their closing part knowing whether that message
/// was printed, then appends a space and the fallback message if one exists.
/// </summary>
internal class NumberedEntry : ElementBase14
{
	private int code;
	private ElementRendererBase details;
	internal NumberedEntry(int code) : base(NodeKind9.Entry)
	{
		this.code = code;
	}
	internal NumberedEntry(int code, ElementRendererBase details) : this(code)
	{
		this.details = details;
	}
	internal int GetCodeNumber()
	{
		return code;
	}
	internal ElementRendererBase GetDetails()
	{
		return details;
	}
	internal override void WriteTo(DocumentPrinter printer)
	{
		string text;
		bool flag = ErrorDescriptor.TryGetMessage(code, out text);
		if (flag) {
			printer.AppendPrefixed(text);
		}
		if (details != null) {
			details.WriteClose(printer, flag);
		}
		if (ErrorDescriptor.TryGetFallbackMessage(code, out text)) {
			printer.AppendChar(' ').AppendText(text);
		}
	}
	internal override Node2 Clone()
	{
		// The copy shares the same details instance rather than a copy of it.
		NumberedEntry result = new NumberedEntry(code, details);
		return result;
	}
}
