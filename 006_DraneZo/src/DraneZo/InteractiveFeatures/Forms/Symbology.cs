namespace DraneZo.InteractiveFeatures.Forms
{
	/// <summary>
	/// Specifies the barcode symbology.
	/// </summary>
	public enum Symbology
	{
		/// <summary>
		/// PDF417 barcode.
		/// </summary>
		PDF417,
		/// <summary>
		/// QR code.
		/// </summary>
		QRCode,
		/// <summary>
		/// Data Matrix barcode.
		/// </summary>
		DataMatrix
	}
}
