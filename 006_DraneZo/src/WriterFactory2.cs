/// <summary>
/// A shared factory whose CreatePrinter wraps a TextWriter in an EncoderBase that is also given
/// this factory.
/// </summary>
internal class WriterFactory2
{
	public static readonly WriterFactory2 Instance = new WriterFactory2();

	protected internal virtual EncoderBase CreatePrinter(System.IO.TextWriter writer)
	{
		System.IO.TextWriter target = writer;
		return new EncoderBase(target, this);
	}
}
