/*
 * Holds one boolean given at construction and returns it unchanged.
 */
#nullable disable

internal sealed class FlagOperand : AlignmentBase
{
  private bool flag;

  internal FlagOperand(bool borderTest) => this.flag = borderTest;

  public bool GetFlag() => this.flag;
}
