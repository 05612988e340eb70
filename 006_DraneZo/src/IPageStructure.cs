/// <summary>
/// Page geometry: layout, media, crop, bleed, trim and art boxes, and rotation.
/// </summary>
internal interface IPageStructure {
	// Метаданные: Методы
	lni GetPageLayout();
	oso GetMediaBox();
	oso GetCropBox();
	oso GetBleedBox();
	oso GetTrimBox();
	oso GetArtBox();
	ctm GetRotation();
}
