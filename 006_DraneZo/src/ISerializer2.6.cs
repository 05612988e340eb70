/// <summary>
/// Serialize returns a long; Deserialize reads into value, which ref lets it replace.
/// </summary>
internal interface ISerializer2
{
	long Serialize(ContentWriter writer, IPdfObject value);

	void Deserialize(ITextReader reader, ref IPdfObject value);
}
