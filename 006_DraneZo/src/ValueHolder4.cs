/*
 * Keeps a single StateToken for ConversionSettings subclasses, set to its default in the
 * constructor and read or replaced only through the get and set methods.
 */
using System.IO;
using System.Runtime;
using System.Web;
using System.Security.Cryptography;
using File = System.IO.File;
internal abstract class ValueHolder4 : ConversionSettings {

    /// <summary>
    /// Hidden from debugger variable windows, so read it through GetCurrentValue instead.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private StateToken currentValue;

    internal ValueHolder4() : base() {
        this.SetCurrentValue(default(StateToken));
    }

    internal StateToken GetCurrentValue() {
        StateToken value = this.currentValue;
        return value;
    }

    internal void SetCurrentValue(StateToken value) {
        this.currentValue = value;
    }

}
