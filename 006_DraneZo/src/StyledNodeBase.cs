/// <summary>
/// Abstract base exposing a ratio, a style registry, an attribute collection and a readiness flag;
/// subclasses fill fields through ApplyValue from a big-endian reader.
/// </summary>
internal abstract class StyledNodeBase : DataBlock7, IReadinessCheck
{
	protected float ratio;

	protected NamedRegistry3 styleValue;

	protected ItemCollection8 attributeValue;

	protected bool isEnabled;

	public float GetRatio()
	{
		return ratio;
	}

	public NamedRegistry3 GetStyle()
	{
		return styleValue;
	}

	public ItemCollection8 GetAttribute()
	{
		return attributeValue;
	}

	public bool IsReady()
	{
		return isEnabled;
	}

	internal abstract void ApplyValue(ushort key, BigEndianReader reader);
}
