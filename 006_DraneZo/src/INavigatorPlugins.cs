/// <summary>
/// Navigator plugins and mimeTypes collections, and a javaEnabled boolean.
/// </summary>
[Dom]
internal interface INavigatorPlugins
{
	[CssName("plugins")]
	ITokenStream Plugins { get; }

	[CssName("mimeTypes")]
	IItemList MimeTypes { get; }

	[CssName("javaEnabled")]
	bool JavaEnabled { get; }
}
