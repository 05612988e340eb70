/*
 * Lists three barcode symbologies: PDF417, QR Code and Data Matrix.
 */
namespace DraneZo.Forms
{
    public enum Symbology
    {
        PDF417,
        QRCode,
        DataMatrix
    }
}
