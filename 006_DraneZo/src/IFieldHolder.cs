/// <summary>
/// Attaches to a ContentHost owner and exposes that owner and its conversion element.
/// </summary>
internal interface IFieldHolder
{
	void Attach(ContentHost owner);
	ContentHost Owner();
	ConversionInput Element();
}
