/// <summary>
/// Creates an oxm for each of four option types, rsr, ofc, nqu and cxj, with the same three
/// overloads apiece: an absf document with a path, a veu source with a path, and a veu source with
/// an IStreamOpener.
/// </summary>
internal interface ILoaderFactory {
    oxm Create(absf document, rsr options, string path);
    oxm Create(veu source, rsr options, string path);
    oxm Create(veu source, rsr options, IStreamOpener opener);
    oxm Create(absf document, ofc options, string path);
    oxm Create(veu source, ofc options, string path);
    oxm Create(veu source, ofc options, IStreamOpener opener);
    oxm Create(absf document, nqu options, string path);
    oxm Create(veu source, nqu options, string path);
    oxm Create(veu source, nqu options, IStreamOpener opener);
    oxm Create(absf document, cxj options, string path);
    oxm Create(veu source, cxj options, string path);
    oxm Create(veu source, cxj options, IStreamOpener opener);
}
