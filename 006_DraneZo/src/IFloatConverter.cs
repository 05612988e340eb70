/// <summary>
/// Converts one float to gcs; the interface has no other overloads.
/// </summary>
internal interface IFloatConverter {
	// Метаданные: Методы
	gcs Convert(float p0);
}
