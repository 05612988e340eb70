/*
 * Base for matchers that test either a string or a content source, with a flag that subclasses may
 * override.
 */
using System.Diagnostics;

internal abstract class SelectorBase {
    private bool flag;

    protected SelectorBase() {
    }

    internal abstract bool Matches(string text);

    internal abstract bool Matches(ContentSource source);

    internal virtual bool GetFlag() {
        return this.flag;
    }

    internal virtual void SetFlag(bool value) {
        this.flag = value;
    }

    /// <summary>
    /// Calls to this method are dropped unless SelectorTrace is defined, and its body is empty.
    /// </summary>
    [Conditional("SelectorTrace")]
    protected static void Trace(string format, object[] args) {
    }
}
