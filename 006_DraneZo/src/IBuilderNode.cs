/*
 * Contract for a document node that adds comments, text and elements with attributes, where each
 * call returns a builder node so that calls can be chained.
 */
using System.Collections.Generic;

internal interface IBuilderNode : IDocumentNode4
{
	IBuilderNode AddComment(string text);

	IBuilderNode AddElement(string name, Dictionary<string, ResourceRef> attributes);

	IBuilderNode Build();

	IBuilderNode AddText(string text);

	IBuilderNode AddEmptyElement(string name, Dictionary<string, ResourceRef> attributes);
}
