/// <summary>
/// One Apply method that takes a text run, filter steps, a context and options, and returns a bool.
/// </summary>
internal interface IBitmapFilter
{
	bool Apply(ITextRun run, FilterStep[] steps, ContextRef context, ValidationOptions2 options);
}
