/// <summary>
/// Orders TextStyleBase objects ascending by their format's aqht() value, returning -1, 0 or 1.
/// </summary>
internal sealed class OrderComparer
{
	public OrderComparer()
	{
	}

	internal int Compare(object x, object y)
	{
		TextStyleBase first = (TextStyleBase)x;
		TextStyleBase second = (TextStyleBase)y;
		if (first.GetFormat().aqht() == second.GetFormat().aqht())
		{
			return 0;
		}
		if (first.GetFormat().aqht() > second.GetFormat().aqht())
		{
			return 1;
		}
		return -1;
	}
}
