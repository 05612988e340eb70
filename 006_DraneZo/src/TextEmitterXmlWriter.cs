/*
 * Writes XML by taking an ITextEmitter from the context bag under ItemKey and walking the document
 * into it.
 */
using System.Xml;

internal sealed class TextEmitterXmlWriter : ContentWriterBase
{
    public static string ItemKey = StringDecoder2.GetString(1580440570);

    public override void WriteXml(ContextBag context, XmlDocument document, string name)
    {
        // A non-null item that is not an ITextEmitter makes this cast throw.
        new XmlTreeWalker((ITextEmitter)context.GetItem(ItemKey)).Walk(document, true);
    }

    /// <summary>
    /// Always false, and GetFormat returns null.
    /// </summary>
    public override bool CanWrite(IDocumentWriter2 writer)
    {
        return false;
    }

    public override string GetFormat()
    {
        return null;
    }
}
