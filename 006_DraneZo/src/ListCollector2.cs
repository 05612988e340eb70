/// <summary>
/// CreateChild makes no new node: it initializes this one and returns it. The list reaches eseq
/// only when eseq is a Context5.
/// </summary>
internal sealed class ListCollector2 : CallNodeBase
{
    internal override CallNodeBase CreateChild(System.Collections.Generic.List<string> a = null)
    {
        Initialize(a);
        return this;
    }
    internal override void Initialize(System.Collections.Generic.List<string> a)
    {
        if (eseq is Context5)
        {
            ((Context5)eseq).cbia(a);
        }
    }
}
