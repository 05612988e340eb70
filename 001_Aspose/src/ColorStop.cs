/*
 * Holds one formula as a token kind plus up to three numeric arguments, read from and written back
 * to a space-separated text form. The string constructor calls Parse. Parse looks up the leading
 * word in tokenTable, takes the argument count from argumentCounts at the same index, and resolves
 * each following word through ShapeGeometry3.ParseReference with guideNames and guides.
 * ToFormulaString reverses this: it writes the token name, then as many arguments as
 * argumentCounts gives for the kind, each turned back to text by ShapeGeometry3.GetNameOf.
 */
using System.Collections;
using System.Text;

internal sealed class ColorStop {
  internal BorderStyle tokenType;
  internal long firstArgument;
  internal long secondArgument;
  internal long thirdArgument;
  internal string text;
  internal bool isFlagged;

  /// <summary>
  /// The argument count that Parse reports is discarded here. Parse sets each argument slot the
  /// kind doesn't use to 0.
  /// </summary>
  internal ColorStop(string name, string formula, IDictionary guideNames, ArrayList guides) {
    text = name;
    int argumentCount;
    Parse(formula, guideNames, guides, out tokenType, out argumentCount, out firstArgument, out secondArgument, out thirdArgument);
  }

  internal ColorStop(string name, BorderStyle type, long first, long second, long third) {
    text = name;
    tokenType = type;
    firstArgument = first;
    secondArgument = second;
    thirdArgument = third;
  }

  internal ColorStop(string name, BorderStyle type, long first, long second, long third, bool flagged) : this(name, type, first, second, third) {
    isFlagged = flagged;
  }

  /// <summary>
  /// Entry i is the name of token kind i and pairs with argumentCounts[i], so the two arrays must
  /// keep the same length and order.
  /// </summary>
  private static string[] tokenNames = new string[] {
    StringTable.GetString(-301377952),
    StringTable.GetString(-301377953),
    StringTable.GetString(-301377962),
    StringTable.GetString(-301377971),
    StringTable.GetString(-301377980),
    StringTable.GetString(-301377614),
    StringTable.GetString(-301377576),
    StringTable.GetString(-301377624),
    StringTable.GetString(-301377626),
    StringTable.GetString(-301377636),
    StringTable.GetString(-301377654),
    StringTable.GetString(-301377664),
    StringTable.GetString(-301377579),
    StringTable.GetString(-301377538),
    StringTable.GetString(-301377598),
    StringTable.GetString(-301377548),
    StringTable.GetString(-301377566)
  };
  private static readonly IndexedNameTable tokenTable = new IndexedNameTable(tokenNames);

  /// <summary>
  /// The number of arguments each token kind takes, indexed like tokenNames. For example, the kind
  /// at index 4 reads and writes only firstArgument.
  /// </summary>
  private static readonly int[] argumentCounts = new int[] {
    3,
    3,
    3,
    3,
    1,
    2,
    3,
    2,
    2,
    2,
    3,
    3,
    3,
    2,
    1,
    2,
    1
  };

  internal static void Parse(string formula, IDictionary guideNames, ArrayList guides, out BorderStyle type, out int argumentCount, out long first, out long second, out long third) {
    int position = 0;
    int length;
    for (length = formula.Length; position < length && formula[position] != ' '; position++) {
    }
    // The token is the text before the first space, or the whole formula if it has no space. The
    // looked-up index serves both as the BorderStyle value and as the index into argumentCounts.
    int tokenIndex = tokenTable[formula.Substring(0, position)];
    type = (BorderStyle) (byte) tokenIndex;
    argumentCount = argumentCounts[tokenIndex];
    // The first argument is always parsed. If the formula has nothing after the token,
    // ParseReference receives an empty string.
    first = ParseArgument(formula, guideNames, guides, ref position);
    if (argumentCount > 1) {
      // Each argument read continues from where the previous one stopped. For "name a b" with a
      // count of 2, this reads "b" and sets third to 0.
      int secondPosition = position;
      second = ParseArgument(formula, guideNames, guides, ref secondPosition);
      if (argumentCount > 2) {
        int thirdPosition = secondPosition;
        third = ParseArgument(formula, guideNames, guides, ref thirdPosition);
      }
      else {
        third = 0;
      }
    }
    else {
      second = third = 0;
    }
  }

  /// <summary>
  /// Skips any run of spaces, then takes characters up to the next space or the end. Position is
  /// left just past that word, so repeated spaces between words do no harm.
  /// </summary>
  private static long ParseArgument(string formula, IDictionary guideNames, ArrayList guides, ref int position) {
    int length = formula.Length;
    for (; position < length && formula[position] == ' '; position++) {
    }
    int start = position;
    for (; position < length && formula[position] != ' '; position++) {
    }
    return ShapeGeometry3.ParseReference(formula.Substring(start, position - start), guideNames, guides);
  }

  public string GetText() {
    return text;
  }

  /// <summary>
  /// Produces "name arg1 arg2" with single spaces, which Parse reads back. Stops and dimensions may
  /// be null and are passed as they are to GetNameOf.
  /// </summary>
  internal string ToFormulaString(ColorStop[]? stops, Dimension[]? dimensions) {
    StringBuilder builder = new StringBuilder(32);
    builder.Append(tokenTable.GetName((int) (byte) tokenType));
    int argumentCount = argumentCounts[(int) (byte) tokenType];
    builder.Append(' ');
    builder.Append(ShapeGeometry3.GetNameOf(firstArgument, stops, dimensions));
    if (argumentCount > 1) {
      builder.Append(' ');
      builder.Append(ShapeGeometry3.GetNameOf(secondArgument, stops, dimensions));
      if (argumentCount > 2) {
        builder.Append(' ');
        builder.Append(ShapeGeometry3.GetNameOf(thirdArgument, stops, dimensions));
      }
    }
    return builder.ToString();
  }
}
