/*
 * Declares a script- and COM-visible node list contract with indexed item access and a length. It
 * also provides a report renderer that emits a document type, a charset meta element and no
 * namespace.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("NodeList")]
[Scope(ElementKind.Interface)]
internal abstract class NodeList4 : ObservableModel, IEnumerable<Node4>, IEnumerable
{
    [Tag("item")]
    public abstract Node4 this[int index] { get; }

    [Tag("length")]
    public abstract int Length { get; }

    public abstract IEnumerator<Node4> GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }

    public override Type GetModelType()
    {
        return typeof(NodeList4);
    }

    internal Node4[] ToArray3()
    {
        // Copies the list by enumerating through the abstract GetEnumerator, so the array is a
        // snapshot of the list at that moment.
        return new List<Node4>(this).ToArray();
    }
}

internal sealed class ReportLayoutBuilder : ReportRenderer
{
    protected override void BeginElement()
    {
        GetWriter().WriteDocType(StringDecoder2.GetString(1580695755), null, null, null);
    }

    protected override void WriteHead()
    {
        // The charset comes from the writer's own encoding WebName, which keeps the declared
        // charset matched to the bytes written.
        GetWriter().StartElement(Code2.Meta).SetAttribute(AttributeKind2.Charset, GetWriter().GetEncoding().WebName).EndElement();
    }

    protected override string GetNamespaceUri()
    {
        return null;
    }
}
