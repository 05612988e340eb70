/*
 * Named processing step that acts on a Document together with a Receiver.
 */
using DraneZo;

internal interface IDocumentProcessor
{
    string GetName();

    void Process(Document document, Receiver receiver);
}
