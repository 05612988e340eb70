internal sealed class IntegerLookup : CatalogBase<int>
{
  /// <summary>Parses the specified value string.</summary>
  /// <param name="valueString">The value string.</param>
  /// <returns>The parsed value, or an empty value when it is negative.</returns>
  public Optional2<int> ParseNonNegative(string valueString)
  {
    // An empty result is returned as is; a negative value is mapped to empty.
    Optional2<int> result = FormatterPresets.intFormatter.ParseNonNegative(valueString);
    if (!result.HasValue())
      return result;
    if (result.GetValue() < 0)
      return Optional2<int>.Empty();
    return result;
  }
}
