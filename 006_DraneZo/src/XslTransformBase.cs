/*
 * Subclasses write XML through writer into an in-memory UTF-8 buffer. TransformTo runs that buffer
 * through the embedded stylesheet that GetStylesheetName names and writes the output to the
 * target's stream.
 */
using System.IO;
using System.Xml;
using System.Xml.Xsl;
internal abstract class XslTransformBase
{
	protected MemoryStream buffer;

	protected XmlTextWriter writer;

	public abstract string GetStylesheetName();

	protected XslTransformBase()
	{
		buffer = new MemoryStream();
		writer = new XmlTextWriter(buffer, System.Text.Encoding.UTF8);
	}

	public void TransformTo(ResourceEntry5 target)
	{
		// Flushing first makes sure every written byte has reached the buffer before it is rewound
		// and read.
		writer.Flush();
		using (Stream stylesheet = EmbeddedResourceLoader2.LoadResourceStream(GetStylesheetName()))
		{
			XmlReader reader = XmlReader.Create(stylesheet);
			using (reader)
			{
				XslCompiledTransform transform = new XslCompiledTransform();
				transform.Load(reader);
				target.SetBuffer(new MemoryStream());
				buffer.Seek(0L, SeekOrigin.Begin);
				transform.Transform(new XmlTextReader(buffer), XmlWriter.Create(target.OpenStream(), transform.OutputSettings));
			}
		}
	}
}
