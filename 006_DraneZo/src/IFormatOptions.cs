/*
 * COM-visible node view: name, owner, value, ushort node type, and whether it was specified.
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[Scope(ElementKind.Level1)]
internal interface IFormatOptions
{
  string GetName();

  ContentWrapper2 GetOwner();

  string GetValue();

  ushort GetNodeType();

  bool IsSpecified();
}
