/*
 * Stamps a page with annotations of type chbp. Each overlay's content is written into a new form
 * XObject sized to the page and registered in the page's resources. The page content then draws
 * that form inside a marked-content block. Around the draw, a saved graphics state holds a
 * translation built from the overlay's bounds and the page's bounds. The annotation source,
 * resource context and page selector are shared by every overlay on the page.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Operators;

internal sealed class PageStamper
{
	private readonly AnnotationSource annotationSource;

	private readonly ResourceContext4 resourceContext;

	private readonly PageSelector pageSelector;

	internal PageStamper(AnnotationSource annotationSource, ResourceContext4 resourceContext, PageSelector pageSelector)
	{
		this.annotationSource = annotationSource;
		this.resourceContext = resourceContext;
		this.pageSelector = pageSelector;
	}

	internal void AddOverlays(Page page, BoundingBox6 pageBounds)
	{
		AnnotationList annotations = annotationSource.fpja(resourceContext, pageSelector);
		if (annotations == null)
		{
			// If the source yields no annotation list, the page is left unchanged.
			return;
		}
		using (IEnumerator<Annotation5> enumerator = annotations.eiwb().GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Annotation5 current = enumerator.Current;
				if (current.auzc() == AnnotationType2.chbp)
				{
					AddOverlay(page, current, pageBounds);
				}
			}
		}
	}

	private void AddOverlay(Page page, Annotation5 annotation, BoundingBox6 pageBounds)
	{
		// The overlay position is parsed from the annotation's own data, separately from the page
		// bounds.
		BoundingBox6 overlayBounds = BoundingBox6.Parse(annotation.auyy().auaa());
		XForm xForm = XForm.hkxu((INodeContainer)page.hidf);
		xForm.BBox = page.Rect;
		page.Resources.Forms.Add(xForm);
		OverlayContentWriter writer = new OverlayContentWriter(annotationSource, resourceContext, xForm.GetResources(), overlayBounds, null);
		foreach (object item in annotation.auyy().bgoh())
		{
			writer.ceom(page, item);
		}
		// The form's content is wrapped in save/restore so its graphics state cannot leak into the
		// page.
		xForm.Contents.Add(new GSave());
		xForm.Contents.Add(writer.ceol());
		xForm.Contents.Add(new GRestore());
		page.Contents.Add(new BDC(StringTable5.Lookup(-844187680)));
		page.Contents.Add(new GSave());
		// The translation's y is pageBounds Y2 minus overlay Y1 minus overlay Y2, so 800, 100 and
		// 50 give 650. Both x and y pass through ChildParser.ceme with 72.0.
		Matrix operand = new Matrix(1.0, 0.0, 0.0, 1.0, ChildParser.ceme(overlayBounds.GetX1(), 72.0), ChildParser.ceme(pageBounds.GetY2() - overlayBounds.GetY1() - overlayBounds.GetY2(), 72.0));
		// The matrix sits between GSave and GRestore, so the translation affects only the form
		// drawn by Do.
		page.Contents.Add(new ConcatenateMatrix(operand));
		page.Contents.Add(new Do(xForm.Name));
		page.Contents.Add(new GRestore());
		page.Contents.Add(new EMC());
	}
}
