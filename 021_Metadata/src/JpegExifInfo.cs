/*
 * Holds the EXIF tag values read for one JPEG image as a subclass of ExifInfo, one private field
 * per tag. Almost every tag is reached through an internal Set/Get method pair, so only code in
 * the same assembly can fill or read it. Eight text tags are public read/write string properties
 * instead. No member validates, converts or copies its input: a setter stores exactly what it
 * receives, and the matching getter returns it. Any field never set keeps its default, which is
 * null for strings, arrays and object-typed fields and zero for the ushort and uint fields.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;namespace GalnoRas.Metadata.Standards.Exif.Jpeg{public class JpegExifInfo:ExifInfo{
/// <summary>
/// Fields typed object accept a value of any runtime type, so a reader must know what the filling
/// code stored before casting. The ushort and uint fields start at zero, so a getter cannot tell an
/// unset tag from one stored as zero.
/// </summary>
object apertureValue;object brightnessValue;object compressedBitsPerPixel;object[] componentsConfiguration;byte[] cfaPattern;object contrast;fl colorSpace;gm customRendered;string dateTimeDigitized;string dateTimeOriginal;byte[] deviceSettingDescription;object digitalZoomRatio;object[] subjectArea;byte[] exifVersion;object exposureBiasValue;object exposureIndex;object exposureMode;x exposureProgram;object exposureTime;object fileSource;object flash;object flashEnergy;byte[] flashpixVersion;object fNumber;object focalLength;ushort focalLengthIn35MmFilm;ax focalPlaneResolutionUnit;object focalPlaneXResolution;object focalPlaneYResolution;object gainControl;object gamma;string artist;ushort[] bitsPerSample;ushort compression;string copyright;string dateTime;string imageDescription;uint imageLength;uint imageWidth;string make;string model;object orientation;ushort photometricInterpretation;ushort planarConfiguration;object primaryChromaticities;object referenceBlackWhite;object resolutionUnit;ushort samplesPerPixel;string software;object stripByteCounts;ushort[] transferFunction;object whitePoint;object xResolution;object yCbCrCoefficients;ushort[] yCbCrSubSampling;object yResolution;string userComment;
/// <summary>
/// Each pair only assigns and returns the same field, so calls may come in any order and a later
/// Set overwrites an earlier one. A Get before any Set returns null.
/// </summary>
internal void SetApertureValue(object value){apertureValue=value;}internal object GetApertureValue(){return apertureValue;}
internal void SetBrightnessValue(object value){brightnessValue=value;}internal object GetBrightnessValue(){return brightnessValue;}
internal void SetCompressedBitsPerPixel(object value){compressedBitsPerPixel=value;}internal object GetCompressedBitsPerPixel(){return compressedBitsPerPixel;}
/// <summary>
/// The array reference itself is kept, not a copy, so changes the caller makes to its elements
/// after this call show up in later Get results.
/// </summary>
internal void SetComponentsConfiguration(object[] value){componentsConfiguration=value;}internal object[] GetComponentsConfiguration(){return componentsConfiguration;}
/// <summary>
/// Raw bytes are kept as given, with no check of length or content, and the getter hands back the
/// same array instance.
/// </summary>
internal void SetCfaPattern(byte[] value){cfaPattern=value;}internal byte[] GetCfaPattern(){return cfaPattern;}
internal void SetContrast(object value){contrast=value;}internal object GetContrast(){return contrast;}
internal void SetColorSpace(fl value){colorSpace=value;}internal fl GetColorSpace(){return colorSpace;}
internal void SetCustomRendered(gm value){customRendered=value;}internal gm GetCustomRendered(){return customRendered;}
/// <summary>
/// The date text is stored unparsed; whatever string is passed, including null or empty, is what
/// the getter returns.
/// </summary>
internal void SetDateTimeDigitized(string value){dateTimeDigitized=value;}internal string GetDateTimeDigitized(){return dateTimeDigitized;}
internal void SetDateTimeOriginal(string value){dateTimeOriginal=value;}internal string GetDateTimeOriginal(){return dateTimeOriginal;}
internal void SetDeviceSettingDescription(byte[] value){deviceSettingDescription=value;}internal byte[] GetDeviceSettingDescription(){return deviceSettingDescription;}
internal void SetDigitalZoomRatio(object value){digitalZoomRatio=value;}internal object GetDigitalZoomRatio(){return digitalZoomRatio;}
internal void SetSubjectArea(object[] value){subjectArea=value;}internal object[] GetSubjectArea(){return subjectArea;}
/// <summary>
/// Like the other byte[] tags, the version bytes are kept as received and returned by reference.
/// </summary>
internal void SetExifVersion(byte[] value){exifVersion=value;}internal byte[] GetExifVersion(){return exifVersion;}
internal void SetExposureBiasValue(object value){exposureBiasValue=value;}internal object GetExposureBiasValue(){return exposureBiasValue;}
internal void SetExposureIndex(object value){exposureIndex=value;}internal object GetExposureIndex(){return exposureIndex;}
internal void SetExposureMode(object value){exposureMode=value;}internal object GetExposureMode(){return exposureMode;}
internal void SetExposureProgram(x value){exposureProgram=value;}internal x GetExposureProgram(){return exposureProgram;}
internal void SetExposureTime(object value){exposureTime=value;}internal object GetExposureTime(){return exposureTime;}
internal void SetFileSource(object value){fileSource=value;}internal object GetFileSource(){return fileSource;}
internal void SetFlash(object value){flash=value;}internal object GetFlash(){return flash;}
internal void SetFlashEnergy(object value){flashEnergy=value;}internal object GetFlashEnergy(){return flashEnergy;}
internal void SetFlashpixVersion(byte[] value){flashpixVersion=value;}internal byte[] GetFlashpixVersion(){return flashpixVersion;}
internal void SetFNumber(object value){fNumber=value;}internal object GetFNumber(){return fNumber;}
internal void SetFocalLength(object value){focalLength=value;}internal object GetFocalLength(){return focalLength;}
/// <summary>
/// Unlike most lens values this one is a plain ushort, so an unset tag reads back as 0, never null.
/// </summary>
internal void SetFocalLengthIn35MmFilm(ushort value){focalLengthIn35MmFilm=value;}internal ushort GetFocalLengthIn35MmFilm(){return focalLengthIn35MmFilm;}
internal void SetFocalPlaneResolutionUnit(ax value){focalPlaneResolutionUnit=value;}internal ax GetFocalPlaneResolutionUnit(){return focalPlaneResolutionUnit;}
internal void SetFocalPlaneXResolution(object value){focalPlaneXResolution=value;}internal object GetFocalPlaneXResolution(){return focalPlaneXResolution;}
internal void SetFocalPlaneYResolution(object value){focalPlaneYResolution=value;}internal object GetFocalPlaneYResolution(){return focalPlaneYResolution;}
internal void SetGainControl(object value){gainControl=value;}internal object GetGainControl(){return gainControl;}
internal void SetGamma(object value){gamma=value;}internal object GetGamma(){return gamma;}
/// <summary>
/// Public, unlike the internal Set/Get pairs, so code outside the assembly can read and overwrite
/// the artist text directly.
/// </summary>
public string Artist{get{return artist;}set{artist=value;}}
/// <summary>
/// The getter comes before the setter here, but the pair behaves exactly like the others.
/// </summary>
internal ushort[] GetBitsPerSample(){return bitsPerSample;}internal void SetBitsPerSample(ushort[] value){bitsPerSample=value;}
internal void SetCompression(ushort value){compression=value;}internal ushort GetCompression(){return compression;}
public string Copyright{get{return copyright;}set{copyright=value;}}
/// <summary>
/// Inside this class the simple name DateTime binds to this string property, so code added here
/// that needs the System type must write System.DateTime.
/// </summary>
public string DateTime{get{return dateTime;}set{dateTime=value;}}
public string ImageDescription{get{return imageDescription;}set{imageDescription=value;}}
/// <summary>
/// Image length and width are uint, so values above ushort range fit; an unset dimension reads back
/// as 0.
/// </summary>
internal void SetImageLength(uint value){imageLength=value;}internal uint GetImageLength(){return imageLength;}
internal void SetImageWidth(uint value){imageWidth=value;}internal uint GetImageWidth(){return imageWidth;}
public string Make{get{return make;}set{make=value;}}
public string Model{get{return model;}set{model=value;}}
/// <summary>
/// Orientation is held as object, unlike the ushort layout fields around it, so callers must cast
/// whatever was stored.
/// </summary>
internal object GetOrientation(){return orientation;}internal void SetOrientation(object value){orientation=value;}
internal void SetPhotometricInterpretation(ushort value){photometricInterpretation=value;}internal ushort GetPhotometricInterpretation(){return photometricInterpretation;}
internal void SetPlanarConfiguration(ushort value){planarConfiguration=value;}internal ushort GetPlanarConfiguration(){return planarConfiguration;}
internal void SetPrimaryChromaticities(object value){primaryChromaticities=value;}internal object GetPrimaryChromaticities(){return primaryChromaticities;}
internal void SetReferenceBlackWhite(object value){referenceBlackWhite=value;}internal object GetReferenceBlackWhite(){return referenceBlackWhite;}
internal void SetResolutionUnit(object value){resolutionUnit=value;}internal object GetResolutionUnit(){return resolutionUnit;}
internal void SetSamplesPerPixel(ushort value){samplesPerPixel=value;}internal ushort GetSamplesPerPixel(){return samplesPerPixel;}
public string Software{get{return software;}set{software=value;}}
/// <summary>
/// Strip byte counts are typed object, so the stored value may be a single number or an array,
/// depending on what the filling code passed.
/// </summary>
internal void SetStripByteCounts(object value){stripByteCounts=value;}internal object GetStripByteCounts(){return stripByteCounts;}
/// <summary>
/// Transfer function values are kept as the caller's ushort array; editing that array later changes
/// what the getter returns.
/// </summary>
internal void SetTransferFunction(ushort[] value){transferFunction=value;}internal ushort[] GetTransferFunction(){return transferFunction;}
internal void SetWhitePoint(object value){whitePoint=value;}internal object GetWhitePoint(){return whitePoint;}
internal void SetXResolution(object value){xResolution=value;}internal object GetXResolution(){return xResolution;}
internal void SetYCbCrCoefficients(object value){yCbCrCoefficients=value;}internal object GetYCbCrCoefficients(){return yCbCrCoefficients;}
internal void SetYCbCrSubSampling(ushort[] value){yCbCrSubSampling=value;}internal ushort[] GetYCbCrSubSampling(){return yCbCrSubSampling;}
internal void SetYResolution(object value){yResolution=value;}internal object GetYResolution(){return yResolution;}
/// <summary>
/// The user comment is a plain public string, stored and returned without any encoding handling;
/// this last member also closes the class and namespace.
/// </summary>
public string UserComment{get{return userComment;}set{userComment=value;}}}}
