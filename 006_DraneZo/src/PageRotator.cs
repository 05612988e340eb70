/*
 * A job that, once CanExecute passes and a start message is reported, turns pages at None to on90
 * and pages at on180 to on270, leaves others unchanged, and reports how many pages changed.
 */
using DraneZo;

internal sealed class PageRotator : JobBase
{
	protected override bool CheckPrerequisites()
	{
		if (!CanExecute())
		{
			return false;
		}
		Report(StringDecoder2.GetString(1581036362), null, null);
		return true;
	}

	protected override bool Execute()
	{
		Page page = default;
		int n1 = 0;
		foreach (Page page_ in GetDocument().Pages)
		{
			page = page_;
			if (page.Rotate == Rotation.None)
			{
				page.Rotate = Rotation.on90;
				n1++;
			}
			else if (page.Rotate == Rotation.on180)
			{
				page.Rotate = Rotation.on270;
				n1++;
			}
		}

		Report(StringDecoder2.GetString(1581036397), StringDecoder2.GetString(1580219903), n1.ToString());
		return true;
	}
}
