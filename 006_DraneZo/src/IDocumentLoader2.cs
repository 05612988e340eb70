/*
 * Loads a hiy<biu, dqo> from a dqo plus one of three sources: a package store, a string or a
 * Stream.
 */
using System.IO;
using bit;

internal interface IDocumentLoader2
{
	hiy<biu, dqo> Load(dqo p0, IPackageStore p1);

	hiy<biu, dqo> Load(dqo p0, string p1);

	hiy<biu, dqo> Load(dqo p0, Stream p1);
}
