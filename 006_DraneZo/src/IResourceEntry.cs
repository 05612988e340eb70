/*
 * COM-visible resource description giving name, type and path strings, a stream to open, a size
 * and a position, plus Scale and Offset methods that each map one float to another.
 */
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.Full)]
internal interface IResourceEntry
{
    string GetName();

    string GetType();

    string GetPath();

    Stream OpenStream();

    float GetSize();

    Bounds2 GetPosition();

    float Scale(float value);

    float Offset(float value);
}
