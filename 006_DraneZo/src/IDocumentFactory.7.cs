/*
 * Factory that creates documents, elements and nodes from definitions, and services from an
 * IServiceProvider.
 */
using System;

internal interface IDocumentFactory : oli, uiz
{
	ghx CreateDocument(xry source);

	ICounterSource CreateElement(aaqk definition);

	aatl CreateNode(aaqk definition);

	xjd CreateService(IServiceProvider provider);
}
