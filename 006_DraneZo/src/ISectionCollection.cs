/*
 * Gives the section count, looks up sections by index (exposed as SectionAt) or by name, and
 * toggles visibility.
 */
using System.Runtime.CompilerServices;
internal interface ISectionCollection {
    void SetVisible(bool visible);
    int GetCount();
    [IndexerName("SectionAt")]
    IResourceList this[int index] {
        get;
    }
    IResourceList GetSection(string name);
}
