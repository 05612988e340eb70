/// <summary>
/// Twelve add operations, each returning an ejn, crossing two source types, rki and poh, with four
/// target types, byl, rzz, wlk and oxe. Both sources have path-based overloads for every target,
/// while IStreamProvider overloads exist only for poh sources.
/// </summary>
internal interface IDocumentBuilder
{
    ejn AddFromRki(rki source, byl target, string path);
    ejn AddFromPoh(poh source, byl target, string path);
    ejn AddFromPohCck(poh source, byl target, IStreamProvider provider);
    ejn AddFromRkiRzz(rki source, rzz target, string path);
    ejn AddFromPohRzz(poh source, rzz target, string path);
    ejn AddFromPohRzzCck(poh source, rzz target, IStreamProvider provider);
    ejn AddFromRkiWlk(rki source, wlk target, string path);
    ejn AddFromPohWlk(poh source, wlk target, string path);
    ejn AddFromPohWlkCck(poh source, wlk target, IStreamProvider provider);
    ejn AddFromRkiOxe(rki source, oxe target, string path);
    ejn AddFromPohOxe(poh source, oxe target, string path);
    ejn AddFromPohOxeCck(poh source, oxe target, IStreamProvider provider);
}
