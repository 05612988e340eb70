/// <summary>
/// A named validator that checks a mutable dictionary against a PDF document.
/// </summary>
internal abstract class ProcessorBase
{
	public abstract string GetName();

	public abstract bool Validate(IMutableDictionary p0, IPdfDocument p1);
}
