/// <summary>
/// Single bool query; this interface has no setter.
/// </summary>
internal interface IFlagSource2 {
	// Метаданные: Методы
	bool IsEnabled();
}
