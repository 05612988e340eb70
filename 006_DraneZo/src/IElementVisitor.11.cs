/*
 * Visitor contract with one Visit call per ogu element.
 */
using System.Resources;
using System.Diagnostics.CodeAnalysis;

internal interface IElementVisitor
{
    void Visit(ogu element);
}
