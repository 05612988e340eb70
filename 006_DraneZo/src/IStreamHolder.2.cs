/*
 * Get/set access to a single Stream held by the implementer.
 */
using System.IO;
interface IStreamHolder
{
    Stream GetStream();
    void SetStream(
        Stream p0
    );
}
