/// <summary>
/// Predicate that receives a string and a single character and answers true or false about the
/// pair.
/// </summary>
internal delegate bool CharacterTest(string text, char character);
