/// <summary>
/// Specifies the types of YAML events that a parser can encounter.
/// </summary>
internal enum YamlEventType : int
{
	/// <summary>
	/// Nothing.
	/// </summary>
	None = 0,
	/// <summary>
	/// Start of a stream.
	/// </summary>
	StreamStart = 1,
	/// <summary>
	/// End of a stream.
	/// </summary>
	StreamEnd = 2,
	/// <summary>
	/// Start of a document.
	/// </summary>
	DocumentStart = 3,
	/// <summary>
	/// End of a document.
	/// </summary>
	DocumentEnd = 4,
	/// <summary>
	/// Alias of an anchor (i.e. "*anchor").
	/// </summary>
	Alias = 5,
	/// <summary>
	/// Scalar value.
	/// </summary>
	Scalar = 6,
	/// <summary>
	/// Start of a sequence (e.g. YAML sequence or JSON array).
	/// </summary>
	SequenceStart = 7,
	/// <summary>
	/// End of a sequence.
	/// </summary>
	SequenceEnd = 8,
	/// <summary>
	/// Start of a mapping (e.g. YAML mapping or JSON object).
	/// </summary>
	MappingStart = 9,
	/// <summary>
	/// End of a mapping.
	/// </summary>
	MappingEnd = 10,
	/// <summary>
	/// Comment.
	/// </summary>
	Comment = 11,
}
