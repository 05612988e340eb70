/// <summary>
/// XMP property that is also countable and enumerable over IXmpProperty items. Items can be read by
/// string name and removed by name, and GetFields2 returns them as an XmpField array.
/// </summary>
internal interface IXmpNodeCollection : IXmpProperty, Countable, ElementSet, System.Collections.Generic.IEnumerable<IXmpProperty>, System.Collections.IEnumerable
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IXmpProperty this[string p0] { get; }
    DraneZo.XmpField[] GetFields2();
    void Remove(string p0);
}
