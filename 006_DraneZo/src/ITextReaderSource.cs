/// <summary>
/// Supplies a System.IO.TextReader through a single parameterless GetReader method.
/// </summary>
internal interface ITextReaderSource

{
	System.IO.TextReader GetReader();

}
