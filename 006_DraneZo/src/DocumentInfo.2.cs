/// <summary>
/// Exposes a name, a zvh Size and an INumberFormatter-typed Metadata.
/// </summary>
internal interface DocumentInfo
{
	string Name();

	zvh Size();

	INumberFormatter Metadata();
}
