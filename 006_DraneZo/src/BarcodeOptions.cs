/*
 * Holds optional barcode settings. Every numeric and symbology value is nullable, so null can mean
 * a setting was not given, while Caption and BarcodeType are plain strings.
 */
using System;

internal sealed class BarcodeOptions
{
    public int? Resolution { get; set; }
    public string Caption { get; set; }
    public DraneZo.Forms.Symbology? Symbology { get; set; }
    public int? XSymWidth { get; set; }
    public int? XSymHeight { get; set; }
    public int? ECC { get; set; }
    public double? Height { get; set; }
    public double? Width { get; set; }
    public string BarcodeType { get; set; }
    public double? Version { get; set; }
    public double? NCodeWordCol { get; set; }
    public double? NCodeWordRow { get; set; }
}
