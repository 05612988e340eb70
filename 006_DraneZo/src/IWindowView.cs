/*
 * Lets script reach the default view of a document provider.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Legacy]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
internal interface IWindowView : IDocumentProvider4
{
    [Binding("defaultView")]
    IDocumentProvider4 defaultView { get; }
}
