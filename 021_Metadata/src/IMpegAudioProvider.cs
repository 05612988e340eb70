/*
 * Supplies an MpegAudioPackage on request; implementations choose its source.
 */
using GalnoRas.Metadata.Formats.Mpeg;

internal interface IMpegAudioProvider
{
	MpegAudioPackage GetPackage();
}
