/*
 * Converts colors through ICC profiles and blends pixels from layered scanlines, with two smaller
 * helpers for gain values and paint state. ColorTransform.Create picks a lookup table from the
 * profile by direction and intent, or falls back to a matrix/TRC or monochrome transform, then
 * calls Initialize to store the shared profile state. ComputeAdaptation then fills a per-channel
 * scale and offset that subclasses apply through ApplyCorrectionForward or ApplyCorrectionInverse.
 * AdaptWhitePoint separately moves a color from the media white to the header illuminant in
 * Bradford space. PixelBlender picks a layer and backdrop for each pixel, then combines them into
 * its shared Pixel buffer with one of several blend modes, optionally through an inverted HSL
 * form, before WritePixel stores it.
 */
using System;
/// <summary>
/// Subclasses supply ApplyColor; every other member reads state that only Initialize sets, so
/// instances should come from Create.
/// </summary>
internal abstract class ColorTransform
{
private IccProfile profile;

private bool isInverse;

private RenderingIntent2 intent;

/// <summary>
/// Set by ComputeAdaptation; while false, ApplyCorrection is never reached.
/// </summary>
private bool needsCorrection;

private float[] whitePoint;

/// <summary>
/// Created in Initialize only when black point compensation is requested; ComputeAdaptation folds
/// it into the correction once and then clears it.
/// </summary>
private IFloatTransform blackPointCompensator;

/// <summary>
/// Starts true, but Initialize overwrites it with the compensateBlackPoint argument.
/// </summary>
protected bool IsLazy = true;

/// <summary>
/// Per-channel affine correction applied as value * scale + offset, then clamped.
/// </summary>
private readonly float[] correctionScale = new float[3];

private readonly float[] correctionOffset = new float[3];

protected float[] Cache = new float[3];

public abstract void ApplyColor(float[] color);

protected ColorTransform()
{
}

/// <summary>
/// The tag is chosen by direction and intent, with a fallback to the intent-0 table; the profile's
/// color space decides the LUT kind. With no table at all it falls back to a monochrome or
/// matrix/TRC transform built from the header.
/// </summary>
public static ColorTransform Create(IccProfile profile, bool inverse, RenderingIntent2 intent, bool compensateBlackPoint, bool useGamutTag)
{
ColorSpaceType space;
TagData table;
ColorTransform transform = null;
TagData gamut;
RenderingIntent2 tableIntent = intent;
// Only the table lookup swaps absolute for relative colorimetric; the original intent still
// reaches Initialize, so ComputeAdaptation can apply the media-white scaling.
if (tableIntent == RenderingIntent2.AbsoluteColorimetric)
{
tableIntent = RenderingIntent2.RelativeColorimetric;
}
// Without useGamutTag, LutFactory receives a null gamut tag.
gamut = useGamutTag ? profile.GetTag(IccTagType.PerceptualRenderingIntentGamutTag) : null;
if (inverse)
{
// The tag id is a base plus the intent's integer value, so each intent selects its own table;
// AtoB0Tag is the fallback when that tag is absent.
table = profile.GetTag((IccTagType)(1093812784 + (int)tableIntent));
if (table == null)
{
table = profile.GetTag(IccTagType.AtoB0Tag);
}
if (table != null)
{
space = profile.GetHeader().ColorSpace;
// The device color space sets the table's dimensionality: three-channel spaces get N3DLut, CMYK
// and four-color data get N4DLut, anything else throws NotSupportedException.
switch (space)
{
case ColorSpaceType.N3ColorData:
case ColorSpaceType.CmyData:
case ColorSpaceType.HlsData:
case ColorSpaceType.HsvData:
case ColorSpaceType.LabData:
case ColorSpaceType.LuvData:
case ColorSpaceType.RgbData:
case ColorSpaceType.XyzData:
case ColorSpaceType.YCbCrData:
case ColorSpaceType.YxyData:
transform = LutFactory.Create(LutKind.N3DLut, table, gamut);
break;
case ColorSpaceType.N4ColorData:
case ColorSpaceType.CmykData:
transform = LutFactory.Create(LutKind.N4DLut, table, gamut);
break;
default:
throw new System.NotSupportedException(string.Format(StringTable.GetString(1487270930), profile.GetHeader().ColorSpace));
}
}
}
else
{
// Forward direction uses the BtoA family, again offset by intent, falling back to BtoA0Tag.
table = profile.GetTag((IccTagType)(1110589744 + (int)tableIntent));
if (table == null)
{
table = profile.GetTag(IccTagType.BtoA0Tag);
}
if (table != null)
{
// Only Lab or XYZ connection spaces are accepted here; any other throws.
space = profile.GetHeader().ConnectionSpace;
if (space == ColorSpaceType.LabData || space == ColorSpaceType.XyzData)
{
transform = LutFactory.Create(LutKind.N3DLut, table, gamut);
}
else
{
throw new System.NotSupportedException(string.Format(StringTable.GetString(1487273013), profile.GetHeader().ConnectionSpace));
}
}
}
// With no table in either direction the header color space decides: gray gives Monochrome, RGB
// gives MatrixTrc, both with a null table; other spaces throw InvalidRenderingException.
if (table == null)
{
space = profile.GetHeader().ColorSpace;
if (space == ColorSpaceType.GrayData)
{
transform = LutFactory.Create(LutKind.Monochrome, null, gamut);
}
else if (space == ColorSpaceType.RgbData)
{
transform = LutFactory.Create(LutKind.MatrixTrc, null, gamut);
}
else
{
throw new InvalidRenderingException();
}
}
// A null result from LutFactory is reported as MissingTransformException rather than returned.
if (transform == null)
{
throw new MissingTransformException();
}

// Must run before the transform is used, since every other method reads the profile and direction
// it stores.
transform.Initialize(profile, inverse, intent, compensateBlackPoint);
return transform;
}

/// <summary>
/// Absolute colorimetric scales by media white over illuminant; perceptual on older PCS-based,
/// non-abstract profiles uses fixed constants; other intents get only black point compensation.
/// </summary>
public virtual void ComputeAdaptation()
{
RenderingIntent2 currentIntent = intent;
if (currentIntent != RenderingIntent2.Perceptual)
{
if (currentIntent == RenderingIntent2.AbsoluteColorimetric)
{
TagData tag = profile.GetTag(IccTagType.MediaWhitePointTag);
if (tag == null || !(tag is WhitePointTag))
{
throw new InvalidTagException();
}

WhitePointTag mediaWhite = (WhitePointTag)tag;
// Correction applies only when the media white differs from the illuminant and the PCS is XYZ or
// Lab. Example: media X 0.9 over illuminant X 0.9642 gives scale 0.9334 for inverse, and its
// reciprocal 1.0713 forward.
if (mediaWhite.GetXyz() != profile.GetHeader().Illuminant && MatrixMath.IsXyzOrLab(profile.GetHeader().ConnectionSpace))
{
needsCorrection = true;
correctionScale[0] = mediaWhite.GetXyz().X / profile.GetHeader().Illuminant.X;
correctionScale[1] = mediaWhite.GetXyz().Y / profile.GetHeader().Illuminant.Y;
correctionScale[2] = mediaWhite.GetXyz().Z / profile.GetHeader().Illuminant.Z;
// Forward uses the reciprocal, so forward and inverse correction undo each other.
if (!isInverse)
{
correctionScale[0] = 1f / correctionScale[0];
correctionScale[1] = 1f / correctionScale[1];
correctionScale[2] = 1f / correctionScale[2];
}

// Absolute correction is a pure scale, so the offsets are zeroed.
correctionOffset[0] = 0f;
correctionOffset[1] = 0f;
correctionOffset[2] = 0f;
}
}
}
else if (profile.GetHeader().Version < 67108864u && MatrixMath.IsXyzOrLab(profile.GetHeader().ConnectionSpace) && profile.GetHeader().DeviceModel != DeviceModel.Abstract)
{
// Inverse direction uses these constants as they stand.
needsCorrection = true;
correctionScale[0] = 0.9965153f;
correctionScale[1] = 0.9965269f;
correctionScale[2] = 0.9965208f;
correctionOffset[0] = 0.0016800256f;
correctionOffset[1] = 0.0017365766f;
correctionOffset[2] = 0.0014350219f;
// Forward inverts the affine map y = x*s + o into x = y*(1/s) - o/s; the offset uses the already
// inverted scale. Example: s 0.9965153, o 0.0016800256 gives about 1.0034969 and -0.0016859.
if (!isInverse)
{
correctionScale[0] = 1f / correctionScale[0];
correctionScale[1] = 1f / correctionScale[1];
correctionScale[2] = 1f / correctionScale[2];
correctionOffset[0] = -correctionOffset[0] * correctionScale[0];
correctionOffset[1] = -correctionOffset[1] * correctionScale[1];
correctionOffset[2] = -correctionOffset[2] * correctionScale[2];
}
}

// The compensator adjusts the existing scale and offset in place and is cleared so a second call
// cannot fold it in again; it forces correction on even for intents that set none.
if (blackPointCompensator != null)
{
blackPointCompensator.Transform(correctionScale, correctionOffset);
blackPointCompensator = null;
needsCorrection = true;
}
}

/// <summary>
/// ApplyInverse and ApplyForward run AdaptWhitePoint only when the call matches the transform's
/// direction.
/// </summary>
public void ApplyInverse(float[] color)
{
if (isInverse)
{
AdaptWhitePoint(color);
}
}

public void ApplyForward(float[] color)
{
if (!isInverse)
{
AdaptWhitePoint(color);
}
}

/// <summary>
/// Does nothing unless the profile has a ChromaticAdaptationTag. Lab input is converted to XYZ,
/// undone through the inverted profile matrix, scaled in Bradford space from source white to
/// illuminant, then returned in its original Lab encoding.
/// </summary>
public void AdaptWhitePoint(float[] color)
{
float[,] bradford;
float[,] adaptationToTarget;
float[,] inverseAdaptation;
float[] sourceWhite;
float[] targetWhite;
bool normalized;
float[,] scaling;
TagData tag = profile.GetTag(IccTagType.ChromaticAdaptationTag);
if (tag != null)
{
ChromaticAdaptationTag adaptationTag = (ChromaticAdaptationTag)tag;
// Matrices here are 4x4 with row and column 0 unused; the nine tag values fill indices 1..3 row by
// row, the layout MatrixMath.Invert and Multiply also receive.
float[,] adaptation = new float[4, 4];
float[] values = adaptationTag.GetMatrix();
adaptation[1, 1] = values[0];
adaptation[1, 2] = values[1];
adaptation[1, 3] = values[2];
adaptation[2, 1] = values[3];
adaptation[2, 2] = values[4];
adaptation[2, 3] = values[5];
adaptation[3, 1] = values[6];
adaptation[3, 2] = values[7];
adaptation[3, 3] = values[8];
inverseAdaptation = MatrixMath.Invert(adaptation);
// Source white is the media white tag if present, otherwise the illuminant mapped through the
// inverse adaptation.
sourceWhite = GetMediaWhitePoint(inverseAdaptation);
targetWhite = new float[] { profile.GetHeader().Illuminant.X, profile.GetHeader().Illuminant.Y, profile.GetHeader().Illuminant.Z };
// Both Lab conversions receive false here.
normalized = false;
if (profile.GetHeader().ConnectionSpace == ColorSpaceType.LabData)
{
// UsesLabEncoding picks the legacy Lab conversions; the base returns false and subclasses may
// override.
if (UsesLabEncoding())
{
LabConverter.LegacyLabToXyz(color, normalized, GetWhitePoint());
}
else
{
LabConverter.LabToXyz(color, normalized, GetWhitePoint());
}
}
float x = color[0];
float y = color[1];
float z = color[2];
// Undoes the profile's own adaptation matrix before re-adapting.
color[0] = inverseAdaptation[1, 1] * x + inverseAdaptation[1, 2] * y + inverseAdaptation[1, 3] * z;
color[1] = inverseAdaptation[2, 1] * x + inverseAdaptation[2, 2] * y + inverseAdaptation[2, 3] * z;
color[2] = inverseAdaptation[3, 1] * x + inverseAdaptation[3, 2] * y + inverseAdaptation[3, 3] * z;
bradford = GetBradfordMatrix();
float[,] inverseBradford = MatrixMath.Invert(bradford);
// Source and target whites are mapped into the Bradford space so the scaling can be done per
// component.
float sourceL = bradford[1, 1] * sourceWhite[0] + bradford[1, 2] * sourceWhite[1] + bradford[1, 3] * sourceWhite[2];
float sourceM = bradford[2, 1] * sourceWhite[0] + bradford[2, 2] * sourceWhite[1] + bradford[2, 3] * sourceWhite[2];
float sourceS = bradford[3, 1] * sourceWhite[0] + bradford[3, 2] * sourceWhite[1] + bradford[3, 3] * sourceWhite[2];
float targetL = bradford[1, 1] * targetWhite[0] + bradford[1, 2] * targetWhite[1] + bradford[1, 3] * targetWhite[2];
float targetM = bradford[2, 1] * targetWhite[0] + bradford[2, 2] * targetWhite[1] + bradford[2, 3] * targetWhite[2];
float targetS = bradford[3, 1] * targetWhite[0] + bradford[3, 2] * targetWhite[1] + bradford[3, 3] * targetWhite[2];
scaling = new float[4, 4];
// Diagonal ratios of target to source white; equal whites give identity, leaving only the inverse
// adaptation applied.
scaling[1, 1] = targetL / sourceL;
scaling[2, 2] = targetM / sourceM;
scaling[3, 3] = targetS / sourceS;
// The product is inverseBradford * scaling * bradford, applied to the color as a column vector.
adaptationToTarget = MatrixMath.Multiply(inverseBradford, scaling);
adaptationToTarget = MatrixMath.Multiply(adaptationToTarget, bradford);
x = color[0];
y = color[1];
z = color[2];
color[0] = adaptationToTarget[1, 1] * x + adaptationToTarget[1, 2] * y + adaptationToTarget[1, 3] * z;
color[1] = adaptationToTarget[2, 1] * x + adaptationToTarget[2, 2] * y + adaptationToTarget[2, 3] * z;
color[2] = adaptationToTarget[3, 1] * x + adaptationToTarget[3, 2] * y + adaptationToTarget[3, 3] * z;
// Converts back with the same encoding chosen on entry, so the caller gets Lab in its original
// form.
if (profile.GetHeader().ConnectionSpace == ColorSpaceType.LabData)
{
if (UsesLabEncoding())
{
LabConverter.XyzToLegacyLab(color, normalized, GetWhitePoint());
return;
}
LabConverter.XyzToLab(color, normalized, GetWhitePoint());
}
}
}

/// <summary>
/// The inverse direction maps connection space to device space, so input and output swap with
/// isInverse.
/// </summary>
public ColorSpaceType GetOutputSpace()
{
if (isInverse)
{
return profile.GetHeader().ColorSpace;
}
return profile.GetHeader().ConnectionSpace;
}

public ColorSpaceType GetInputSpace()
{
if (isInverse)
{
return profile.GetHeader().ConnectionSpace;
}
return profile.GetHeader().ColorSpace;
}

/// <summary>
/// Throws InvalidTagException when the tag is missing or is not a CurveTag.
/// </summary>
public CurveTag GetTag(IccTagType type)
{
TagData tag = profile.GetTag(type);
if (tag == null || !(tag is CurveTag))
{
throw new InvalidTagException();
}
return (CurveTag)tag;
}

/// <summary>
/// Samples the curve at 2048 points with input index/2047, so index 0 reads 0, 2047 reads 1.0 and
/// 1024 about 0.50024; Prepare runs before any Evaluate.
/// </summary>
public CurveTag BuildCurveTable(IccTagType type)
{
CurveTag curve = GetTag(type);
curve.Prepare();
CurveTable table = new CurveTable();
table.SetTable(new float[2048]);
for (int index = 0; index < 2048; index++)
{
table.GetTable()[index] = curve.Evaluate(index / 2047f);
}
return table;
}

private void Initialize(IccProfile profile, bool inverse, RenderingIntent2 intent, bool compensateBlackPoint)
{
this.profile = profile;
isInverse = inverse;
this.intent = intent;
// IsLazy ends up equal to the compensation flag.
IsLazy = compensateBlackPoint;
// The same fixed triple is returned for every profile; it is the white handed to every
// LabConverter call here.
whitePoint = GetDefaultWhitePoint(profile);
if (compensateBlackPoint)
{
// The compensator gets this transform and is consumed later by ComputeAdaptation.
blackPointCompensator = new BlackPointCompensator(this.profile, this);
}
}

/// <summary>
/// Prefers the media white tag; otherwise maps the header illuminant through the inverse adaptation
/// matrix.
/// </summary>
private float[] GetMediaWhitePoint(float[,] inverseAdaptation)
{
float[] white = new float[] { profile.GetHeader().Illuminant.X, profile.GetHeader().Illuminant.Y, profile.GetHeader().Illuminant.Z };
TagData tag = profile.GetTag(IccTagType.MediaWhitePointTag);
if (tag != null && tag is WhitePointTag)
{
WhitePointTag mediaWhite = (WhitePointTag)tag;
white[0] = mediaWhite.GetXyz().X;
white[1] = mediaWhite.GetXyz().Y;
white[2] = mediaWhite.GetXyz().Z;
return white;
}
float x = white[0];
float y = white[1];
float z = white[2];
white[0] = inverseAdaptation[1, 1] * x + inverseAdaptation[1, 2] * y + inverseAdaptation[1, 3] * z;
white[1] = inverseAdaptation[2, 1] * x + inverseAdaptation[2, 2] * y + inverseAdaptation[2, 3] * z;
white[2] = inverseAdaptation[3, 1] * x + inverseAdaptation[3, 2] * y + inverseAdaptation[3, 3] * z;
return white;
}

/// <summary>
/// Applies the scale/offset in XYZ: Lab input is converted to XYZ first and back afterwards, with
/// MatrixMath.Clamp applied to each channel.
/// </summary>
private void ApplyCorrection(float[] color)
{
bool normalized = false;
if (profile.GetHeader().ConnectionSpace == ColorSpaceType.LabData)
{
if (UsesLabEncoding())
{
LabConverter.LegacyLabToXyz(color, normalized, GetWhitePoint());
}
else
{
LabConverter.LabToXyz(color, normalized, GetWhitePoint());
}
}
color[0] = MatrixMath.Clamp(color[0] * correctionScale[0] + correctionOffset[0]);
color[1] = MatrixMath.Clamp(color[1] * correctionScale[1] + correctionOffset[1]);
color[2] = MatrixMath.Clamp(color[2] * correctionScale[2] + correctionOffset[2]);
if (profile.GetHeader().ConnectionSpace == ColorSpaceType.LabData)
{
if (UsesLabEncoding())
{
LabConverter.XyzToLegacyLab(color, normalized, GetWhitePoint());
return;
}
LabConverter.XyzToLab(color, normalized, GetWhitePoint());
}
}

private float[] GetDefaultWhitePoint(IccProfile profile)
{
return new float[] { 0.9642f, 1f, 0.8249f };
}

/// <summary>
/// Subclasses call these around their lookup; they are no-ops until ComputeAdaptation sets
/// needsCorrection, and each fires only in its own direction.
/// </summary>
protected void ApplyCorrectionForward(float[] color)
{
if (needsCorrection && !isInverse)
{
ApplyCorrection(color);
}
}

protected void ApplyCorrectionInverse(float[] color)
{
if (needsCorrection && isInverse)
{
ApplyCorrection(color);
}
}

public IccProfile GetProfile()
{
return profile;
}

public bool GetInverse()
{
return isInverse;
}

public RenderingIntent2 GetIntent()
{
return intent;
}

public float[] GetWhitePoint()
{
return whitePoint;
}

public virtual bool UsesLabEncoding()
{
return false;
}

public virtual float[] GetCache()
{
return Cache;
}

/// <summary>
/// Rows and columns sit at indices 1..3, matching the 4x4 layout used by MatrixMath.
/// </summary>
private float[,] GetBradfordMatrix()
{
float[,] matrix = new float[4, 4];
matrix[1, 1] = 0.8951f;
matrix[1, 2] = 0.2664f;
matrix[1, 3] = -0.1614f;
matrix[2, 1] = -0.7502f;
matrix[2, 2] = 1.7135f;
matrix[2, 3] = 0.0367f;
matrix[3, 1] = 0.0389f;
matrix[3, 2] = -0.0685f;
matrix[3, 3] = 1.0296f;
return matrix;
}
}

/// <summary>
/// Subclasses implement ProcessPixel; blend steps leave their result in Pixel, which WritePixel
/// then stores in Destination.
/// </summary>
internal abstract class PixelBlender
{
protected Blending.BlendParams BlendSettings;

protected Blending.Scanline Destination;

protected Blending.Scanline[] Layers;

protected bool IsLayered;

protected int Width;

protected System.Drawing.Imaging.BitmapData Bitmap;

/// <summary>
/// Four-byte result shared by BlendRow, BlendInverted and WritePixel.
/// </summary>
protected byte[] Pixel = new byte[4];

/// <summary>
/// Sized to Width and used as the blend result in BlendInverted.
/// </summary>
private byte[] blendBuffer;

private readonly RgbToHsl rgbToHsl;

private readonly HslToRgb hslToRgb;

/// <summary>
/// Scratch arrays reused by every HSL conversion, so calls on one instance overwrite each other's
/// values.
/// </summary>
private double[] rgb = new double[3];

private double[] hsl = new double[4];

private double[] rgbCheck = new double[3];

public abstract void ProcessPixel(int p0, int p1, int p2, int p3);

protected PixelBlender(Blending.BlendParams settings, Blending.Scanline destination, Blending.Scanline[] layers, bool isLayered, int width, System.Drawing.Imaging.BitmapData bitmap)
{
BlendSettings = settings;
Destination = destination;
Layers = layers;
IsLayered = isLayered;
Width = width;
blendBuffer = new byte[Width];
Bitmap = bitmap;
// Both converters are constructed with null arguments.
rgbToHsl = new RgbToHsl(null, null);
hslToRgb = new HslToRgb(null, null);
}

protected void WritePixel(int x, int row)
{
// Seeks the row first, since SetPixel writes into the current row.
Destination.SeekRow(row);
Destination.SetPixel(x, Pixel);
}

/// <summary>
/// Flushes only when flush is true; otherwise the call does nothing.
/// </summary>
protected void SelectRow(bool flush, int row)
{
if (flush)
{
Destination.FlushRow(row);
}
}

protected unsafe void BlendRow(int offset, Blending.Scanline layer, Blending.Scanline backdrop, int layerOffset, System.Span<byte> destination)
{
// Four channels with alpha at index 3; a null backdrop becomes a null pointer, which takes the
// copy path in BlendPixels.
BlendPixels(4, destination, offset, layer.GetPixels(), backdrop == null ? null : backdrop.GetPixels(), layerOffset, Pixel);
}

/// <summary>
/// Converts each pixel to a five-byte form (four HSL bytes, alpha at 4), inverts the first four
/// bytes, blends with five channels, inverts back and converts into Pixel.
/// </summary>
protected unsafe void BlendInverted(int offset, Blending.Scanline layer, Blending.Scanline backdrop, int layerOffset, System.Span<byte> destination)
{
byte* destinationHsl = stackalloc byte[Width];
byte* layerHsl = stackalloc byte[Width];
byte* backdropHsl = stackalloc byte[Width];
bool hasBackdrop = backdrop != null;
ConvertToHsl(destination, offset, destinationHsl);
ConvertToHsl(layer.GetPixels(), layerOffset, layerHsl);
if (hasBackdrop)
{
ConvertToHsl(backdrop.GetPixels(), layerOffset, backdropHsl);
}
// Inversion is 255 - v, so 200 becomes 55 and a second inversion restores 200.
for (int index = 0; index < 4; index++)
{
destinationHsl[index] = (byte)(255 - destinationHsl[index]);
layerHsl[index] = (byte)(255 - layerHsl[index]);
if (hasBackdrop)
{
backdropHsl[index] = (byte)(255 - backdropHsl[index]);
}
}
System.Span<byte> inverted = new System.Span<byte>(destinationHsl, Width);
BlendPixels(5, inverted, 0, layerHsl, hasBackdrop ? backdropHsl : null, 0, blendBuffer);
for (int index = 0; index < 4; index++)
{
blendBuffer[index] = (byte)(255 - blendBuffer[index]);
}
ConvertFromHsl(blendBuffer, 0, Pixel);
}

/// <summary>
/// Alpha sits at channels - 1. Destination alpha is scaled by BlendSettings.Alpha; partial backdrop
/// alpha then mixes the mode result back toward the original destination pixel.
/// </summary>
internal unsafe void BlendPixels(int channels, System.Span<byte> destination, int destinationOffset, byte* layer, byte* backdrop, int layerOffset, byte[] result)
{
int alphaIndex;
Blending.BlendContext context = BlendSettings.Context;
byte[] original;
float alpha = BlendSettings.Alpha;
alphaIndex = channels - 1;
if (backdrop == null)
{
// No backdrop: result alpha is destination alpha times Alpha (200 with 0.5 gives 100), destination
// alpha becomes 255 and the pixel is copied with CopyPixel.
result[alphaIndex] = (byte)(destination[destinationOffset + alphaIndex] * alpha);
destination[destinationOffset + alphaIndex] = 255;
Blending.CopyPixel(channels, destination, destinationOffset, result);
return;
}
destination[destinationOffset + alphaIndex] = (byte)(destination[destinationOffset + alphaIndex] * alpha);
result[alphaIndex] = 255;
// A fully transparent layer pixel always takes the Normal path from the backdrop, whatever the
// mode.
if (layer[layerOffset + alphaIndex] == 0)
{
Blending.BlendNormal(channels, destination, destinationOffset, backdrop, layerOffset, result);
return;
}
// The four HSL-style modes take the BlendContext instead of a channel count; unknown modes fall
// back to Normal.
switch (BlendSettings.Mode)
{
case Blending.BlendMode.Multiply:
Blending.BlendMultiply(channels, destination, destinationOffset, layer, backdrop, layerOffset, layerOffset, result);
break;
case Blending.BlendMode.Screen:
Blending.BlendScreen(channels, destination, destinationOffset, layer, backdrop, layerOffset, layerOffset, result);
break;
case Blending.BlendMode.Difference:
Blending.BlendDifference(channels, destination, destinationOffset, layer, backdrop, layerOffset, layerOffset, result);
break;
case Blending.BlendMode.Overlay:
Blending.BlendOverlay(channels, destination, destinationOffset, layer, backdrop, layerOffset, layerOffset, result);
break;
case Blending.BlendMode.ColorBurn:
Blending.BlendColorBurn(channels, destination, destinationOffset, layer, backdrop, layerOffset, layerOffset, result);
break;
case Blending.BlendMode.ColorDodge:
Blending.BlendColorDodge(channels, destination, destinationOffset, layer, backdrop, layerOffset, layerOffset, result);
break;
case Blending.BlendMode.Darken:
Blending.BlendDarken(channels, destination, destinationOffset, layer, backdrop, layerOffset, layerOffset, result);
break;
case Blending.BlendMode.Exclusion:
Blending.BlendExclusion(channels, destination, destinationOffset, layer, backdrop, layerOffset, layerOffset, result);
break;
case Blending.BlendMode.HardLight:
Blending.BlendHardLight(channels, destination, destinationOffset, layer, backdrop, layerOffset, layerOffset, result);
break;
case Blending.BlendMode.Lighten:
Blending.BlendLighten(channels, destination, destinationOffset, layer, backdrop, layerOffset, layerOffset, result);
break;
case Blending.BlendMode.Normal:
Blending.BlendNormal(channels, destination, destinationOffset, backdrop, layerOffset, result);
break;
case Blending.BlendMode.SoftLight:
Blending.BlendSoftLight(channels, destination, destinationOffset, layer, backdrop, layerOffset, layerOffset, result);
break;
case Blending.BlendMode.Hue:
Blending.BlendHue(context, destination, destinationOffset, layer, backdrop, layerOffset, layerOffset, result);
break;
case Blending.BlendMode.Saturation:
Blending.BlendSaturation(context, destination, destinationOffset, layer, backdrop, layerOffset, layerOffset, result);
break;
case Blending.BlendMode.Color:
Blending.BlendColor(context, destination, destinationOffset, layer, backdrop, layerOffset, layerOffset, result);
break;
case Blending.BlendMode.Luminosity:
Blending.BlendLuminosity(context, destination, destinationOffset, layer, backdrop, layerOffset, layerOffset, result);
break;
default:
Blending.BlendNormal(channels, destination, destinationOffset, backdrop, layerOffset, result);
break;
}

// Mixes the result toward the original destination by backdrop alpha / 255. Example: original 100,
// result 200, alpha 128 gives 100 + (int)(100 * 0.502) = 150.
if (backdrop[layerOffset + alphaIndex] != 255)
{
original = new byte[channels];
Blending.CopyPixel(channels, destination, destinationOffset, original);
for (int channel = 0; channel < alphaIndex; channel++)
{
int difference = result[channel] - original[channel];
int value = original[channel] + (int)(difference * (backdrop[layerOffset + alphaIndex] / 255d));
result[channel] = ClampByte(value);
}
}
}

/// <summary>
/// Keeps mixed values in 0..255.
/// </summary>
private static byte ClampByte(int value)
{
if (value > 255)
{
return 255;
}
if (value < 0)
{
return 0;
}
return (byte)value;
}

/// <summary>
/// Source bytes are read in reverse (offset+2 down to offset) into rgb, alpha moves from byte 3 to
/// byte 4, and the four hsl values are written reversed into bytes 0..3.
/// </summary>
internal unsafe void ConvertToHsl(byte* source, int offset, byte* target)
{
target[4] = source[offset + 3];
for (int index = 0; index < 3; index++)
{
rgb[index] = source[offset + 2 - index] / 255f;
}
rgbToHsl.Convert(rgb, hsl);
hslToRgb.Convert(hsl, rgbCheck);
for (int index = 0; index < 4; index++)
{
target[index] = (byte)(hsl[3 - index] * 255d);
}
}

/// <summary>
/// Same mapping as the pointer overload, reading from a span.
/// </summary>
internal unsafe void ConvertToHsl(System.Span<byte> source, int offset, byte* target)
{
target[4] = source[offset + 3];
for (int index = 0; index < 3; index++)
{
rgb[index] = source[offset + 2 - index] / 255f;
}
rgbToHsl.Convert(rgb, hsl);
hslToRgb.Convert(hsl, rgbCheck);
for (int index = 0; index < 4; index++)
{
target[index] = (byte)(hsl[3 - index] * 255d);
}
}

/// <summary>
/// Reverses ConvertToHsl: alpha moves from byte 4 to byte 3, hsl is read back in reverse, and rgb
/// is written reversed into bytes 0..2.
/// </summary>
protected void ConvertFromHsl(System.Span<byte> source, int offset, byte[] target)
{
target[3] = source[offset + 4];
for (int index = 0; index < 4; index++)
{
hsl[index] = source[offset + 3 - index] / 255f;
}
hslToRgb.Convert(hsl, rgb);
for (int index = 0; index < 3; index++)
{
target[index] = (byte)(rgb[2 - index] * 255d);
}
}

/// <summary>
/// Layered mode walks from the top layer down and stops at the first layer its mask rules accept;
/// non-layered mode uses the top layer. The backdrop, when set, is the same scanline as the layer.
/// </summary>
protected unsafe void FindBlendLayers(int x, int row, out Blending.Scanline layer, out Blending.Scanline backdrop)
{
layer = null;
backdrop = null;
Blending.Scanline topLayer = Layers[Layers.Length - 1];
if (IsLayered)
{
for (int index = Layers.Length - 1; index >= 0; index--)
{
Blending.Scanline current = Layers[index];
if (current.Layer.SoftMask != null)
{
// An opaque mask at full alpha accepts the layer without checking its pixel.
if (current.Layer.SoftMask.IsOpaque() && BlendSettings.Alpha == 1f)
{
current.SeekRow(row);
layer = current;
}
else if (current == topLayer && !topLayer.Layer.SoftMask.IsEmpty() || current != topLayer)
{
// The top layer is skipped when its mask is empty; others are accepted only when the pixel's alpha
// at x * 4 + 3 is non-zero.
current.SeekRow(row);
if (current.GetPixels()[x * 4 + 3] != 0)
{
layer = current;
}
}
}
else
{
current.SeekRow(row);
layer = current;
}
// The loop stops at the first accepted layer; it becomes the backdrop only when its alpha at x is
// non-zero.
if (layer != null)
{
if (current.GetPixels()[x * 4 + 3] == 0)
{
break;
}
backdrop = layer;
break;
}
}
}
else
{
layer = topLayer;
}
// Re-checks alpha for the non-layered path or a zero-alpha stop, leaving backdrop null when the
// pixel is transparent.
if (layer != null && backdrop == null)
{
layer.SeekRow(row);
if (layer.GetPixels()[x * 4 + 3] != 0)
{
backdrop = layer;
}
}
}
}

/// <summary>
/// Collects a gain and step count, then builds a GainResult with the stored context.
/// </summary>
internal sealed class GainStage : Builder<GainResult>
{
private float gain;

/// <summary>
/// Defaults to 1 when SetSteps is never called.
/// </summary>
private ushort steps = 1;

public GainStage(RenderContext2 context) : base(context)
{
}

public void SetGain(float value)
{
gain = value;
}

public void SetSteps(ushort value)
{
steps = value;
}

/// <summary>
/// Multiplies the current gain in double, then casts to float: gain 2.5 with exponent -2 gives
/// 0.025, and very large exponents become infinity or zero.
/// </summary>
public void ScaleByPowerOfTen(long exponent)
{
gain *= (float)System.Math.Pow(10d, (double)exponent);
}

/// <summary>
/// Captures the values current at this call; later setters do not affect it.
/// </summary>
public override GainResult CreateResult()
{
return new GainResult(GetContext(), gain, steps);
}
}

/// <summary>
/// Holds the canvas, hints, brush and clip state used while painting.
/// </summary>
internal sealed class PaintContext
{
private readonly bool paintsGeometry;

public readonly Canvas Canvas;

public readonly RenderHints Hints;

public BrushState BrushState;

public readonly bool UsesAntialiasing;

public string BrushKey;

public ClipState Clip;

public PaintContext(Canvas canvas, RenderHints hints = null)
{
Canvas = canvas;
RenderHints effectiveHints = hints;
// A null hints argument falls back to RenderHints.Default.
if (hints == null)
{
effectiveHints = RenderHints.Default;
}
Hints = effectiveHints;
UsesAntialiasing = canvas.GetGraphics().GetSettings().IsEnabled();
// Computed once: true when the canvas has any operations or is filled; later canvas changes do not
// update it.
paintsGeometry = canvas.Operations.Length != 0 || canvas.Filled;
}

/// <summary>
/// Without a canvas, paintsGeometry is false, so PaintGeometry does nothing.
/// </summary>
public PaintContext()
{
Canvas = null;
Hints = RenderHints.Default;
UsesAntialiasing = false;
paintsGeometry = false;
}

public bool IsFilled()
{
return Canvas.Filled;
}

public void PaintGeometry(Geometry geometry)
{
if (paintsGeometry)
{
Canvas.Draw(geometry);
}
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
public void SetBrush(Brush2 brush)
{
// A new brush clears the key and resets the clip, so no earlier brush's clip carries over.
BrushState = brush;
BrushKey = null;
Clip = ClipState.None;
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
public bool HasClip()
{
// True for any clip state other than None.
return Clip != ClipState.None;
}
}
