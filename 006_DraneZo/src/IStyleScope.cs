/*
 * Node in a tree of style scopes, each with a context, content, owner content, symbol table,
 * parent and children.
 */
using System.Collections.Generic;

internal interface IStyleScope
{
    IStyleContext2 GetContext();

    IStyleScope GetParent();

    IContentElement GetContent();

    ISymbolTable GetSymbols();

    List<IStyleScope> GetChildren();

    IContentElement GetOwnerContent();
}
