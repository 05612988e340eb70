/*
 * Reports a resource's supported, enabled, available and default flags, and exposes its value,
 * name and stream.
 */
using System.IO;

interface IResourceEntry
{
    bool IsSupported();
    bool IsEnabled();
    bool IsAvailable();
    bool IsDefault();
    object GetValue();
    string GetName();
    Stream GetStream();
}
