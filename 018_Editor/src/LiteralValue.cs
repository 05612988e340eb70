/*
 * Wraps a fixed string as an attribute selector. GetTextContent and ToString both return that
 * string, the specifier is always PackedBytes.Byte0Unit, and equality is decided by
 * StyleValueComparer.
 */
using System;

internal sealed class LiteralValue : IAttributeSelector, ISelector, IEquatable<ISelector>
{
  private readonly string content;

  public LiteralValue(string content)
  {
    this.content = content;
  }

  public string GetTextContent()
  {
    return this.content;
  }

  public override string ToString()
  {
    return this.content;
  }

  public PackedBytes GetSpecifier()
  {
    return PackedBytes.Byte0Unit;
  }

  public bool Equals(ISelector other)
  {
    return new StyleValueComparer().Equals((ISelector) this, other);
  }
}
