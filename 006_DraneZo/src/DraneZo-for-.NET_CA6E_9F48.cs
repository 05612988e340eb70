/*
 * Declares contracts and two data types for styling and text: a style applier, a COM-visible
 * window-styles interface, a Hashtable holder, a token-event enum, a string buffer, a data-source
 * collection and a prefix/suffix filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal interface IStyleApplier3
{
    void Apply(IDocumentWriter param0);
}
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[Scriptable]
[Config(ElementFlags.All)]
internal interface IWindowStyles : IDocumentHolder
{
    /// <summary>
    /// Both methods carry the script name getComputedStyle. In C# they stay two separate methods,
    /// and the second takes an extra string.
    /// </summary>
    [DomName("getComputedStyle")]
    ICssStyleDeclaration GetComputedStyle(AttributeContext param0);
    [DomName("getComputedStyle")]
    ICssStyleDeclaration GetComputedStyleByPseudo(AttributeContext param0, string param1);
}
internal sealed class PropertyBag2
{
    /// <summary>
    /// A public field of the non-generic Hashtable, so keys and values are typed object and value
    /// types get boxed.
    /// </summary>
    public Hashtable Properties;
}
/// <summary>
/// Each Description repeats its member's name, so reading it gives the same text as ToString().
/// </summary>
[EnumDescription]
internal enum TokenEventKind : int
{
    [System.ComponentModel.Description("StartTag")]
    StartTag = 0,
    [System.ComponentModel.Description("EndTag")]
    EndTag = 1,
    [System.ComponentModel.Description("Character")]
    Character = 2,
    [System.ComponentModel.Description("Comment")]
    Comment = 3,
    [System.ComponentModel.Description("Doctype")]
    Doctype = 4,
    [System.ComponentModel.Description("Attribute")]
    Attribute = 5,
    [System.ComponentModel.Description("EOF")]
    EOF = 6,
}
internal interface IStringBuffer2
{
    void Clear();
    int Read(int param0);
    int GetLength();
    int GetCapacity();
    void SetCapacity(int param0);
    void Trim();
    void Append(int param0);
    void Skip(int param0);
    int GetPosition();
    string ToText();
}
internal interface IDataSourceCollection
{
    System.Collections.Generic.List<DraneZo.LowCode.IDataSource> Inputs { get; }
    void AddInput(DraneZo.LowCode.IDataSource source);
}
internal interface ITextFilter
{
    void SetPrefix(string param0);
    void SetSuffix(string param0);
}
