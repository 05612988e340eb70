/*
 * Contract for a memory stream with integer offsets and an active flag.
 */
using System.IO;
using System.Collections.Generic;

interface IBufferHolder {
    System.IO.MemoryStream GetStream();
    System.Collections.Generic.List<int> GetOffsets();
    bool IsActive();
    void SetActive(bool active);
}
