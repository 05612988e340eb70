/*
 * Maps the three supported barcode symbologies, PDF417, QR Code and Data Matrix, to string-table
 * names and back. Both directions use the same three strings, so each name round-trips. Any other
 * symbology or name throws NotSupportedException.
 */
using System;
using DraneZo.Forms;

internal sealed class SymbologyConverter
{
    public static string ToName(Symbology symbology)
    {
        switch (symbology)
        {
            case Symbology.PDF417:
                return StringTable2.GetString2(2121605367);
            case Symbology.QRCode:
                return StringTable2.GetString2(2121605348);
            case Symbology.DataMatrix:
                return StringTable2.GetString2(2121605329);
            default:
                throw new NotSupportedException(StringTable2.GetString2(2121746167));
        }
    }

    public static Symbology FromName(string name)
    {
        // Exact, case-sensitive equality, checked in order.
        if (name == StringTable2.GetString2(2121605367))
        {
            return Symbology.PDF417;
        }

        if (name == StringTable2.GetString2(2121605348))
        {
            return Symbology.QRCode;
        }

        if (name == StringTable2.GetString2(2121605329))
        {
            return Symbology.DataMatrix;
        }

        throw new NotSupportedException(StringTable2.GetString2(2121746167));
    }
}
