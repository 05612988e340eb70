/// <summary>
/// Writes a PDF element under a numeric id or to a pkl target, optionally with dto settings and a
/// yas context.
/// </summary>
internal interface IPdfWriter
{
	void Write(IPdfElement element, uint id);

	void Write(IPdfElement element, uint id, yas context);

	void Write(IPdfElement element, pkl target);

	void Write(IPdfElement element, pkl target, yas context);

	void Write(IPdfElement element, pkl target, dto settings, yas context);

	void WriteWithOptions(IPdfElement element, pkl target, dto settings, yas context);
}
