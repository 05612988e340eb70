/*
 * Keeps the CipherMode2 given to its constructor and returns it unchanged.
 */
#nullable disable
internal abstract class ContextHolder2
{
  private CipherMode2 context;

  internal ContextHolder2(CipherMode2 sourceReader) => this.context = sourceReader;

  internal CipherMode2 GetContext() => this.context;
}
