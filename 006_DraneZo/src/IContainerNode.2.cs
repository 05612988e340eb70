/*
 * Node extending cbz that exposes a PdfDictionary and its child cbz nodes as a List.
 */
using System.Collections.Generic;

internal interface IContainerNode : cbz
{
	PdfDictionary GetInfo();

	List<cbz> GetChildren();
}
