/// <summary>
/// Logger extending IRenderTarget3 that records transitions between iae values, errors with
/// exceptions, characters, warnings and info, each tagged with a source object.
/// </summary>
internal interface IMessageLogger : IRenderTarget3 {
	// Метаданные: Методы
	void LogTransition(object p0, iae p1, iae p2);
	void LogError(object p0, string p1, System.Exception p2);
	void LogCharacter(object p0, char p1, string p2);
	void LogWarning(object p0, string p1);
	void LogInfo(object p0, string p1);
}
