/*
 * Creates a result for an owner from one of three inputs: a stream opener, a path string or an
 * open Stream.
 */
using System.IO;

internal interface IShapeFactory2
{
    vxy<sxf.sxg, zlb> Create(zlb owner, IStreamOpener2 opener);
    vxy<sxf.sxg, zlb> Create(zlb owner, string path);
    vxy<sxf.sxg, zlb> Create(zlb owner, Stream stream);
}
