/*
 * Builds a parsing node that recognises the "beginbfchar" header and entries shaped as a newline,
 * "<", ">" and a newline, and decodes them with one TextCollector. Each text the collector hands
 * back through Accept becomes a kind-0 Annotation6, which is appended to the node's element list.
 */
using System.Text;

internal sealed class ContentNode3 : BaseNode
{
	public ContentNode3(EncoderOptions options, BaseNode parent) : base(options, parent)
	{
		this.headerMarkers = new byte[][]
		{
			Encoding.ASCII.GetBytes("beginbfchar\n")
		};
		this.entryMarkers = new byte[][]
		{
			Encoding.ASCII.GetBytes("\n<"),
			Encoding.ASCII.GetBytes(">"),
			Encoding.ASCII.GetBytes("\n")
		};
		base.SetDecoders(new DecoderBase[]
		{
			new TextCollector(options, this)
		});
	}

	public ElementList GetContent()
	{
		return this.content;
	}

	public void SetContent(ElementList value)
	{
		this.content = value;
	}

	public override void Reset()
	{
		// content starts out null, so Reset or SetContent must run before Accept or GetContent is
		// used.
		this.content = new ElementList();
		base.Reset();
	}

	protected override void OnLevelChanged(int level)
	{
		base.OnLevelChanged(level);
	}

	public override void Accept(object value)
	{
		TextCollector collector = value as TextCollector;
		if (collector != null)
		{
			Annotation6 annotation = new Annotation6();
			annotation.SetText(collector.GetText());
			annotation.SetKind(0);
			// Annotations are appended in the order the collector reports them, before the base
			// class sees the value.
			this.GetContent().GetItems().Add(annotation);
		}
		base.Accept(value);
	}

	private ElementList content;
}
