/// <summary>
/// Getters for metrics, settings, sizes, margins and border, plus tagged, linearized, encrypted and
/// repaired flags.
/// </summary>
internal interface IDocumentProperties {
	// Метаданные: Методы
	IMetrics GetMetrics();
	aata GetSettings();
	tuk<ISize> GetSizes();
	nha GetMargins();
	bool IsTagged();
	bool IsLinearized();
	bool IsEncrypted();
	bool IsRepaired();
	IBorder GetBorder();
}
