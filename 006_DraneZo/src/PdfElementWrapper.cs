/*
 * Wraps an EnabledFlag and writes its read value back once when constructed.
 */
using DraneZo;

internal sealed class PdfElementWrapper : ElementWrapperBase<EnabledFlag>
{
	public PdfElementWrapper(Document document, EnabledFlag value, bool enabled)
		: base(document, value, enabled)
	{
		WriteValue(ReadValue());
	}
}
