/*
 * Exposes an in-memory output stream, a list of int indices, and a finished flag with a setter.
 */
using System.IO;
using System.Collections.Generic;

internal interface IBitWriter
{
    MemoryStream GetStream();
    List<int> GetIndices();
    bool IsFinished();
    void SetFinished(bool p0);
}
