/*
 * Answers every IOptionalValue query as present and set, with a null fallback.
 */
#nullable disable
internal sealed class EmptyDescriptor : IOptionalValue
{
  public bool HasValue(int index) => true;

  public bool IsSet() => true;

  public SortedIntList Fallback() => (SortedIntList) null;
}
