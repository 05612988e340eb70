/*
 * Exposes a memory stream, a list of integer indices and a settable ready flag.
 */
using System.Collections.Generic;
using System.IO;

internal interface IBinaryBuffer
{
    MemoryStream GetStream();
    List<int> GetIndices();
    bool IsReady();
    void SetReady(bool ready);
}
