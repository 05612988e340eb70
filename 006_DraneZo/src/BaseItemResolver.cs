/// <summary>
/// The constructor stores a fixed name under one key; FindPrimaryItem reads that key back through
/// GetYuv, or returns null if it is absent, while GetSecondaryItem reads another key unchecked.
/// </summary>
internal abstract class BaseItemResolver : LayeredContent, IBoundsProvider, IStreamObject
{
	protected BaseItemResolver(DocumentContext baseDict)
		: base(baseDict)
	{
		SetChild(StringDecoder2.GetString(1580725613), PdfObjectFactory.CreateName(StringDecoder2.GetString(1580250535)));
	}

	public INamedValue FindPrimaryItem()
	{
		if (ContainsKey(StringDecoder2.GetString(1580725613)))
		{
			return GetChild(StringDecoder2.GetString(1580725613)).GetYuv();
		}
		return null;
	}

	public INamedValue GetSecondaryItem()
	{
		return GetChild(StringDecoder2.GetString(1580230355)).GetYuv();
	}
}
