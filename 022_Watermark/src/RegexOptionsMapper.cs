/*
 * Maps five RegexOptions flags to looked-up names. Flags outside these five have no entry, so a
 * lookup for them finds nothing. Each instance also holds a render mode and a Regex.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

internal sealed partial class RegexOptionsMapper : ComponentBase, CriteriaVisitor
{
    private static readonly Dictionary<RegexOptions, string> optionNames = new Dictionary<RegexOptions, string>
{
  {
    RegexOptions.IgnoreCase,
    StringLookup.GetString(1145187310)
  },
  {
    RegexOptions.Multiline,
    StringLookup.GetString(1145193649)
  },
  {
    RegexOptions.Singleline,
    StringLookup.GetString(1145187286)
  },
  {
    RegexOptions.ExplicitCapture,
    StringLookup.GetString(1145187294)
  },
  {
    RegexOptions.IgnorePatternWhitespace,
    StringLookup.GetString(1145196603)
  }
};

    private RenderMode mode;

    private Regex regex;

    public RegexOptionsMapper()
    {
        // The default of an enum is its zero value, so the mode starts at whichever RenderMode
        // member is 0.
        SetMode(default(RenderMode));
    }
}
