/// <summary>
/// Create picks a concrete converter from the string form of a, reading its settings from b. It
/// returns null when either argument is null or the key matches neither branch. The first key
/// builds a DocMdpSignatureInfo, copying up to three optional entries. The style key builds an
/// ImageStyle and requires a subtype entry. When the subtype is one of the two alternatives, an
/// options entry is required as well, and a missing entry gives null. The name and description
/// entries are optional. The same table keys serve as signer name and image name, and as reason and
/// description.
/// </summary>
internal abstract class LayoutConverter
{
	public abstract INamedNodeCollection Convert(INodeContainer container, IItemList3 items);

	public static LayoutConverter Create(INamedValue a, INamedNodeCollection b)
	{
		bool flag = b == null || a == null;
		if (flag)
		{
			return null;
		}
		string text = a.ToString();
		bool flag2 = text == StringKeys.FirstKey;
		if (flag2)
		{
			DocMdpSignatureInfo signatureInfo = new DocMdpSignatureInfo();
			bool hasItem = b.Contains(StringTable5.Lookup(-844737472));
			if (hasItem)
			{
				signatureInfo.SetSignerName(b[StringTable5.Lookup(-844737472)].AsNamedValue());
			}
			bool hasItem2 = b.Contains(StringTable5.Lookup(-844735391));
			if (hasItem2)
			{
				signatureInfo.SetPermissions(b[StringTable5.Lookup(-844735391)].AsPermissions());
			}
			bool hasItem3 = b.Contains(StringTable5.Lookup(-844883851));
			if (hasItem3)
			{
				signatureInfo.SetReason(b[StringTable5.Lookup(-844883851)].AsNamedValue());
			}
			return signatureInfo;
		}
		bool flag3 = text == StringKeys.StyleKey;
		if (flag3)
		{
			ImageStyle imageStyle = new ImageStyle();
			bool hasItem4 = b.Contains(StringTable5.Lookup(-844737472));
			if (hasItem4)
			{
				imageStyle.SetName(b[StringTable5.Lookup(-844737472)].AsNamedValue());
			}
			bool flag4 = !b.Contains(StringTable5.Lookup(-844181783));
			if (flag4)
			{
				return null;
			}
			imageStyle.SetSubtype(b[StringTable5.Lookup(-844181783)].AsNamedValue());
			string text2 = imageStyle.GetSubtype().ToString();
			bool flag5 = text2 == ValueKeywords.SecondAlternative || text2 == ValueKeywords.FirstAlternative;
			if (flag5)
			{
				bool flag6 = !b.Contains(StringTable5.Lookup(-844168454));
				if (flag6)
				{
					return null;
				}
			}
			bool hasItem5 = b.Contains(StringTable5.Lookup(-844168454));
			if (hasItem5)
			{
				imageStyle.SetOptions(b[StringTable5.Lookup(-844168454)].AsCollection());
			}
			bool hasItem6 = b.Contains(StringTable5.Lookup(-844883851));
			if (hasItem6)
			{
				imageStyle.SetDescription(b[StringTable5.Lookup(-844883851)].AsNamedValue());
			}
			return imageStyle;
		}
		return null;
	}
}
