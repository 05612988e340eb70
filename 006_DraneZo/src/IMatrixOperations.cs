/// <summary>
/// Multiplies two wkm values, either returning a new one or writing into a third.
/// </summary>
internal interface IMatrixOperations {
	// Метаданные: Методы
	wkm Multiply(wkm p0, wkm p1);
	void MultiplyInto(wkm p0, wkm p1, wkm p2);
}
