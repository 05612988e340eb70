/*
 * Loads into a tju document from a stream provider, a path or a Stream, returning stg<avq.avr,
 * tju>.
 */
using System.IO;
[jcd((oad)2)]
internal interface IResourceLoader
{
	stg<avq.avr, tju> Load(tju document, IResourceStreamProvider provider);
	stg<avq.avr, tju> Load(tju document, string path);
	stg<avq.avr, tju> Load(tju document, Stream stream);
}
