using System;

/// <summary>
/// Resolves a rule for a date input into a string and string-collection pair, and tests values
/// against an annotation source.
/// </summary>
interface IRuleResolver {
  Tuple<string, IStringCollection> Resolve(string rule, DateInput input);
  bool TryMatch(IStringCollection values, IAnnotationSource source);
}
