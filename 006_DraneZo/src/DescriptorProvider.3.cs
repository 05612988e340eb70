/// <summary>
/// Factory that makes new instances of itself, registers under the single name from xzq.gaji, and
/// uses a string-table label as its display name.
/// </summary>
internal sealed class DescriptorProvider : yxo
{
	internal override bqs CreateInstance()
	{
		return new DescriptorProvider();
	}

	internal override string[] GetNames()
	{
		return new string[1] { xzq.gaji() };
	}

	internal static string GetLabel()
	{
		return StringTable.amnu(-293212056);
	}

	internal override string GetDisplayName()
	{
		return GetLabel();
	}
}
