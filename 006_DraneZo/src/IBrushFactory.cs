/// <summary>
/// Three Create overloads that build a dya from a NameTable, optionally with a Logger and further
/// inputs.
/// </summary>
internal interface IBrushFactory {
	// Метаданные: Методы
	dya Create(NameTable p0);
	dya Create(NameTable p0, Logger p1);
	dya Create(tzm p0, string p1, NameTable p2, Logger p3);
}
