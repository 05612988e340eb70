/// <summary>
/// Serialized navigator contract with read-only plugins, mimeTypes and javaEnabled properties.
/// </summary>
[yov]
internal interface INavigatorInfo
{
	[SerialName("plugins")]
	IAttributeList Plugins
	{
		get;
	}

	[SerialName("mimeTypes")]
	IFieldCollection MimeTypes
	{
		get;
	}

	[SerialName("javaEnabled")]
	bool JavaEnabled
	{
		get;
	}
}
