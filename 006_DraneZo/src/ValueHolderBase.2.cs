/// <summary>
/// Default holder whose every read member returns null and whose every write member throws
/// NotSupportedException, so a subclass overrides just the value, state or source members it
/// supports; ReadFallback has no matching write member.
/// </summary>
internal class ValueHolderBase {
    public virtual object ReadValue() {
        return null;
    }

    public virtual void WriteValue(object a) {
        throw new System.NotSupportedException(StringTable2.ezih(936666462));
    }

    public virtual object ReadState() {
        return null;
    }

    public virtual void WriteState(object a) {
        throw new System.NotSupportedException(StringTable2.ezih(936666462));
    }

    public virtual INode3 ReadSource() {
        return null;
    }

    public virtual void WriteSource(INode3 a) {
        throw new System.NotSupportedException(StringTable2.ezih(936666462));
    }

    public virtual object ReadFallback() {
        return null;
    }
}
