/*
 * Writes through an olp writer, given two non-generic dictionaries: one of subset glyph ids and
 * one glyph id map.
 */
using System.Collections;

internal interface IDictionaryWriter
{
	void Write(olp writer, IDictionary subsetGids, IDictionary gidMap);
}
