/// <summary>
/// Returns object, so callers must cast whatever the handler yields.
/// </summary>
internal interface IErrorHandler {
	// Метаданные: Методы
	object HandleError(int p0, System.Exception p1);
}
