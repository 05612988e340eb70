/*
 * An attribute node that keeps everything in NodeValue: key, value, label and display name all
 * return it, so SetKey also changes the value. WriteTo writes it as a prefixed attribute, using an
 * empty string when NodeValue is null.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

#nullable disable
internal sealed class TextAttribute : Node
{
  public TextAttribute(Node parent)
    : base(parent, NodeKind2.Attribute)
  {
  }

  [SpecialName]
  public override string GetKey() => this.NodeValue;

  [SpecialName]
  public override void SetKey(string key) => this.NodeValue = key;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public override string Value => this.NodeValue;

  [SpecialName]
  public override string GetLabel() => this.NodeValue;

  [SpecialName]
  public override string GetDisplayName() => this.NodeValue;

  public override void WriteTo(XmlStreamWriter writer)
  {
    writer.WriteQualifiedAttribute(this.Prefix, this.LocalName, (string) null, this.NodeValue == null ? string.Empty : this.NodeValue);
  }
}
