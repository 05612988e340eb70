/// <summary>
/// Delegate shapes for string comparison, range callbacks, value-change events and generic item
/// tests.
/// </summary>
internal delegate bool StringMatcher(string first, string second);

internal delegate bool RangeHandler(long start, long end, string value);

internal delegate void ValueChangedHandler(object sender, ValueChangedArgs args);

internal delegate bool MatchPredicate<T>(T item);
