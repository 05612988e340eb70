/*
 * Holds a System.IO.Stream that can be read back or replaced.
 */
using System.IO;
interface IStreamHolder
{
    global::System.IO.Stream GetStream();
    void SetStream(global::System.IO.Stream p0);
}
