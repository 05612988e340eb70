/// <summary>
/// Accepts a text annotation for an arbitrary target object, returning nothing to the caller.
/// </summary>
internal interface IAnnotationSink

{
	void Annotate(object target, string text);

}
