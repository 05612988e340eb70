/*
 * Builds a text writer over the given output according to its kind, uses the default writer for
 * any unlisted kind, then applies the newline from the options.
 */
using System.IO;

internal sealed class WriterFactory
{
	public DocumentTextWriter CreateWriter(WriterKind kind, WriterOptions options, TextWriter output)
	{
		DocumentTextWriter writer;
		switch (kind)
		{
		case WriterKind.Xercesj:
			writer = new XercesTextWriter(output);
			break;
		case WriterKind.Fast:
			writer = new FastTextWriter(output);
			break;
		default:
			writer = new DefaultTextWriter(output);
			break;
		}

		writer.NewLine = options.GetNewLine();
		return writer;
	}
}
