/*
 * Describes an asset by source, key and title, opens its data as a stream, and scales or offsets
 * float values.
 */
using System.IO;

[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
internal interface IAssetSource
{
	string GetSource();

	string GetKey();

	string GetTitle();

	Stream OpenStream();

	float GetScale();

	float ScaleBy(float value);

	float ApplyOffset(float value);
}
