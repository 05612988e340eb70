using System.Runtime.InteropServices;

/// <summary>
/// Represents common input types in HTML forms that provide user input to an HTTP server.
/// </summary>
[ComVisible(true)]
[ComVersionAttribute(ComVersion.Version1)]
internal enum HtmlInputType
{
	/// <summary>
	/// Hidden control type.
	/// </summary>
	Hidden = 1,

	/// <summary>
	/// Text box control type.
	/// </summary>
	Text,
	/// <summary>
	/// Values run on from Text = 2, so Search is 3 and Button ends at 22. Inserting a member
	/// changes every later value.
	/// </summary>
	Search,
	Telephone,
	Url,
	Email,
	Password,
	Date,
	Month,
	Week,
	Time,
	LocalDateTime,
	Number,
	Range,
	Color,

	/// <summary>
	/// Check box control type.
	/// </summary>
	Checkbox,

	/// <summary>
	/// Radio button control type.
	/// </summary>
	Radio,
	File,
	Submit,
	Image,
	Reset,

	/// <summary>
	/// Image button control type.
	/// </summary>
	Button
}
