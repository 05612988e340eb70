/*
 * Attaches document styles and resolves element descriptors, optionally with an index, to fonts.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface IEntryCollection2
{
void Attach(IDocumentStyles styles);
FontBase2 Resolve(ElementDescriptor2 descriptor);
FontBase2 Resolve(ElementDescriptor2 descriptor, int index);
}
