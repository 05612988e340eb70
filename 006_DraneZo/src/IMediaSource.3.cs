/*
 * COM-visible contract describing a media item by name, media type and extension. It opens the
 * item's Stream and reads or adjusts a float scale and offset.
 */
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.All)]
internal interface IMediaSource
{
    string GetName();
    string GetMediaType();
    string GetExtension();
    Stream OpenStream();
    float GetScale();
    float ScaleBy(float factor);
    float OffsetBy(float offset);
}
