/*
 * Reads reviewers and annotations from a token stream into a Diagram. OnEnd steps through the
 * stream and dispatches by element name, and RegisterHandlers binds the same two names to handler
 * methods. Each handler reads its attributes from GetSource(), passing the current value as the
 * default.
 */
using System;
using Aspose.Diagram;

internal sealed class ReviewAnnotationImporter : ProcessorBase
{
	private Diagram diagram;
	private Annotation currentAnnotation;

	public ReviewAnnotationImporter(Diagram diagram, DisposableBase owner) : base(diagram.adjz(), owner)
	{
		this.diagram = diagram;
	}

	protected override void OnEnd()
	{
		TokenReader reader = new TokenReader();
		reader.ooh(String.Empty);
		while (ReaderHelper.dsr(reader, GetOwner().wom()))
		{
			string name;
			if ((name = reader.ooh()) != null)
			{
				if (name == StringTable.GetString2(-231407858))
				{
					ImportReviewer();
				}
				else if (name == StringTable.GetString2(-231407848))
				{
					ImportAnnotation();
				}
			}
		}
	}

	protected void RegisterHandlers()
	{
		GetOptions().Register(StringTable.GetString2(-231407858), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231407637)) });
		GetOptions().Register(StringTable.GetString2(-231407848), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231407621)) });
	}

	public void ImportReviewer()
	{
		Reviewer reviewer = new Reviewer(diagram.DocumentSheet.adok());
		reviewer.Name.Value = GetSource().dsr(StringTable.GetString2(-231419173), reviewer.Name.Value);
		reviewer.ReviewerID.Value = GetSource().dsr(StringTable.GetString2(-231419230), reviewer.ReviewerID.Value);
		reviewer.Initials.Value = GetSource().dsr(StringTable.GetString2(-231407676), reviewer.Initials.Value);
		// IX is the list position the reviewer would take. A reviewer whose ID is already listed
		// is dropped, so the first reviewer with a given ID wins.
		reviewer.IX = diagram.DocumentSheet.Reviewers.Count;
		if (diagram.DocumentSheet.Reviewers.GetReviewer(reviewer.ReviewerID.Value) == null)
		{
			diagram.DocumentSheet.Reviewers.Add(reviewer);
		}
	}

	public void ImportAnnotation()
	{
		// The page ID defaults to 0; an annotation naming no existing page is skipped.
		int pageId = GetSource().dsr(StringTable.GetString2(-231407653), 0);
		Page page = diagram.Pages.GetPage(pageId);
		if (page == null)
		{
			return;
		}
		Annotation annotation = new Annotation(page.PageSheet.aesq());
		currentAnnotation = annotation;
		// An unreadable date is ignored and leaves the default.
		try
		{
			annotation.Date.Value = GetSource().dsr(StringTable.GetString2(-231420250), annotation.Date.Value);
		}
		catch (Exception)
		{
		}
		try
		{
			annotation.EditDate.Value = GetSource().dsr(StringTable.GetString2(-231407704), annotation.EditDate.Value);
		}
		catch (Exception)
		{
		}
		annotation.MarkerIndex.Value = GetSource().dsr(StringTable.GetString2(-231407681), annotation.IX + 1);
		annotation.ReviewerID.Value = GetSource().dsr(StringTable.GetString2(-231407729), annotation.ReviewerID.Value);
		// IX is one below the marker index, so marker 3 gives IX 2.
		annotation.IX = annotation.MarkerIndex.Value - 1;
		annotation.ShapeID = GetSource().dsr(StringTable.GetString2(-231407714), annotation.ShapeID);
		// On a shape, the point is PinX + LocPinX and PinY + LocPinY, so 4 and 1 give X 5. A shape
		// ID that is not found keeps the default coordinates, and no shape ID uses the page's left
		// and top margins.
		if (annotation.ShapeID > 0)
		{
			Shape shape = page.Shapes.GetShape((long)annotation.ShapeID);
			if (shape != null)
			{
				annotation.X.Value = shape.XForm.PinX.Value + shape.XForm.LocPinX.Value;
				annotation.Y.Value = shape.XForm.PinY.Value + shape.XForm.LocPinY.Value;
			}
		}
		else
		{
			annotation.X.Value = page.PageSheet.PrintProps.PageLeftMargin.Value;
			annotation.Y.Value = page.PageSheet.PrintProps.PageTopMargin.Value;
		}
		page.PageSheet.Annotations.Add(annotation);
		// The comment is read last, after the annotation is already on the page.
		currentAnnotation.Comment.Value = GetSource().dsu();
	}
}
