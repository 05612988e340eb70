/*
 * Disposable txb source that also exposes an int array of offsets.
 */
using System;

internal interface IBufferSource : txb, System.IDisposable {
    int[] GetOffsets();
}
