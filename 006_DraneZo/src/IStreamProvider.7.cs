/*
 * Opens a Stream and sets boolean options keyed by integer.
 */
using System.IO;

interface IStreamProvider
{
    Stream OpenStream();
    void SetOption(int option, bool value);
}
