/*
 * Wraps a single read-only int id, hidden from the debugger's variable view.
 */
using System.Diagnostics;

[MarkerAttribute4]
internal struct IdHolder {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public readonly int Id;

    public IdHolder(int id) {
        this.Id = id;
    }
}
