/// <summary>
/// Supplies the pixel converter this holder holds.
/// </summary>
internal interface IMatrixHolder {
	IPixelConverter GetConverter();
}
