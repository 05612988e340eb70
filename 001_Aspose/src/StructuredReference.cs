/*
 * Parse-tree node for a bracketed reference, with an optional start token before the brackets, the
 * key inside them, an optional suffix after them, and an index. Resolve, ReduceWith and ReduceTo
 * first turn the node into a concrete token through ResolveSelf and BuildReference, then delegate
 * to it. A null result means the error has already been reported to the parser. BuildReference
 * yields a name reference in name mode, or a cell, row or column reference when ParseConstant
 * recognises R/C-style text. Otherwise it yields a literal reference when a suffix follows, or a
 * table reference checked against the key by the Validate methods.
 */
using System;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Tables;

#nullable disable
internal sealed class StructuredReference : VisitableNode2
{
  /// <summary>
  /// start may be a table token, a BinaryExpression prefix or a nested node. key is what sits
  /// inside the brackets, and suffix is what follows the closing bracket.
  /// </summary>
  private int index;
  private Token2 start;
  private Token2 key;
  private Token2 suffix;

  internal StructuredReference(Token2 token)
  {
    // A null token leaves every field unset; key stays null until SetKey or ReportError sets it.
    if (token == null)
      return;
    // Index is read before Reset because Reset may clear it, as this class's own Reset does.
    this.index = token.Index;
    this.start = token.Reset();
  }

  internal Token2 GetStart() => this.start;

  internal Token2 GetKey() => this.key;

  internal void SetKey(Token2 token) => this.key = token;

  internal Token2 GetSuffix() => this.suffix;

  internal void SetSuffix(Token2 token) => this.suffix = token;

  public override byte PeekByte => 253;

  public override bool CanContinue => this.key != null;

  public override ValueKind6 Peek => ValueKind6.Reference;

  /// <summary>
  /// The parser hands over the bracket content here; storing it as key also makes CanContinue true.
  /// </summary>
  public override bool ReportError(Token2 token, FormulaParser3 parser)
  {
    this.key = token;
    return true;
  }

  public override Token2 Resolve(char[] formula, FormulaParser3 parser, FrameBuffer frame)
  {
    Token2 token = this.ResolveSelf(formula, parser);
    return token != null ? token.Resolve(formula, parser, frame) : null;
  }

  public override Token2 ReduceWith(char[] formula, FormulaParser3 parser, FrameBuffer frame)
  {
    Token2 token = this.ResolveSelf(formula, parser);
    return token != null ? token.ReduceWith(formula, parser, frame) : null;
  }

  public override int Index => this.index;

  /// <summary>
  /// A zero index leaves the stored index untouched; otherwise the two are combined by BitOps.awxh.
  /// </summary>
  public override Token2 FromIndex(int index)
  {
    if (index != 0)
      this.index = BitOps.awxh(this.index, index);
    return this;
  }

  public override Token2 Reset()
  {
    this.index = 0;
    return this;
  }

  public override FormulaValue2 ReduceTo(char[] formula, FormulaParser3 parser)
  {
    Token2 token = this.ResolveSelf(formula, parser);
    return token != null ? token.ReduceTo(formula, parser) : null;
  }

  public override Token2 Accept(PassThroughFilter filter)
  {
    // The filter is only applied to this node when filter.blic is 0; otherwise the node is
    // returned unchanged.
    return filter.blic == (byte) 0 ? filter.Apply(this) : this;
  }

  /// <summary>
  /// Each child is replaced by whatever its own Accept returns, in the order start, suffix, key.
  /// </summary>
  public override void VisitChildren(PassThroughFilter filter)
  {
    if (this.start != null)
      this.start = this.start.Accept(filter);
    if (this.suffix != null)
      this.suffix = this.suffix.Accept(filter);
    if (this.key == null)
      return;
    this.key = this.key.Accept(filter);
  }

  public override Token2 ResolveSelf(char[] formula, FormulaParser3 parser) => this.BuildReference((RefFactory) null, formula, parser);

  internal Token2 BuildReference(RefFactory factory, char[] formula, FormulaParser3 parser)
  {
    // In name mode the bracket content is resolved as a defined name, and any suffix is an error.
    if (parser.adrn == ActionKind.ToName || parser.adrn == ActionKind.ToSharedName)
    {
      if (this.suffix != null)
      {
        StringBuilder stringBuilder = new StringBuilder("Can not calculate value of invalid formula '[]'");
        this.AppendTo(formula, parser, stringBuilder);
        parser.adsp(stringBuilder);
        return null;
      }
      // A key that is not a CellRefToken is turned into text through AppendTo before the name
      // lookup.
      if (this.key.PeekByte != (byte) 255)
      {
        StringBuilder stringBuilder = new StringBuilder();
        this.key.AppendTo(formula, parser, stringBuilder);
        Token2 token = CellRefFactory.ResolveNameRef(factory, stringBuilder.ToString(), parser);
        if (this.index != 0)
          token = token.FromIndex(this.index);
        return token;
      }
      Token2 nameRef = CellRefFactory.ResolveNameRef(factory, ((CellRefToken) this.key).bukn(formula), parser);
      return this.index != 0 && nameRef != null ? nameRef.FromIndex(this.index) : nameRef;
    }
    // In parser.byec mode, text such as R1C1 or RC[2] becomes a direct reference. The sentinel
    // return means "not such a reference" and falls through to the table handling.
    if (parser.byec)
    {
      long num = this.ParseConstant(formula, parser);
      if (num != 13510798882111488L)
      {
        // With a name factory from a prefix, the reference is created as external.
        Token2 token = factory == null ? CellRefFactory.CreateCellRef(num) : CellRefFactory.CreateExternalCellRef(factory, num);
        if (this.index != 0)
          token = token.FromIndex(this.index);
        return token;
      }
    }
    // A suffix after the brackets makes the whole "[key]suffix" text a literal reference, after
    // Name.cfzc accepts it.
    if (this.suffix != null)
    {
      if (this.key != null)
      {
        StringBuilder sb = new StringBuilder();
        sb.Append('[');
        this.key.AppendTo(formula, parser, sb);
        sb.Append(']');
        this.suffix.AppendTo(formula, parser, sb);
        string text = sb.ToString();
        string error = Name.cfzc(text, parser.byeg);
        if (error != null)
        {
          parser.adsn(error);
          return null;
        }
        return CellRefFactory.CreateLiteralRef(text);
      }
      this.ReportInvalidFormula(this.suffix, formula, parser);
      return null;
    }
    StructuredReference2 reference;
    if (this.start != null)
    {
      Token2 tableToken;
      // A start of kind 252 is a BinaryExpression. Its left side names an external source, and its
      // right side is the table token.
      if (this.start.PeekByte == (byte) 252)
      {
        BinaryExpression expression = (BinaryExpression) this.start;
        factory = BinaryExpression.ResolveName(expression.GetLeft(), formula, parser, false);
        if (factory == null)
        {
          // When the left side is itself a kind-251 expression, the tree is re-hung. inner.left
          // goes into a new sequence, expression takes inner.right, and this node becomes the
          // sequence's right side. The sequence is then resolved instead.
          if (expression.GetLeft().PeekByte == (byte) 251)
          {
            BinaryExpression inner = (BinaryExpression) expression.GetLeft();
            BinaryExpression sequence = BinaryExpression.CreateSequence();
            if (!sequence.TrySetLeft(inner.GetLeft(), parser) || !expression.TrySetLeft(inner.GetRight(), parser) || !sequence.TrySetRight(this, parser))
              return null;
            return this.index != 0 ? sequence.FromIndex(this.index).ResolveSelf(formula, parser) : sequence.ResolveSelf(formula, parser);
          }
          this.ReportInvalidFormula(this.start, formula, parser);
          return null;
        }
        tableToken = expression.GetRight();
      }
      else
        tableToken = this.start;
      // An external, non-Internal source gets a column reference built from the table token,
      // without a local table lookup.
      if (factory != null && factory.bqfs(parser) != AddInKind.Internal)
      {
        if (tableToken.PeekByte == (byte) 255)
        {
          reference = StructuredReference2.ForColumn(factory, (CellRefToken) tableToken);
        }
        else
        {
          StringBuilder stringBuilder = new StringBuilder();
          tableToken.AppendTo(formula, parser, stringBuilder);
          reference = StructuredReference2.ForColumn(factory, CellRefToken.bukm(0, stringBuilder.ToString()));
        }
      }
      else
      {
        string tableName;
        if (tableToken.PeekByte == (byte) 255)
        {
          tableName = ((CellRefToken) tableToken).bukn(formula);
        }
        else
        {
          StringBuilder stringBuilder = new StringBuilder();
          tableToken.AppendTo(formula, parser, stringBuilder);
          tableName = stringBuilder.ToString();
        }
        // A local table is found by name. When it is missing, ExportMode 0 reports an error, while
        // any other mode falls back to a this-row reference.
        ListObject listObject = parser.FindListObjectByName(tableName);
        if (listObject == null)
        {
          if ((int) parser.ExportMode == 0)
          {
            parser.adsn("Can not find list object:" + tableName + "!");
            return null;
          }
          return StructuredReference2.ForThisRow();
        }
        reference = StructuredReference2.ForTable(listObject);
      }
    }
    else
    {
      // Without a start token, the table is the one under the current cell.
      ListObject listObject = parser.FindListObjectAtCurrentCell();
      if (listObject == null)
      {
        parser.adsn("Can not get list object from list object formula!");
        return null;
      }
      reference = StructuredReference2.ForTable(listObject);
    }
    // The key decides what is checked against the table. Key kinds not listed here are accepted
    // without checks.
    switch (this.key.PeekByte)
    {
      // Kind 16 joins items; each side is checked recursively by ValidateItems.
      case 16 /*0x10*/:
        BinaryExpression union = (BinaryExpression) this.key;
        if (!this.ValidateItems(union.GetLeft(), formula, parser, reference) || !this.ValidateItems(union.GetRight(), formula, parser, reference))
          return null;
        break;
      // Kind 17 is a range. Its left side must be a nested item and its right side a plain column,
      // both checked with inRange set.
      case 17:
        BinaryExpression range = (BinaryExpression) this.key;
        if (range.GetLeft().PeekByte != (byte) 253)
        {
          this.ReportInvalidFormula(range.GetLeft(), formula, parser);
          return null;
        }
        if (!this.ValidateNestedItem((StructuredReference) range.GetLeft(), formula, parser, reference, true) || !this.ValidateColumnItem(range.GetRight(), formula, parser, reference, true, false))
          return null;
        break;
      case byte.MaxValue:
        CellRefToken column = (CellRefToken) this.key;
        // A key starting with '#' is a specifier whose flag comes from GetTableRowFlag and must be
        // a valid area for the table.
        if (formula[column.bukm()] == '#')
        {
          if (!reference.IsValidArea(parser.GetTableRowFlag(column.bukn(formula))))
          {
            this.ReportMissingColumn(parser);
            return null;
          }
        }
        else if (formula[column.bukm()] == '@')
        {
          if (!reference.IsValidArea((byte) 16 /*0x10*/))
          {
            this.ReportMissingColumn(parser);
            return null;
          }
          if (column.buko() > 1 && !reference.Parse(formula, column))
          {
            parser.adsn("Invalid ListObject refernece '" + column.buko(formula, 1));
            return null;
          }
        }
        else if (!reference.Parse(formula, column))
        {
          parser.adsn("Invalid ListObject refernece '" + column.bukn(formula));
          return null;
        }
        break;
      case 253:
        if (!this.ValidateNestedItem((StructuredReference) this.key, formula, parser, reference, false))
          return null;
        break;
    }
    // The index is applied only after every check passes.
    if (this.index != 0)
      return reference.FromIndex(this.index);
    return reference;
  }

  private bool ValidateNestedItem(StructuredReference item, char[] formula, FormulaParser3 parser, StructuredReference2 reference, bool inRange)
  {
    if (item.suffix != null)
    {
      this.ReportInvalidFormula(item.suffix, formula, parser);
      return false;
    }
    // With a start, that start must be exactly the single character '@', and the table must accept
    // area 16.
    if (item.start != null)
    {
      if (item.start.PeekByte != (byte) 255)
      {
        this.ReportInvalidFormula(item.start, formula, parser);
        return false;
      }
      CellRefToken token = (CellRefToken) item.start;
      if (token.buko() != 1 || formula[token.bukm()] != '@')
      {
        this.ReportInvalidFormula(item.start, formula, parser);
        return false;
      }
      if (!reference.IsValidArea((byte) 16 /*0x10*/))
      {
        this.ReportMissingColumn(parser);
        return false;
      }
      // After '@', the key may be kind 22 (needing area 1) or a column name; a '#' specifier is
      // rejected.
      switch (item.key.PeekByte)
      {
        case 22:
          if (inRange)
          {
            this.ReportInvalidFormula(item.key, formula, parser);
            return false;
          }
          if (!reference.IsValidArea((byte) 1))
          {
            this.ReportMissingColumn(parser);
            return false;
          }
          return true;
        case byte.MaxValue:
          CellRefToken column = (CellRefToken) item.key;
          if (formula[column.bukm()] == '#')
          {
            this.ReportInvalidFormula(column, formula, parser);
            return false;
          }
          if (!reference.Parse(formula, column))
          {
            parser.adsn("Invalid ListObject refernece '" + column.bukn(formula));
            return false;
          }
          return true;
        default:
          this.ReportInvalidFormula(item.key, formula, parser);
          return false;
      }
    }
    // Without a start, a '#' specifier is allowed only outside a range, and is checked through
    // GetTableRowFlag.
    switch (item.key.PeekByte)
    {
      case 22:
        if (inRange)
        {
          this.ReportInvalidFormula(item.key, formula, parser);
          return false;
        }
        if (!reference.IsValidArea((byte) 1))
        {
          this.ReportMissingColumn(parser);
          return false;
        }
        return true;
      case byte.MaxValue:
        CellRefToken token = (CellRefToken) item.key;
        if (formula[token.bukm()] == '#')
        {
          if (inRange)
          {
            this.ReportInvalidFormula(token, formula, parser);
            return false;
          }
          if (!reference.IsValidArea(parser.GetTableRowFlag(token.bukn(formula))))
          {
            this.ReportMissingColumn(parser);
            return false;
          }
          return true;
        }
        if (!reference.Parse(formula, token))
        {
          parser.adsn("Invalid ListObject refernece '" + token.bukn(formula));
          return false;
        }
        return true;
      default:
        this.ReportInvalidFormula(item.key, formula, parser);
        return false;
    }
  }

  /// <summary>
  /// Walks kind-16 and kind-17 trees down to kind-253 leaves. A leaf on its own and a range's left
  /// end are checked with checkSubType, and a range's right end is not.
  /// </summary>
  private bool ValidateItems(Token2 item, char[] formula, FormulaParser3 parser, StructuredReference2 reference)
  {
    switch (item.PeekByte)
    {
      case 16 /*0x10*/:
        BinaryExpression union = (BinaryExpression) item;
        return this.ValidateItems(union.GetLeft(), formula, parser, reference) && this.ValidateItems(union.GetRight(), formula, parser, reference);
      case 17:
        BinaryExpression range = (BinaryExpression) item;
        return this.ValidateColumnItem(range.GetLeft(), formula, parser, reference, true, true) && this.ValidateColumnItem(range.GetRight(), formula, parser, reference, true, false);
      case (byte) 253:
        return this.ValidateColumnItem(item, formula, parser, reference, false, true);
      default:
        this.ReportInvalidFormula(item, formula, parser);
        return false;
    }
  }

  /// <summary>
  /// Accepts only a bare nested "[x]" with no start or suffix, whose key is a CellRefToken.
  /// </summary>
  private bool ValidateColumnItem(Token2 item, char[] formula, FormulaParser3 parser, StructuredReference2 reference, bool inRange, bool checkSubType)
  {
    if (item.PeekByte != (byte) 253)
    {
      this.ReportInvalidFormula(item, formula, parser);
      return false;
    }
    StructuredReference nested = (StructuredReference) item;
    if (nested.start != null || nested.suffix != null)
    {
      this.ReportInvalidFormula(nested, formula, parser);
      return false;
    }
    if (nested.key.PeekByte != (byte) 255)
    {
      this.ReportInvalidFormula(nested.key, formula, parser);
      return false;
    }
    CellRefToken column = (CellRefToken) nested.key;
    if (formula[column.bukm()] == '#')
    {
      if (inRange)
      {
        this.ReportInvalidFormula(column, formula, parser);
        return false;
      }
      if (!reference.IsValidArea(parser.GetTableRowFlag(column.bukn(formula))))
      {
        this.ReportMissingColumn(parser);
        return false;
      }
    }
    else
    {
      // When checkSubType is set, a column name is refused once the reference already has a
      // nonzero subtype.
      if (checkSubType && reference.GetSubType() > (byte) 0)
      {
        this.ReportInvalidFormula(column, formula, parser);
        return false;
      }
      if (!reference.Parse(formula, column))
      {
        parser.adsn("Invalid ListObject refernece '" + column.bukn(formula));
        return false;
      }
    }
    return true;
  }

  /// <summary>
  /// The message is built with the token's text appended and passed to parser.adsp; callers then
  /// return false or null.
  /// </summary>
  private void ReportInvalidFormula(Token2 token, char[] formula, FormulaParser3 parser)
  {
    StringBuilder stringBuilder = new StringBuilder("Invalid ListObject formula'");
    token.AppendTo(formula, parser, stringBuilder);
    parser.adsp(stringBuilder);
  }

  private void ReportMissingColumn(FormulaParser3 parser) => parser.adsn("Can not get table column from table formula!");

  /// <summary>
  /// Recognises R/C-style references: 'r' and 'c', or 'z' and 's' when parser.byed is set, compared
  /// case-insensitively through | 32. It returns an encoded reference, or the sentinel when the
  /// text does not match. Numbers inside brackets are offsets from the current row adrq or column
  /// adrr. Offsets past the limit wrap: with MaxColumnIndex 16383 and adrr 16380, offset 5 gives
  /// 16385, then 16385 - 1 - 16383 = 1, and adrr 2 with offset -5 gives -3 + 1 + 16383 = 16381.
  /// </summary>
  public long ParseConstant(char[] formula, FormulaParser3 parser)
  {
    // The key must be EmptyVariant.ngn (no number), a numeric of kind 30, or a CellRefToken whose
    // bukq value is used.
    if (this.start == null || (object) this.key != (object) EmptyVariant.ngn && this.key.PeekByte != (byte) 30 && this.key.PeekByte != (byte) 255)
      return 13510798882111488L;
    if (this.start.PeekByte == (byte) 255)
    {
      CellRefToken token = (CellRefToken) this.start;
      if (token.bukm(formula))
        return 13510798882111488L;
      // A start of two or more characters may not have a suffix and must begin with the row
      // letter.
      if (token.buko() > 1)
      {
        if (this.suffix != null)
          return 13510798882111488L;
        if (((int) formula[token.bukm()] | 32 /*0x20*/) != (parser.byed ? 122 : 114))
          return 13510798882111488L;
        // Exactly two characters, as in "RC[k]", keep the current row and take the column from the
        // key.
        if (token.buko() == 2)
        {
          if (((int) formula[token.bukm() + 1] | 32 /*0x20*/) != (parser.byed ? 115 : 99))
            return 13510798882111488L;
          int currentColumn;
          if ((object) this.key == (object) EmptyVariant.ngn)
          {
            currentColumn = parser.adrr;
          }
          else
          {
            if (this.key.PeekByte == (byte) 30)
            {
              currentColumn = ((NumericExpression) this.key).ToInt();
            }
            else
            {
              NumericExpression value = ((CellRefToken) this.key).bukq(formula);
              if (value == null)
                return 13510798882111488L;
              currentColumn = value.ToInt();
            }
            if (currentColumn > parser.MaxColumnIndex || currentColumn < -parser.MaxColumnIndex)
              return 13510798882111488L;
            currentColumn += parser.adrr;
            if (currentColumn >= 0)
            {
              if (currentColumn > parser.MaxColumnIndex)
              {
                --currentColumn;
                currentColumn -= parser.MaxColumnIndex;
              }
            }
            else
            {
              ++currentColumn;
              currentColumn += parser.MaxColumnIndex;
            }
          }
          return CellRefFactory.EncodeCellRef(parser.adrq, true, currentColumn, true);
        }
        // Longer starts such as "R12C" are capped at 7 or 9 characters depending on
        // IsLegacyFormat, and must end with the column letter.
        if (token.buko() > (parser.IsLegacyFormat ? 7 : 9))
          return 13510798882111488L;
        int last = token.bukm() + token.buko() - 1;
        if (((int) formula[last] | 32 /*0x20*/) != (parser.byed ? 115 : 99))
          return 13510798882111488L;
        // The digits between the two letters are a 1-based row, so "R12C" gives row 11, and values
        // outside 0 to MaxRowIndex are rejected.
        int row = 0;
        for (int position = token.bukm() + 1; position < last; ++position)
        {
          char ch = formula[position];
          if (ch < '0' || ch > '9')
            return 13510798882111488L;
          row *= 10;
          row += (int) ch - 48 /*0x30*/;
        }
        --row;
        if (row < 0 || row > parser.MaxRowIndex)
          return 13510798882111488L;
        int column;
        if ((object) this.key == (object) EmptyVariant.ngn)
        {
          column = parser.adrr;
        }
        else
        {
          if (this.key.PeekByte == (byte) 30)
          {
            column = ((NumericExpression) this.key).ToInt();
          }
          else
          {
            NumericExpression value = ((CellRefToken) this.key).bukq(formula);
            if (value == null)
              return 13510798882111488L;
            column = value.ToInt();
          }
          if (column > parser.MaxColumnIndex || column < -parser.MaxColumnIndex)
            return 13510798882111488L;
          column += parser.adrr;
          if (column >= 0)
          {
            if (column > parser.MaxColumnIndex)
            {
              --column;
              column -= parser.MaxColumnIndex;
            }
          }
          else
          {
            ++column;
            column += parser.MaxColumnIndex;
          }
        }
        return CellRefFactory.EncodeCellRef(row, false, column, true);
      }
      // A single-character row letter, as in "R[k]", takes the row from the key the same way a
      // column is taken elsewhere.
      if (((int) formula[token.bukm()] | 32 /*0x20*/) == (parser.byed ? 122 : 114))
      {
        int row;
        if ((object) this.key == (object) EmptyVariant.ngn)
        {
          row = parser.adrq;
        }
        else
        {
          if (this.key.PeekByte == (byte) 30)
          {
            row = ((NumericExpression) this.key).ToInt();
          }
          else
          {
            NumericExpression value = ((CellRefToken) this.key).bukq(formula);
            if (value == null)
              return 13510798882111488L;
            row = value.ToInt();
          }
          if (row > parser.MaxRowIndex || row < -parser.MaxRowIndex)
            return 13510798882111488L;
          row += parser.adrq;
          if (row >= 0)
          {
            if (row > parser.MaxRowIndex)
            {
              --row;
              row -= parser.MaxRowIndex;
            }
          }
          else
          {
            ++row;
            row += parser.MaxRowIndex;
          }
        }
        // Without a suffix the result is a whole-row reference.
        if (this.suffix == null)
          return CellRefFactory.EncodeRowRef(row, true);
        if (this.suffix.PeekByte != (byte) 255)
          return 13510798882111488L;
        token = (CellRefToken) this.suffix;
        if (((int) formula[token.bukm()] | 32 /*0x20*/) != (parser.byed ? 115 : 99))
          return 13510798882111488L;
        // A bare column letter suffix uses the current column; a longer one holds a 1-based column
        // number, so "C5" gives column 4.
        if (token.buko() == 1)
          return CellRefFactory.EncodeCellRef(row, true, parser.adrr, true);
        if (token.buko() > (parser.IsLegacyFormat ? 4 : 6))
          return 13510798882111488L;
        int number = 0;
        int end = token.bukm() + token.buko();
        for (int position = token.bukm() + 1; position < end; ++position)
        {
          char ch = formula[position];
          if (ch < '0' || ch > '9')
            return 13510798882111488L;
          number *= 10;
          number += (int) ch - 48 /*0x30*/;
        }
        int column = number - 1;
        if (column < 0 || column > parser.MaxColumnIndex)
          return 13510798882111488L;
        return CellRefFactory.EncodeCellRef(row, true, column, false);
      }
      // A single column letter with no suffix gives a whole-column reference, at the current
      // column when the key is empty.
      if (((int) formula[token.bukm()] | 32 /*0x20*/) == (parser.byed ? 115 : 99))
      {
        if (this.suffix != null)
          return 13510798882111488L;
        if ((object) this.key == (object) EmptyVariant.ngn)
          return CellRefFactory.EncodeColumnRef(parser.adrr, true);
        int offset;
        if (this.key.PeekByte == (byte) 30)
        {
          offset = ((NumericExpression) this.key).ToInt();
        }
        else
        {
          NumericExpression value = ((CellRefToken) this.key).bukq(formula);
          if (value == null)
            return 13510798882111488L;
          offset = value.ToInt();
        }
        if (offset > parser.MaxColumnIndex || offset < -parser.MaxColumnIndex)
          return 13510798882111488L;
        int column = offset + parser.adrr;
        if (column >= 0)
        {
          if (column > parser.MaxColumnIndex)
          {
            --column;
            column -= parser.MaxColumnIndex;
          }
        }
        else
        {
          ++column;
          column += parser.MaxColumnIndex;
        }
        return CellRefFactory.EncodeColumnRef(column, true);
      }
    }
    else if (this.start.PeekByte == (byte) 253 && this.suffix == null)
    {
      // The nested form "R[a]C[b]" arrives as a nested node with start "R", key a and suffix "C",
      // followed by the outer key b. Row a and column b are then resolved as above.
      StructuredReference nested = (StructuredReference) this.start;
      if (nested.start == null || nested.suffix == null || nested.start.PeekByte != (byte) 255 || nested.suffix.PeekByte != (byte) 255 || (object) nested.key != (object) EmptyVariant.ngn && nested.key.PeekByte != (byte) 30 && nested.key.PeekByte != (byte) 255)
        return 13510798882111488L;
      CellRefToken token = (CellRefToken) nested.start;
      if (token.buko() != 1 || token.bukm(formula) || ((int) formula[token.bukm()] | 32 /*0x20*/) != (parser.byed ? 122 : 114))
        return 13510798882111488L;
      token = (CellRefToken) nested.suffix;
      if (token.buko() != 1 || token.bukm(formula) || ((int) formula[token.bukm()] | 32 /*0x20*/) != (parser.byed ? 115 : 99))
        return 13510798882111488L;
      int row;
      if ((object) nested.key == (object) EmptyVariant.ngn)
      {
        row = parser.adrq;
      }
      else
      {
        if (nested.key.PeekByte == (byte) 30)
        {
          row = ((NumericExpression) nested.key).ToInt();
        }
        else
        {
          NumericExpression value = ((CellRefToken) nested.key).bukq(formula);
          if (value == null)
            return 13510798882111488L;
          row = value.ToInt();
        }
        if (row > parser.MaxRowIndex || row < -parser.MaxRowIndex)
          return 13510798882111488L;
        row += parser.adrq;
        if (row >= 0)
        {
          if (row > parser.MaxRowIndex)
          {
            --row;
            row -= parser.MaxRowIndex;
          }
        }
        else
        {
          ++row;
          row += parser.MaxRowIndex;
        }
      }
      if ((object) this.key == (object) EmptyVariant.ngn)
        return CellRefFactory.EncodeCellRef(row, true, parser.adrr, true);
      int offset;
      if (this.key.PeekByte == (byte) 30)
      {
        offset = ((NumericExpression) this.key).ToInt();
      }
      else
      {
        NumericExpression value = ((CellRefToken) this.key).bukq(formula);
        if (value == null)
          return 13510798882111488L;
        offset = value.ToInt();
      }
      if (offset > parser.MaxColumnIndex || offset < -parser.MaxColumnIndex)
        return 13510798882111488L;
      int column = offset + parser.adrr;
      if (column >= 0)
      {
        if (column > parser.MaxColumnIndex)
        {
          --column;
          column -= parser.MaxColumnIndex;
        }
      }
      else
      {
        ++column;
        column += parser.MaxColumnIndex;
      }
      return CellRefFactory.EncodeCellRef(row, true, column, true);
    }
    // Any other start kind, or a single-letter start that is neither letter, is not a constant.
    return 13510798882111488L;
  }

  /// <summary>
  /// Writes the index prefix through BitOps.awxg, then start, "[key]" and suffix, which round-trips
  /// the formula text.
  /// </summary>
  public override void AppendTo(char[] formula, FormulaParser3 parser, StringBuilder builder)
  {
    if (this.index != 0)
      BitOps.awxg(this.index, builder);
    if (this.start != null)
      this.start.AppendTo(formula, parser, builder);
    builder.Append('[');
    this.key.AppendTo(formula, parser, builder);
    builder.Append(']');
    if (this.suffix == null)
      return;
    this.suffix.AppendTo(formula, parser, builder);
  }

  /// <summary>
  /// This overload places the suffix before the closing bracket, and writes key through its object
  /// ToString instead of its AppendTo.
  /// </summary>
  public override void AppendTo(StringBuilder builder)
  {
    if (this.index != 0)
      BitOps.awxg(this.index, builder);
    if (this.start != null)
      this.start.AppendTo(builder);
    builder.Append('[');
    builder.Append((object) this.key);
    if (this.suffix != null)
      this.suffix.AppendTo(builder);
    builder.Append(']');
  }
}
