/*
 * Turns cell, area, name and sheet references in formula text into reference tokens, and writes
 * those tokens into a formula buffer or back to text. A position travels as one 64-bit value: the
 * row is in the low 32 bits and the column starts at bit 32. Bits 47 and 46 mark a relative row
 * and a relative column, bit 52 marks a whole row and bit 53 a whole column, and bits 52 and 53
 * together are what the parsers return on rejection. ParseCellToken (A1 style) and ParseAreaToken
 * (R1C1 style) produce that value, and the Create methods wrap it in the nested token classes.
 * ParseSheetQualified, ResolveSheetNames and ResolveSheetIndex turn a workbook and sheet qualifier
 * into a sheet reference through the workbook's link list, adding sheet names to links when create
 * is set. The external and invalid token classes count their size in Resolve, write their bytes in
 * ReduceWith through WriteCellRef and WriteAreaRef, and print themselves in AppendTo.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;
using System;
using System.Text;

internal sealed partial class CellRefFactory
{
  public CellRefFactory()
  {
  }

  /// <summary>
  /// Marks a whole-row reference: sets bit 52 and, when relative, bit 47, and leaves the row in the
  /// low 32 bits. Example: row 4 relative gives 0x10800000000004, and row 4 absolute gives
  /// 0x10000000000004.
  /// </summary>
  public static long EncodeRowRef(int row, bool relative)
  {
    return relative ? 4644337115725824L | (long) row : 4503599627370496L | (long) row;
  }

  public static long EncodeColumnRef(int column, bool relative)
  {
    // Marks a whole-column reference: the column is masked to 32 bits and moved to bit 32 and up,
    // bit 53 is set, and bit 46 is added when relative. Example: column 2 absolute gives
    // 0x20000200000000.
    return relative ? 9077567998918656L | ((long) column & (long) uint.MaxValue) << 32 /*0x20*/ : 9007199254740992L /*0x20000000000000*/ | ((long) column & (long) uint.MaxValue) << 32 /*0x20*/;
  }

  public static long EncodeCellRef(int row, bool rowRelative, int column, bool columnRelative)
  {
    // Single-cell layout with neither bit 52 nor bit 53 set. Example: row 0 and column 1, both
    // relative, give 0x100000000 | 0xC00000000000 = 0xC00100000000. WriteCellRef and WriteAreaRef
    // later read these same relative bits.
    long packed = (long) row | ((long) column & (long) uint.MaxValue) << 32 /*0x20*/;
    if (rowRelative)
      packed |= 140737488355328L /*0x800000000000*/;
    if (columnRelative)
      packed |= 70368744177664L /*0x400000000000*/;
    return packed;
  }

  internal static Token2 CreateCellRef(long packedRef) => (Token2) new CellRefFactory.CellRef(packedRef);

  internal static Token2 CreateExternalCellRef(RefFactory sheetRef, long packedRef) => (Token2) new CellRefFactory.ExternalCellRef(sheetRef, packedRef);

  internal static Token2 CreateAreaRef(long firstRef, long lastRef) => (Token2) new CellRefFactory.AreaRef(firstRef, lastRef);

  internal static Token2 CreateExternalAreaRef(RefFactory sheetRef, long firstRef, long lastRef) => (Token2) new CellRefFactory.ExternalAreaRef(sheetRef, firstRef, lastRef);

  /// <summary>
  /// When range.wsx() holds, the sheet reference is built from range.wta() and
  /// CreateExternalFromReference chooses the token kind. Otherwise wsw() being false gives a single
  /// cell packed from wtb() and wtd(), and wsw() being true gives an area whose second corner comes
  /// from wtg() and wti().
  /// </summary>
  internal static Token2 CreateFromReference(CellRange range)
  {
    if (range.wsx())
      return CellRefFactory.CreateExternalFromReference(RefFactory.bqfq((short) range.wta()), range);
    if (!range.wsw())
      return (Token2) new CellRefFactory.CellRef(range.wtb() | (long) range.wtd() << 32 /*0x20*/);
    return (Token2) new CellRefFactory.AreaRef(range.wtb() | (long) range.wtd() << 32 /*0x20*/, range.wtg() | (long) range.wti() << 32 /*0x20*/);
  }

  internal static Token2 CreateExternalFromReference(RefFactory sheetRef, CellRange range)
  {
    // Uses the same packing as CreateFromReference, but wraps the sheet reference it is given and
    // chooses area or cell by wsw().
    return range.wsw() ? (Token2) new CellRefFactory.ExternalAreaRef(sheetRef, range.wtb() | (long) range.wtd() << 32 /*0x20*/, range.wtg() | (long) range.wti() << 32 /*0x20*/) : (Token2) new CellRefFactory.ExternalCellRef(sheetRef, range.wtb() | (long) range.wtd() << 32 /*0x20*/);
  }

  internal static Token2 CreateErrorRef(RefFactory sheetRef) => (Token2) new CellRefFactory.InvalidRef(sheetRef);

  internal static Token2 CreateLiteralRef(string name) => (Token2) new CellRefFactory.LiteralRef(name);

  internal static Token2 CreateIndexLiteralRef(int index) => (Token2) new CellRefFactory.LiteralRef(index);

  internal static Token2 CreateExternalLiteralRef(RefFactory sheetRef, string name) => (Token2) new CellRefFactory.ExternalLiteralRef(sheetRef, name);

  internal static Token2 CreateExternalIndexLiteralRef(RefFactory sheetRef, int index) => (Token2) new CellRefFactory.ExternalLiteralRef(sheetRef, index);

  internal static Token2 CreateExternalNameRef(string linkName, string name) => (Token2) new CellRefFactory.ExternalNameRef(linkName, name);

  internal static Token2 CreateDefinedNameRef(string name) => (Token2) new CellRefFactory.DefinedNameRef(name);

  internal static Token2 CreateDefinedNameIndexRef(int index) => (Token2) new CellRefFactory.DefinedNameRef(index);

  /// <summary>
  /// The order of lookups decides the result. A sheet reference whose bqfs kind is not Internal
  /// skips every lookup and keeps the raw name. Next, ResolveTableRef's table and field lookup wins
  /// over defined names. Then a defined name is looked up in sheet scope. Last, an unknown name is
  /// either rejected or kept as text.
  /// </summary>
  internal static Token2 ResolveNameRef(RefFactory sheetRef, string name, FormulaParser3 parser)
  {
    if (sheetRef != null && sheetRef.bqfs(parser) != AddInKind.Internal)
      return (Token2) new CellRefFactory.ExternalLiteralRef(sheetRef, name);
    Token2 tableRef = CellRefFactory.ResolveTableRef(name, parser);
    if (tableRef != null)
      return tableRef;
    // When byel is set, the name is first mapped through the globalization settings to its
    // standard built-in form, so every later lookup uses that form.
    if (parser.byel)
      name = parser.byef.Settings.GlobalizationSettings.GetStandardBuiltInName(name);
    // Sheet scope for the lookup: -1 means no sheet. A sheet reference whose bfti is 65534 also
    // gives -1, and with no sheet reference the index of the parser's adrp sheet is used.
    int sheetIndex = -1;
    if (sheetRef != null)
    {
      int index = sheetRef.bqfs((EvalContext2) parser).bfti;
      sheetIndex = index == 65534 ? -1 : index;
    }
    else if (parser.adrp != null)
      sheetIndex = parser.adrp.Index;
    // cgam returns a negative index when the name is not found. If the name starts with the
    // string-table prefix, a second lookup drops its first six characters.
    int nameIndex = parser.byeg.cjcq.cgam(name, sheetIndex, true);
    if (nameIndex < 0 && name.StartsWith(StringTable.xjd(-301460148)))
      nameIndex = parser.byeg.cjcq.cgam(name.Substring(6), sheetIndex, true);
    // A found name becomes an index token, which LiteralRef stores as the index plus one.
    if (nameIndex > -1)
      return sheetRef != null ? (Token2) new CellRefFactory.ExternalLiteralRef(sheetRef, nameIndex) : (Token2) new CellRefFactory.LiteralRef(nameIndex);
    // Unless byee is set, Name.cfzc checks the unknown name. A non-null message is reported
    // through adsn, and null is returned so the caller stops building the token.
    if (!parser.byee)
    {
      string error = Name.cfzc(name, parser.byeg);
      if (error != null)
      {
        parser.adsn(error);
        return (Token2) null;
      }
    }
    // With byee set, or for a name that passes the check, the name is kept as text,
    // sheet-qualified when a sheet reference was given.
    return sheetRef != null ? (Token2) new CellRefFactory.ExternalLiteralRef(sheetRef, name) : (Token2) new CellRefFactory.LiteralRef(name);
  }

  /// <summary>
  /// Null means the name is not a table, which lets ResolveNameRef go on to defined names. In the
  /// field-lookup modes (ActionKind 10 and 11) a miss gives ErrorValue.agry instead; that is
  /// non-null, so name resolution ends with that error.
  /// </summary>
  internal static Token2 ResolveTableRef(string name, FormulaParser3 parser)
  {
    if (parser.adrn == (ActionKind) 10)
    {
      int index = ((CacheField) parser.adro).FindFieldIndex(name);
      return index >= 0 ? (Token2) new CellRefFactory.IndexRef(index) : ErrorValue.agry;
    }
    if (parser.adrn == (ActionKind) 11)
    {
      int index = ((PageRef) parser.adro).cafj(name);
      return index >= 0 ? (Token2) new CellRefFactory.IndexRef(index) : ErrorValue.agry;
    }
    // Tables are looked up by the upper-cased name. A table whose cidk() is -1 is treated as
    // absent, and null is returned.
    ListObject table = (ListObject) parser.byeg.cjcb[(object) name.ToUpper()];
    return table != null && table.cidk() != -1 ? (Token2) StructuredReference2.ForTable(table) : (Token2) null;
  }

  /// <summary>
  /// Dispatches on the token's first byte: 250 is read as a CellRef, 251 as an AreaRef and 248 as a
  /// LiteralRef. Any other byte gives null.
  /// </summary>
  internal static RefFactory GetSheetRefOf(Token2 token)
  {
    if (token.PeekByte() == (byte) 250)
      return ((CellRefFactory.CellRef) token).aqqp();
    if (token.PeekByte() == (byte) 251)
      return ((CellRefFactory.AreaRef) token).aync();
    return token.PeekByte() == (byte) 248 ? ((CellRefFactory.LiteralRef) token).xnu() : (RefFactory) null;
  }

  /// <summary>
  /// Uses the same byte dispatch as GetSheetRefOf. kxn and agco build the range alone, while
  /// GetAbsoluteReferenceOf calls aqqp and aync, which in the external classes also attach the
  /// sheet entry.
  /// </summary>
  internal static CellRange GetReferenceOf(Token2 token, FormulaParser3 parser)
  {
    if (token.PeekByte() == (byte) 250)
      return ((CellRefFactory.CellRef) token).kxn(parser);
    return token.PeekByte() == (byte) 251 ? ((CellRefFactory.AreaRef) token).agco(parser) : (CellRange) null;
  }

  internal static CellRange GetAbsoluteReferenceOf(Token2 token, FormulaParser3 parser)
  {
    if (token.PeekByte() == (byte) 250)
      return ((CellRefFactory.CellRef) token).aqqp(parser);
    return token.PeekByte() == (byte) 251 ? ((CellRefFactory.AreaRef) token).aync(parser) : (CellRange) null;
  }

  internal static Token2 MergeCellRefs(Token2 first, Token2 second)
  {
    // Both tokens must be CellRef instances or the casts throw. The packed values are compared
    // only on bits 52 and 53. Two plain cells (both zero) or two whole columns merge into an
    // AreaRef, while a whole row paired with a cell gives null. The corners are not sorted.
    long firstRef = ((CellRefFactory.CellRef) first).packedRef;
    long lastRef = ((CellRefFactory.CellRef) second).packedRef;
    return (firstRef & 13510798882111488L) == (lastRef & 13510798882111488L) ? (Token2) new CellRefFactory.AreaRef(firstRef, lastRef) : (Token2) null;
  }

  internal static Token2 MergeSheetAreas(Token2 first, Token2 second)
  {
    // Merging needs both tokens to have the same first byte. The first group of three byte values
    // goes to MergeCellRefs. The second group is read as ExternalCellRef, and the two sheet
    // references must also have the same bqfv() index before the bit 52 and 53 check.
    if ((int) first.PeekByte() != (int) second.PeekByte())
      return (Token2) null;
    switch (first.PeekByte())
    {
      case 36:
      case 68:
      case 100:
        return CellRefFactory.MergeCellRefs(first, second);
      case 58:
      case 90:
      case 122:
        CellRefFactory.ExternalCellRef firstCell = (CellRefFactory.ExternalCellRef) first;
        CellRefFactory.ExternalCellRef secondCell = (CellRefFactory.ExternalCellRef) second;
        if (firstCell.aqqp().bqfv() != secondCell.aqqp().bqfv())
          return (Token2) null;
        return (firstCell.packedRef & 13510798882111488L) == (secondCell.packedRef & 13510798882111488L) ? (Token2) new CellRefFactory.ExternalAreaRef(firstCell.aqqp(), firstCell.packedRef, secondCell.packedRef) : (Token2) null;
      default:
        return (Token2) null;
    }
  }

  /// <summary>
  /// Adds a sheet qualifier to an unqualified token by copying its packed values, or for a literal
  /// its value and flags, into the matching external class. Other token bytes give null.
  /// </summary>
  internal static Token2 CreateRefFromSheetRef(RefFactory sheetRef, Token2 token)
  {
    switch (token.PeekByte())
    {
      case 250:
        return (Token2) new CellRefFactory.ExternalCellRef(sheetRef, ((CellRefFactory.CellRef) token).packedRef);
      case 251:
        CellRefFactory.AreaRef area = (CellRefFactory.AreaRef) token;
        return (Token2) new CellRefFactory.ExternalAreaRef(sheetRef, area.firstRef, area.lastRef);
      case 248:
        return (Token2) new CellRefFactory.ExternalLiteralRef(sheetRef, (CellRefFactory.LiteralRef) token);
      default:
        return (Token2) null;
    }
  }

  /// <summary>
  /// Parses A1 text from pos to end, and pos must be below end on entry. Column letters are read
  /// case-insensitively as a one-based base-26 number and row digits as a one-based decimal. Each
  /// is checked against maxColumn or maxRow before it is made zero-based. A '$' before the letters
  /// or before the digits makes that part absolute. Letters alone give a whole-column value and
  /// digits alone a whole-row value. Any other shape returns 0x30000000000000, the bits 52 and 53
  /// rejection value.
  /// </summary>
  public static long ParseCellToken(
    char[] chars,
    int pos,
    int end,
    int maxRow,
    int maxColumn)
  {
    bool columnRelative = chars[pos] != '$';
    // A lone '$' is rejected.
    if (!columnRelative && ++pos >= end)
      return 13510798882111488L /*0x30000000000000*/;
    int column = 0;
    for (char ch = (char) ((uint) chars[pos] | 32U /*0x20*/); ch >= 'a' && ch <= 'z'; ch = (char) ((uint) chars[pos] | 32U /*0x20*/))
    {
      // Example: "AB" gives 1, then 1*26+2 = 28, which later becomes zero-based column 27.
      column = column * 26 + ((int) ch - 97 + 1);
      if (column > maxColumn)
        return 13510798882111488L /*0x30000000000000*/;
      // Reaching end inside the letters means there is no row part. A whole-column value is
      // returned with bit 53, plus bit 46 when the column is relative.
      if (++pos >= end)
      {
        long columnOnly = (long) (column - 1) << 32 /*0x20*/ | 9007199254740992L /*0x20000000000000*/;
        if (columnRelative)
          columnOnly |= 70368744177664L /*0x400000000000*/;
        return columnOnly;
      }
    }
    bool rowRelative;
    // The column is now zero-based. -1 means no letters were read, so the leading '$' test applies
    // to the row and the column flag is cleared.
    if (--column < 0)
    {
      rowRelative = columnRelative;
      columnRelative = false;
    }
    else if (chars[pos] == '$')
    {
      // A '$' between the letters and the digits makes the row absolute, and more text must follow
      // it.
      rowRelative = false;
      if (++pos >= end)
        return 13510798882111488L /*0x30000000000000*/;
    }
    else
      rowRelative = true;
    int row = 0;
    for (int digit = (int) chars[pos]; digit >= 48 /*0x30*/ && digit <= 57; digit = (int) chars[pos])
    {
      row = row * 10 + (digit - 48);
      if (row > maxRow)
        return 13510798882111488L /*0x30000000000000*/;
      // A value is returned only when end is reached inside the digit loop; a non-digit after the
      // row falls through to rejection. Row 0 is rejected because text rows are one-based.
      // Example: "B3" packs row 2, column 1 and bits 46 and 47, while "$B$3" packs only row 2 and
      // column 1.
      if (++pos >= end)
      {
        if (row < 1)
          return 13510798882111488L /*0x30000000000000*/;
        long packed = (long) (row - 1);
        if (column < 0)
          packed |= 4503599627370496L /*0x10000000000000*/;
        else
        {
          packed |= (long) column << 32 /*0x20*/;
          if (columnRelative)
            packed |= 70368744177664L /*0x400000000000*/;
        }
        if (rowRelative)
          packed |= 140737488355328L /*0x800000000000*/;
        return packed;
      }
    }
    return 13510798882111488L /*0x30000000000000*/;
  }

  public static long ParseRefToken(WorkbookSaveOptions options, char[] chars, int pos, int end)
  {
    // Reads the R1C1 settings from the save options. byed selects the alternate row and column
    // letters, and adrq and adrr give the base cell for relative offsets. The legacy digit limits
    // apply only when the format is legacy and ExportMode is not 2.
    return CellRefFactory.ParseAreaToken(chars, pos, end, options.byed, options.IsLegacyFormat, options.IsLegacyFormat && options.ExportMode != (CellFlags2) 2, options.adrq, (int) options.adrr);
  }

  /// <summary>
  /// Parses R1C1 text: a row part (R, or Z with localizedLetters) optionally followed by a column
  /// part (C, or S), or a column part alone. Each part is a bare letter (relative, offset 0), a
  /// number (absolute, one-based) or a bracketed signed offset (relative). A relative value is
  /// turned into a position by adding its offset to baseRow or baseColumn, so the packed value
  /// holds the target position plus the relative flag. The result is a cell, a whole row or a whole
  /// column, and malformed text returns the bits 52 and 53 rejection value.
  /// </summary>
  public static long ParseAreaToken(
    char[] chars,
    int pos,
    int end,
    bool localizedLetters,
    bool isLegacy,
    bool useLegacyLimits,
    int baseRow,
    int baseColumn)
  {
    bool isColumn = false;
    bool negative = false;
    char ch = (char) ((uint) chars[pos] | 32U /*0x20*/);
    if (localizedLetters)
    {
      if (ch == 's')
        isColumn = true;
      else if (ch != 'z')
        return 13510798882111488L /*0x30000000000000*/;
    }
    else if (ch == 'c')
      isColumn = true;
    else if (ch != 'r')
      return 13510798882111488L /*0x30000000000000*/;
    // A bare letter with nothing after it is a relative whole row or whole column at the base
    // position.
    if (++pos == end)
      return !isColumn ? CellRefFactory.EncodeRowRef(baseRow, true) : CellRefFactory.EncodeColumnRef(baseColumn, true);
    bool relative = false;
    ch = chars[pos];
    // An opening bracket makes the part relative and may carry a '+' or '-' sign. Each step needs
    // more text to follow.
    if (ch == '[')
    {
      relative = true;
      if (++pos == end)
        return 13510798882111488L /*0x30000000000000*/;
      ch = chars[pos];
      if (ch == '-')
      {
        if (++pos == end)
          return 13510798882111488L /*0x30000000000000*/;
        ch = chars[pos];
        negative = true;
      }
      else if (ch == '+')
      {
        if (++pos == end)
          return 13510798882111488L /*0x30000000000000*/;
        ch = chars[pos];
      }
    }
    int row;
    bool rowRelative;
    if (ch >= '0' && ch <= '9')
    {
      int value = (int) ch - 48 /*0x30*/;
      int limit;
      // The digit limit depends on useLegacyLimits. An absolute value gets one more because it is
      // still one-based while being read; for example, non-legacy absolute rows accept up to
      // 1048576.
      if (useLegacyLimits)
        limit = isColumn ? (int) byte.MaxValue : (int) ushort.MaxValue;
      else
        limit = isColumn ? 16383 : 1048575;
      if (!relative)
        ++limit;
      // maxColumn is the wrap size for relative column offsets, and it follows isLegacy, not
      // useLegacyLimits.
      int maxColumn = isLegacy ? (int) byte.MaxValue : 16383;
      while (true)
      {
        // Text that ends right after the digits is valid only for an absolute part, since a
        // relative part lacks its ']'. It gives an absolute whole row or whole column after the
        // value is made zero-based, and R0 or C0 is rejected. Example: "R5" gives EncodeRowRef(4,
        // false).
        if (++pos == end)
        {
          if (relative)
            return 13510798882111488L /*0x30000000000000*/;
          --value;
          if (value < 0)
            return 13510798882111488L /*0x30000000000000*/;
          return !isColumn ? CellRefFactory.EncodeRowRef(value, false) : CellRefFactory.EncodeColumnRef(value, false);
        }
        ch = chars[pos];
        if (ch < '0' || ch > '9')
          break;
        value = value * 10 + (int) ch - 48 /*0x30*/;
        if (value > limit)
          return 13510798882111488L /*0x30000000000000*/;
      }
      // A relative part must close with ']'.
      if (relative)
      {
        if (ch != ']')
          return 13510798882111488L /*0x30000000000000*/;
        ++pos;
      }
      // A reference that starts with its column part must end after that part.
      if (isColumn)
      {
        if (pos != end)
          return 13510798882111488L /*0x30000000000000*/;
        if (relative)
        {
          // Offsets that fall outside 0..maxColumn wrap around. Example with isLegacy false:
          // baseColumn 0 and "C[-1]" give -1, then 0, then 16383. baseColumn 16383 and "C[1]" give
          // 16384, then 16383, then 0.
          if (negative)
            value = baseColumn - value;
          else
            value += baseColumn;
          if (value < 0)
          {
            ++value;
            value += maxColumn;
          }
          else if (value > maxColumn)
          {
            --value;
            value -= maxColumn;
          }
        }
        else
        {
          if (value == 0)
            return 13510798882111488L /*0x30000000000000*/;
          --value;
        }
        return CellRefFactory.EncodeColumnRef(value, relative);
      }
      // A relative row wraps the same way around maxRow, which is 65535 in legacy format and
      // 1048575 otherwise.
      if (relative)
      {
        if (negative)
          value = baseRow - value;
        else
          value += baseRow;
        int maxRow = isLegacy ? (int) ushort.MaxValue : 1048575;
        if (value < 0)
        {
          ++value;
          value += maxRow;
        }
        else if (value > maxRow)
        {
          --value;
          value -= maxRow;
        }
      }
      else
      {
        --value;
        if (value < 0)
          return 13510798882111488L /*0x30000000000000*/;
      }
      row = value;
      rowRelative = relative;
    }
    else
    {
      // With no digits after the row letter, a column-first reference is rejected. A row letter
      // alone stands for the base row, relative, as in "RC2".
      if (isColumn)
        return 13510798882111488L /*0x30000000000000*/;
      rowRelative = true;
      row = baseRow;
    }
    // Only a row part was given, so a whole-row value is returned.
    if (pos == end)
      return CellRefFactory.EncodeRowRef(row, rowRelative);
    ch = (char) ((uint) chars[pos] | 32U /*0x20*/);
    if (localizedLetters)
    {
      if (ch != 's')
        return 13510798882111488L /*0x30000000000000*/;
    }
    else if (ch != 'c')
      return 13510798882111488L /*0x30000000000000*/;
    // A bare column letter after the row means the base column, relative.
    if (++pos == end)
      return CellRefFactory.EncodeCellRef(row, rowRelative, baseColumn, true);
    relative = false;
    negative = false;
    ch = chars[pos];
    if (ch == '[')
    {
      relative = true;
      if (++pos == end)
        return 13510798882111488L /*0x30000000000000*/;
      ch = chars[pos];
      if (ch == '-')
      {
        if (++pos == end)
          return 13510798882111488L /*0x30000000000000*/;
        ch = chars[pos];
        negative = true;
      }
      else if (ch == '+')
      {
        if (++pos == end)
          return 13510798882111488L /*0x30000000000000*/;
        ch = chars[pos];
      }
      // Empty brackets, with or without a sign, also mean offset zero, but they must end the text.
      if (ch == ']')
      {
        if (pos + 1 != end)
          return 13510798882111488L /*0x30000000000000*/;
        return CellRefFactory.EncodeCellRef(row, rowRelative, baseColumn, true);
      }
    }
    if (ch < '0' || ch > '9')
      return 13510798882111488L /*0x30000000000000*/;
    int column = (int) ch - 48 /*0x30*/;
    // As for the row, the digit limit follows useLegacyLimits and the wrap size follows isLegacy.
    // An absolute column again gets one extra because it is read one-based.
    int columnWrap = isLegacy ? (int) byte.MaxValue : 16383;
    int columnLimit = useLegacyLimits ? (int) byte.MaxValue : 16383;
    if (!relative)
      ++columnLimit;
    while (true)
    {
      // Ending inside the digits is valid only for an absolute column, which is then made
      // zero-based, and C0 is rejected. Example: "R2C3" packs row 1 and column 2 with no relative
      // bits.
      if (++pos == end)
      {
        if (relative)
          return 13510798882111488L /*0x30000000000000*/;
        --column;
        if (column < 0)
          return 13510798882111488L /*0x30000000000000*/;
        return CellRefFactory.EncodeCellRef(row, rowRelative, column, false);
      }
      ch = chars[pos];
      if (ch < '0' || ch > '9')
        break;
      column = column * 10 + (int) ch - 48 /*0x30*/;
      if (column > columnLimit)
        return 13510798882111488L /*0x30000000000000*/;
    }
    // A relative column must end with ']' as the last character. Its offset is applied to
    // baseColumn and wrapped like the row.
    if (!relative || ch != ']' || pos + 1 != end)
      return 13510798882111488L /*0x30000000000000*/;
    if (negative)
      column = baseColumn - column;
    else
      column += baseColumn;
    if (column < 0)
    {
      ++column;
      column += columnWrap;
    }
    else if (column > columnWrap)
    {
      --column;
      column -= columnWrap;
    }
    return CellRefFactory.EncodeCellRef(row, rowRelative, column, true);
  }

  /// <summary>
  /// Splits a sheet qualifier into a workbook part and one or two sheet names and passes them to
  /// ResolveSheetIndex or ResolveSheetNames. separator is the index of the character between the
  /// first and last sheet names, or negative for a single sheet. The first branch accepts a numeric
  /// workbook index in brackets. The later branches read a bracketed workbook name, and any path
  /// before the bracket is joined to it.
  /// </summary>
  public static RefFactory ParseSheetQualified(FormulaParser3 parser, string text, int separator, bool create)
  {
    if (parser.byem && text[0] == '[')
    {
      // The numeric "[n]" form is tried only when byem is set, the text starts with '[' and the
      // workbook has links. At least one character must be between the brackets, and the ']' must
      // come before the separator.
      int count = parser.byeg.cjez().Count;
      if (count > 0)
      {
        int close = text.IndexOf(']');
        if (close > 1 && (separator < 0 || close < separator))
        {
          int linkIndex = 0;
          for (int index = 1; index < close; ++index)
          {
            char ch = text[index];
            if (ch < '0' || ch > '9')
            {
              linkIndex = -1;
              break;
            }
            linkIndex = linkIndex * 10 + ((int) ch - 48 /*0x30*/);
            // Allowed values are 0 to count-1, or 0 to count for Xlsb, where positive numbers are
            // then lowered by one. Example with 3 links: "[2]" is link 2 in any format, and "[3]"
            // is rejected unless the format is Xlsb, where it becomes link 2. Non-digits drop
            // through to the name-based parsing below.
            if (linkIndex > count || linkIndex == count && parser.byep != FileFormatType.Xlsb)
            {
              linkIndex = -1;
              break;
            }
          }
          if (linkIndex > -1)
          {
            if (linkIndex > 0 && parser.byep == FileFormatType.Xlsb)
              --linkIndex;
            return separator >= 0 ? CellRefFactory.ResolveSheetIndex(parser, text, linkIndex, text.Substring(close + 1, separator - close - 1), text.Substring(separator + 1), create) : CellRefFactory.ResolveSheetIndex(parser, text, linkIndex, text.Substring(close + 1), (string) null, create);
          }
        }
      }
    }
    if (separator > -1)
    {
      // Looks for "[book]" before the separator, with the '[' at least one character before the
      // ']'. A prefix before the '[' is joined to the bracketed name, so "dir/[Book.xlsx]S1:S2"
      // gives book "dir/Book.xlsx", first sheet "S1" and last sheet "S2".
      int close = text.LastIndexOf(']', separator - 1);
      if (close > 1)
      {
        int open = text.LastIndexOf('[', close - 2);
        if (open > -1)
          return CellRefFactory.ResolveSheetNames(parser, text, open == 0 ? text.Substring(1, close - 1) : text.Substring(0, open) + text.Substring(open + 1, close - open - 1), text.Substring(close + 1, separator - close - 1), text.Substring(separator + 1), create);
      }
      // Without a workbook, the text is first tried as a sheet range in the current workbook
      // (cjey()).
      RefFactory sheetRef = CellRefFactory.ResolveSheetIndex(parser, text, parser.byeg.cjey(), text.Substring(0, separator), text.Substring(separator + 1), create);
      if (sheetRef != null)
        return sheetRef;
      // If that fails, the whole text becomes the workbook name, and the part after the separator
      // becomes the sheet name, cut at its last '.' and to at most 31 characters. Example:
      // "a:b.xlsx" gives workbook "a:b.xlsx" and sheet "b".
      string sheetName = text.Substring(separator + 1);
      int dot = sheetName.LastIndexOf('.');
      if (dot > 0)
        sheetName = sheetName.Substring(0, Math.Min(dot, 31));
      else if (sheetName.Length > 31)
        sheetName = sheetName.Substring(0, 31);
      return CellRefFactory.ResolveSheetNames(parser, text, text, sheetName, (string) null, create);
    }
    // With no separator, a trailing "[book]sheet" is split the same way. Text without such
    // brackets is passed whole as the workbook name, with no sheet.
    int bookEnd = text.LastIndexOf(']');
    if (bookEnd > 1)
    {
      int bookStart = text.LastIndexOf('[', bookEnd - 2);
      if (bookStart > -1)
      {
        string bookName;
        if (bookStart != 0)
        {
          string prefix = text.Substring(0, bookStart);
          bookName = prefix + text.Substring(bookStart + 1, bookEnd - bookStart - 1);
        }
        else
          bookName = text.Substring(1, bookEnd - 1);
        return CellRefFactory.ResolveSheetNames(parser, text, bookName, text.Substring(bookEnd + 1), (string) null, create);
      }
    }
    return CellRefFactory.ResolveSheetNames(parser, text, text, (string) null, (string) null, create);
  }

  /// <summary>
  /// Maps the workbook name to a link index through ResolveExternalReferenceIndex, and create
  /// allows new links there. -2 means it could not be resolved, and an unresolved sheet reference
  /// is then built from the raw text parts. With no sheet name, the result is the workbook-level
  /// entry from amym.
  /// </summary>
  public static RefFactory ResolveSheetNames(
    FormulaParser3 parser,
    string text,
    string bookName,
    string firstSheet,
    string lastSheet,
    bool create)
  {
    int linkIndex = parser.ResolveExternalReferenceIndex(bookName, create, firstSheet);
    if (linkIndex == -2)
      return RefFactory.bqfq(text, bookName, firstSheet, lastSheet);
    if (linkIndex != parser.byeg.cjey())
      return !string.IsNullOrEmpty(firstSheet) ? CellRefFactory.ResolveSheetIndex(parser, text, linkIndex, firstSheet, lastSheet, create) : RefFactory.bqfq((short) parser.byeg.cjev().amym(linkIndex, true));
    if (string.IsNullOrEmpty(firstSheet))
      return RefFactory.bqfq((short) parser.byeg.cjev().amym(linkIndex, true));
    // For a sheet range in the current workbook, the parser's cache is tried first, with the two
    // names joined by a string-table separator.
    if (!string.IsNullOrEmpty(lastSheet))
    {
      RefFactory sheetRef = parser.GetCachedValueOrResolve(firstSheet + StringTable.xjd(-301351153) + lastSheet);
      if (sheetRef != null)
        return sheetRef;
    }
    return CellRefFactory.ResolveSheetIndex(parser, text, linkIndex, firstSheet, lastSheet, create);
  }

  /// <summary>
  /// Finds the sheet-reference entry for one sheet or a sheet range within link linkIndex, or adds
  /// it when create is set. When create is false and amyl reports no entry, an unresolved reference
  /// built from text and the names or positions is returned. A null result comes from the
  /// internal-range checks, or from a cache lookup of an internal sheet.
  /// </summary>
  public static RefFactory ResolveSheetIndex(
    FormulaParser3 parser,
    string text,
    int linkIndex,
    string firstSheet,
    string lastSheet,
    bool create)
  {
    if (string.IsNullOrEmpty(firstSheet))
      return RefFactory.bqfq((short) parser.byeg.cjev().amym(linkIndex, true));
    ExternalLink link = parser.byeg.cjez()[linkIndex];
    // A single sheet means the last name is missing or equals the first under StringHelper.bfha,
    // which is also used for every sheet-name comparison here.
    if (string.IsNullOrEmpty(lastSheet) || StringHelper.bfha(firstSheet, lastSheet))
    {
      // The sheets of an internal link come from the parser's cache. In function-call mode a cache
      // miss becomes an unresolved reference on the current workbook.
      if (link.IsInternal())
        return parser.IsFunctionCall ? parser.GetCachedValueOrResolve(firstSheet) ?? RefFactory.bqfq(text, parser.byeg.cjey(), firstSheet, lastSheet) : parser.GetCachedValueOrResolve(firstSheet);
      if (link.GetSheetNames() != null && link.GetSheetNames().Length != 0)
      {
        for (int index = 0; index < link.GetSheetNames().Length; ++index)
        {
          if (StringHelper.bfha(link.GetSheetNames()[index], firstSheet))
          {
            // With create set, amyl may add a new entry. Without it, a negative result means there
            // is no entry yet, so an unresolved reference is returned instead.
            if (create)
              return RefFactory.bqfq((short) parser.byeg.cjev().amyl(linkIndex, index, index, true));
            int refIndex = parser.byeg.cjev().amyl(linkIndex, index, index, false);
            return refIndex >= 0 ? RefFactory.bqfq((short) refIndex) : RefFactory.bqfq(text, linkIndex, firstSheet, lastSheet);
          }
        }
      }
      // A sheet name the external link does not know is appended to that link's name list when
      // create is set, which changes the link, and its new last position is used.
      if (!create)
        return RefFactory.bqfq(text, linkIndex, firstSheet, lastSheet);
      link.AddSheetName(firstSheet);
      int last = link.GetSheetNames().Length - 1;
      return RefFactory.bqfq((short) parser.byeg.cjev().amyl(linkIndex, last, last));
    }
    // A range inside an internal link: both ends must resolve through the cache and must not
    // report bqfu(). Through bfth, each must point at the current workbook or an internal link,
    // and each must cover one sheet (bfti equal to bftj). The range then runs from the first end's
    // sheet index to the last end's.
    if (link.IsInternal())
    {
      RefFactory firstRef = parser.GetCachedValueOrResolve(firstSheet);
      if (firstRef == null || firstRef.bqfu())
        return !parser.IsFunctionCall ? (RefFactory) null : RefFactory.bqfq(text, parser.byeg.cjey(), firstSheet, lastSheet);
      MergeAreaCollection sheetRefs = parser.byeg.cjev();
      ArrayCellInfo firstInfo = sheetRefs[firstRef.bqfv() & (int) ushort.MaxValue];
      if ((int) firstInfo.bfth != parser.byeg.cjey() && !parser.byeg.cjez()[(int) firstInfo.bfth].IsInternal())
        return (RefFactory) null;
      int firstIndex = firstInfo.bfti;
      if ((int) firstInfo.bftj != firstIndex)
        return (RefFactory) null;
      RefFactory lastRef = parser.GetCachedValueOrResolve(lastSheet);
      if (lastRef == null || lastRef.bqfu())
        return !parser.IsFunctionCall ? (RefFactory) null : RefFactory.bqfq(text, parser.byeg.cjey(), firstSheet, lastSheet);
      ArrayCellInfo lastInfo = sheetRefs[lastRef.bqfv() & (int) ushort.MaxValue];
      if ((int) lastInfo.bfth != parser.byeg.cjey() && !parser.byeg.cjez()[(int) lastInfo.bfth].IsInternal())
        return (RefFactory) null;
      int lastIndex = lastInfo.bfti;
      if ((int) lastInfo.bftj != lastIndex)
        return (RefFactory) null;
      if (create)
        return RefFactory.bqfq((short) sheetRefs.amyl(linkIndex, firstIndex, lastIndex, true));
      int refIndex = parser.byeg.cjev().amyl(linkIndex, firstIndex, lastIndex, false);
      return refIndex >= 0 ? RefFactory.bqfq((short) refIndex) : RefFactory.bqfq(text, linkIndex, firstIndex, lastIndex);
    }
    // External range: the names are scanned once in list order, and the last name is looked for
    // both before and after the first name is found. Positions go to amyl in the order the names
    // were written, not sorted. Example: names A, B, C and the range "C" to "A" give amyl(link, 2,
    // 0).
    int firstPos = -1;
    int lastPos = -1;
    if (link.GetSheetNames() != null && link.GetSheetNames().Length != 0)
    {
      for (int index = 0; index < link.GetSheetNames().Length; ++index)
      {
        if (firstPos < 0)
        {
          if (StringHelper.bfha(link.GetSheetNames()[index], firstSheet))
          {
            if (lastPos > -1)
            {
              if (create)
                return RefFactory.bqfq((short) parser.byeg.cjev().amyl(linkIndex, index, lastPos, true));
              int refIndex = parser.byeg.cjev().amyl(linkIndex, index, lastPos, false);
              return refIndex >= 0 ? RefFactory.bqfq((short) refIndex) : RefFactory.bqfq(text, linkIndex, index, lastPos);
            }
            firstPos = index;
          }
          else if (lastPos < 0 && StringHelper.bfha(link.GetSheetNames()[index], lastSheet))
            lastPos = index;
        }
        else if (StringHelper.bfha(link.GetSheetNames()[index], lastSheet))
        {
          if (create)
            return RefFactory.bqfq((short) parser.byeg.cjev().amyl(linkIndex, firstPos, index, true));
          int refIndex = parser.byeg.cjev().amyl(linkIndex, firstPos, index, false);
          return refIndex >= 0 ? RefFactory.bqfq((short) refIndex) : RefFactory.bqfq(text, linkIndex, firstPos, index);
        }
      }
    }
    if (!create)
      return RefFactory.bqfq(text, linkIndex, firstSheet, lastSheet);
    // With create set, any missing end name is appended, first name before last, so a wholly new
    // range gets two adjacent positions.
    if (firstPos < 0)
    {
      link.AddSheetName(firstSheet);
      firstPos = link.GetSheetNames().Length - 1;
    }
    if (lastPos < 0)
    {
      link.AddSheetName(lastSheet);
      lastPos = link.GetSheetNames().Length - 1;
    }
    return RefFactory.bqfq((short) parser.byeg.cjev().amyl(linkIndex, firstPos, lastPos));
  }

  /// <summary>
  /// Writes the row field: 16 bits in legacy format, 32 bits otherwise. When adrs is set and bit 47
  /// marks the row relative, the row is written as an offset from the base row adrq, and a negative
  /// offset is wrapped by adding one plus MaxRowIndex. Example: base 10, row 7 and MaxRowIndex
  /// 1048575 give -3, then -2, then 1048573. Otherwise the absolute row from the low 32 bits is
  /// written.
  /// </summary>
  public static void WriteCellRef(long packedRef, FormulaParser3 parser, FrameBuffer buffer)
  {
    if (parser.adrs && (packedRef & 140737488355328L /*0x800000000000*/) != 0L)
    {
      int row = (int) ((long) uint.MaxValue & packedRef) - parser.adrq;
      if (row < 0)
      {
        ++row;
        row += (int) parser.MaxRowIndex;
      }
      if (parser.IsLegacyFormat)
        buffer.PayloadSize += ValueConverter.WriteInt16(buffer.Buffer, buffer.PayloadSize, (short) row);
      else
        buffer.PayloadSize += ValueConverter.WriteInt32(buffer.Buffer, buffer.PayloadSize, row);
    }
    else if (parser.IsLegacyFormat)
      buffer.PayloadSize += ValueConverter.WriteInt16(buffer.Buffer, buffer.PayloadSize, (short) packedRef);
    else
      buffer.PayloadSize += ValueConverter.WriteInt32(buffer.Buffer, buffer.PayloadSize, (int) ((long) uint.MaxValue & packedRef));
  }

  /// <summary>
  /// Writes the column field with its relative flags. In the relative branch (adrs set and bit 46)
  /// the column is an offset from adrr, wrapped like the row. Legacy format writes one column byte
  /// and then a byte with bit 47 as 0x80 and bit 46 as 0x40; newer formats write 16 bits with those
  /// flags in bits 15 and 14. Otherwise ActionKind 3 and 12 write only the 14 column bits, and
  /// other modes write the 16 bits above bit 32, which carry the same two flags.
  /// </summary>
  public static void WriteAreaRef(long packedRef, FormulaParser3 parser, FrameBuffer buffer)
  {
    if (parser.adrs && (packedRef & 70368744177664L /*0x400000000000*/) != 0L)
    {
      int column = (int) (packedRef >> 32 /*0x20*/ & 16383L /*0x3FFF*/) - parser.adrr;
      if (column < 0)
      {
        ++column;
        column += (int) parser.MaxColumnIndex;
      }
      if (parser.IsLegacyFormat)
      {
        buffer.Buffer[buffer.PayloadSize++] = (byte) column;
        buffer.Buffer[buffer.PayloadSize++] = (byte) (packedRef >> 40 /*0x28*/ & 192L /*0xC0*/);
      }
      else
        buffer.PayloadSize += ValueConverter.WriteInt16(buffer.Buffer, buffer.PayloadSize, (short) ((uint) column | (uint) (packedRef >> 32 /*0x20*/ & 49152L /*0xC000*/)));
    }
    else if (parser.adrn == (ActionKind) 3 || parser.adrn == (ActionKind) 12)
      buffer.PayloadSize += ValueConverter.WriteInt16(buffer.Buffer, buffer.PayloadSize, (short) (packedRef >> 32 /*0x20*/ & 16383L /*0x3FFF*/));
    else
      buffer.PayloadSize += ValueConverter.WriteInt16(buffer.Buffer, buffer.PayloadSize, (short) (packedRef >> 32 /*0x20*/));
  }

  /// <summary>
  /// Normalizes the sheet reference through bqft. Outside ActionKind 2, an entry whose bfti is
  /// 65534, on a link whose GetSourceKind() is 0, is rewritten into a single-sheet entry. The sheet
  /// name comes from the link target through ExtensionParser.amca, cut at its first '.', and is
  /// replaced by a string-table value when it is 32 characters or longer. An existing name on the
  /// link is reused; otherwise the name is appended to the link.
  /// </summary>
  internal static RefFactory NormalizeSheetRef(RefFactory sheetRef, char[] chars, FormulaParser3 parser)
  {
    sheetRef = sheetRef.bqft(parser);
    if (parser.adrn == (ActionKind) 2)
      return sheetRef;
    MergeAreaCollection sheetRefs = parser.byeg.cjev();
    ArrayCellInfo info = sheetRefs[sheetRef.bqfv() & (int) ushort.MaxValue];
    if (info == null || (int) info.bfti != 65534)
      return sheetRef;
    ExternalLink link = parser.byeg.cjez()[(int) info.bfth];
    if ((int) link.GetSourceKind() != 0)
      return sheetRef;
    string sheetName = ExtensionParser.amca(link.GetLinkTarget());
    int dot = sheetName.IndexOf('.');
    if (dot != -1)
      sheetName = sheetName.Substring(0, dot);
    if (sheetName.Length >= 32 /*0x20*/)
      sheetName = StringTable.xjd(-301339536);
    if (link.GetSheetNames() != null && link.GetSheetNames().Length != 0)
    {
      for (int index = 0; index < link.GetSheetNames().Length; ++index)
      {
        if (StringHelper.bfha(link.GetSheetNames()[index], sheetName))
          return RefFactory.bqfq((short) sheetRefs.amyl((int) info.bfth, index, index, true));
      }
    }
    link.AddSheetName(sheetName);
    int last = link.GetSheetNames().Length - 1;
    return RefFactory.bqfq((short) sheetRefs.amyl((int) info.bfth, last, last));
  }

  private partial class LiteralRef : VisitableNode2
  {
    internal int flags;
    /// <summary>
    /// Holds either the name string or the boxed index plus one, so index 0 is stored as 1.
    /// </summary>
    protected object value;

    public LiteralRef(string name) => this.value = (object) name;

    public LiteralRef(int index) => this.value = (object) (index + 1);

    /// <summary>
    /// Copy constructor used by CreateRefFromSheetRef when it adds a sheet; it copies the value and
    /// flags.
    /// </summary>
    public LiteralRef(CellRefFactory.LiteralRef other)
    {
      this.value = other.value;
      this.flags = other.flags;
    }
  }

  private sealed class ExternalCellRef : CellRefFactory.CellRef
  {
    /// <summary>
    /// Replaced by the result of bqfv, bqft or NormalizeSheetRef while writing, so after writing
    /// the token holds the normalized sheet reference.
    /// </summary>
    private RefFactory sheetRef;

    public ExternalCellRef(RefFactory sheetRef, long packedRef)
      : base(packedRef)
    {
      this.sheetRef = sheetRef;
    }

    public override bool kxn() => true;

    public override RefFactory aqqp() => this.sheetRef;

    /// <summary>
    /// Only advances PayloadSize for the reference itself: 11 or 15 for a whole row or column, the
    /// same sizes ExternalAreaRef uses, and 7 or 9 for a cell, with the smaller number in legacy
    /// format. In function-call mode the sheet reference is first swapped for its bqfv form and
    /// given the buffer through bqfs.
    /// </summary>
    public override Token2 Resolve(char[] chars, FormulaParser3 parser, FrameBuffer buffer)
    {
      if (this.flags != 0)
        BitOps.awxg(this.flags, buffer);
      if (parser.IsFunctionCall)
      {
        this.sheetRef = this.sheetRef.bqfv(parser);
        this.sheetRef.bqfs(parser, buffer);
      }
      buffer.PayloadSize += (this.packedRef & 13510798882111488L) != 0L ? (parser.IsLegacyFormat ? 11 : 15) : (parser.IsLegacyFormat ? 7 : 9);
      return (Token2) this;
    }

    /// <summary>
    /// Whole columns (bit 53) and whole rows (bit 52) are written through the inherited bisu and
    /// bist, with the same tag values ExternalAreaRef uses. A cell uses its own tag, followed by
    /// WriteCellRef and then WriteAreaRef. Outside function calls the sheet reference is first
    /// normalized by NormalizeSheetRef.
    /// </summary>
    public override Token2 ReduceWith(char[] chars, FormulaParser3 parser, FrameBuffer buffer)
    {
      if (this.flags != 0)
        BitOps.awxg(this.flags, buffer, 0);
      if (parser.IsFunctionCall)
      {
        this.sheetRef = this.sheetRef.bqfv(parser);
        this.sheetRef.bqft(parser, buffer);
      }
      else
        this.sheetRef = CellRefFactory.NormalizeSheetRef(this.sheetRef, chars, parser);
      if ((this.packedRef & 9007199254740992L /*0x20000000000000*/) != 0L)
      {
        if (parser.IsFunctionCall)
        {
          // In function-call mode the tag is placed at the write position and three bytes are
          // stepped over; this branch writes nothing after the tag.
          buffer.Buffer[buffer.PayloadSize] = (byte) 91;
          buffer.PayloadSize += 3;
        }
        else
        {
          // When maxOperandCount is not 255, only its bits 0x60 go into the tag byte; otherwise
          // the effective parse flags are combined with the tag.
          buffer.Buffer[buffer.PayloadSize++] = parser.maxOperandCount != byte.MaxValue ? (byte) ((uint) parser.maxOperandCount & 96U | 27U /*0x1B*/) : (byte) (27 | (int) parser.GetEffectiveParseFlags());
          this.sheetRef = this.sheetRef.bqft(parser, buffer);
        }
        this.bisu(parser, buffer);
      }
      else if ((this.packedRef & 4503599627370496L /*0x10000000000000*/) != 0L)
      {
        if (parser.IsFunctionCall)
        {
          buffer.Buffer[buffer.PayloadSize] = (byte) 91;
          buffer.PayloadSize += 3;
        }
        else
        {
          buffer.Buffer[buffer.PayloadSize++] = parser.maxOperandCount != byte.MaxValue ? (byte) ((uint) parser.maxOperandCount & 96U | 27U /*0x1B*/) : (byte) (27 | (int) parser.GetEffectiveParseFlags());
          this.sheetRef = this.sheetRef.bqft(parser, buffer);
        }
        this.bist(parser, buffer);
      }
      else
      {
        if (parser.IsFunctionCall)
        {
          buffer.Buffer[buffer.PayloadSize] = (byte) 90;
          buffer.PayloadSize += 3;
        }
        else
        {
          buffer.Buffer[buffer.PayloadSize++] = parser.maxOperandCount != byte.MaxValue ? (byte) ((uint) parser.maxOperandCount & 96U | 26U /*0x1A*/) : (byte) (26 | (int) parser.GetEffectiveParseFlags());
          this.sheetRef = this.sheetRef.bqft(parser, buffer);
        }
        CellRefFactory.WriteCellRef(this.packedRef, parser, buffer);
        CellRefFactory.WriteAreaRef(this.packedRef, parser, buffer);
      }
      return (Token2) this;
    }

    /// <summary>
    /// Builds the range without its sheet through kxn(parser), normalizes the sheet reference with
    /// bqft, and attaches the matching sheet-reference entry, whose index is masked to 16 bits.
    /// </summary>
    public override CellRange aqqp(FormulaParser3 parser)
    {
      CellRange range = this.kxn(parser);
      this.sheetRef = this.sheetRef.bqft(parser);
      return range.wsv(parser.byeg.cjev()[this.sheetRef.bqfv() & (int) ushort.MaxValue]);
    }

    /// <summary>
    /// Text form: the sheet text from bqfs, then '!', then the cell written by the static bist.
    /// </summary>
    public override void AppendTo(char[] chars, FormulaParser3 parser, StringBuilder builder)
    {
      if (this.flags != 0)
        BitOps.awxg(this.flags, builder);
      this.sheetRef.bqfs(parser, builder);
      builder.Append('!');
      CellRefFactory.CellRef.bist(this.packedRef, builder);
    }

    /// <summary>
    /// A second text form that needs no parser. Its delimiters come from the string table, and the
    /// sheet reference is appended through its ToString.
    /// </summary>
    public override void AppendTo(StringBuilder builder)
    {
      if (this.flags != 0)
        BitOps.awxg(this.flags, builder);
      builder.Append(StringTable.xjd(-301225737));
      builder.Append((object) this.sheetRef);
      builder.Append(StringTable.xjd(-301393974));
      CellRefFactory.CellRef.bist(this.packedRef, builder);
    }
  }

  private sealed class ExternalLiteralRef : CellRefFactory.LiteralRef
  {
    private RefFactory sheetRef;

    public ExternalLiteralRef(RefFactory sheetRef, string name)
      : base(name)
    {
      this.sheetRef = sheetRef;
    }

    public ExternalLiteralRef(RefFactory sheetRef, int index)
      : base(index)
    {
      this.sheetRef = sheetRef;
    }

    public ExternalLiteralRef(RefFactory sheetRef, CellRefFactory.LiteralRef other)
      : base(other)
    {
      this.sheetRef = sheetRef;
    }
  }

  private partial class CellRef : VisitableNode2
  {
    /// <summary>
    /// packedRef uses the layout produced by EncodeCellRef, EncodeRowRef and EncodeColumnRef. When
    /// flags is non-zero, the subclasses emit it before the reference.
    /// </summary>
    internal int flags;
    internal long packedRef;

    internal CellRef(long packedRef) => this.packedRef = packedRef;
  }

  /// <summary>
  /// A reference token whose packed value is the bits 52 and 53 rejection value; apart from that it
  /// keeps only a sheet reference.
  /// </summary>
  private sealed class InvalidRef : CellRefFactory.CellRef
  {
    private RefFactory sheetRef;

    internal InvalidRef(RefFactory sheetRef)
      : base(13510798882111488L /*0x30000000000000*/)
    {
      this.sheetRef = sheetRef;
    }

    public override bool kxn() => true;

    /// <summary>
    /// Counts 7 or 9 like a single external cell, whatever the packed bits are.
    /// </summary>
    public override Token2 Resolve(char[] chars, FormulaParser3 parser, FrameBuffer buffer)
    {
      if (this.flags != 0)
        BitOps.awxg(this.flags, buffer);
      buffer.PayloadSize += parser.IsLegacyFormat ? 7 : 9;
      if (parser.IsFunctionCall)
      {
        this.sheetRef = this.sheetRef.bqfv(parser);
        this.sheetRef.bqfs(parser, buffer);
      }
      return (Token2) this;
    }

    /// <summary>
    /// Writes its own tag: 92 in function-call mode, otherwise 28 combined with bits 0x60 of
    /// maxOperandCount or with parseFlags. Then comes the sheet reference, and then 4 or 6 more
    /// bytes are reserved, which this method does not write.
    /// </summary>
    public override Token2 ReduceWith(char[] chars, FormulaParser3 parser, FrameBuffer buffer)
    {
      if (this.flags != 0)
        BitOps.awxg(this.flags, buffer, 0);
      if (parser.IsFunctionCall)
      {
        buffer.Buffer[buffer.PayloadSize++] = (byte) 92;
        this.sheetRef = this.sheetRef.bqfv(parser);
        this.sheetRef.bqft(parser, buffer);
      }
      else
      {
        buffer.Buffer[buffer.PayloadSize++] = parser.maxOperandCount != byte.MaxValue ? (byte) ((uint) parser.maxOperandCount & 96U | 28U /*0x1C*/) : (byte) (28 | (int) parser.parseFlags);
        this.sheetRef = this.sheetRef.bqft(parser, buffer);
      }
      buffer.PayloadSize += parser.IsLegacyFormat ? 4 : 6;
      return (Token2) this;
    }

    /// <summary>
    /// This token has no range: it reports a string-table message through adsp and returns null,
    /// and ReduceTo gives ErrorValue.agsb.
    /// </summary>
    public override CellRange aqqp(FormulaParser3 parser)
    {
      parser.adsp(StringTable.xjd(-301225756));
      return (CellRange) null;
    }

    public override FormulaValue2 ReduceTo(char[] chars, FormulaParser3 parser) => ErrorValue.agsb;

    /// <summary>
    /// The text form is the sheet text followed by a fixed string-table suffix in place of a cell
    /// address.
    /// </summary>
    public override void AppendTo(char[] chars, FormulaParser3 parser, StringBuilder builder)
    {
      if (this.flags != 0)
        BitOps.awxg(this.flags, builder);
      this.sheetRef.bqfs(parser, builder);
      builder.Append(StringTable.xjd(-301463800));
    }

    public override void AppendTo(StringBuilder builder)
    {
      if (this.flags != 0)
        BitOps.awxg(this.flags, builder);
      builder.Append(StringTable.xjd(-301225780));
      builder.Append((object) this.sheetRef);
      builder.Append(StringTable.xjd(-301225936));
    }
  }

  private partial class AreaRef : VisitableNode2
  {
    internal int flags;
    /// <summary>
    /// The two corners in the EncodeCellRef layout. MergeCellRefs and CreateRefFromSheetRef pass
    /// them through unsorted.
    /// </summary>
    public readonly long firstRef;
    public readonly long lastRef;

    internal AreaRef(long firstRef, long lastRef)
    {
      this.firstRef = firstRef;
      this.lastRef = lastRef;
    }
  }

  private sealed class ExternalNameRef : CellRefFactory.LiteralRef
  {
    /// <summary>
    /// The link name is kept alongside the name stored by LiteralRef.
    /// </summary>
    private string linkName;

    public ExternalNameRef(string linkName, string name)
      : base(name)
    {
      this.linkName = linkName;
    }
  }

  private sealed class ExternalAreaRef : CellRefFactory.AreaRef
  {
    private RefFactory sheetRef;

    public ExternalAreaRef(RefFactory sheetRef, long firstRef, long lastRef)
      : base(firstRef, lastRef)
    {
      this.sheetRef = sheetRef;
    }

    public override bool agco() => true;

    public override RefFactory aync() => this.sheetRef;

    /// <summary>
    /// Counts 11 or 15, the same sizes ExternalCellRef uses for whole rows and columns.
    /// </summary>
    public override Token2 Resolve(char[] chars, FormulaParser3 parser, FrameBuffer buffer)
    {
      if (this.flags != 0)
        BitOps.awxg(this.flags, buffer);
      if (parser.IsFunctionCall)
      {
        this.sheetRef = this.sheetRef.bqfv(parser);
        this.sheetRef.bqfs(parser, buffer);
      }
      buffer.PayloadSize += parser.IsLegacyFormat ? 11 : 15;
      return (Token2) this;
    }

    /// <summary>
    /// Writes the tag, the sheet reference and then the two corners through the inherited bisz. In
    /// function-call mode one byte after the tag is stepped over before the sheet reference.
    /// Otherwise the sheet is normalized first, and once it has been written the write position
    /// moves back one byte.
    /// </summary>
    public override Token2 ReduceWith(char[] chars, FormulaParser3 parser, FrameBuffer buffer)
    {
      if (this.flags != 0)
        BitOps.awxg(this.flags, buffer, 0);
      if (parser.IsFunctionCall)
      {
        buffer.Buffer[buffer.PayloadSize++] = (byte) 91;
        ++buffer.PayloadSize;
        this.sheetRef = this.sheetRef.bqfv(parser);
        this.sheetRef.bqft(parser, buffer);
      }
      else
      {
        this.sheetRef = CellRefFactory.NormalizeSheetRef(this.sheetRef, chars, parser);
        buffer.Buffer[buffer.PayloadSize++] = parser.maxOperandCount != byte.MaxValue ? (byte) ((uint) parser.maxOperandCount & 96U | 27U /*0x1B*/) : (byte) (27 | (int) parser.GetEffectiveParseFlags());
        this.sheetRef = this.sheetRef.bqft(parser, buffer);
        --buffer.PayloadSize;
      }
      // The byte at the write position is saved before bisz and restored after it, so whatever
      // bisz writes at that one position is undone.
      int position = buffer.PayloadSize;
      byte saved = buffer.Buffer[position];
      this.bisz(parser, buffer);
      buffer.Buffer[position] = saved;
      return (Token2) this;
    }

    /// <summary>
    /// Works like ExternalCellRef.aqqp(parser): the range from agco(parser), with the normalized
    /// sheet's entry attached.
    /// </summary>
    public override CellRange aync(FormulaParser3 parser)
    {
      CellRange range = this.agco(parser);
      this.sheetRef = this.sheetRef.bqft(parser);
      return range.wsv(parser.byeg.cjev()[this.sheetRef.bqfv() & (int) ushort.MaxValue]);
    }

    /// <summary>
    /// Text form: the sheet, '!', the first corner, ':', then the last corner.
    /// </summary>
    public override void AppendTo(char[] chars, FormulaParser3 parser, StringBuilder builder)
    {
      if (this.flags != 0)
        BitOps.awxg(this.flags, builder);
      this.sheetRef.bqfs(parser, builder);
      builder.Append('!');
      CellRefFactory.CellRef.bist(this.firstRef, builder);
      builder.Append(':');
      CellRefFactory.CellRef.bist(this.lastRef, builder);
    }

    public override void AppendTo(StringBuilder builder)
    {
      if (this.flags != 0)
        BitOps.awxg(this.flags, builder);
      builder.Append(StringTable.xjd(-301225737));
      builder.Append((object) this.sheetRef);
      builder.Append(StringTable.xjd(-301393974));
      CellRefFactory.CellRef.bist(this.firstRef, builder);
      builder.Append(':');
      CellRefFactory.CellRef.bist(this.lastRef, builder);
    }
  }

  /// <summary>
  /// Stores a name or an index like LiteralRef; the index passed by CreateDefinedNameIndexRef is
  /// stored plus one.
  /// </summary>
  private sealed class DefinedNameRef : CellRefFactory.LiteralRef
  {
    public DefinedNameRef(string name)
      : base(name)
    {
    }

    public DefinedNameRef(int index)
      : base(index)
    {
    }
  }

  /// <summary>
  /// Holds the zero-based field or item index that ResolveTableRef found through FindFieldIndex or
  /// cafj.
  /// </summary>
  private sealed class IndexRef : VisitableNode2
  {
    private int flags;
    private int index;

    public IndexRef(int index) => this.index = index;
  }
}
