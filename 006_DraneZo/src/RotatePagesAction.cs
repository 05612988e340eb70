/// <summary>
/// Task that, once bdhw passes, reports a message, and whose page pass turns unrotated pages to 90
/// and 180 pages to 270, counting and reporting the changed pages.
/// </summary>
internal sealed class RotatePagesAction : PdfTask
{
	protected override bool Run()
	{
		if (!bdhw())
		{
			return false;
		}
		bdhv(StringTable5.Lookup(-844304198), null, null);
		return true;
	}

	protected override bool __n0d6579daf671bcbe74d4821a()
	{
		int rotatedCount = 0;
		foreach (DraneZo.Page page in __n1477420c2ed11ef59d2e5b3f().Pages)
		{
			if (page.Rotate == DraneZo.Rotation.None)
			{
				page.Rotate = DraneZo.Rotation.on90;
				rotatedCount++;
			}
			else if (page.Rotate == DraneZo.Rotation.on180)
			{
				page.Rotate = DraneZo.Rotation.on270;
				rotatedCount++;
			}
		}
		bdhv(StringTable5.Lookup(-844304047), StringTable5.Lookup(-845047949), rotatedCount.ToString());
		return true;
	}
}
