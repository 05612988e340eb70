/*
 * A COM-visible source exposing a name, family name, file name, data stream, em size and metrics,
 * plus Normalize and Denormalize for float values.
 */
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.Interface)]
internal interface IMediaSource
{
    string GetName();
    string GetFamilyName();
    string GetFileName();
    Stream GetStream();
    float GetEmSize();
    jxv GetMetrics();
    float Denormalize(float value);
    float Normalize(float value);
}
