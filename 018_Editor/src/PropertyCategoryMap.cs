/*
 * Assigns each of a fixed set of DetectedFormat codes to a numeric category from 1 to 11 and
 * answers lookups in both directions. A static table is filled once when the type is first used;
 * every instance reads that same table and keeps no state of its own. GetCategory(string) first
 * turns text into a code through TagCodes.FindCode and then does the same lookup as
 * GetCategory(DetectedFormat), which returns -1 for a code absent from the table. GetProperties
 * goes the other way, scanning the whole table for the codes in one category.
 */
using System.Collections.Generic;

internal sealed class PropertyCategoryMap
{
  /// <summary>
  /// Static field initializers run before this body, so _wellKnown already exists when
  /// InitializeWellKnown fills it. The table is built once, on first use of the type.
  /// </summary>
  static PropertyCategoryMap()
  {
    InitializeWellKnown();
  }

  public PropertyCategoryMap()
  {

  }

  /// <summary>
  /// Key is a DetectedFormat code and value is its category. It is written only by
  /// InitializeWellKnown and is only read afterwards.
  /// </summary>
  private static readonly Dictionary<DetectedFormat, int> _wellKnown = new Dictionary<DetectedFormat, int>();

  /// <summary>
  /// Dictionary.Add throws on a key that is already present, so listing a code twice makes type
  /// initialization fail and leaves every member of the type unusable. The method adds 179 entries
  /// with category values 1 through 11, so the -1 from GetCategory can never be mistaken for a real
  /// category.
  /// </summary>
  private static void InitializeWellKnown()
  {
    // Category 1 gets 57 codes. Codes 174 and 57 sit among them out of numeric order, which makes
    // no difference to lookups.
    _wellKnown.Add((DetectedFormat) 0, 1);
    _wellKnown.Add((DetectedFormat) 174, 1);
    _wellKnown.Add((DetectedFormat) 1, 1);
    _wellKnown.Add((DetectedFormat) 2, 1);
    _wellKnown.Add((DetectedFormat) 3, 1);
    _wellKnown.Add((DetectedFormat) 4, 1);
    _wellKnown.Add((DetectedFormat) 5, 1);
    _wellKnown.Add((DetectedFormat) 6, 1);
    _wellKnown.Add((DetectedFormat) 7, 1);
    _wellKnown.Add((DetectedFormat) 8, 1);
    _wellKnown.Add((DetectedFormat) 10, 1);
    _wellKnown.Add((DetectedFormat) 25, 1);
    _wellKnown.Add((DetectedFormat) 26, 1);
    _wellKnown.Add((DetectedFormat) 65, 1);
    _wellKnown.Add((DetectedFormat) 109, 1);
    _wellKnown.Add((DetectedFormat) 110, 1);
    _wellKnown.Add((DetectedFormat) 116, 1);
    _wellKnown.Add((DetectedFormat) 117, 1);
    _wellKnown.Add((DetectedFormat) 118, 1);
    _wellKnown.Add((DetectedFormat) 119, 1);
    _wellKnown.Add((DetectedFormat) 120, 1);
    _wellKnown.Add((DetectedFormat) 121, 1);
    _wellKnown.Add((DetectedFormat) 122, 1);
    _wellKnown.Add((DetectedFormat) 123, 1);
    _wellKnown.Add((DetectedFormat) 124, 1);
    _wellKnown.Add((DetectedFormat) 125, 1);
    _wellKnown.Add((DetectedFormat) 126, 1);
    _wellKnown.Add((DetectedFormat) 127, 1);
    _wellKnown.Add((DetectedFormat) 128, 1);
    _wellKnown.Add((DetectedFormat) 129, 1);
    _wellKnown.Add((DetectedFormat) 130, 1);
    _wellKnown.Add((DetectedFormat) 131, 1);
    _wellKnown.Add((DetectedFormat) 132, 1);
    _wellKnown.Add((DetectedFormat) 57, 1);
    _wellKnown.Add((DetectedFormat) 133, 1);
    _wellKnown.Add((DetectedFormat) 134, 1);
    _wellKnown.Add((DetectedFormat) 135, 1);
    _wellKnown.Add((DetectedFormat) 136, 1);
    _wellKnown.Add((DetectedFormat) 138, 1);
    _wellKnown.Add((DetectedFormat) 137, 1);
    _wellKnown.Add((DetectedFormat) 139, 1);
    _wellKnown.Add((DetectedFormat) 140, 1);
    _wellKnown.Add((DetectedFormat) 141, 1);
    _wellKnown.Add((DetectedFormat) 142, 1);
    _wellKnown.Add((DetectedFormat) 143, 1);
    _wellKnown.Add((DetectedFormat) 144, 1);
    _wellKnown.Add((DetectedFormat) 145, 1);
    _wellKnown.Add((DetectedFormat) 146, 1);
    _wellKnown.Add((DetectedFormat) 147, 1);
    _wellKnown.Add((DetectedFormat) 148, 1);
    _wellKnown.Add((DetectedFormat) 149, 1);
    _wellKnown.Add((DetectedFormat) 150, 1);
    _wellKnown.Add((DetectedFormat) 151, 1);
    _wellKnown.Add((DetectedFormat) 152, 1);
    _wellKnown.Add((DetectedFormat) 153, 1);
    _wellKnown.Add((DetectedFormat) 154, 1);
    _wellKnown.Add((DetectedFormat) 155, 1);
    // Category 4 gets 16 codes.
    _wellKnown.Add((DetectedFormat) 11, 4);
    _wellKnown.Add((DetectedFormat) 12, 4);
    _wellKnown.Add((DetectedFormat) 13, 4);
    _wellKnown.Add((DetectedFormat) 14, 4);
    _wellKnown.Add((DetectedFormat) 15, 4);
    _wellKnown.Add((DetectedFormat) 16, 4);
    _wellKnown.Add((DetectedFormat) 9, 4);
    _wellKnown.Add((DetectedFormat) 67, 4);
    _wellKnown.Add((DetectedFormat) 84, 4);
    _wellKnown.Add((DetectedFormat) 85, 4);
    _wellKnown.Add((DetectedFormat) 115, 4);
    _wellKnown.Add((DetectedFormat) 105, 4);
    _wellKnown.Add((DetectedFormat) 158, 4);
    _wellKnown.Add((DetectedFormat) 162, 4);
    _wellKnown.Add((DetectedFormat) 163, 4);
    _wellKnown.Add((DetectedFormat) 168, 4);
    // Category 3 gets 12 codes.
    _wellKnown.Add((DetectedFormat) 17, 3);
    _wellKnown.Add((DetectedFormat) 18, 3);
    _wellKnown.Add((DetectedFormat) 19, 3);
    _wellKnown.Add((DetectedFormat) 20, 3);
    _wellKnown.Add((DetectedFormat) 21, 3);
    _wellKnown.Add((DetectedFormat) 22, 3);
    _wellKnown.Add((DetectedFormat) 64, 3);
    _wellKnown.Add((DetectedFormat) 113, 3);
    _wellKnown.Add((DetectedFormat) 80, 3);
    _wellKnown.Add((DetectedFormat) 81, 3);
    _wellKnown.Add((DetectedFormat) 82, 3);
    _wellKnown.Add((DetectedFormat) 83, 3);
    // Category 2 gets six codes.
    _wellKnown.Add((DetectedFormat) 23, 2);
    _wellKnown.Add((DetectedFormat) 28, 2);
    _wellKnown.Add((DetectedFormat) 68, 2);
    _wellKnown.Add((DetectedFormat) 24, 2);
    _wellKnown.Add((DetectedFormat) 93, 2);
    _wellKnown.Add((DetectedFormat) 104, 2);
    // Category 5 is the second largest group, with 41 codes; several high codes such as 161, 178
    // and 156 are interleaved with lower ones.
    _wellKnown.Add((DetectedFormat) 29, 5);
    _wellKnown.Add((DetectedFormat) 161, 5);
    _wellKnown.Add((DetectedFormat) 30, 5);
    _wellKnown.Add((DetectedFormat) 31, 5);
    _wellKnown.Add((DetectedFormat) 32, 5);
    _wellKnown.Add((DetectedFormat) 33, 5);
    _wellKnown.Add((DetectedFormat) 34, 5);
    _wellKnown.Add((DetectedFormat) 178, 5);
    _wellKnown.Add((DetectedFormat) 35, 5);
    _wellKnown.Add((DetectedFormat) 177, 5);
    _wellKnown.Add((DetectedFormat) 36, 5);
    _wellKnown.Add((DetectedFormat) 37, 5);
    _wellKnown.Add((DetectedFormat) 175, 5);
    _wellKnown.Add((DetectedFormat) 38, 5);
    _wellKnown.Add((DetectedFormat) 170, 5);
    _wellKnown.Add((DetectedFormat) 60, 5);
    _wellKnown.Add((DetectedFormat) 61, 5);
    _wellKnown.Add((DetectedFormat) 172, 5);
    _wellKnown.Add((DetectedFormat) 62, 5);
    _wellKnown.Add((DetectedFormat) 173, 5);
    _wellKnown.Add((DetectedFormat) 63, 5);
    _wellKnown.Add((DetectedFormat) 66, 5);
    _wellKnown.Add((DetectedFormat) 69, 5);
    _wellKnown.Add((DetectedFormat) 56, 5);
    _wellKnown.Add((DetectedFormat) 169, 5);
    _wellKnown.Add((DetectedFormat) 86, 5);
    _wellKnown.Add((DetectedFormat) 87, 5);
    _wellKnown.Add((DetectedFormat) 166, 5);
    _wellKnown.Add((DetectedFormat) 88, 5);
    _wellKnown.Add((DetectedFormat) 89, 5);
    _wellKnown.Add((DetectedFormat) 156, 5);
    _wellKnown.Add((DetectedFormat) 90, 5);
    _wellKnown.Add((DetectedFormat) 91, 5);
    _wellKnown.Add((DetectedFormat) 92, 5);
    _wellKnown.Add((DetectedFormat) 94, 5);
    _wellKnown.Add((DetectedFormat) 97, 5);
    _wellKnown.Add((DetectedFormat) 108, 5);
    _wellKnown.Add((DetectedFormat) 111, 5);
    _wellKnown.Add((DetectedFormat) 112, 5);
    _wellKnown.Add((DetectedFormat) 159, 5);
    _wellKnown.Add((DetectedFormat) 165, 5);
    // Category 6 gets 10 codes, starting with 176.
    _wellKnown.Add((DetectedFormat) 176, 6);
    _wellKnown.Add((DetectedFormat) 44, 6);
    _wellKnown.Add((DetectedFormat) 45, 6);
    _wellKnown.Add((DetectedFormat) 46, 6);
    _wellKnown.Add((DetectedFormat) 95, 6);
    _wellKnown.Add((DetectedFormat) 96, 6);
    _wellKnown.Add((DetectedFormat) 106, 6);
    _wellKnown.Add((DetectedFormat) 107, 6);
    _wellKnown.Add((DetectedFormat) 47, 6);
    _wellKnown.Add((DetectedFormat) 167, 6);
    // Category 7 gets 13 codes.
    _wellKnown.Add((DetectedFormat) 48, 7);
    _wellKnown.Add((DetectedFormat) 49, 7);
    _wellKnown.Add((DetectedFormat) 50, 7);
    _wellKnown.Add((DetectedFormat) 51, 7);
    _wellKnown.Add((DetectedFormat) 52, 7);
    _wellKnown.Add((DetectedFormat) 53, 7);
    _wellKnown.Add((DetectedFormat) 54, 7);
    _wellKnown.Add((DetectedFormat) 55, 7);
    _wellKnown.Add((DetectedFormat) 71, 7);
    _wellKnown.Add((DetectedFormat) 72, 7);
    _wellKnown.Add((DetectedFormat) 74, 7);
    _wellKnown.Add((DetectedFormat) 75, 7);
    _wellKnown.Add((DetectedFormat) 76, 7);
    // Category 8 gets four codes, so GetProperties(8) returns 42, 43, 160 and 179 in the
    // dictionary's enumeration order.
    _wellKnown.Add((DetectedFormat) 42, 8);
    _wellKnown.Add((DetectedFormat) 43, 8);
    _wellKnown.Add((DetectedFormat) 160, 8);
    _wellKnown.Add((DetectedFormat) 179, 8);
    // Category 9 gets 14 codes.
    _wellKnown.Add((DetectedFormat) 58, 9);
    _wellKnown.Add((DetectedFormat) 164, 9);
    _wellKnown.Add((DetectedFormat) 59, 9);
    _wellKnown.Add((DetectedFormat) 70, 9);
    _wellKnown.Add((DetectedFormat) 77, 9);
    _wellKnown.Add((DetectedFormat) 78, 9);
    _wellKnown.Add((DetectedFormat) 79, 9);
    _wellKnown.Add((DetectedFormat) 100, 9);
    _wellKnown.Add((DetectedFormat) 98, 9);
    _wellKnown.Add((DetectedFormat) 99, 9);
    _wellKnown.Add((DetectedFormat) 101, 9);
    _wellKnown.Add((DetectedFormat) 102, 9);
    _wellKnown.Add((DetectedFormat) 103, 9);
    _wellKnown.Add((DetectedFormat) 171, 9);
    // Code 73 is the only member of category 10, so GetCategory for 73 returns 10 and
    // GetProperties(10) returns a one-element array.
    _wellKnown.Add((DetectedFormat) 73, 10);
    // Category 11 gets five codes.
    _wellKnown.Add((DetectedFormat) 40, 11);
    _wellKnown.Add((DetectedFormat) 39, 11);
    _wellKnown.Add((DetectedFormat) 114, 11);
    _wellKnown.Add((DetectedFormat) 41, 11);
    _wellKnown.Add((DetectedFormat) 157, 11);
  }

  /// <summary>
  /// Returns the category of the code that the specified value resolves to.
  /// </summary>
  /// <param name="value">
  /// The value to look up.
  /// </param>
  /// <returns>
  /// The category, or -1 if none is known.
  /// </returns>
  public int GetCategory(string value)
  {
    // Whatever code FindCode returns goes through the same table lookup, so text that resolves to
    // a code outside the table gives -1.
    DetectedFormat token = TagCodes.FindCode(value);
    return this.GetCategory(token);
  }

  /// <summary>
  /// Returns the category of the specified code.
  /// </summary>
  /// <param name="value">
  /// The code to look up.
  /// </param>
  /// <returns>
  /// The category, or -1 if none is known.
  /// </returns>
  public int GetCategory(DetectedFormat value)
  {
    // Codes missing from the table give -1 instead of the KeyNotFoundException the indexer would
    // throw. For example, code 0 gives 1 and code 11 gives 4.
    if (!_wellKnown.ContainsKey(value))
    {
      return -1;
    }
    else
    {
      return _wellKnown[value];
    }
  }

  /// <summary>
  /// Queries the known codes by their category.
  /// </summary>
  /// <param name="savings">
  /// The category to look for.
  /// </param>
  /// <returns>
  /// The array of codes which match.
  /// </returns>
  public DetectedFormat[] GetProperties(int savings)
  {
    // Walks all 179 entries on every call. A category with no codes, such as 0 or 12, yields an
    // empty array, never null.
    List<DetectedFormat> tokens = new List<DetectedFormat>();
    foreach (var pair in _wellKnown)
    {
      if (pair.Value == savings)
      {
        tokens.Add(pair.Key);
      }
    }

    // Keys come out in the dictionary's enumeration order, not sorted by code.
    return tokens.ToArray();
  }

}
