/*
 * Blends a layer stack into a locked bitmap one pixel at a time, for subclasses that walk strides
 * of rows. FindTopLayer picks the layer to use at a column, BlendRow mixes a bottom scan line with
 * that layer's row buffer into the four-byte Pixel, and WritePixel stores Pixel into the base
 * layer. Opacity is applied to the bottom pixel before a LayerCompositor mode routine runs. The
 * result is then corrected for both alphas with integer arithmetic that rounds like division by
 * 255.
 */
using System;
using System.Drawing;

internal abstract class LayerBlender
{
    /// <summary>
    /// Single result pixel that BlendRow fills and WritePixel stores; byte 3 is alpha.
    /// </summary>
    protected byte[] Pixel = new byte[4];

    protected LayerCompositor.BlendOptions BlendOptions;
    /// <summary>
    /// Base layer that receives written pixels; Layers is the stack FindTopLayer searches, its last
    /// element treated as the top.
    /// </summary>
    protected LayerCompositor.LockedLayer Layer;
    protected LayerCompositor.LockedLayer[] Layers;

    /// <summary>
    /// Holds the constructor's actAsBackdrop flag; when true FindTopLayer searches the stack
    /// instead of taking the last layer.
    /// </summary>
    protected bool IsGroup;
    protected int Depth;
    protected System.Drawing.Imaging.BitmapData LockedBitmap;

    /// <summary>
    /// Blend opacity is accounted in the colors of the bottom layer.
    /// </summary>
    private byte opacityComplement = 255;

    /// <summary>
    /// One row of bytes, sized to the target bitmap's stride in the constructor.
    /// </summary>
    protected byte[] ScanLine;

    /// <summary>
    /// Read by LookupAlpha for every first byte other than 255.
    /// </summary>
    private static uint[] MulTable;

    public abstract void ProcessStride(int strideBeginIndex, int rowIndex, int pixelCount, int pixelStepInBytes);

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="blendMode">Current blend options.</param>
    /// <param name="backbufferStep">Base layer.</param>
    /// <param name="intermediateSteps">Layers to look through.</param>
    /// <param name="actAsBackdrop">True if the layers are searched for the topmost visible one.</param>
    /// <param name="columnCount">Column count.</param>
    /// <param name="targetData">Target bitmap data.</param>
    protected LayerBlender(
        LayerCompositor.BlendOptions blendMode, LayerCompositor.LockedLayer backbufferStep, LayerCompositor.LockedLayer[] intermediateSteps,
        bool actAsBackdrop, int columnCount, System.Drawing.Imaging.BitmapData targetData)
    {
        this.BlendOptions = blendMode;
        // Opacity is scaled to 0..255 and truncated by the cast: 1.0 gives 255 and 0.5 gives 127.
        // This replaces the field's initial 255.
        this.opacityComplement = (byte)(blendMode.Opacity * 255.0f);

        this.Layer = backbufferStep;
        this.Layers = intermediateSteps;
        this.IsGroup = actAsBackdrop;
        this.Depth = columnCount;
        this.LockedBitmap = targetData;

        this.ScanLine = new byte[targetData.Stride];
    }

    protected void WritePixel(int internalIndex, int rowIndex)
    {
        // The row must be selected first because the layer's WritePixel takes only an index within
        // the row.
        this.Layer.SetCurrentRow(rowIndex);
        this.Layer.WritePixel(internalIndex, this.Pixel);
    }

    protected void ProcessRow(bool blendOverTransparent, int rowIndex)
    {
        // Writes the row only when blending over transparency; otherwise nothing happens.
        if (blendOverTransparent)
        {
            this.Layer.WriteRowBuffer(rowIndex);
        }
    }

    protected void BlendRow(
        int bottomPixelIndex, LayerCompositor.LockedLayer upperLayer, bool blendOverTransparent, int upperPixelIndex, byte[] bottomScan)
    {
        // Reads the upper layer's current row buffer, so that layer's row must already be set;
        // FindTopLayer sets it for the layer it returns.
        this.BlendPixelsWithAlpha(bottomScan, bottomPixelIndex, upperLayer.GetRowBuffer(), blendOverTransparent, upperPixelIndex, this.Pixel);
    }

    internal void BlendPixels(
        byte[] bottomScan, int bottomScanIndex, byte[] upperScan, bool blendOverTransparent, int upperScanIndex,
        byte[] targetScan)
    {
        int blendIndex;

        var opacity = this.opacityComplement;

        if (blendOverTransparent)
        {
            // Over a transparent backdrop all four bottom channels, alpha included, are scaled by
            // opacity and no mode runs; e.g. 200 at opacity 127 becomes round(200 × 127 / 255) =
            // 100.
            for (blendIndex = 0; blendIndex < 4; blendIndex++)
            {
                targetScan[blendIndex] =
                    ScaleChannel(bottomScan[bottomScanIndex + blendIndex], opacity);
            }

            return;
        }
        else
        {
            // Account blend opacity in bottom pixels.
            if (opacity != 255)
            {
                // Rewrites the caller's bottom scan line in place, so later reads of that buffer
                // see the scaled values.
                for (var index = 0; index < 4; index++)
                {
                    bottomScan[bottomScanIndex + index] = ScaleChannel(bottomScan[bottomScanIndex + index], opacity);
                }
            }

            // Now, forcibly set alpha component to 255.
            targetScan[3] = 255;

            // targetScan is addressed from index 0, so it is a single pixel of at least four
            // bytes; its alpha is already fixed at 255 here.
            switch (this.BlendOptions.Mode)
            {
                case LayerCompositor.BlendMode2.Multiply:

                    LayerCompositor.MultiplyRow(bottomScan, bottomScanIndex, upperScan, upperScanIndex, targetScan);
                    break;

                case LayerCompositor.BlendMode2.Screen:

                    LayerCompositor.ScreenRow(bottomScan, bottomScanIndex, upperScan, upperScanIndex, targetScan);
                    break;

                case LayerCompositor.BlendMode2.Difference:

                    LayerCompositor.DifferenceRow(bottomScan, bottomScanIndex, upperScan, upperScanIndex, targetScan);
                    break;

                case LayerCompositor.BlendMode2.Overlay:

                    LayerCompositor.OverlayRow(bottomScan, bottomScanIndex, upperScan, upperScanIndex, targetScan);
                    break;

                case LayerCompositor.BlendMode2.ColorBurn:

                    LayerCompositor.ColorBurnRow(bottomScan, bottomScanIndex, upperScan, upperScanIndex, targetScan);
                    break;

                case LayerCompositor.BlendMode2.ColorDodge:

                    LayerCompositor.ColorDodgeRow(bottomScan, bottomScanIndex, upperScan, upperScanIndex, targetScan);
                    break;

                case LayerCompositor.BlendMode2.Darken:

                    LayerCompositor.DarkenRow(bottomScan, bottomScanIndex, upperScan, upperScanIndex, targetScan);
                    break;

                case LayerCompositor.BlendMode2.Exclusion:

                    LayerCompositor.ExclusionRow(bottomScan, bottomScanIndex, upperScan, upperScanIndex, targetScan);
                    break;

                case LayerCompositor.BlendMode2.HardLight:

                    LayerCompositor.HardLightRow(bottomScan, bottomScanIndex, upperScan, upperScanIndex, targetScan);
                    break;

                case LayerCompositor.BlendMode2.Lighten:

                    LayerCompositor.LightenRow(bottomScan, bottomScanIndex, upperScan, upperScanIndex, targetScan);
                    break;

                default:
                // Any unlisted mode falls through to the Normal routine.
                case LayerCompositor.BlendMode2.Normal:

                    LayerCompositor.RowOpacity(bottomScan, bottomScanIndex, upperScan, upperScanIndex, targetScan);
                    break;

                case LayerCompositor.BlendMode2.SoftLight:

                    LayerCompositor.SoftLightRow(bottomScan, bottomScanIndex, upperScan, upperScanIndex, targetScan);
                    break;

                case LayerCompositor.BlendMode2.Hue:

                    LayerCompositor.SaturationRow(bottomScan, bottomScanIndex, upperScan, upperScanIndex, targetScan);
                    break;

                case LayerCompositor.BlendMode2.Saturation:

                    LayerCompositor.ColorRow(bottomScan, bottomScanIndex, upperScan, upperScanIndex, targetScan);
                    break;

                case LayerCompositor.BlendMode2.Color:

                    LayerCompositor.HueRow(bottomScan, bottomScanIndex, upperScan, upperScanIndex, targetScan);
                    break;

                case LayerCompositor.BlendMode2.Luminosity:

                    LayerCompositor.LuminosityRow(bottomScan, bottomScanIndex, upperScan, upperScanIndex, targetScan);
                    break;
            }

            // Inverse alpha.
            var bottomScanInverseAlpha = (byte)(255 - bottomScan[bottomScanIndex + 3]);
            // Adds the upper color weighted by the bottom's transparency, capped at 255; e.g.
            // bottom alpha 200 gives weight 55, and an upper channel of 100 adds round(100 × 55 /
            // 255) = 22.
            for (int index = 0; index < 3; index++)
            {
                var acc = targetScan[index] + ScaleChannel(upperScan[upperScanIndex + index], bottomScanInverseAlpha);

                targetScan[index] = (byte)Math.Min(acc, 255);
            }

            var upperScanInverseAlpha = (byte)(255 - upperScan[upperScanIndex + 3]);
            // Skipped when the upper pixel is opaque. Otherwise the bottom channel plus the
            // bottom's inverse alpha, kept in a byte, is weighted by the upper's inverse alpha and
            // added with the same cap.
            if (upperScanInverseAlpha != 0)
            {
                for (int index = 0; index < 3; index++)
                {
                    var acc =
                        targetScan[index] + ScaleChannel(
                            (byte)(bottomScan[bottomScanIndex + index] + bottomScanInverseAlpha), upperScanInverseAlpha);

                    targetScan[index] = (byte)Math.Min(acc, 255);
                }
            }
        }
    }

    internal void BlendPixelsWithAlpha(
        byte[] scanLine, int bottomPixelIndex, byte[] upperScanLine,
        bool blendOverTransparent, int upperPixelIndex, byte[] targetData)
    {
        var opacity = this.opacityComplement;

        if (blendOverTransparent)
        {
            // Over a transparent backdrop the bottom color is copied unchanged and only its alpha
            // is scaled by opacity.
            for (int index = 0; index < 3; index++)
            {
                targetData[index] = scanLine[bottomPixelIndex + index];
            }

            targetData[3] = ScaleChannel(scanLine[bottomPixelIndex + 3], opacity);
            return;
        }

        // Only the bottom alpha is scaled here, and it is written back into the caller's scan
        // line.
        scanLine[bottomPixelIndex + 3] = ScaleChannel(scanLine[bottomPixelIndex + 3], opacity);

        targetData[3] = 255;

        switch (this.BlendOptions.Mode)
        {
            case LayerCompositor.BlendMode2.Multiply:

                LayerCompositor.MultiplyMixedRow(scanLine, bottomPixelIndex, upperScanLine, upperPixelIndex, targetData);
                break;

            case LayerCompositor.BlendMode2.Screen:

                LayerCompositor.ScreenMixedRow(scanLine, bottomPixelIndex, upperScanLine, upperPixelIndex, targetData);
                break;

            case LayerCompositor.BlendMode2.Difference:

                LayerCompositor.DifferenceMixedRow(scanLine, bottomPixelIndex, upperScanLine, upperPixelIndex, targetData);
                break;

            case LayerCompositor.BlendMode2.Overlay:

                LayerCompositor.OverlayMixedRow(scanLine, bottomPixelIndex, upperScanLine, upperPixelIndex, targetData);
                break;

            case LayerCompositor.BlendMode2.ColorBurn:

                LayerCompositor.ColorBurnMixedRow(scanLine, bottomPixelIndex, upperScanLine, upperPixelIndex, targetData);
                break;

            case LayerCompositor.BlendMode2.ColorDodge:

                LayerCompositor.ColorDodgeMixedRow(scanLine, bottomPixelIndex, upperScanLine, upperPixelIndex, targetData);
                break;

            case LayerCompositor.BlendMode2.Darken:

                LayerCompositor.DarkenMixedRow(scanLine, bottomPixelIndex, upperScanLine, upperPixelIndex, targetData);
                break;

            case LayerCompositor.BlendMode2.Exclusion:

                LayerCompositor.ExclusionMixedRow(scanLine, bottomPixelIndex, upperScanLine, upperPixelIndex, targetData);
                break;

            case LayerCompositor.BlendMode2.HardLight:

                LayerCompositor.HardLightMixedRow(scanLine, bottomPixelIndex, upperScanLine, upperPixelIndex, targetData);
                break;

            case LayerCompositor.BlendMode2.Lighten:

                LayerCompositor.LightenMixedRow(scanLine, bottomPixelIndex, upperScanLine, upperPixelIndex, targetData);
                break;

            default:
            // Unlisted modes fall through to NormalRow.
            case LayerCompositor.BlendMode2.Normal:

                LayerCompositor.NormalRow(scanLine, bottomPixelIndex, upperScanLine, upperPixelIndex, targetData);
                break;

            case LayerCompositor.BlendMode2.SoftLight:

                LayerCompositor.SoftLightMixedRow(scanLine, bottomPixelIndex, upperScanLine, upperPixelIndex, targetData);
                break;

            case LayerCompositor.BlendMode2.Hue:

                LayerCompositor.HueMixedRow(scanLine, bottomPixelIndex, upperScanLine, upperPixelIndex, targetData);
                break;

            case LayerCompositor.BlendMode2.Saturation:

                LayerCompositor.SaturationMixedRow(scanLine, bottomPixelIndex, upperScanLine, upperPixelIndex, targetData);
                break;

            case LayerCompositor.BlendMode2.Color:

                LayerCompositor.ColorMixedRow(scanLine, bottomPixelIndex, upperScanLine, upperPixelIndex, targetData);
                break;

            case LayerCompositor.BlendMode2.Luminosity:

                LayerCompositor.LuminosityMixedRow(scanLine, bottomPixelIndex, upperScanLine, upperPixelIndex, targetData);
                break;
        }

        var overAlpha = upperScanLine[upperPixelIndex + 3];
        // An opaque upper pixel keeps the mode result. Otherwise the bottom is composited over
        // white, then mixed with the mode result by the upper alpha. E.g. a bottom channel of 100
        // at alpha 128 gives round((100 × 128 + 255 × 127) / 255) = 177, and an upper alpha of 0
        // leaves exactly that 177.
        if (overAlpha != 255)
        {
            var upperComplementAlpha = 255 - overAlpha;
            var bottomAlpha = scanLine[bottomPixelIndex + 3];
            var downComplementAlpha = 255 - bottomAlpha;

            for (var index = 0; index < 3; index++)
            {
                var first = Normalize(
                    scanLine[bottomPixelIndex + index] * bottomAlpha + (255 * downComplementAlpha));

                targetData[index] = Normalize(targetData[index] * overAlpha + (first * upperComplementAlpha));
            }
        }
    }

    public static byte ScaleChannel(byte b1, byte b2)
    {
        // (int)Math.Round(c1 * c2 / 255.0) without floating point
        var scratch = b1 * b2 + 128;
        // Adding the high byte back before the last shift turns division by 256 into rounded
        // division by 255; e.g. 255 × 255 + 128 = 65153, plus 254 is 65407, shifted gives 255.
        return (byte)((scratch + (scratch >> 8)) >> 8);
    }

    public static byte Normalize(int multiplicator)
    {
        // Same rounded division by 255 as ScaleChannel; the byte cast stays in range only for
        // inputs up to 255 × 255, which both products in BlendPixelsWithAlpha respect.
        var tmp = multiplicator + 128;
        return (byte)(((tmp >> 8) + tmp) >> 8);
    }

    internal static byte ClampToByte(int c)
    {
        // Clamps to 0..255: 300 gives 255, -5 gives 0, 128 stays 128.
        if (c > 255)
        {
            return 255;
        }

        return (byte)(c >= 0 ? c : 0);
    }

    protected void FindTopLayer(
        int stackIndex, int rowIndex, out LayerCompositor.LockedLayer lastVisibleStep, out bool actAsBackdrop)
    {
        // By default no layer is found and the column counts as backdrop. Layers must be
        // non-empty, since its last element is read unconditionally.
        lastVisibleStep = null;

        actAsBackdrop = true;

        var topStep = this.Layers[this.Layers.Length - 1];

        if (this.IsGroup)
        {
            // Walks from the last layer down and stops at the first layer chosen.
            for (var index = this.Layers.Length - 1; index >= 0; index--)
            {
                var currentStep = this.Layers[index];

                if (currentStep.Frame.AdjustmentEffect != null)
                {
                    // A layer whose effect changes transparency is chosen whatever its alpha, but
                    // only when blend opacity is exactly 1.0.
                    if (currentStep.Frame.AdjustmentEffect.FilterChangesTransparency()
                        && this.BlendOptions.Opacity == 1.0f)
                    {
                        currentStep.SetCurrentRow(rowIndex);

                        lastVisibleStep = currentStep;
                    }
                    else if (
                        (currentStep == topStep
                         && !topStep.Frame.AdjustmentEffect.IsTransparentPassThrough())
                        || currentStep != topStep)
                    {
                        // Reached for every layer below the top, and for the top one unless its
                        // effect is transparent pass-through. Such a layer is chosen only if its
                        // alpha at this column, byte stackIndex × 4 + 3, is nonzero.
                        currentStep.SetCurrentRow(rowIndex);

                        var alpha = currentStep.GetRowBuffer()[stackIndex * 4 + 3];
                        if (alpha != 0)
                        {
                            lastVisibleStep = currentStep;
                        }
                    }
                }
                else
                {
                    // A layer without an adjustment effect is chosen outright.
                    currentStep.SetCurrentRow(rowIndex);

                    lastVisibleStep = currentStep;
                }

                if (lastVisibleStep != null)
                {
                    var alpha = currentStep.GetRowBuffer()[stackIndex * 4 + 3];
                    // A chosen layer with a fully transparent pixel ends the search with
                    // actAsBackdrop still true.
                    if (alpha == 0)
                    {
                        break;
                    }

                    actAsBackdrop = false;

                    break;
                }
            }
        }
        else
        {
            // Outside a group the last layer is taken without looking at effects.
            lastVisibleStep = topStep;
        }

        if (lastVisibleStep != null)
        {
            // Clears actAsBackdrop when the chosen pixel has nonzero alpha. In the group path this
            // leaves the result unchanged, since a layer reaching here as backdrop already had
            // zero alpha.
            if (actAsBackdrop)
            {
                lastVisibleStep.SetCurrentRow(rowIndex);

                var alpha = lastVisibleStep.GetRowBuffer()[stackIndex * 4 + 3];
                if (alpha != 0)
                {
                    actAsBackdrop = false;
                }
            }
        }
    }

    public static byte ScaleByAlpha(UInt32 uint1, byte b2)
    {
        // Multiplies, adds half of 2^24 and keeps the top byte, a rounded division by 2^24 in
        // 32-bit unsigned arithmetic.
        var tmp = uint1 * b2 + 0x800000;

        return (byte)((tmp >> 24));
    }

    public static byte LookupAlpha(byte b1, byte b2)
    {
        // A first byte of 255 returns b2 directly without reading MulTable.
        return b1 == 255 ? b2 : ScaleByAlpha(MulTable[b1], b2);
    }
}
