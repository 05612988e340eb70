/*
 * Arranges a named reference into an attribute writer and caches the result. The first time a name
 * is seen, a NameResolver3 is registered under that name in the style, its width is measured from
 * a fixed string, and the result is marked unfinished. Once the name is registered, the stored
 * handler's text is measured and used, and the result is marked finished.
 */
using System;

internal sealed class ReferenceResolver : ElementBase15
{
	public ReferenceResolver(RegisteredElement element) : base(element)
	{
		this.source = element;
	}

	public override GraphNodeBase Arrange(ShapeStyle4 style)
	{
		this.renderedNode = this.BuildNode(this.ParentNode);
		return this.renderedNode;
	}

	private GraphNodeBase BuildNode(ITreeNode node)
	{
		IAttributeWriter2 writer = null;
		int pageCount = this.GetPageCount();
		if (!this.GetStyle().Contains(this.source.GetName()))
		{
			writer = new NameResolver3(this.source.GetName(), this.layout, NameResolver3.DisabledByDefault);
			// Registering before measuring means any later BuildNode for the same name takes the
			// other branch.
			this.GetStyle().Register(this.source.GetName(), (IResourceTarget)writer);
			int width = this.MeasureText(StringTable5.Lookup(-844183638));
			writer.SetPageCount(pageCount);
			writer.SetWidth(width);
			this.isFinished = false;
		}
		else
		{
			Handler3 handler = this.GetStyle().Get(this.source.GetName());
			string text = handler.GetText();
			writer = new IAttributeWriter2();
			int width = this.MeasureText(text);
			writer.SetPageCount(pageCount);
			writer.SetText(text, 0, pageCount);
			writer.SetWidth(width);
			this.isFinished = true;
		}
		this.WriteAttributes(writer);
		return writer;
	}
}
