/// <summary>
/// Wraps a 16-bit flag word and tests the single bits 1, 2, 4, 8, 256 and 512. The parameterless
/// constructor builds a placeholder with zero bits, so IsUnset is true only for a non-placeholder
/// instance whose bits are all zero.
/// </summary>
internal sealed class CharacterFlags
{
  private ushort bits;
  private readonly bool placeholder;

  internal CharacterFlags(ushort bits)
  {
    this.bits = bits;
    placeholder = false;
  }

  internal CharacterFlags()
  {
    bits = 0;
    this.placeholder = true;
  }

  public ushort GetBits() => bits;

  public bool IsUnset() => bits == 0 && !this.placeholder;

  public bool IsFlagTwoSet() => ((int) bits & 2) != 0;

  public bool IsFlagFourSet() => ((int) bits & 4) != 0;

  public bool IsFlagEightSet() => ((int) bits & 8) != 0;

  public bool IsFlag256Set() => ((int) bits & 256) != 0;

  public bool IsFlag512Set() => ((int) bits & 512) != 0;

  public bool IsFlagOneSet() => ((int) bits & 1) != 0;

  public bool IsPlaceholder() => this.placeholder;
}
