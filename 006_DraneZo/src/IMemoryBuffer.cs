/*
 * Exposes a MemoryStream, a list of int offsets and a modified flag with a getter and a setter.
 */
using System.Collections.Generic;
using System.IO;

internal interface IMemoryBuffer
{
    MemoryStream GetStream();

    List<int> GetOffsets();

    bool IsModified();

    void SetModified(bool modified);
}
