/// <summary>
/// Creates oxm objects from a gey plus one of four source kinds. Each source kind has two
/// overloads: one takes a string, the other an IStreamOpener.
/// </summary>
internal interface IFactory
{
    oxm Create(gey p0, rsr p1, string p2);
    oxm Create(gey p0, rsr p1, IStreamOpener p2);
    oxm Create(gey p0, ofc p1, string p2);
    oxm Create(gey p0, ofc p1, IStreamOpener p2);
    oxm Create(gey p0, nqu p1, string p2);
    oxm Create(gey p0, nqu p1, IStreamOpener p2);
    oxm Create(gey p0, cxj p1, string p2);
    oxm Create(gey p0, cxj p1, IStreamOpener p2);
}
