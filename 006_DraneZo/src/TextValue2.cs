/// <summary>
/// Holds a string argument given at construction and returns it unchanged.
/// </summary>
internal sealed class TextValue2 : ArgumentSet
{
  private string text;

  public TextValue2(string A_0)
  {
    this.text = A_0;
  }

  public string GetText() => this.text;
}
