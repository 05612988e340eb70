internal sealed partial class EnumStringConverter
{
  /// <summary>
  /// Maps a string to a DataLabelShapeType by bucketing on its length, then on its first character
  /// where a length is shared, before one exact, case-sensitive comparison with the table string;
  /// only a full match returns that member.
  /// </summary>
  internal static Aspose.Cells.Drawing.DataLabelShapeType ParseDataLabelShape(string value)
  {
    if (value != null)
    {
      // A null value, or a length with no case here, falls through to the Rect fallback below, so
      // unknown text never throws.
      switch (value.Length)
      {
        case 4:
          // Line and Rect are the only four-character names; the first character 'l' or 'r'
          // decides which single string is compared.
          switch (value[0])
          {
            case 'l':
              if (value == StringTable.xjd(-301321901))
              {
                return Aspose.Cells.Drawing.DataLabelShapeType.Line;
              }
              break;
            case 'r':
              if (value == StringTable.xjd(-301286114))
              {
                return Aspose.Cells.Drawing.DataLabelShapeType.Rect;
              }
              break;
          }
          break;
        case 7:
          if (value == StringTable.xjd(-301244156))
          {
            return Aspose.Cells.Drawing.DataLabelShapeType.Ellipse;
          }
          break;
        case 9:
          if (value == StringTable.xjd(-301196086))
          {
            return Aspose.Cells.Drawing.DataLabelShapeType.RoundRect;
          }
          break;
        case 14:
          // Five fourteen-character names share this bucket; the first character narrows them to
          // at most two candidates, which are then compared in turn.
          switch (value[0])
          {
            case 'a':
              if (value == StringTable.xjd(-301199009))
              {
                return Aspose.Cells.Drawing.DataLabelShapeType.LineWithAccentBarCallout;
              }
              if (value == StringTable.xjd(-301199038))
              {
                return Aspose.Cells.Drawing.DataLabelShapeType.BentLineWithAccentBarCallout;
              }
              break;
            case 'b':
              if (value == StringTable.xjd(-301197672))
              {
                return Aspose.Cells.Drawing.DataLabelShapeType.LineCallout;
              }
              if (value == StringTable.xjd(-301197693))
              {
                return Aspose.Cells.Drawing.DataLabelShapeType.BentLineCallout;
              }
              break;
            case 'u':
              if (value == StringTable.xjd(-301198651))
              {
                return Aspose.Cells.Drawing.DataLabelShapeType.UpArrowCallout;
              }
              break;
          }
          break;
        case 16:
          switch (value[0])
          {
            // Three sixteen-character callouts, split by first character 'd', 'l' and 'w', each
            // needing only one comparison.
            case 'd':
              if (value == StringTable.xjd(-301198808))
              {
                return Aspose.Cells.Drawing.DataLabelShapeType.DownArrowCallout;
              }
              break;
            case 'l':
              if (value == StringTable.xjd(-301198604))
              {
                return Aspose.Cells.Drawing.DataLabelShapeType.LeftArrowCallout;
              }
              break;
            case 'w':
              if (value == StringTable.xjd(-301197816))
              {
                return Aspose.Cells.Drawing.DataLabelShapeType.WedgeRectCallout;
              }
              break;
          }
          break;
        case 17:
          if (value == StringTable.xjd(-301198627))
          {
            return Aspose.Cells.Drawing.DataLabelShapeType.RightArrowCallout;
          }
          break;
        case 19:
          if (value == StringTable.xjd(-301197731))
          {
            return Aspose.Cells.Drawing.DataLabelShapeType.WedgeEllipseCallout;
          }
          break;
        case 21:
          if (value == StringTable.xjd(-301197711))
          {
            return Aspose.Cells.Drawing.DataLabelShapeType.WedgeRoundRectCallout;
          }
          break;
      }
    }
    // The fallback is Rect, the same member FormatDataLabelShape writes by default, so an unknown
    // value written and read back comes out as Rect.
    return Aspose.Cells.Drawing.DataLabelShapeType.Rect;
  }

  /// <summary>
  /// Inverse of ParseDataLabelShape: each listed member returns the same table string the parser
  /// compares against for that member.
  /// </summary>
  internal static string FormatDataLabelShape(Aspose.Cells.Drawing.DataLabelShapeType value)
  {
    switch (value)
    {
      case Aspose.Cells.Drawing.DataLabelShapeType.RoundRect:
        return StringTable.xjd(-301196086);
      case Aspose.Cells.Drawing.DataLabelShapeType.Ellipse:
        return StringTable.xjd(-301244156);
      case Aspose.Cells.Drawing.DataLabelShapeType.RightArrowCallout:
        return StringTable.xjd(-301198627);
      case Aspose.Cells.Drawing.DataLabelShapeType.DownArrowCallout:
        return StringTable.xjd(-301198808);
      case Aspose.Cells.Drawing.DataLabelShapeType.LeftArrowCallout:
        return StringTable.xjd(-301198604);
      case Aspose.Cells.Drawing.DataLabelShapeType.UpArrowCallout:
        return StringTable.xjd(-301198651);
      case Aspose.Cells.Drawing.DataLabelShapeType.WedgeRectCallout:
        return StringTable.xjd(-301197816);
      case Aspose.Cells.Drawing.DataLabelShapeType.WedgeRoundRectCallout:
        return StringTable.xjd(-301197711);
      case Aspose.Cells.Drawing.DataLabelShapeType.WedgeEllipseCallout:
        return StringTable.xjd(-301197731);
      case Aspose.Cells.Drawing.DataLabelShapeType.LineCallout:
        return StringTable.xjd(-301197672);
      case Aspose.Cells.Drawing.DataLabelShapeType.BentLineCallout:
        return StringTable.xjd(-301197693);
      case Aspose.Cells.Drawing.DataLabelShapeType.LineWithAccentBarCallout:
        return StringTable.xjd(-301199009);
      case Aspose.Cells.Drawing.DataLabelShapeType.BentLineWithAccentBarCallout:
        return StringTable.xjd(-301199038);
      case Aspose.Cells.Drawing.DataLabelShapeType.Line:
        return StringTable.xjd(-301321901);
      // Rect and any unlisted value share the Rect string, the one the parser checks under the
      // four-character 'r' case.
      default:
        return StringTable.xjd(-301286114);
    }
  }

  /// <summary>
  /// Gives the text-effect preset string for an AutoShapeType, one table string per listed
  /// text-effect member.
  /// </summary>
  internal static string FormatAutoShapeText(Aspose.Cells.Drawing.AutoShapeType value)
  {
    switch (value)
    {
      case Aspose.Cells.Drawing.AutoShapeType.TextCurveUp:
        return StringTable.xjd(-301197054);
      case Aspose.Cells.Drawing.AutoShapeType.TextCurveDown:
        return StringTable.xjd(-301197026);
      case Aspose.Cells.Drawing.AutoShapeType.TextCanDown:
        return StringTable.xjd(-301196868);
      case Aspose.Cells.Drawing.AutoShapeType.TextCanUp:
        return StringTable.xjd(-301196894);
      case Aspose.Cells.Drawing.AutoShapeType.TextWave1:
        return StringTable.xjd(-301195322);
      case Aspose.Cells.Drawing.AutoShapeType.TextWave2:
        return StringTable.xjd(-301195466);
      case Aspose.Cells.Drawing.AutoShapeType.TextDoubleWave1:
        return StringTable.xjd(-301176827);
      case Aspose.Cells.Drawing.AutoShapeType.TextDoubleWave2:
        return StringTable.xjd(-301195498);
      case Aspose.Cells.Drawing.AutoShapeType.TextArchDownCurve:
        return StringTable.xjd(-301197270);
      case Aspose.Cells.Drawing.AutoShapeType.TextArchDownPour:
        return StringTable.xjd(-301197281);
      case Aspose.Cells.Drawing.AutoShapeType.TextArchUpCurve:
        return StringTable.xjd(-301197312);
      // TextArchUpPour, the four left and right arch variants below and RoundCallout all return
      // this same table string, so the written text cannot tell these members apart.
      case Aspose.Cells.Drawing.AutoShapeType.TextArchUpPour:
        return StringTable.xjd(-301197193);
      case Aspose.Cells.Drawing.AutoShapeType.TextArchRightCurve:
        return StringTable.xjd(-301197193);
      case Aspose.Cells.Drawing.AutoShapeType.TextArchLeftCurve:
        return StringTable.xjd(-301197193);
      case Aspose.Cells.Drawing.AutoShapeType.TextArchRightPour:
        return StringTable.xjd(-301197193);
      case Aspose.Cells.Drawing.AutoShapeType.TextArchLeftPour:
        return StringTable.xjd(-301197193);
      case Aspose.Cells.Drawing.AutoShapeType.TextCircleCurve:
        return StringTable.xjd(-301196860);
      case Aspose.Cells.Drawing.AutoShapeType.TextCirclePour:
        return StringTable.xjd(-301197013);
      case Aspose.Cells.Drawing.AutoShapeType.TextButtonCurve:
        return StringTable.xjd(-301197222);
      case Aspose.Cells.Drawing.AutoShapeType.TextButtonPour:
        return StringTable.xjd(-301197239);
      case Aspose.Cells.Drawing.AutoShapeType.TextFadeLeft:
        return StringTable.xjd(-301195539);
      case Aspose.Cells.Drawing.AutoShapeType.TextFadeRight:
        return StringTable.xjd(-301195566);
      case Aspose.Cells.Drawing.AutoShapeType.TextFadeDown:
        return StringTable.xjd(-301195528);
      case Aspose.Cells.Drawing.AutoShapeType.TextFadeUp:
        return StringTable.xjd(-301195578);
      case Aspose.Cells.Drawing.AutoShapeType.TextPlainText:
        return StringTable.xjd(-301195676);
      case Aspose.Cells.Drawing.AutoShapeType.TextStop:
        return StringTable.xjd(-301195269);
      case Aspose.Cells.Drawing.AutoShapeType.TextRingInside:
        return StringTable.xjd(-301195692);
      case Aspose.Cells.Drawing.AutoShapeType.TextRingOutside:
        return StringTable.xjd(-301195329);
      case Aspose.Cells.Drawing.AutoShapeType.TextTriangle:
        return StringTable.xjd(-301195276);
      case Aspose.Cells.Drawing.AutoShapeType.TextTriangleInverted:
        return StringTable.xjd(-301195303);
      case Aspose.Cells.Drawing.AutoShapeType.TextChevron:
        return StringTable.xjd(-301196824);
      case Aspose.Cells.Drawing.AutoShapeType.TextChevronInverted:
        return StringTable.xjd(-301196834);
      case Aspose.Cells.Drawing.AutoShapeType.TextSlantDown:
        return StringTable.xjd(-301195359);
      case Aspose.Cells.Drawing.AutoShapeType.TextSlantUp:
        return StringTable.xjd(-301195371);
      case Aspose.Cells.Drawing.AutoShapeType.TextCascadeDown:
        return StringTable.xjd(-301196910);
      case Aspose.Cells.Drawing.AutoShapeType.TextCascadeUp:
        return StringTable.xjd(-301196924);
      case Aspose.Cells.Drawing.AutoShapeType.TextInflate:
        return StringTable.xjd(-301195723);
      case Aspose.Cells.Drawing.AutoShapeType.TextInflateBottom:
        return StringTable.xjd(-301195749);
      case Aspose.Cells.Drawing.AutoShapeType.TextInflateTop:
        return StringTable.xjd(-301195773);
      case Aspose.Cells.Drawing.AutoShapeType.TextNoShape:
        return StringTable.xjd(-301195658);
      case Aspose.Cells.Drawing.AutoShapeType.TextDeflate:
        return StringTable.xjd(-301196944);
      case Aspose.Cells.Drawing.AutoShapeType.TextDeflateBottom:
        return StringTable.xjd(-301196954);
      case Aspose.Cells.Drawing.AutoShapeType.TextDeflateInflate:
        return StringTable.xjd(-301196978);
      case Aspose.Cells.Drawing.AutoShapeType.TextDeflateInflateDeflate:
        return StringTable.xjd(-301195595);
      case Aspose.Cells.Drawing.AutoShapeType.TextDeflateTop:
        return StringTable.xjd(-301195627);
      case Aspose.Cells.Drawing.AutoShapeType.RoundCallout:
        return StringTable.xjd(-301197193);
      // Any other shape type yields string.Empty rather than null.
      default:
        return string.Empty;
    }
  }

  /// <summary>
  /// Decides whether a shape counts as carrying text-effect content: its AutoShapeType lies in the
  /// numeric range TextPlainText through TextCanDown, equals TextNoShape, or its cegw member is
  /// non-null and its bdpu() call returns true. shape itself must not be null, since it is
  /// dereferenced first.
  /// </summary>
  internal static bool HasTextShape(Aspose.Cells.Drawing.Shape shape)
  {
    Aspose.Cells.Drawing.AutoShapeType autoShapeType = shape.AutoShapeType;
    // && binds tighter than ||, so these are three separate alternatives; the range test depends
    // on the declared numeric order of AutoShapeType, and the null check keeps bdpu() from being
    // called on a missing cegw.
    return autoShapeType >= Aspose.Cells.Drawing.AutoShapeType.TextPlainText && autoShapeType <= Aspose.Cells.Drawing.AutoShapeType.TextCanDown || autoShapeType == Aspose.Cells.Drawing.AutoShapeType.TextNoShape || shape.cegw != null && shape.cegw.bdpu();
  }

  /// <summary>
  /// Maps Style1 through Style10 to their table strings; ParseStyleCode reverses this mapping.
  /// </summary>
  internal static string FormatStyleCode(ChartLabelStyle value)
  {
    switch (value)
    {
      case ChartLabelStyle.Style1:
        return StringTable.xjd(-301429113);
      case ChartLabelStyle.Style2:
        return StringTable.xjd(-301429015);
      case ChartLabelStyle.Style3:
        return StringTable.xjd(-301176721);
      case ChartLabelStyle.Style4:
        return StringTable.xjd(-301176732);
      case ChartLabelStyle.Style5:
        return StringTable.xjd(-301176751);
      case ChartLabelStyle.Style6:
        return StringTable.xjd(-301176754);
      case ChartLabelStyle.Style7:
        return StringTable.xjd(-301176389);
      case ChartLabelStyle.Style8:
        return StringTable.xjd(-301176400);
      case ChartLabelStyle.Style9:
        return StringTable.xjd(-301176403);
      case ChartLabelStyle.Style10:
        return StringTable.xjd(-301176422);
      // None and any unlisted value give null, not an empty string; ParseStyleCode turns null back
      // into None, so None survives a round trip.
      default:
        return (string) null;
    }
  }

  /// <summary>
  /// Reads a style code back into ChartLabelStyle; null, a length other than four or five, or any
  /// non-matching text gives None.
  /// </summary>
  internal static ChartLabelStyle ParseStyleCode(string value)
  {
    if (value != null)
    {
      switch (value.Length)
      {
        case 4:
          // Four-character codes are told apart by their last character, a digit from 1 to 9; for
          // example a code whose fourth character is '3' is compared only with the Style3 string.
          switch (value[3])
          {
            case '1':
              if (value == StringTable.xjd(-301429113))
                return ChartLabelStyle.Style1;
              break;
            case '2':
              if (value == StringTable.xjd(-301429015))
                return ChartLabelStyle.Style2;
              break;
            case '3':
              if (value == StringTable.xjd(-301176721))
                return ChartLabelStyle.Style3;
              break;
            case '4':
              if (value == StringTable.xjd(-301176732))
                return ChartLabelStyle.Style4;
              break;
            case '5':
              if (value == StringTable.xjd(-301176751))
                return ChartLabelStyle.Style5;
              break;
            case '6':
              if (value == StringTable.xjd(-301176754))
                return ChartLabelStyle.Style6;
              break;
            case '7':
              if (value == StringTable.xjd(-301176389))
                return ChartLabelStyle.Style7;
              break;
            case '8':
              if (value == StringTable.xjd(-301176400))
                return ChartLabelStyle.Style8;
              break;
            case '9':
              if (value == StringTable.xjd(-301176403))
                return ChartLabelStyle.Style9;
              break;
          }
          break;
        // Only Style10 has a five-character code, so a single comparison settles it.
        case 5:
          if (value == StringTable.xjd(-301176422))
            return ChartLabelStyle.Style10;
          break;
      }
    }
    // Fallback for null and every unmatched input.
    return ChartLabelStyle.None;
  }

  /// <summary>
  /// Turns a PivotGroupByType into its table string; ParseGroupByType performs the reverse lookup.
  /// </summary>
  internal static string FormatGroupByType(Aspose.Cells.Pivot.PivotGroupByType value)
  {
    switch (value)
    {
      case Aspose.Cells.Pivot.PivotGroupByType.Days:
        return StringTable.xjd(-301163138);
      case Aspose.Cells.Pivot.PivotGroupByType.Hours:
        return StringTable.xjd(-301305335);
      case Aspose.Cells.Pivot.PivotGroupByType.Minutes:
        return StringTable.xjd(-301305339);
      case Aspose.Cells.Pivot.PivotGroupByType.Months:
        return StringTable.xjd(-301163245);
      case Aspose.Cells.Pivot.PivotGroupByType.Quarters:
        return StringTable.xjd(-301163204);
      case Aspose.Cells.Pivot.PivotGroupByType.RangeOfValues:
        return StringTable.xjd(-301161700);
      case Aspose.Cells.Pivot.PivotGroupByType.Seconds:
        return StringTable.xjd(-301305260);
      case Aspose.Cells.Pivot.PivotGroupByType.Years:
        return StringTable.xjd(-301163072);
      // Unlisted values give an empty string, which ParseGroupByType reads as RangeOfValues rather
      // than the original value.
      default:
        return string.Empty;
    }
  }

  /// <summary>
  /// Reads a grouping name by length bucket and, where lengths collide, by first character, then
  /// makes one exact comparison.
  /// </summary>
  internal static Aspose.Cells.Pivot.PivotGroupByType ParseGroupByType(string value)
  {
    if (value != null)
    {
      switch (value.Length)
      {
        case 4:
          if (value == StringTable.xjd(-301163138))
          {
            return Aspose.Cells.Pivot.PivotGroupByType.Days;
          }
          break;
        case 5:
          // Hours, RangeOfValues and Years all have five-character names here and are split by
          // first character 'h', 'r' and 'y'.
          switch (value[0])
          {
            case 'h':
              if (value == StringTable.xjd(-301305335))
              {
                return Aspose.Cells.Pivot.PivotGroupByType.Hours;
              }
              break;
            case 'r':
              if (value == StringTable.xjd(-301161700))
              {
                return Aspose.Cells.Pivot.PivotGroupByType.RangeOfValues;
              }
              break;
            case 'y':
              if (value == StringTable.xjd(-301163072))
              {
                return Aspose.Cells.Pivot.PivotGroupByType.Years;
              }
              break;
          }
          break;
        case 6:
          if (value == StringTable.xjd(-301163245))
          {
            return Aspose.Cells.Pivot.PivotGroupByType.Months;
          }
          break;
        case 7:
          // Minutes and Seconds are both seven characters long and are split by 'm' and 's'.
          switch (value[0])
          {
            case 'm':
              if (value == StringTable.xjd(-301305339))
              {
                return Aspose.Cells.Pivot.PivotGroupByType.Minutes;
              }
              break;
            case 's':
              if (value == StringTable.xjd(-301305260))
              {
                return Aspose.Cells.Pivot.PivotGroupByType.Seconds;
              }
              break;
          }
          break;
        case 8:
          if (value == StringTable.xjd(-301163204))
          {
            return Aspose.Cells.Pivot.PivotGroupByType.Quarters;
          }
          break;
      }
    }
    // Null and unknown names fall back to RangeOfValues, the member that also has its own entry
    // above, so an unrecognised name and the RangeOfValues name give identical results.
    return Aspose.Cells.Pivot.PivotGroupByType.RangeOfValues;
  }

  /// <summary>
  /// Maps each AxisEntryKind to its table string; ParseAlignment is the reverse lookup.
  /// </summary>
  internal static string FormatAlignment(AxisEntryKind value)
  {
    switch (value)
    {
      case AxisEntryKind.Data:
        return StringTable.xjd(-301356396);
      case AxisEntryKind.Default:
        return StringTable.xjd(-301237466);
      case AxisEntryKind.Average:
        return StringTable.xjd(-301189377);
      case AxisEntryKind.Count:
        return StringTable.xjd(-301096491);
      case AxisEntryKind.CountA:
        return StringTable.xjd(-301189387);
      case AxisEntryKind.Grand:
        return StringTable.xjd(-301189425);
      case AxisEntryKind.Max:
        return StringTable.xjd(-301377626);
      case AxisEntryKind.Min:
        return StringTable.xjd(-301377636);
      case AxisEntryKind.Product:
        return StringTable.xjd(-301096467);
      case AxisEntryKind.StdDev:
        return StringTable.xjd(-301144229);
      case AxisEntryKind.StdDevP:
        return StringTable.xjd(-301189408);
      case AxisEntryKind.Sum:
        return StringTable.xjd(-301096481);
      case AxisEntryKind.Var:
        return StringTable.xjd(-301351633);
      case AxisEntryKind.VarP:
        return StringTable.xjd(-301189422);
      case AxisEntryKind.Blank:
        return StringTable.xjd(-301254961);
      // Unlisted values give an empty string, which ParseAlignment reads as Default, whose own
      // formatted string is the seven-character one above rather than empty.
      default:
        return string.Empty;
    }
  }

  /// <summary>
  /// Reads an AxisEntryKind name: the length picks a bucket, then one character picks the single
  /// candidate for the exact comparison.
  /// </summary>
  internal static AxisEntryKind ParseAlignment(string value)
  {
    if (value != null)
    {
      switch (value.Length)
      {
        case 3:
          // Three-character names are split on their third character; for example a value ending
          // in 'x' is compared only with the Max string and one ending in 'n' only with the Min
          // string.
          switch (value[2])
          {
            case 'g':
              if (value == StringTable.xjd(-301189377))
              {
                return AxisEntryKind.Average;
              }
              break;
            case 'm':
              if (value == StringTable.xjd(-301096481))
              {
                return AxisEntryKind.Sum;
              }
              break;
            case 'n':
              if (value == StringTable.xjd(-301377636))
              {
                return AxisEntryKind.Min;
              }
              break;
            case 'r':
              if (value == StringTable.xjd(-301351633))
              {
                return AxisEntryKind.Var;
              }
              break;
            case 'x':
              if (value == StringTable.xjd(-301377626))
              {
                return AxisEntryKind.Max;
              }
              break;
          }
          break;
        case 4:
          switch (value[0])
          {
            case 'd':
              if (value == StringTable.xjd(-301356396))
              {
                return AxisEntryKind.Data;
              }
              break;
            case 'v':
              if (value == StringTable.xjd(-301189422))
              {
                return AxisEntryKind.VarP;
              }
              break;
          }
          break;
        case 5:
          // Blank, Count and Grand share the five-character bucket and differ in first character
          // 'b', 'c' and 'g'.
          switch (value[0])
          {
            case 'b':
              if (value == StringTable.xjd(-301254961))
              {
                return AxisEntryKind.Blank;
              }
              break;
            case 'c':
              if (value == StringTable.xjd(-301096491))
              {
                return AxisEntryKind.Count;
              }
              break;
            case 'g':
              if (value == StringTable.xjd(-301189425))
              {
                return AxisEntryKind.Grand;
              }
              break;
          }
          break;
        case 6:
          switch (value[0])
          {
            case 'c':
              if (value == StringTable.xjd(-301189387))
              {
                return AxisEntryKind.CountA;
              }
              break;
            case 's':
              if (value == StringTable.xjd(-301144229))
              {
                return AxisEntryKind.StdDev;
              }
              break;
          }
          break;
        case 7:
          // Default, Product and StdDevP share the seven-character bucket and are split by first
          // character 'd', 'p' and 's'.
          switch (value[0])
          {
            case 'd':
              if (value == StringTable.xjd(-301237466))
              {
                return AxisEntryKind.Default;
              }
              break;
            case 'p':
              if (value == StringTable.xjd(-301096467))
              {
                return AxisEntryKind.Product;
              }
              break;
            case 's':
              if (value == StringTable.xjd(-301189408))
              {
                return AxisEntryKind.StdDevP;
              }
              break;
          }
          break;
      }
    }
    // Null and unmatched text both give Default, the same result its own seven-character name
    // produces.
    return AxisEntryKind.Default;
  }

  /// <summary>
  /// Clip and Ellipsis get their own strings; Overflow and every other value share the default
  /// string.
  /// </summary>
  internal static string FormatTextOverflow(Aspose.Cells.Drawing.TextOverflowType value)
  {
    switch (value)
    {
      case Aspose.Cells.Drawing.TextOverflowType.Clip:
        return StringTable.xjd(-301176426);
      case Aspose.Cells.Drawing.TextOverflowType.Ellipsis:
        return StringTable.xjd(-301176445);
      default:
        return StringTable.xjd(-301260481);
    }
  }

  /// <summary>
  /// Only the Clip and Ellipsis strings are recognised; the string == operator accepts null without
  /// throwing, so null and every other text, including the string FormatTextOverflow writes by
  /// default, yield Overflow.
  /// </summary>
  internal static Aspose.Cells.Drawing.TextOverflowType ParseTextOverflow(string value)
  {
    if (value == StringTable.xjd(-301176426))
      return Aspose.Cells.Drawing.TextOverflowType.Clip;
    if (value == StringTable.xjd(-301176445))
      return Aspose.Cells.Drawing.TextOverflowType.Ellipsis;
    return Aspose.Cells.Drawing.TextOverflowType.Overflow;
  }

  /// <summary>
  /// Parses a text direction name with the same length-then-first-character dispatch;
  /// four-character names starting with 'h' or 'v' map to Horizontal or Vertical90.
  /// </summary>
  internal static Aspose.Cells.Drawing.Texts.TextVerticalType ParseTextVertical(string value)
  {
    if (value != null)
    {
      switch (value.Length)
      {
        case 4:
          switch (value[0])
          {
            case 'h':
              if (value == StringTable.xjd(-301129016))
              {
                return Aspose.Cells.Drawing.Texts.TextVerticalType.Horizontal;
              }
              break;
            case 'v':
              if (value == StringTable.xjd(-301129071))
              {
                return Aspose.Cells.Drawing.Texts.TextVerticalType.Vertical90;
              }
              break;
          }
          break;
        case 6:
          if (value == StringTable.xjd(-301128995))
          {
            return Aspose.Cells.Drawing.Texts.TextVerticalType.Vertical;
          }
          break;
        case 7:
          if (value == StringTable.xjd(-301189785))
          {
            return Aspose.Cells.Drawing.Texts.TextVerticalType.Vertical270;
          }
          break;
        case 11:
          if (value == StringTable.xjd(-301128975))
          {
            return Aspose.Cells.Drawing.Texts.TextVerticalType.Stacked;
          }
          break;
        case 13:
          if (value == StringTable.xjd(-301176324))
          {
            return Aspose.Cells.Drawing.Texts.TextVerticalType.VerticalLeftToRight;
          }
          break;
        case 14:
          if (value == StringTable.xjd(-301129074))
          {
            return Aspose.Cells.Drawing.Texts.TextVerticalType.StackedRightToLeft;
          }
          break;
      }
    }
    // Null and unknown names give Horizontal, matching the default branch of FormatTextVertical.
    return Aspose.Cells.Drawing.Texts.TextVerticalType.Horizontal;
  }

  /// <summary>
  /// Inverse of ParseTextVertical; Horizontal and any unlisted value share one string.
  /// </summary>
  internal static string FormatTextVertical(Aspose.Cells.Drawing.Texts.TextVerticalType value)
  {
    switch (value)
    {
      case Aspose.Cells.Drawing.Texts.TextVerticalType.Vertical:
        return StringTable.xjd(-301128995);
      case Aspose.Cells.Drawing.Texts.TextVerticalType.Horizontal:
        return StringTable.xjd(-301129016);
      case Aspose.Cells.Drawing.Texts.TextVerticalType.VerticalLeftToRight:
        return StringTable.xjd(-301176324);
      case Aspose.Cells.Drawing.Texts.TextVerticalType.Vertical90:
        return StringTable.xjd(-301129071);
      case Aspose.Cells.Drawing.Texts.TextVerticalType.Vertical270:
        return StringTable.xjd(-301189785);
      case Aspose.Cells.Drawing.Texts.TextVerticalType.Stacked:
        return StringTable.xjd(-301128975);
      case Aspose.Cells.Drawing.Texts.TextVerticalType.StackedRightToLeft:
        return StringTable.xjd(-301129074);
      default:
        return StringTable.xjd(-301129016);
    }
  }

  /// <summary>
  /// Maps the five listed FontUnderlineStyle members to table strings; any other value is written
  /// with the Single string.
  /// </summary>
  internal static string FormatUnderlineStyle(FontUnderlineStyle value)
  {
    switch (value)
    {
      case FontUnderlineStyle.None:
        return StringTable.xjd(-301355666);
      case FontUnderlineStyle.Single:
        return StringTable.xjd(-301362082);
      case FontUnderlineStyle.Double:
        return StringTable.xjd(-301377800);
      case FontUnderlineStyle.SingleAccounting:
        return StringTable.xjd(-301262335);
      case FontUnderlineStyle.DoubleAccounting:
        return StringTable.xjd(-301293011);
      default:
        return StringTable.xjd(-301362082);
    }
  }

  /// <summary>
  /// Compares the value with each underline string in turn; the string == operator lets null pass
  /// without throwing.
  /// </summary>
  internal static FontUnderlineStyle ParseUnderlineStyle(string value)
  {
    if (value == StringTable.xjd(-301355666))
      return FontUnderlineStyle.None;
    if (value == StringTable.xjd(-301362082))
      return FontUnderlineStyle.Single;
    if (value == StringTable.xjd(-301377800))
      return FontUnderlineStyle.Double;
    if (value == StringTable.xjd(-301262335))
      return FontUnderlineStyle.SingleAccounting;
    if (value == StringTable.xjd(-301293011))
      return FontUnderlineStyle.DoubleAccounting;
    // Null or unknown text yields Single rather than None, so only the exact None string reads
    // back as None.
    return FontUnderlineStyle.Single;
  }
}
