/// <summary>
/// Hands out a TextWriter through a single parameterless GetWriter call.
/// </summary>
internal interface IWriterSource
{
System.IO.TextWriter GetWriter();
}
