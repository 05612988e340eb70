/// <summary>
/// Maker-note tag numbers; members with no value count up from 1, so UnknownD30 is 10.
/// </summary>
internal enum CanonMakerNoteTag
{
	CanonCameraSettings = 1,
	CanonFocalLength,
	CanonFlashInfo,
	CanonShotInfo,
	CanonPanorama,
	CanonImageType,
	CanonFirmwareVersion,
	FileNumber,
	OwnerName,
	UnknownD30,
	SerialNumber = 12,
	CanonFileLength = 14,
	CanonModelID = 16
}
