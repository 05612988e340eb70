/*
 * An integer component of kind ComponentKind.Integer that holds one mutable int. It matches
 * another component only when the base comparison passes and the int values are equal. Run does
 * nothing.
 */
using System.Runtime.CompilerServices;

internal sealed class IntegerValue9 : ComponentBase3
{
  private int value;

  internal IntegerValue9(int value)
    : base(ComponentKind.Integer, TokenKind3.Integer)
  {
    this.value = value;
  }

  internal IntegerValue9(TokenKind3 kind, int value, byte options)
    : base(ComponentKind.Integer, kind, options)
  {
    this.value = value;
  }

  internal int GetValue() => this.value;

  internal void SetValue(int value) => this.value = value;

  /// <summary>
  /// Reports true only when the stored value is exactly zero.
  /// </summary>
  [SpecialName]
  internal override bool CanRender() => this.value == 0;

  internal override void Run()
  {
  }

  internal override bool Matches(ComponentBase3 other, bool strict = true)
  {
    // The base check, with strict passed through, runs first, so kind and token differences reject
    // the match before the value is compared.
    if (!base.Matches(other, strict))
      return false;
    IntegerValue9 integer = other as IntegerValue9;
    return integer != null && this.value == integer.value;
  }
}
