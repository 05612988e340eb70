/// <summary>
/// Reports hidden and reserved flags and a float weight.
/// </summary>
internal interface IFlagReader {
	// Метаданные: Методы
	bool IsHidden();
	bool IsReserved();
	float GetWeight();
}
