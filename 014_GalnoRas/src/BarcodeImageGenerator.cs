/*
 * Renders a barcode image from string parameters. It builds a generator for the parsed symbology,
 * then applies the text, colours, caption position, QR error level, rotation, module width, bar
 * height and supplement settings in turn, and returns the generated image. Each parser call
 * receives the generator's current value as its fallback. Any exception along the way produces an
 * error image built from that exception instead of propagating.
 */
using System;
using System.Diagnostics;
using ZenbeMex.Fields;
using Aspose.BarCode.Generation;

[DebuggerNonUserCode]
internal sealed class BarcodeImageGenerator : IBarcodeGenerator
{
    public System.Drawing.Image GetBarcodeImage(BarcodeParameters parameters)
    {
        try
        {
            BarcodeGenerator generator = DocumentLoader2.CreateBarcode((BaseEncodeType)ConversionValueParser.ParseEncodeType(parameters.BarcodeType));
            generator.CodeText = parameters.BarcodeValue;
            generator.Parameters.Barcode.BarColor = ConversionValueParser.ParseHexColor(parameters.ForegroundColor, generator.Parameters.Barcode.BarColor);
            generator.Parameters.BackColor = ConversionValueParser.ParseHexColor(parameters.BackgroundColor, generator.Parameters.BackColor);

            if (!parameters.DisplayText)
            {
                generator.Parameters.Barcode.CodeTextParameters.Location = CodeLocation.None;
            }
            else
            {
                generator.Parameters.Barcode.CodeTextParameters.Location = CodeLocation.Below;
            }

            // QR error level starts at H and changes only when a level string is given; H is also
            // passed to the parser as its fallback.
            generator.Parameters.Barcode.QR.QrErrorLevel = QRErrorLevel.LevelH;
            if (!string.IsNullOrEmpty(parameters.ErrorCorrectionLevel))
            {
                generator.Parameters.Barcode.QR.QrErrorLevel = ConversionValueParser.ParseQRErrorLevel(parameters.ErrorCorrectionLevel, generator.Parameters.Barcode.QR.QrErrorLevel);
            }

            if (!string.IsNullOrEmpty(parameters.SymbolRotation))
            {
                generator.Parameters.RotationAngle = ConversionValueParser.ParseRotation(parameters.SymbolRotation, generator.Parameters.RotationAngle);
            }

            double scaleFactor = 1.0D;
            if (!string.IsNullOrEmpty(parameters.ScalingFactor))
            {
                scaleFactor = ConversionValueParser.ParseHundredths(parameters.ScalingFactor, scaleFactor);
            }

            // QR modules are four times the scale and other symbologies one times, rounded and at
            // least one pixel. A scale of 2.0 gives 8 pixels for QR and 2 otherwise. A scale of
            // 0.1 gives round(0.4)=0 for QR, which is raised to 1.
            if (generator.BarcodeType == EncodeTypes.QR)
            {
                generator.Parameters.Barcode.XDimension.Pixels = (float)Math.Max(1, Math.Round(4.0 * scaleFactor));
            }
            else
            {
                generator.Parameters.Barcode.XDimension.Pixels = (float)Math.Max(1, Math.Round(scaleFactor));
            }

            if (!string.IsNullOrEmpty(parameters.SymbolHeight))
            {
                // Bar height is the parsed height multiplied by the scale, rounded, and held at a
                // minimum of 5 pixels.
                generator.Parameters.Barcode.BarHeight.Pixels = (float)Math.Max(5.0, Math.Round(ConversionValueParser.ParseTwipsAsPixels(parameters.SymbolHeight, generator.Parameters.Barcode.BarHeight.Pixels) * scaleFactor));
            }

            if (!string.IsNullOrEmpty(parameters.PosCodeStyle))
            {
                ConversionValueParser.ApplySupplement(generator, parameters.PosCodeStyle, parameters.BarcodeValue);
            }

            return ConversionValueParser.ToImage(generator.GenerateBarCodeImage());
        }
        catch (Exception ex)
        {
            return ConversionValueParser.ToImage(ConversionValueParser.CreateErrorImage(ex));
        }
    }
}
