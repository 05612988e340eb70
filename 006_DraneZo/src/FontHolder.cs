/// <summary>
/// Holds one FontDescriptor given at construction and returns it; passes fixed values 2 and 5 to
/// NameBase3.
/// </summary>
internal sealed class FontHolder : NameBase3
  {
    private FontDescriptor descriptor;

    public FontHolder(FontDescriptor a)
      : base(2, 5)
    {
      this.descriptor = a;
    }

    public FontDescriptor GetFont()
    {
      return this.descriptor;
    }
  }
