/// <summary>
/// Abstract source of a System.Drawing.Drawing2D.Matrix for subclasses to supply.
/// </summary>
internal abstract class MatrixProvider {
	// Метаданные: Методы
	internal abstract System.Drawing.Drawing2D.Matrix GetMatrix();
}
