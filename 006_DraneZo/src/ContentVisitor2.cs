/*
 * Walks a content tree and asks the resolver to turn each visited node into an entry, appended to
 * the current entry collection. Containers pass each child back through Attach(this) to reach the
 * matching Visit overload. CompositeNode2 and ParagraphContent visits replace the entries field
 * with the collection the resolver finds for that node, and later appends go there until another
 * such visit.
 */
using System;

/// <summary>
/// Visits document content and collects the resolved entries.
/// </summary>
internal sealed class ContentVisitor2 : ContentVisitorBase
{
	/// <summary>
	/// The resolver that turns content into entries.
	/// </summary>
	private readonly IResolver resolver;

	/// <summary>
	/// The collection receiving the entries.
	/// </summary>
	private IEntryCollection entries;

	/// <summary>
	/// Entries may start null, so a composite or paragraph visit must come before any leaf visit
	/// appends.
	/// </summary>
	public ContentVisitor2(IResolver resolver, IEntryCollection entries = null)
	{
		this.resolver = resolver;
		this.entries = entries;
	}

	public Canvas AsCanvas()
	{
		return this.entries as Canvas;
	}

	public void Visit(ImageRegion region)
	{
		this.entries.Append3(this.resolver.ResolveType(region));
	}

	public void Visit(ImageElement2 image)
	{
		this.entries.Append3(this.resolver.ResolveMember(image));
	}

	public void Visit(EmptyNode2 node)
	{
		this.entries.Append3(this.resolver.Reset());
	}

	public void Visit(TextRun2 run)
	{
		this.entries.Append3(this.resolver.Convert(run));
	}

	public void Visit(ChildNode3 node)
	{
		foreach (ILinkedNode child in node.GetChildren())
		{
			child.Attach(this);
		}
	}

	public void Visit(CompositeNode2 node)
	{
		// The switched collection is not restored when this method returns.
		this.entries = this.resolver.Find(node);
		foreach (Annotation2 annotation in node.GetLeadingAnnotations())
		{
			FileEntry entry = this.resolver.Resolve(annotation);
			entry.SetKind(FileEntry.EntryKind.Leading);
			this.entries.Append3(entry);
		}

		// Positioned nodes list their page entry and placed annotations instead of walking their
		// paragraphs.
		if (node.IsPositioned())
		{
			AppendPositioned(node, this.entries);
		}
		else
		{
			VisitParagraphs(node);
		}

		foreach (Annotation2 annotation in node.GetTrailingAnnotations())
		{
			FileEntry entry = this.resolver.Resolve(annotation);
			entry.SetKind(FileEntry.EntryKind.Trailing);
			this.entries.Append3(entry);
		}
	}

	public void Visit(ParagraphContent content)
	{
		this.entries = this.resolver.Find(content);
		foreach (Annotation2 annotation in content.GetAnnotations())
		{
			this.entries.Append3(this.resolver.Resolve(annotation));
		}
	}

	private void VisitParagraphs(CompositeNode2 node)
	{
		foreach (ChildNode3 paragraph in node.GetParagraphs())
		{
			paragraph.Attach(this);
		}
	}

	/// <summary>
	/// Start annotations go to the front of the collection and End ones to the back; annotations in
	/// any other mode are resolved but dropped.
	/// </summary>
	private void AppendPositioned(CompositeNode2 node, IEntryCollection target)
	{
		target.Append3(this.resolver.Create(node.GetPageInfo()));
		foreach (ChildNode3 paragraph in node.GetParagraphs())
		{
			foreach (ILinkedNode child in paragraph.GetChildren())
			{
				Annotation2 annotation = child as Annotation2;
				if (annotation == null)
				{
					continue;
				}

				Annotation2.AnnotationMode mode = GetMode(node.GetPageInfo(), annotation);
				FileEntry entry = this.resolver.Resolve(annotation);
				if (mode == Annotation2.AnnotationMode.Start)
				{
					target.Prepend(entry);
				}
				else if (mode == Annotation2.AnnotationMode.End)
				{
					target.Append3(entry);
				}
			}
		}
	}

	/// <summary>
	/// Auto picks the corner whose X is nearer the lower-left X: with corners at 0 and 600, LLX 500
	/// gives Start, while LLX 100 or an exact tie gives End.
	/// </summary>
	private static Annotation2.AnnotationMode GetMode(PageInfo3 page, Annotation2 annotation)
	{
		if (annotation.GetMode() == Annotation2.AnnotationMode.Auto)
		{
			DraneZo.Point first, second;
			Geometry3.GetCorners(page.GetBounds(), out first, out second);
			if (Math.Abs(annotation.GetRectangle().LLX - first.X) > Math.Abs(annotation.GetRectangle().LLX - second.X))
			{
				return Annotation2.AnnotationMode.Start;
			}

			return Annotation2.AnnotationMode.End;
		}

		return annotation.GetMode();
	}
}
