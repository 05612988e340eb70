/*
 * Converts between library enum values (rectangle alignment, calculation mode, text orientation,
 * selection, link updating, view, empty-cell plotting, table totals, table data source and table
 * style elements) and the strings held in StringTable. It also provides two boolean flag readers.
 * Most enums have a parse method and a format method, and each pair looks up its strings by the
 * same StringTable.xjd keys, so a formatted value parses back to the enum it came from. Most
 * parsers fall back to a default enum when the input is unknown or null. The table-style pair
 * throws instead. No method keeps state, so calls can come in any order.
 */
using Aspose.Cells;

internal sealed partial class EnumStringConverter {

  /// <summary>
  /// Picks a branch by input length first and then by a character, so at most two full string
  /// comparisons run. A null or unmatched string yields Top, the same result as the 't' case.
  /// </summary>
  internal static Aspose.Cells.Drawing.RectangleAlignmentType ParseRectangleAlignment(string c) {
    if (c != null) {
      int e = c.Length;
      switch (e) {
        case 1:
          // A one-character string is its own first character, so it maps directly with no
          // StringTable lookup. Any other single character falls through to the Top default.
          switch (c[0]) {
            case 'b': return Aspose.Cells.Drawing.RectangleAlignmentType.Bottom;
            case 'l': return Aspose.Cells.Drawing.RectangleAlignmentType.Left;
            case 'r': return Aspose.Cells.Drawing.RectangleAlignmentType.Right;
            case 't': return Aspose.Cells.Drawing.RectangleAlignmentType.Top;
          } break;
        case 2:
          // The first character narrows two-character input to two candidate keys. For example, a
          // string starting with 'b' is compared only with the BottomLeft and BottomRight keys,
          // and if neither matches it breaks out to the Top default.
          switch (c[0]) {
            case 'b':
              if (c == StringTable.xjd(-301111574)) return Aspose.Cells.Drawing.RectangleAlignmentType.BottomLeft;
              if (c == StringTable.xjd(-301455098)) return Aspose.Cells.Drawing.RectangleAlignmentType.BottomRight;
              break;
            case 't':
              if (c == StringTable.xjd(-301111658)) return Aspose.Cells.Drawing.RectangleAlignmentType.TopLeft;
              if (c == StringTable.xjd(-301410845)) return Aspose.Cells.Drawing.RectangleAlignmentType.TopRight;
              break;
          } break;
        case 3:
          if (c == StringTable.xjd(-301432547)) return Aspose.Cells.Drawing.RectangleAlignmentType.Center; break;
      }
    }
    // Reached for null, for lengths other than 1 to 3, and for any string that matched no branch
    // above.
    return Aspose.Cells.Drawing.RectangleAlignmentType.Top;
  }

  /// <summary>
  /// Unlisted enum values are written with the Automatic key, so this method never returns null.
  /// </summary>
  internal static string FormatCalcMode(CalcModeType c) {
    switch (c) {
      case CalcModeType.Automatic:
        return StringTable.xjd(-301210936);
      case CalcModeType.AutomaticExceptTable:
        return StringTable.xjd(-301189775);
      case CalcModeType.Manual:
        return StringTable.xjd(-301096926);
      default:
        return StringTable.xjd(-301210936);
    }
  }

  /// <summary>
  /// Uses the same three keys as FormatCalcMode. Null or unknown input gives Automatic, which
  /// matches the format default.
  /// </summary>
  internal static CalcModeType ParseCalcMode(string c) {
    if (c == StringTable.xjd(-301210936)) return CalcModeType.Automatic;
    if (c == StringTable.xjd(-301189775)) return CalcModeType.AutomaticExceptTable;
    if (c == StringTable.xjd(-301096926)) return CalcModeType.Manual;
    return CalcModeType.Automatic;
  }
  /// <summary>
  /// NoRotation and any other unlisted value return null, so a caller gets no string for them.
  /// </summary>
  internal static string FormatTextOrientation(TextOrientationType c) {
    switch (c) {
      case TextOrientationType.ClockWise:
        return StringTable.xjd(-301129071);
      case TextOrientationType.CounterClockWise:
        return StringTable.xjd(-301189785);
      case TextOrientationType.TopToBottom:
        return StringTable.xjd(-301129074);
      default:
        return null;
    }
  }

  /// <summary>
  /// Accepts two keys each for ClockWise and TopToBottom: the key FormatTextOrientation writes and
  /// one more. Anything else, including null, reads as NoRotation, the value the formatter leaves
  /// without a string.
  /// </summary>
  internal static TextOrientationType ParseTextOrientation(string c) {
    if (c == StringTable.xjd(-301129071)) return TextOrientationType.ClockWise;
    if (c == StringTable.xjd(-301128995)) return TextOrientationType.ClockWise;
    if (c == StringTable.xjd(-301189785)) return TextOrientationType.CounterClockWise;
    if (c == StringTable.xjd(-301129074)) return TextOrientationType.TopToBottom;
    if (c == StringTable.xjd(-301128975)) return TextOrientationType.TopToBottom;
    return TextOrientationType.NoRotation;
  }
  /// <summary>
  /// Unlisted values fall back to the Single key.
  /// </summary>
  internal static string FormatSelectionType(Aspose.Cells.Drawing.SelectionType c) {
    switch (c) {
      case Aspose.Cells.Drawing.SelectionType.Single:
        return StringTable.xjd(-301360972);
      case Aspose.Cells.Drawing.SelectionType.Multi:
        return StringTable.xjd(-301189807);
      case Aspose.Cells.Drawing.SelectionType.Extend:
        return StringTable.xjd(-301189811);
      default:
        return StringTable.xjd(-301360972);
    }
  }

  /// <summary>
  /// Each value is recognised under two keys: the one FormatSelectionType writes and a second one
  /// accepted only on input. Unknown or null input gives Single.
  /// </summary>
  internal static Aspose.Cells.Drawing.SelectionType ParseSelectionType(string c) {
    if (c == StringTable.xjd(-301360972)) return Aspose.Cells.Drawing.SelectionType.Single;
    if (c == StringTable.xjd(-301365076)) return Aspose.Cells.Drawing.SelectionType.Single;
    if (c == StringTable.xjd(-301189807)) return Aspose.Cells.Drawing.SelectionType.Multi;
    if (c == StringTable.xjd(-301103107)) return Aspose.Cells.Drawing.SelectionType.Multi;
    if (c == StringTable.xjd(-301189811)) return Aspose.Cells.Drawing.SelectionType.Extend;
    if (c == StringTable.xjd(-301103127)) return Aspose.Cells.Drawing.SelectionType.Extend;
    return Aspose.Cells.Drawing.SelectionType.Single;
  }
  /// <summary>
  /// Only the Always and Never keys are tested. Everything else maps to UserSet, including null and
  /// the key FormatUpdateLinksType writes for UserSet, so that value still round-trips.
  /// </summary>
  internal static Aspose.Cells.UpdateLinksType ParseUpdateLinksType(string c) {
    if (c == StringTable.xjd(-301164564)) return Aspose.Cells.UpdateLinksType.Always;
    if (c == StringTable.xjd(-301164577)) return Aspose.Cells.UpdateLinksType.Never;
    return Aspose.Cells.UpdateLinksType.UserSet;
  }
  /// <summary>
  /// UserSet and any other value get a third key. The parser never tests for it but reads it back
  /// as UserSet through its fallback.
  /// </summary>
  internal static string FormatUpdateLinksType(Aspose.Cells.UpdateLinksType c) {
    if (c == Aspose.Cells.UpdateLinksType.Never) return StringTable.xjd(-301164577);
    if (c == Aspose.Cells.UpdateLinksType.Always) return StringTable.xjd(-301164564);
    return StringTable.xjd(-301200712);
  }
  /// <summary>
  /// Returns the default e only for null or empty input. Any non-empty string gives an explicit
  /// true or false.
  /// </summary>
  internal static bool ParseBoolFlag(string c, bool e) {
    if (string.IsNullOrEmpty(c)) return e;
    // A single character is true only if it equals one of three keys, using the ordinal,
    // case-sensitive comparison of string ==.
    if (c.Length == 1) {
      if (c == StringTable.xjd(-301362082)) return true;
      if (c == StringTable.xjd(-301371552)) return true;
      if (c == StringTable.xjd(-301460679)) return true;
      return false;
    }
    // A longer string is true only if it equals one key, ignoring case under the current culture's
    // rules, which is what the three-argument string.Compare does.
    return string.Compare(c, StringTable.xjd(-301353507), true) == 0;
  }
  /// <summary>
  /// Runs the same test as ParseBoolFlag without the null-or-empty guard, so c must be non-null. An
  /// empty string skips the single-character branch and reaches the case-insensitive comparison,
  /// which decides the result.
  /// </summary>
  internal static bool IsTrueFlag(string c) {
    if (c.Length == 1) {
      if (c == StringTable.xjd(-301362082)) return true;
      if (c == StringTable.xjd(-301371552)) return true;
      if (c == StringTable.xjd(-301460679)) return true;
      return false;
    }
    return string.Compare(c, StringTable.xjd(-301353507), true) == 0;
  }
  /// <summary>
  /// Only two keys are recognised. Anything else, including null, gives NormalView.
  /// </summary>
  internal static Aspose.Cells.ViewType ParseViewType(string c) {
    if (c == StringTable.xjd(-301121739)) return Aspose.Cells.ViewType.PageBreakPreview;
    if (c == StringTable.xjd(-301140776)) return Aspose.Cells.ViewType.PageLayoutView;
    return Aspose.Cells.ViewType.NormalView;
  }
  /// <summary>
  /// NormalView and any other unlisted value return null instead of a key. The parser turns that
  /// missing value back into NormalView through its fallback.
  /// </summary>
  internal static string FormatViewType(Aspose.Cells.ViewType c) {
    switch (c) {
      case Aspose.Cells.ViewType.PageBreakPreview:
        return StringTable.xjd(-301121739);
      case Aspose.Cells.ViewType.PageLayoutView:
        return StringTable.xjd(-301140776);
      default:
        return null;
    }
  }

  /// <summary>
  /// Null or unknown input gives Zero, the same value that the Zero key and the format default
  /// produce.
  /// </summary>
  internal static Aspose.Cells.Charts.PlotEmptyCellsType ParsePlotEmptyCellsType(string c) {
    if (c == StringTable.xjd(-301317904)) return Aspose.Cells.Charts.PlotEmptyCellsType.NotPlotted;
    if (c == StringTable.xjd(-301317906)) return Aspose.Cells.Charts.PlotEmptyCellsType.Zero;
    if (c == StringTable.xjd(-301351551)) return Aspose.Cells.Charts.PlotEmptyCellsType.Interpolated;
    return Aspose.Cells.Charts.PlotEmptyCellsType.Zero;
  }
  /// <summary>
  /// Unlisted values are written with the Zero key, the same key the parser's fallback stands for.
  /// </summary>
  internal static string FormatPlotEmptyCellsType(Aspose.Cells.Charts.PlotEmptyCellsType c) {
    switch (c) {
      case Aspose.Cells.Charts.PlotEmptyCellsType.NotPlotted:
        return StringTable.xjd(-301317904);
      case Aspose.Cells.Charts.PlotEmptyCellsType.Zero:
        return StringTable.xjd(-301317906);
      case Aspose.Cells.Charts.PlotEmptyCellsType.Interpolated:
        return StringTable.xjd(-301351551);
      default:
        return StringTable.xjd(-301317906);
    }
  }

  /// <summary>
  /// Dispatches on length and, for lengths 3 and 6, on one character, then makes one full
  /// comparison. For example, a three-character string whose third character is 'x' is compared
  /// only with the Max key; if it differs, the method returns None.
  /// </summary>
  internal static Aspose.Cells.Tables.TotalsCalculation ParseTotalsCalculation(string c) {
    if (c != null) {
      int e = c.Length;
      switch (e) {
        case 3:
          // Index 2, the third character, selects among the four three-character candidates.
          switch (c[2]) {
            case 'm': if (c == StringTable.xjd(-301096481)) return Aspose.Cells.Tables.TotalsCalculation.Sum; break;
            case 'n': if (c == StringTable.xjd(-301377636)) return Aspose.Cells.Tables.TotalsCalculation.Min; break;
            case 'r': if (c == StringTable.xjd(-301351633)) return Aspose.Cells.Tables.TotalsCalculation.Var; break;
            case 'x': if (c == StringTable.xjd(-301377626)) return Aspose.Cells.Tables.TotalsCalculation.Max; break;
          } break;
        case 4:
          if (c == StringTable.xjd(-301365065)) return Aspose.Cells.Tables.TotalsCalculation.None; break;
        case 5:
          if (c == StringTable.xjd(-301096491)) return Aspose.Cells.Tables.TotalsCalculation.Count; break;
        case 6:
          // For six-character input the first character chooses between the Custom and StdDev
          // keys.
          switch (c[0]) {
            case 'c': if (c == StringTable.xjd(-301254948)) return Aspose.Cells.Tables.TotalsCalculation.Custom; break;
            case 's': if (c == StringTable.xjd(-301144229)) return Aspose.Cells.Tables.TotalsCalculation.StdDev; break;
          } break;
        case 7:
          if (c == StringTable.xjd(-301096461)) return Aspose.Cells.Tables.TotalsCalculation.Average; break;
        case 9:
          if (c == StringTable.xjd(-301189614)) return Aspose.Cells.Tables.TotalsCalculation.CountNums; break;
      }
    }
    // Null, unlisted lengths and failed comparisons all yield None, the same value the None key
    // parses to.
    return Aspose.Cells.Tables.TotalsCalculation.None;
  }
  /// <summary>
  /// Each listed value maps to the key its parser compares against. Unlisted values get the None
  /// key.
  /// </summary>
  internal static string FormatTotalsCalculation(Aspose.Cells.Tables.TotalsCalculation c) {
    switch (c) {
      case Aspose.Cells.Tables.TotalsCalculation.Average:
        return StringTable.xjd(-301096461);
      case Aspose.Cells.Tables.TotalsCalculation.Count:
        return StringTable.xjd(-301096491);
      case Aspose.Cells.Tables.TotalsCalculation.CountNums:
        return StringTable.xjd(-301189614);
      case Aspose.Cells.Tables.TotalsCalculation.Custom:
        return StringTable.xjd(-301254948);
      case Aspose.Cells.Tables.TotalsCalculation.Max:
        return StringTable.xjd(-301377626);
      case Aspose.Cells.Tables.TotalsCalculation.Min:
        return StringTable.xjd(-301377636);
      case Aspose.Cells.Tables.TotalsCalculation.None:
        return StringTable.xjd(-301365065);
      case Aspose.Cells.Tables.TotalsCalculation.StdDev:
        return StringTable.xjd(-301144229);
      case Aspose.Cells.Tables.TotalsCalculation.Sum:
        return StringTable.xjd(-301096481);
      case Aspose.Cells.Tables.TotalsCalculation.Var:
        return StringTable.xjd(-301351633);
      default:
        return StringTable.xjd(-301365065);
    }
  }
  /// <summary>
  /// The Worksheet comparison returns the same value as the fallback, so null or unknown input also
  /// becomes Worksheet.
  /// </summary>
  internal static Aspose.Cells.Tables.TableDataSourceType ParseTableDataSourceType(string c) {
    if (c == StringTable.xjd(-301114196)) return Aspose.Cells.Tables.TableDataSourceType.QueryTable;
    if (c == StringTable.xjd(-301381404)) return Aspose.Cells.Tables.TableDataSourceType.XML;
    if (c == StringTable.xjd(-301263314)) return Aspose.Cells.Tables.TableDataSourceType.Worksheet;
    return Aspose.Cells.Tables.TableDataSourceType.Worksheet;
  }
  /// <summary>
  /// Worksheet shares the default branch, so unlisted values are written with the Worksheet key.
  /// </summary>
  internal static string FormatTableDataSourceType(Aspose.Cells.Tables.TableDataSourceType c) {
    switch (c) {
      case Aspose.Cells.Tables.TableDataSourceType.QueryTable:
        return StringTable.xjd(-301114196);
      case Aspose.Cells.Tables.TableDataSourceType.XML:
        return StringTable.xjd(-301381404);
      case Aspose.Cells.Tables.TableDataSourceType.Worksheet:
      default:
        return StringTable.xjd(-301263314);
    }
  }
  /// <summary>
  /// Unlike the other parsers, this one has no default: null, or any string that matches no key,
  /// throws. It selects a candidate by length, then by the character at index 0, 5 or 9 depending
  /// on the length, and then makes one full comparison.
  /// </summary>
  internal static Aspose.Cells.Tables.TableStyleElementType ParseTableStyleElementType(string c) {
    if (c != null) {
      int e = c.Length;
      switch (e) {
        case 8:
          switch (c[0]) {
            case 'b': if (c == StringTable.xjd(-301200726)) return Aspose.Cells.Tables.TableStyleElementType.BlankRow; break;
            case 't': if (c == StringTable.xjd(-301200741)) return Aspose.Cells.Tables.TableStyleElementType.TotalRow; break;
          } break;
        case 9:
          if (c == StringTable.xjd(-301201220)) return Aspose.Cells.Tables.TableStyleElementType.HeaderRow; break;
        case 10:
          switch (c[0]) {
            case 'l': if (c == StringTable.xjd(-301201236)) return Aspose.Cells.Tables.TableStyleElementType.LastColumn; break;
            case 'w': if (c == StringTable.xjd(-301201261)) return Aspose.Cells.Tables.TableStyleElementType.WholeTable; break;
          } break;
        case 11:
          if (c == StringTable.xjd(-301200748)) return Aspose.Cells.Tables.TableStyleElementType.FirstColumn; break;
        case 13:
          if (c == StringTable.xjd(-301201278)) return Aspose.Cells.Tables.TableStyleElementType.LastTotalCell; break;
        case 14:
          // For fourteen-character input the sixth character, index 5, separates three candidates.
          switch (c[5]) {
            case 'R': if (c == StringTable.xjd(-301200454)) return Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe; break;
            case 'T': if (c == StringTable.xjd(-301200467)) return Aspose.Cells.Tables.TableStyleElementType.FirstTotalCell; break;
            case 'e': if (c == StringTable.xjd(-301200496)) return Aspose.Cells.Tables.TableStyleElementType.LastHeaderCell; break;
          } break;
        case 15:
          // Fifteen-character input is split among four candidates by the tenth character, index
          // 9.
          switch (c[9]) {
            case 'L': if (c == StringTable.xjd(-301200892)) return Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels; break;
            case 'S': if (c == StringTable.xjd(-301200816)) return Aspose.Cells.Tables.TableStyleElementType.SecondRowStripe; break;
            case 'V': if (c == StringTable.xjd(-301200786)) return Aspose.Cells.Tables.TableStyleElementType.PageFieldValues; break;
            case 'e': if (c == StringTable.xjd(-301200878)) return Aspose.Cells.Tables.TableStyleElementType.FirstHeaderCell; break;
          } break;
        case 16:
          switch (c[0]) {
            case 'f': if (c == StringTable.xjd(-301200542)) return Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow; break;
            case 't': if (c == StringTable.xjd(-301200565)) return Aspose.Cells.Tables.TableStyleElementType.ThirdSubtotalRow; break;
          } break;
        case 17:
          switch (c[0]) {
            case 'f': if (c == StringTable.xjd(-301200646)) return Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe; break;
            case 's': if (c == StringTable.xjd(-301200670)) return Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow; break;
          } break;
        case 18:
          switch (c[0]) {
            case 'f': if (c == StringTable.xjd(-301200389)) return Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading; break;
            case 's': if (c == StringTable.xjd(-301200414)) return Aspose.Cells.Tables.TableStyleElementType.SecondColumnStripe; break;
            case 't': if (c == StringTable.xjd(-301200439)) return Aspose.Cells.Tables.TableStyleElementType.ThirdRowSubheading; break;
          } break;
        case 19:
          switch (c[0]) {
            case 'f': if (c == StringTable.xjd(-301200592)) return Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn; break;
            case 's': if (c == StringTable.xjd(-301200610)) return Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading; break;
            case 't': if (c == StringTable.xjd(-301200636)) return Aspose.Cells.Tables.TableStyleElementType.ThirdSubtotalColumn; break;
          } break;
        case 20:
          if (c == StringTable.xjd(-301201199)) return Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalColumn; break;
        case 21:
          switch (c[0]) {
            case 'f': if (c == StringTable.xjd(-301200694)) return Aspose.Cells.Tables.TableStyleElementType.FirstColumnSubheading; break;
            case 't': if (c == StringTable.xjd(-301200842)) return Aspose.Cells.Tables.TableStyleElementType.ThirdColumnSubheading; break;
          } break;
        case 22:
          if (c == StringTable.xjd(-301201162)) return Aspose.Cells.Tables.TableStyleElementType.SecondColumnSubheading; break;
      }
    }
    // Reached for null, for lengths not listed above, and whenever the chosen full comparison
    // fails. For example, a length-16 string starting with 'f' that differs from the
    // FirstSubtotalRow key ends up here as a CellsException of type InvalidData.
    throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301089632));
  }

  /// <summary>
  /// Each listed member returns the same key its parser accepts, so formatting and then parsing
  /// gives back the original value.
  /// </summary>
  internal static string FormatTableStyleElementType(Aspose.Cells.Tables.TableStyleElementType c) {
    switch (c) {
      case Aspose.Cells.Tables.TableStyleElementType.BlankRow:
        return StringTable.xjd(-301200726);
      case Aspose.Cells.Tables.TableStyleElementType.FirstColumn:
        return StringTable.xjd(-301200748);
      case Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe:
        return StringTable.xjd(-301200646);
      case Aspose.Cells.Tables.TableStyleElementType.FirstColumnSubheading:
        return StringTable.xjd(-301200694);
      case Aspose.Cells.Tables.TableStyleElementType.FirstHeaderCell:
        return StringTable.xjd(-301200878);
      case Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe:
        return StringTable.xjd(-301200454);
      case Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading:
        return StringTable.xjd(-301200389);
      case Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn:
        return StringTable.xjd(-301200592);
      case Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow:
        return StringTable.xjd(-301200542);
      case Aspose.Cells.Tables.TableStyleElementType.FirstTotalCell:
        return StringTable.xjd(-301200467);
      case Aspose.Cells.Tables.TableStyleElementType.HeaderRow:
        return StringTable.xjd(-301201220);
      case Aspose.Cells.Tables.TableStyleElementType.LastColumn:
        return StringTable.xjd(-301201236);
      case Aspose.Cells.Tables.TableStyleElementType.LastHeaderCell:
        return StringTable.xjd(-301200496);
      case Aspose.Cells.Tables.TableStyleElementType.LastTotalCell:
        return StringTable.xjd(-301201278);
      case Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels:
        return StringTable.xjd(-301200892);
      case Aspose.Cells.Tables.TableStyleElementType.PageFieldValues:
        return StringTable.xjd(-301200786);
      case Aspose.Cells.Tables.TableStyleElementType.SecondColumnStripe:
        return StringTable.xjd(-301200414);
      case Aspose.Cells.Tables.TableStyleElementType.SecondColumnSubheading:
        return StringTable.xjd(-301201162);
      case Aspose.Cells.Tables.TableStyleElementType.SecondRowStripe:
        return StringTable.xjd(-301200816);
      case Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading:
        return StringTable.xjd(-301200610);
      case Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalColumn:
        return StringTable.xjd(-301201199);
      case Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow:
        return StringTable.xjd(-301200670);
      case Aspose.Cells.Tables.TableStyleElementType.ThirdColumnSubheading:
        return StringTable.xjd(-301200842);
      case Aspose.Cells.Tables.TableStyleElementType.ThirdRowSubheading:
        return StringTable.xjd(-301200439);
      case Aspose.Cells.Tables.TableStyleElementType.ThirdSubtotalColumn:
        return StringTable.xjd(-301200636);
      case Aspose.Cells.Tables.TableStyleElementType.ThirdSubtotalRow:
        return StringTable.xjd(-301200565);
      case Aspose.Cells.Tables.TableStyleElementType.TotalRow:
        return StringTable.xjd(-301200741);
      case Aspose.Cells.Tables.TableStyleElementType.WholeTable:
        return StringTable.xjd(-301201261);
      default:
        // Values outside the listed members throw the same InvalidData exception as the parser
        // instead of producing a string.
        throw new CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301089632));
    }
  }
}
