/// <summary>
/// Writes a string value onto a target that is passed as object.
/// </summary>
internal interface IMetadataWriter
{
	void Write(object target, string value);
}
