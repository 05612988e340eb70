/// <summary>
/// Creates an IContentVisitor from a configuration holder and a TextWriter.
/// </summary>
internal interface ISourceEmitter {
IContentVisitor Emit(IConfigurationHolder p0, System.IO.TextWriter p1);
}
