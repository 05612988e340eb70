/*
 * Sets each page rotated 90 to 180 and each page rotated 270 to None, leaves other pages
 * unchanged, and logs how many pages changed.
 */
using DraneZo;

sealed class PageRotationTask : PdfTask
{
	protected override bool ExecuteCore()
	{
		if (!LoadAndInitOutputToss())
		{
			return false;
		}
		
		ToLog(StringTable5.Lookup(-844304198), null, null);
		
		return true;
	}

	protected override bool ActuallyFixDocument()
	{
		// Counts only changed pages: pages at 90, 0 and 270 give 2.
		int numFixups = 0;
		foreach (DraneZo.Page page in GetDocument().Pages)
		{
			if (page.Rotate == DraneZo.Rotation.on90)
			{
				page.Rotate = DraneZo.Rotation.on180;
				numFixups++;
			}
			else if (page.Rotate == DraneZo.Rotation.on270)
			{
				page.Rotate = DraneZo.Rotation.None;
				numFixups++;
			}
		}
		ToLog(StringTable5.Lookup(-844304047), StringTable5.Lookup(-845047949), numFixups.ToString());
		
		return true;
	}
}
