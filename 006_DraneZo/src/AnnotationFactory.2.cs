/*
 * Builds annotation arrays for a page from the ActionBinding that the page returns through cjtw.
 * One method collects whatever the binding's annotation provider yields. The other wraps the
 * secondary action in a single annotation group covering a rectangle built from two page values.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class AnnotationFactory
{
	protected AnnotationContext source;

	public AnnotationFactory(AnnotationContext context)
	{
		source = context;
	}

	public Annotation2[] GetAnnotations(PageLayout page)
	{
		List<Annotation2> list = new List<Annotation2>();
		ActionBinding binding = page.cjtw();
		// A missing binding or provider gives an empty array, not null.
		if (binding != null && binding.Annotator != null)
		{
			list.AddRange(binding.Annotator.fsmi(page));
		}
		return list.ToArray();
	}

	public Annotation2[] GetHyperlinkAnnotations(PageLayout page)
	{
		ActionBinding binding = page.cjtw();
		List<Annotation2> list = new List<Annotation2>();
		// ActionType.fhvk is treated like null, so no link group is added.
		if (binding != null && binding.SecondaryAction != ActionType.fhvk && binding.SecondaryAction != null)
		{
			AnnotationBuilder builder = AnnotationBuilder.fjns(new RectangleF(page.__n19e4addd7292f607e494f197(), page.__na079f0ec45448a64d0071947()));
			builder.__n91d6a3d213b27fb953ab8602(new ActionReference(binding.SecondaryAction));
			AnnotationGroup group = new AnnotationGroup(new Annotation2[0]);
			group.__n13089f80205dc487ea101297(builder);
			list.Add(group);
		}
		return list.ToArray();
	}
}
