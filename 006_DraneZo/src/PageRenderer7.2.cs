/*
 * Parses a text context wrapped in a format template into a document tree, renders it using
 * layout, font metrics and measuring that subclasses supply, and records an offset from the
 * writer. Render parses once and keeps that result when the writer's counters and the load state
 * allow it. Otherwise it clears the node list in the options and parses again with the context
 * wrapped in a fixed string on both sides, then picks one of the two trees. CreateTree builds each
 * Document7 from the options, and Notify passes this object and the flags to a script engine.
 */
using System.Drawing;
using System.IO;

internal abstract class PageRenderer7
{
	private long offset;

	private BindFlags bindFlags;

	private bool rendered;

	internal static readonly string DefaultTopic = StringTable5.Lookup(-843654213);

	private static readonly string ContentTemplate = StringTable5.Lookup(-843656372);

	internal void Notify(BindFlags listener)
	{
		object[] args = new object[2];
		args[0] = this;
		args[1] = listener;
		ScriptEngine engine = ScriptHost3.GetEngine();
		Stream resource = ScriptHost3.GetResourceStream();
		engine.acfq(resource, "dDa#?`Pfe4", args);
	}

	internal bool IsRendered => rendered;

	public SizeF Render(string context, Stream contentStream, IRenderOptions2 creationContext)
	{
		PdfWriter tree;
		Document7 collectionContext;
		string topic;
		LoadedResult state = CreateTree(context, creationContext, out tree, out collectionContext, out var medium, out topic);
		HeaderNode styleElement = FindHeader(collectionContext.ctjv());
		// The first parse is kept when the writer's first two values added together exceed the
		// third and the load state is below 2. Every other case parses again.
		if (tree.cytz() + tree.cyua() > tree.cyub() && (int)state < 2)
		{
			SizeF result = RenderContent(creationContext, collectionContext, medium, contentStream);
			creationContext.bsyh(GetHeaderText(styleElement));
			// The padding here is 94 plus the topic length; the branches after the second parse
			// use 96.
			StoreOffset(tree, 94 + topic.Length);
			return result;
		}
		// CreateTree gives the options' node list to each document it builds, so clearing it
		// empties what the first document collected before the second parse fills it.
		creationContext.bsyk().Clear();
		Document7 collectionContext2;
		GraphicElement3 medium2;
		// From this point on, tree and topic refer to the second parse, so StoreOffset in both
		// later branches uses the second writer.
		CreateTree(StringTable5.Lookup(-844751169) + context + StringTable5.Lookup(-844751169), creationContext, out tree, out collectionContext2, out medium2, out topic);
		HeaderNode styleElement2 = FindHeader(collectionContext2.ctjv());
		// When the load state is 2 or more, the first document is still rendered if the second
		// parse found a header node. Otherwise the second document is rendered.
		if ((int)state >= 2 && styleElement2 != null)
		{
			SizeF result2 = RenderContent(creationContext, collectionContext, medium, contentStream);
			creationContext.bsyh(GetHeaderText(styleElement));
			StoreOffset(tree, 96 + topic.Length);
			return result2;
		}
		SizeF result3 = RenderContent(creationContext, collectionContext2, medium2, contentStream);
		creationContext.bsyh(GetHeaderText(styleElement2));
		StoreOffset(tree, 96 + topic.Length);
		return result3;
	}

	private LoadedResult CreateTree(string context, IRenderOptions2 creationContext, out PdfWriter tree, out Document7 collectionContext, out GraphicElement3 medium, out string topic)
	{
		collectionContext = Document7.ctkb(ScopeState.CreateCurrent());
		collectionContext.ctiu(creationContext.bsye() ? (ITextOutput)new ConsoleWriterProvider() : new MemoryPool());
		collectionContext.ctis(creationContext.gcfc());
		collectionContext.ctiz(new Collection2());
		collectionContext.ctjb(creationContext.bsyi());
		collectionContext.ctjh(BuildDocument(creationContext));
		// The options get a new node list only when they have none, so repeated calls share one
		// list.
		if (creationContext.bsyk() == null)
		{
			creationContext.bsyl(new NodeList5());
		}
		collectionContext.ctjw(creationContext.bsyk());
		topic = (string.IsNullOrEmpty(creationContext.bsxw()) ? DefaultTopic : creationContext.bsxw());
		// An empty or null topic falls back to DefaultTopic. The formatted text is encoded as
		// ASCII, so any non-ASCII character becomes '?'.
		string sAContent = string.Format(ContentTemplate, topic, context);
		medium = CreateFontMetrics();
		tree = new PdfWriter(new System.IO.MemoryStream(System.Text.Encoding.ASCII.GetBytes(sAContent)), medium, collectionContext);
		tree.ggwh(bindFlags);
		tree.__n73d2bc62833862bbec9d9b19(creationContext.bsxy(), creationContext.bsyo(), creationContext.gcfa(), creationContext.bsya());
		LoadedResult state = tree.__nc50fbf9e307a491c4820a47f();
		// IsRendered reflects only the most recent CreateTree call.
		rendered = tree.hmcp;
		return state;
	}

	private void StoreOffset(PdfWriter uatree, long sizePadding)
	{
		offset = uatree.__necee5d96d097ad70040c7b33(sizePadding);
	}

	private SizeF RenderContent(IRenderOptions2 creationContext, Document7 collectionContext, GraphicElement3 medium, Stream targetStream)
	{
		if (creationContext.bsye())
		{
			collectionContext.ctit().GetWriter().WriteLine();
		}
		ArchiveEntry entry = collectionContext.ctiy().__n6a6fc07f2824decb60dccba8(StringTable5.Lookup(-843656391), false);
		int num;
		// If the archive entry has a stream and the options supply an output stream, the entry is
		// copied in 4096-byte chunks until Read returns 0.
		if (entry.gugq() != null)
		{
			if (creationContext.bsyc() != null)
			{
				byte[] array = new byte[4096];
				while ((num = entry.gugq().Read(array, 0, 4096)) > 0)
				{
					creationContext.bsyc().Write(array, 0, num);
				}
			}
		}
		if (creationContext.bsym() != null)
		{
			((Collection2)collectionContext.ctiy()).cbxe(creationContext.bsym());
		}
		return MeasureContent(collectionContext, medium, targetStream);
	}

	private static HeaderNode FindHeader(NodeList5 nodeRring)
	{
		// Returns the first HeaderNode in list order, or null when the list is empty or contains
		// none.
		HeaderNode result = null;
		if (nodeRring.Count == 0)
		{
			return null;
		}
		Element2 element = null;
		foreach (Element2 item in nodeRring)
		{
			element = item;
			if (element is HeaderNode)
			{
				HeaderNode val = (HeaderNode)element;
				result = val;
				break;
			}
		}
		return result;
	}

	private static string GetHeaderText(HeaderNode styleElement)
	{
		if (styleElement == null)
		{
			return null;
		}
		// The result is the trimmed hawo text, followed by a separator and the fzdd value of the
		// first child whose action code is 100, if such a child exists.
		string text = styleElement.hawo().Trim();
		foreach (LineSink item in styleElement.dhct())
		{
			LineSink val2 = item;
			if (val2.fzdh() == (Action2)100)
			{
				text = text + StringTable5.Lookup(-843656248) + val2.fzdd();
				break;
			}
		}
		return text;
	}

	internal static void CopyStream(Stream source, Stream target)
	{
		// Copies all of source starting from its beginning, then restores the original position,
		// so source must be seekable.
		long position = source.Position;
		source.Seek(0L, SeekOrigin.Begin);
		byte[] array = new byte[4096];
		int num;
		while ((num = source.Read(array, 0, array.Length)) > 0)
		{
			target.Write(array, 0, num);
		}
		source.Seek(position, SeekOrigin.Begin);
	}

	internal abstract LayoutResult BuildDocument(IRenderOptions2 options);

	internal abstract SizeF MeasureContent(Document7 document, GraphicElement3 metrics, Stream target);

	internal abstract GraphicElement3 CreateFontMetrics();

	internal long GetOffset()
	{
		return offset;
	}
}
