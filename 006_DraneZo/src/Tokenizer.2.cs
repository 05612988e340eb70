/// <summary>
/// Exposes a byte kind, text, value, data, tag and a cyr position.
/// </summary>
internal interface Tokenizer
{
	byte Kind();

	string Text();

	string Value();

	object Data();

	object Tag();

	cyr Position();
}
