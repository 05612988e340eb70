using System.ComponentModel;

/// <summary>
/// Enumeration of XML token kinds.
/// </summary>
[yli]
internal enum TokenKind3
{
	/// <summary>
	/// Opening tag.
	/// </summary>
	[Description("StartTag")]
	StartTag,

	/// <summary>
	/// Closing tag.
	/// </summary>
	[Description("EndTag")]
	EndTag,

	/// <summary>
	/// Content.
	/// </summary>
	[Description("Character")]
	Character,

	/// <summary xml:space="preserve">
	/// Comment.
	/// </summary>
	[Description("Comment")]
	Comment,

	/// <summary>
	/// Document Type Declaration.
	/// </summary>
	[Description("Doctype")]
	Doctype,

	/// <summary>
	/// Attribute.
	/// </summary>
	[Description("Attribute")]
	Attribute,

	/// <summary>
	/// End of file.
	/// </summary>
	[Description("EOF")]
	EOF
}
