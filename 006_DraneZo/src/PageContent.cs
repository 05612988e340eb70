/*
 * Collects everything placed on one page into one list of PlacedItem wrappers, each given a
 * reference back to this object. Items are added in a fixed order: paths from
 * GraphicsPathBuilder3, then one entry per segment of each text fragment, then image placements,
 * then one entry per page annotation.
 */
using DraneZo;
using System.Collections.Generic;
using DraneZo.Annotations;
using DraneZo.Text;

internal sealed class PageContent
{
	private List<PlacedItem> items;
	
	private Page page;
	
	internal PageContent(Page page)
	{
		this.page = page;
		items = new List<PlacedItem>();
		GraphicsPathBuilder3 absorber = new GraphicsPathBuilder3(this);
		absorber.BuildPaths();
		foreach (var visualMark_i in absorber.GetPaths())
		{
			var visualMark = visualMark_i;
			items.Add(visualMark);
		}
		TextFragmentAbsorber absorber2 = new TextFragmentAbsorber();
		absorber2.Visit(page);
		foreach (TextFragment text in absorber2.TextFragments)
		{
			foreach (TextSegment segment in text.Segments)
			{
				TextSegmentOperation segmentMark = new TextSegmentOperation(this, segment);
				items.Add(segmentMark);
			}
		}
		ImagePlacementAbsorber absorber3 = new ImagePlacementAbsorber();
		absorber3.Visit(page);
		foreach (ImagePlacement image in absorber3.ImagePlacements)
		{
			ImageDrawing imageMark = new ImageDrawing(this, image);
			items.Add(imageMark);
		}
		foreach (Annotation annotation in page.Annotations)
		{
			FormFieldAnnotation annotationMark = new FormFieldAnnotation(this, annotation);
			items.Add(annotationMark);
		}
	}
	
	public Page GetPage()
	{
		return page;
	}
	
	/// <summary>
	/// Returns the live list, not a copy, so a caller's changes are seen by every other holder.
	/// </summary>
	internal List<PlacedItem> GetItems()
	{
		return items;
	}
}
