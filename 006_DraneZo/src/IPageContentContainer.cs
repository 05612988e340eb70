/// <summary>
/// Page content holder exposing contents, resources, annotations, graphics, text state and logger,
/// with a parent setter.
/// </summary>
internal interface IPageContentContainer {
	// Метаданные: Методы
	zll GetContents();
	nab GetResources();
	rau GetAnnotations();
	sgr GetGraphics();
	aahh GetTextState();
	ILogger GetLogger();
	void SetParent(xla p0);
}
