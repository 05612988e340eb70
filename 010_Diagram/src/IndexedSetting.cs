/// <summary>
/// Property value of kind 23 holding one integer index. CopyFrom applies source.jyr() through jys
/// before checking that the source's jyq() is 23, so a source of any other kind throws
/// ArgumentOutOfRangeException after that value has already been copied. Clone copies both the
/// index and jyr.
/// </summary>
internal sealed class IndexedSetting : TypedNodeBase
{
	private int index;

	public int Index()
	{
		return index;
	}

	public void Index(int value)
	{
		index = value;
	}

	public override PropertyValue CopyFrom(PropertyValue source)
	{
		this.jys(source.jyr());
		if (source.jyq() == 23)
		{
			Index(((IndexedSetting)source).Index());
		}
		else
		{
			throw new System.ArgumentOutOfRangeException();
		}

		return this;
	}

	public override PropertyValue Clone()
	{
		IndexedSetting copy = new IndexedSetting();
		copy.Index(index);
		copy.jys(jyr());
		return copy;
	}

	public IndexedSetting() : base(23)
	{
	}
}
