/// <summary>
/// Holds flags, text and an optional extra DataBlock that EnsureExtra and SetCode create on demand.
/// HasContent is true for non-empty text or when extra.abkm() returns true. GetExtraCode reports 0
/// in place of a nonzero code when extra's abkj is exactly 20 long. CopyFrom copies only isLinked,
/// isEnabled and a new DataBlock filled from the source's extra; Text and the remaining fields are
/// left unchanged.
/// </summary>
internal sealed class HeaderFooter2
{
    internal bool isEnabled;
    internal bool isLinked, IsReadOnly, isHidden;
    internal string Text; internal DataBlock data, extra;
    internal HeaderFooter2() { }
    internal bool HasContent()
    {
        return !string.IsNullOrEmpty(this.Text) ||
               (this.extra != null && this.extra.abkm());
    }
    internal DataBlock EnsureExtra()
    {
        if (extra == null)
            extra = new DataBlock();
        return extra;
    }
    internal void SetExtra(DataBlock block)
    {
        extra = block;
    }
    internal ushort GetExtraCode()
    {
        if (extra == null)
            return 0;
        int code = this.extra.abkn();
        return code != 0 && this.extra.abkj.Length == 20 ? (ushort)0 : (ushort)code;
    }
    internal ushort GetCode()
    {
        return extra == null ? (ushort)0 : (ushort)extra.abkn();
    }
    internal void SetCode(ushort code)
    {
        if (extra == null)
            extra = new DataBlock();
        extra.abkm((int)code);
    }
    internal void CopyFrom(HeaderFooter2 source)
    {
        isLinked = source.isLinked;
        isEnabled = source.isEnabled;
        if (source.extra != null)
        {
            extra = new DataBlock();
            extra.abkm(source.extra);
        }
        else
        {
            extra = null;
        }
    }
}
