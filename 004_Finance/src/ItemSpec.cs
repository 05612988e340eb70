/*
 * Holds the settings for one item: a label, enabled and hidden flags, an array of PropertyBag
 * entries, and a start and end index, with Kind fixed at 2.
 */
using Aspose.Finance.Xbrl;

internal sealed class ItemSpec : ItemBase
{
	private string label;
	private bool isEnabled;
	private bool isHidden;
	private PropertyBag[] items;
	private int startIndex;
	private int endIndex;

	/// <summary>
	/// Starts with an empty array rather than null, and with both indices at -1 until they are set.
	/// </summary>
	public ItemSpec ()
	{
		this.items = new PropertyBag[0];
		this.startIndex = -1;
		this.endIndex = -1;
	}

	public string GetLabel()
	{
		return this.label;
	}

	public void SetLabel(string value)
	{
		this.label = value;
	}

	public bool GetIsEnabled()
	{
		return this.isEnabled;
	}

	public void SetIsEnabled(bool value)
	{
		this.isEnabled = value;
	}

	public bool GetIsHidden()
	{
		return this.isHidden;
	}

	public void SetIsHidden(bool value)
	{
		this.isHidden = value;
	}

	public PropertyBag[] GetItems()
	{
		return this.items;
	}

	/// <summary>
	/// The array is stored as passed, with no copy and no null check.
	/// </summary>
	public void SetItems(PropertyBag[] value)
	{
		this.items = value;
	}

	public int GetStartIndex()
	{
		return this.startIndex;
	}

	public void SetStartIndex(int value)
	{
		this.startIndex = value;
	}

	public int GetEndIndex()
	{
		return this.endIndex;
	}

	public void SetEndIndex(int value)
	{
		this.endIndex = value;
	}

	public override byte Kind
	{
		get
		{
			return 2;
		}
	}
}
