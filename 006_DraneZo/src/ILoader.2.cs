/*
 * Loads from an abph source, a file path or a stream into an nar result, given an evd context.
 */
using System.IO;

internal interface ILoader
{
    nar<lve.lvf, evd> Load(evd context, abph source);
    nar<lve.lvf, evd> Load(evd context, string path);
    nar<lve.lvf, evd> Load(evd context, Stream stream);
}
