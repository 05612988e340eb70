/*
 * Finds a renderer by name within a given DomDocument.
 */
using System.Security.Cryptography;

internal interface ILookupProvider
{
	IRenderer3 Find(string name, DomDocument document);
}
