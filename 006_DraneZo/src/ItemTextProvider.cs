/*
 * Turns a number into a label from the source's label list, and outside that list's range asks the
 * source's fallback.
 */
using System.Text;

internal sealed class ItemTextProvider : RenderBase2
{
	public override string GetMessage(int num, bool append)
	{
		// The valid range is start through start+count-1: with start 1 and two labels, num 2 maps
		// to index 1.
		if (num >= GetSource().GetStartIndex() && num < GetSource().GetLabels().Count + GetSource().GetStartIndex())
		{
			StringBuilder label = new StringBuilder();

			label.Append(GetSource().GetLabels()[num - GetSource().GetStartIndex()]);
			if (!string.IsNullOrEmpty(GetSource().GetAffix()))
			{
				// The affix becomes a suffix when append is true and a prefix otherwise.
				if (append)
				{
					label.Append(GetSource().GetAffix());
				}
				else
				{
					label.Insert(0, GetSource().GetAffix());
				}
			}

			return label.ToString();
		}

		return GetSource().GetFallback().GetMessage(num);
	}
}
