/*
 * Container contract exposing owner, layout, context and metadata, lookup, insertion and
 * enumeration of ckr children, and separate enumerations of mgz and azy items.
 */
#nullable disable
using System.Collections.Generic;

namespace DraneZo;

[System.Runtime.InteropServices.ComVisible(true)]
internal interface IContentContainer
{
  dnl GetOwner();

  azz GetLayout();

  beo GetContext();

  oda GetMetadata();

  ckr FindChild(rbh arg0);

  IEnumerable<ckr> GetChildren();

  ckr GetLastChild();

  void AddChild(ckr arg0);

  void InsertChild(ckr arg0, qfa arg1);

  void AppendItem(qfa arg0);

  IEnumerable<mgz> GetAnnotations();

  IEnumerable<azy> GetDecorations();
}
