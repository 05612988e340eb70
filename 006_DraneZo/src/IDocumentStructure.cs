/*
 * Reads a document's catalog, info, annotation list, forms, outlines and page count.
 */
using System.Collections.Generic;

internal interface IDocumentStructure
{
	BlockContextInfo GetCatalog();

	BoxContext GetInfo();

	List<AnnotationEntry> GetAnnotations();

	SymbolStyle GetForms();

	OutlineTree GetOutlines();

	int GetPageCount();
}
