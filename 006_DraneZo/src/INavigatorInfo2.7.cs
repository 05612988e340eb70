/// <summary>
/// Restricted interface exposing plugin and MIME-type collections and a bool, each under a DOM
/// property name.
/// </summary>
[Restricted]
internal interface INavigatorInfo2
{
	[DomProperty("plugins")]
	IItemCollection3 Plugins { get; }

	[DomProperty("mimeTypes")]
	IItemCollection MimeTypes { get; }

	[DomProperty("javaEnabled")]
	bool JavaEnabled { get; }
}
