/*
 * Converts a worksheet formula stored as a postfix byte token stream into infix text starting with
 * '=', and can also render an already parsed FormulaNode2 tree the same way. ParseFormula reads
 * the tokens left to right. Each operand is appended to a shared StringBuilder, and the operand's
 * start offset is pushed onto a mark stack. Operator and function tokens then insert their text at
 * the recorded offsets and collapse the marks, so the text comes out in infix order without
 * building a tree. Cell, area, name and external-reference tokens are formatted by the Append
 * helpers, which look up sheets, names and links through the WorksheetCollection. Array constants
 * and some extended tokens read their payload from a region after the tokens through the
 * dataOffset cursor.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells;

/// <summary>
/// Each ParseFormula call overwrites the builder, formulaBytes and dataOffset fields. The result
/// must therefore be taken from the return value before the next call on the same instance.
/// </summary>
internal sealed class FormulaTextWriter
{
    /// <summary>
    /// BuildSheetMap sets this to 1 and ResetSheetMap sets it to 0. In mode 1, external workbooks
    /// are written as bracketed numbers from externalBookNumbers, and some names get a table-string
    /// prefix. In mode 0, file names or link targets are written instead. The value is also passed
    /// on to NameFormatter2 and ExpressionResolver2.
    /// </summary>
    internal int ReferenceMode;

    /// <summary>
    /// Maps an external link index (a boxed int key) to the number written between brackets in
    /// indexed mode. Only BuildSheetMap fills it. A link without an entry reads back as null from
    /// the Hashtable, and callers treat that as having no book number.
    /// </summary>
    private Hashtable externalBookNumbers;
    /// <summary>
    /// Text target for ParseFormula and for the helpers that write to this field instead of to an
    /// output parameter. ParseFormula replaces it with a new builder of capacity 256 on every call.
    /// </summary>
    private StringBuilder builder;
    /// <summary>
    /// Supplies the workbook, extern sheets, external links, worksheets and defined names to every
    /// lookup. Dispose sets it to null, after which any such lookup throws NullReferenceException.
    /// </summary>
    [FieldFlag]
    internal WorksheetCollection worksheets;
    /// <summary>
    /// Handed to ExpressionResolver2 when an extended token is resolved. This class only reads it,
    /// and Dispose clears it.
    /// </summary>
    [FieldFlag]
    private Cell cell;
    /// <summary>
    /// Length in bytes of the token stream for the current ParseFormula call. It is 0 when the
    /// stream runs to the end of the buffer.
    /// </summary>
    private int formulaLength;

    /// <summary>
    /// Cursor into the data that follows the token stream, where array constants and extended-token
    /// payloads are stored one after another. ParseFormula sets its start, and AppendArrayConstant
    /// and ReadExtendedToken advance it. These payloads must therefore be consumed in the same
    /// order as their tokens.
    /// </summary>
    protected int dataOffset;

    /// <summary>
    /// The buffer ParseFormula is reading. ResolveSheetName reads sheet references from it, so it
    /// only holds meaningful data during or after a ParseFormula call.
    /// </summary>
    protected byte[] formulaBytes;

    /// <summary>
    /// The builder created here only matters if a helper appends before the first ParseFormula
    /// call. The collection must be non-null for any formatting to work.
    /// </summary>
    internal FormulaTextWriter(WorksheetCollection collection)
    {
        builder = new StringBuilder();
        worksheets = collection;
    }

    /// <summary>
    /// Releases the references to workbook data, the link map, the cell and the builder. Any later
    /// call that reaches worksheets or builder throws NullReferenceException.
    /// </summary>
    internal void Dispose()
    {
      worksheets = null;
      externalBookNumbers = null;
      cell = null;
      builder = null;
      System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Bit 0x80 of a reference's flag byte marks the row as relative. The Append helpers write '$'
    /// before the row only when this bit is clear.
    /// </summary>
    internal static bool IsRowRelative(byte flags)
    {
      return ((int) flags & 128 /*0x80*/) != 0;
    }

    /// <summary>
    /// Bit 0x40 marks the column as relative. It drives the '$' before the column in the same way.
    /// </summary>
    internal static bool IsColumnRelative(byte flags)
    {
      return ((int) flags & 64 /*0x40*/) != 0;
    }

    /// <summary>
    /// Switches to indexed mode and numbers the external workbooks. For other formats, internal
    /// links and links whose target is null or blank are skipped, and the rest are numbered
    /// consecutively. Example: links [internal, a, blank, b] give index 1 → 1 and index 3 → 3 + 1 -
    /// 2 = 2, while indexes 0 and 2 get no entry.
    /// </summary>
    internal void BuildSheetMap()
    {
      this.ReferenceMode = 1;
      this.externalBookNumbers = new Hashtable();
      int index;
      // Xlsb keeps positional numbering, so link i always maps to i + 1, including internal or
      // blank links.
      if (this.worksheets.GetWorkbook().FileFormat == FileFormatType.Xlsb)
      {
        for (index = 0; index < this.worksheets.GetExternalLinks().Count; ++index)
          this.externalBookNumbers.Add((object) index, (object) (index + 1));
      }
      else
      {
        // Counts the links left out so far. Subtracting it keeps the numbers of the remaining
        // links consecutive, starting at 1.
        int skipped = 0;
        for (int linkIndex = 0; linkIndex < this.worksheets.GetExternalLinks().Count; ++linkIndex)
        {
          ExternalLink link = this.worksheets.GetExternalLinks()[linkIndex];
          if (link.IsInternal())
          {
            ++skipped;
          }
          else
          {
            if (link.GetLinkTarget() == null || link.GetLinkTarget().Trim() == string.Empty)
              ++skipped;
            else
              this.externalBookNumbers.Add((object) linkIndex, (object) (linkIndex + 1 - skipped));
          }
        }
      }
    }

    /// <summary>
    /// Returns to file-name mode and discards the map. BuildSheetMap must be called again before
    /// indexed output can be produced.
    /// </summary>
    internal void ResetSheetMap()
    {
      this.ReferenceMode = 0;
      this.externalBookNumbers = null;
    }

    private bool IsIndexedMode()
    {
      return this.ReferenceMode == 1;
    }

    /// <summary>
    /// Formats an external-name token body: a 16-bit extern-sheet index followed by a 32-bit
    /// one-based name index. The text goes into the builder field, which is the builder
    /// ParseFormula passes in.
    /// </summary>
    internal void AppendExternalReference(StringBuilder output, byte[] data, int offset)
    {
      int sheetRef = BitConverter.ToUInt16(data, offset);
      ArrayCellInfo externSheet = this.worksheets.GetExternSheets()[sheetRef];
      // A missing or deleted extern-sheet entry cannot be resolved. The reference is written as
      // the same error text used for other unresolvable references, and the name index is never
      // read.
      if (externSheet == null || externSheet.IsDeleted())
      {
        this.builder.Append(StringTable.GetString(-301374369));
      }
      else
      {
        int linkIndex = externSheet.LinkIndex;
        ExternalLink link = null;
        // A link index beyond the link list, or a link that refers to this workbook, leaves link
        // null. The name is then looked up among the workbook's own defined names.
        if (this.worksheets.GetExternalLinks() != null && linkIndex < this.worksheets.GetExternalLinks().Count)
        {
          link = this.worksheets.GetExternalLinks()[linkIndex];
          if (link.IsInternal())
            link = null;
        }
        // The name index follows the two-byte sheet index. It is one-based, hence nameIndex - 1 in
        // every lookup below.
        offset += 2;
        int nameIndex = BitConverter.ToInt32(data, offset);
        if (link == null)
        {
          Name name = this.worksheets.DefinedNames[nameIndex - 1];
          // SheetIndex 0 means the name has no sheet scope. In indexed mode a fixed table-string
          // prefix is written. Otherwise, when the workbook has a file name, that name comes
          // first, quoted if it could be read as a cell address, followed by '!'.
          if (name.SheetIndex == 0)
          {
            if (this.ReferenceMode == 1)
              this.builder.Append(StringTable.GetString(-301461500));
            else if (!StringUtilities.IsNullOrEmpty(this.worksheets.GetWorkbook().FileName))
            {
              string fileName = ExtensionParser.GetFileName(this.worksheets.GetWorkbook().FileName);
              if (SheetHelpers.IsCellAddressLike(fileName))
                this.builder.Append('\'' + fileName + '\'');
              else
                this.builder.Append(fileName);
              this.builder.Append('!');
            }
            this.builder.Append(name.Text);
            return;
          }
          // Sheet-scoped names get a sheet prefix from NameFormatter2, built with the current mode
          // and book map. In indexed mode, one specific formatted result is replaced by the error
          // text and the name text is not written.
          string sheetName = NameFormatter2.FormatSheetReference(sheetRef, this.worksheets, this.ReferenceMode, this.externalBookNumbers);
          if (this.ReferenceMode == 1 && sheetName == StringTable.GetString(-301461391))
          {
            this.builder.Append(StringTable.GetString(-301374369));
            return;
          }
          this.builder.Append(sheetName + StringTable.GetString(-301352893) + name.Text);
          return;
        }
        // Add-in names are written in upper case. In indexed mode a table-string prefix is added
        // only when FunctionDescriptor reports that the function text requires one.
        if (link.IsAddIn())
        {
          CellFormulaRecord addInRecord = (CellFormulaRecord) link.GetLinks()[nameIndex - 1];
          if (this.ReferenceMode == 1)
          {
            if (FunctionDescriptor.RequiresPrefix(addInRecord.GetText()))
              this.builder.Append(StringTable.GetString(-301461487));
          }
          this.builder.Append(addInRecord.GetText().ToUpper());
        }
        else
        {
          // Workbook and OLE links can carry sheet names. The extern sheet's SheetIndex selects
          // one only when it lies inside the array; otherwise the name is written without a sheet.
          if (link.GetSourceKind() == AddInKind.Workbook || link.GetSourceKind() == AddInKind.OLELink)
          {
            string linkSheet = null;
            if (link.GetSheetNames() != null)
            {
              int sheetIndex = externSheet.SheetIndex;
              if (sheetIndex >= 0 && sheetIndex < link.GetSheetNames().Length)
                linkSheet = link.GetSheetNames()[sheetIndex];
            }
            bool appendSeparator = true;
            // Indexed mode writes [n] using the number from BuildSheetMap, followed by the sheet
            // name. The whole prefix is wrapped in single quotes when the sheet name looks like a
            // reference. With neither a number nor a sheet there is nothing to qualify, so the '!'
            // is suppressed as well.
            if (this.ReferenceMode == 1)
            {
              if (this.externalBookNumbers[(object) linkIndex] != null || linkSheet != null)
              {
                bool quoteSheet = linkSheet != null && SheetHelpers.LooksLikeReference(linkSheet);
                if (quoteSheet)
                  this.builder.Append('\'');
                this.builder.Append('[');
                this.builder.Append(this.externalBookNumbers[(object) linkIndex]);
                this.builder.Append(']');
                if (linkSheet != null)
                  this.builder.Append(linkSheet);
                if (quoteSheet)
                  this.builder.Append('\'');
              }
              else
                appendSeparator = false;
            }
            else if (linkSheet == null && StringUtilities.IsNullOrEmpty(link.GetLinkTarget()))
            {
              // In non-indexed mode, with no sheet and no link target, the name is likewise
              // written without a qualifier.
              appendSeparator = false;
            }
            else
            {
              // Otherwise the target is written quoted, as 'target' or '[target]sheet'. Before it
              // is appended, one table string inside the target is replaced by another.
              this.builder.Append('\'');
              if (linkSheet != null)
                this.builder.Append('[');
              string target = link.GetLinkTarget().Replace(StringTable.GetString(-301356183), StringTable.GetString(-301360243));
              this.builder.Append(target);
              if (linkSheet != null)
              {
                this.builder.Append(']');
                this.builder.Append(linkSheet);
              }
              this.builder.Append('\'');
            }
            if (appendSeparator)
              this.builder.Append('!');
            CellFormulaRecord record = (CellFormulaRecord) link.GetLinks()[nameIndex - 1];
            // The external name is quoted when its text could be read as a cell address, which
            // keeps it distinct from a reference.
            bool quoteName = record.GetText() != null && SheetHelpers.IsCellAddressLike(record.GetText());
            if (quoteName)
              this.builder.Append('\'');
            this.builder.Append(record.GetText());
            if (quoteName)
              this.builder.Append('\'');
          }
          else
          {
            // Only DDE links are handled past this point. Links of any other source kind produce
            // no text for this token.
            if (link.GetSourceKind() != AddInKind.DDELink)
              return;
            // A DDE prefix is either the bracketed book number (indexed mode) or the two
            // SplitReference parts joined with '|'. Then come '!' and the item text, uppercased
            // and quoted.
            if (this.ReferenceMode == 1)
            {
              this.builder.Append('[');
              this.builder.Append(this.externalBookNumbers[(object) linkIndex]);
              this.builder.Append(']');
            }
            else
            {
              // parts[0] and parts[1] are both read, so SplitReference has to return at least two
              // entries for this branch to succeed.
              string[] parts = link.SplitReference();
              this.builder.Append(parts[0]);
              this.builder.Append('|');
              this.builder.Append(parts[1]);
            }
            this.builder.Append('!');
            CellFormulaRecord ddeRecord = (CellFormulaRecord) link.GetLinks()[nameIndex - 1];
            this.builder.Append('\'');
            this.builder.Append(ddeRecord.GetText().ToUpper());
            this.builder.Append('\'');
          }
        }
      }
    }

    /// <summary>
    /// Writes a defined-name token body: a 32-bit one-based index into DefinedNames. An index past
    /// the end writes a table-string placeholder instead of throwing. For example, with 3 names, a
    /// stored value of 4 gives index 3 and the placeholder.
    /// </summary>
    internal void AppendDefinedName(StringBuilder output, byte[] data, int offset)
    {
      int index = BitConverter.ToInt32(data, offset) - 1;
      if (index >= this.worksheets.DefinedNames.Count)
      {
        output.Append(StringTable.GetString(-301374459));
      }
      else
      {
        string text = this.worksheets.DefinedNames[index].Text;
        // In indexed mode, two particular name texts are written with a table-string prefix. Every
        // other name is written as stored.
        if (this.IsIndexedMode() && (text == StringTable.GetString(-301461394) || text == StringTable.GetString(-301461423)))
          output.Append(StringTable.GetString(-301463779));
        output.Append(text);
      }
    }

    /// <summary>
    /// Renders a FormulaNode2 tree instead of a byte stream. Each node's first data byte is its
    /// token code, operators take their text from the node, and children are rendered recursively
    /// with the same anchor row, column and flag. No mark stack is needed, because the tree already
    /// gives the operand order.
    /// </summary>
    internal void AppendToken(StringBuilder output, FormulaNode2 node, int row, int column, bool flag)
    {
      int position = 0;
      byte[] bytes = node.GetData();
      byte token = bytes[0];
      // Codes from 32 upward come in groups of three that differ by 0x20, such as 36, 68 and 100.
      // Each group is treated identically here and in ParseFormula.
      switch (token)
      {
        // Binary operators write the left child, then the operator text from the node, then the
        // right child. No parentheses are added; grouping only appears where a code 21 node wraps
        // a child.
        case 3:
        case 4:
        case 5:
        case 6:
        case 7:
        case 8:
        case 9:
        case 10:
        case 11:
        case 12:
        case 13:
        case 14:
        case 15:
        case 16 /*0x10*/:
        case 17:
          this.AppendToken(output, (FormulaNode2) node.GetChildren()[0], row, column, flag);
          output.Append(node.GetText());
          this.AppendToken(output, (FormulaNode2) node.GetChildren()[1], row, column, flag);
          break;
        // Prefix operators write their text before the single child.
        case 18:
        case 19:
          output.Append(node.GetText());
          this.AppendToken(output, (FormulaNode2) node.GetChildren()[0], row, column, flag);
          break;
        // Code 20 is postfix: the node text follows the child.
        case 20:
          this.AppendToken(output, (FormulaNode2) node.GetChildren()[0], row, column, flag);
          output.Append(node.GetText());
          break;
        case 21:
          output.Append('(');
          this.AppendToken(output, (FormulaNode2) node.GetChildren()[0], row, column, flag);
          output.Append(')');
          break;
        // String literal: a 16-bit character count at byte 1, followed by that many UTF-16LE
        // characters. The text passes through a table-string replacement before it is quoted. Any
        // failed read, such as a count running past the data, is rethrown as a formula
        // CellsException.
        case 23:
          try
          {
            int textStart = position + 1;
            ushort textLength = BitConverter.ToUInt16(bytes, textStart);
            output.Append('"');
            if ((int) textLength > 0)
            {
              string text = Encoding.Unicode.GetString(bytes, textStart + 2, 2 * (int) textLength);
              text = text.Replace(StringTable.GetString(-301352431), StringTable.GetString(-301352354));
              output.Append(text);
            }
            output.Append('"');
            break;
          }
          catch
          {
            throw new CellsException(ExceptionType.Formula, StringTable.GetString(-301461338));
          }
        // ReadExtendedToken decodes the token starting at position 0 and may also advance the
        // shared dataOffset cursor.
        case 24:
          string extended = this.ReadExtendedToken(bytes, ref position, row, column, flag);
          output.Append(extended);
          break;
        // Attribute nodes produce text only when they carry both text and at least one child. The
        // children are written inside parentheses, with no separator appended here.
        case 25:
          if (node.GetText() != null && node.GetChildren().Count > 0)
          {
            output.Append(node.GetText());
            output.Append('(');
            for (int index = 0; index < node.GetChildren().Count; ++index)
              this.AppendToken(output, (FormulaNode2) node.GetChildren()[index], row, column, flag);
            output.Append(')');
            break;
          }
          break;
        // Error constant: byte 1 is an error code that ErrorValue converts to text.
        case 28:
          output.Append(ErrorValue.GetText(bytes[position + 1]));
          break;
        // Boolean constant: byte 1 equal to 0 selects one table string, and any other value
        // selects the other.
        case 29:
          if (bytes[position + 1] == (byte) 0)
          {
            output.Append(StringTable.GetString(-301351972));
            break;
          }
          output.Append(StringTable.GetString(-301351961));
          break;
        // Unsigned 16-bit integer constant, so values range from 0 to 65535.
        case 30:
          ushort integer = BitConverter.ToUInt16(bytes, position + 1);
          output.Append(NumberFormatter.FormatInteger((int) integer));
          break;
        // Values at or above 1E+21, or with magnitude at most 1E-21 (including 0), go through
        // NumberFormatter.FormatDouble. The rest use DoubleFormatter.Format. A negative value such
        // as -5E+22 is below 1E+21 and has magnitude above 1E-21, so it takes the DoubleFormatter
        // path.
        case 31:
          double number = BitConverter.ToDouble(bytes, position + 1);
          if (number >= 1E+21 || Math.Abs(number) <= 1E-21)
          {
            output.Append(NumberFormatter.FormatDouble(number));
            break;
          }
          output.Append(DoubleFormatter.Format(number));
          break;
        // Array constants arrive already decoded as an object[][] in the first child. Values are
        // separated by ',' within a row and ';' between rows. Doubles use DoubleFormatter and
        // other values use ToString, while null entries leave an empty slot. A 2x2 array therefore
        // prints as {a,b;c,d}.
        case 32:
        case 64:
        case 96:
          object[][] values = node.GetChildren() == null || node.GetChildren().Count <= 0 ? (object[][]) null : (object[][]) node.GetChildren()[0];
          output.Append('{');
          for (int rowIndex = 0; rowIndex < values.Length; ++rowIndex)
          {
            for (int columnIndex = 0; columnIndex < values[rowIndex].Length; ++columnIndex)
            {
              if (values[rowIndex][columnIndex] != null)
              {
                if (values[rowIndex][columnIndex] is double)
                  output.Append(DoubleFormatter.Format((double) values[rowIndex][columnIndex]));
                else
                  output.Append(values[rowIndex][columnIndex].ToString());
              }
              if (columnIndex != values[rowIndex].Length - 1)
                output.Append(',');
            }
            if (rowIndex != values.Length - 1)
              output.Append(';');
          }
          output.Append('}');
          break;
        // Function calls write the node text, then all children inside parentheses, with no
        // separator appended here.
        case 33:
        case 34:
        case 65:
        case 66:
        case 97:
        case 98:
          output.Append(node.GetText());
          output.Append('(');
          for (int index = 0; index < node.GetChildren().Count; ++index)
            this.AppendToken(output, (FormulaNode2) node.GetChildren()[index], row, column, flag);
          output.Append(')');
          break;
        // Name, cell and area bodies start right after the code byte, so the helpers receive
        // position + 1, which is 1.
        case 35:
        case 67:
        case 99:
          this.AppendDefinedName(output, bytes, position + 1);
          break;
        case 36:
        case 68:
        case 100:
          this.AppendCell(output, bytes, position + 1);
          break;
        case 37:
        case 69:
        case 101:
          this.AppendArea(output, bytes, position + 1);
          break;
        // The code 41 group produces no text.
        case 41:
        case 73:
        case 105:
          break;
        // Reference errors are written as the shared error text.
        case 42:
        case 74:
        case 106:
          output.Append(StringTable.GetString(-301374369));
          break;
        // Relative cell references are resolved against the row and column passed into this call.
        case 44:
        case 76:
        case 108:
          this.AppendRelativeCell(output, bytes, position + 1, row, column);
          break;
        case 45:
        case 77:
        case 109:
          this.AppendArea(output, bytes, position + 1);
          break;
        // External name: uses the same lookup as AppendExternalReference, but writes to output and
        // applies its own quoting rules. A name without a link resolves through DefinedNames. A
        // sheet-scoped name uses the worksheet at SheetIndex - 1.
        case 57:
        case 89:
        case 121:
          int sheetRefPosition = position + 1;
          int sheetRef = (int) BitConverter.ToUInt16(bytes, sheetRefPosition);
          ArrayCellInfo externSheet = this.worksheets.GetExternSheets()[sheetRef];
          int linkIndex = externSheet.LinkIndex;
          ExternalLink link = null;
          if (this.worksheets.GetExternalLinks() != null && linkIndex < this.worksheets.GetExternalLinks().Count)
          {
            link = this.worksheets.GetExternalLinks()[linkIndex];
            if (link.IsInternal())
              link = null;
          }
          int nameIndex = BitConverter.ToInt32(bytes, sheetRefPosition + 2);
          if (link == null)
          {
            Name name = this.worksheets.DefinedNames[nameIndex - 1];
            if (name.SheetIndex == 0)
            {
              output.Append(name.Text);
              break;
            }
            string sheetName = this.worksheets[name.SheetIndex - 1].Name;
            // The sheet name is wrapped in a table string on both sides when it contains a space,
            // '-' or '&', when DoubleFormatter.NeedsQuotes says so, or when it parses as a cell
            // reference.
            if (sheetName.IndexOf(' ') != -1 || sheetName.IndexOf('-') != -1 || sheetName.IndexOf('&') != -1 || DoubleFormatter.NeedsQuotes(sheetName) || CellReferenceParser.IsValidReference(sheetName))
              sheetName = StringTable.GetString(-301356183) + sheetName + StringTable.GetString(-301356183);
            output.Append(sheetName + StringTable.GetString(-301352893) + name.Text);
            break;
          }
          // Add-in names are uppercased here without the prefix check that AppendExternalReference
          // performs.
          if (link.IsAddIn())
          {
            CellFormulaRecord addInRecord = (CellFormulaRecord) link.GetLinks()[nameIndex - 1];
            output.Append(addInRecord.GetText().ToUpper());
            break;
          }
          // Only workbook links are qualified here, not OLE links. The target is written without
          // any replacement, and the external name is uppercased and never quoted.
          if (link.GetSourceKind() == AddInKind.Workbook)
          {
            string linkSheet = null;
            if (link.GetSheetNames() != null)
            {
              int sheetIndex = externSheet.SheetIndex;
              if (sheetIndex >= 0 && sheetIndex < link.GetSheetNames().Length)
                linkSheet = link.GetSheetNames()[sheetIndex];
            }
            if (this.ReferenceMode == 1)
            {
              bool quoteSheet = linkSheet != null && SheetHelpers.LooksLikeReference(linkSheet);
              if (quoteSheet)
                output.Append('\'');
              output.Append('[');
              output.Append(this.externalBookNumbers[(object) linkIndex]);
              output.Append(']');
              if (linkSheet != null)
                output.Append(linkSheet);
              if (quoteSheet)
                output.Append('\'');
            }
            else
            {
              output.Append('\'');
              if (linkSheet != null)
                output.Append('[');
              output.Append(link.GetLinkTarget());
              if (linkSheet != null)
              {
                output.Append(']');
                output.Append(linkSheet);
              }
              output.Append('\'');
            }
            output.Append('!');
            CellFormulaRecord record = (CellFormulaRecord) link.GetLinks()[nameIndex - 1];
            output.Append(record.GetText().ToUpper());
            break;
          }
          // DDE names follow the same prefix rules as AppendExternalReference. Any other link kind
          // ends the token with no text.
          if (link.GetSourceKind() == AddInKind.DDELink)
          {
            if (this.ReferenceMode == 1)
            {
              output.Append('[');
              output.Append(this.externalBookNumbers[(object) linkIndex]);
              output.Append(']');
            }
            else
            {
              string[] parts = link.SplitReference();
              output.Append(parts[0]);
              output.Append('|');
              output.Append(parts[1]);
            }
            output.Append('!');
            CellFormulaRecord ddeRecord = (CellFormulaRecord) link.GetLinks()[nameIndex - 1];
            output.Append('\'');
            output.Append(ddeRecord.GetText().ToUpper());
            output.Append('\'');
            break;
          }
          break;
        // 3D cell: a 16-bit sheet reference, then a cell body at byte 3. A prefix that begins with
        // '#' is an error text, so nothing follows the '!' in that case.
        case 58:
        case 90:
        case 122:
          int cellSheetPosition = position + 1;
          string cellPrefix = NameFormatter2.FormatSheetReference((int) BitConverter.ToUInt16(bytes, cellSheetPosition), this.worksheets, this.ReferenceMode, this.externalBookNumbers);
          output.Append(cellPrefix);
          output.Append('!');
          if (cellPrefix[0] != '#')
          {
            this.AppendCell(output, bytes, cellSheetPosition + 2);
            break;
          }
          break;
        // 3D area: same rule, with an area body after the sheet reference.
        case 59:
        case 91:
        case 123:
          int areaSheetPosition = position + 1;
          string areaPrefix = NameFormatter2.FormatSheetReference((int) BitConverter.ToUInt16(bytes, areaSheetPosition), this.worksheets, this.ReferenceMode, this.externalBookNumbers);
          output.Append(areaPrefix);
          output.Append('!');
          if (areaPrefix[0] != '#')
          {
            this.AppendArea(output, bytes, areaSheetPosition + 2);
            break;
          }
          break;
        // 3D reference and area errors are written as the error text alone, with no sheet prefix.
        case 60:
        case 61:
        case 92:
        case 93:
        case 124:
        case 125:
          output.Append(StringTable.GetString(-301374369));
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Returns the formula text starting with '=', or null when code 1, code 2 or an unrecognised
    /// code is met. The start and length arguments choose the bytes to read. row and column anchor
    /// relative references when relative is true, and currentSheet suppresses the prefix for
    /// references to that sheet. extendedFlag is passed through to ReadExtendedToken.
    /// </summary>
    internal string ParseFormula(int start, int length, byte[] data, int row, int column, bool relative, bool extendedFlag, int currentSheet)
    {
      int position = start;
      this.formulaBytes = data;
      int end;
      // With a known length, bytes start to start + length are parsed and the trailing data begins
      // 4 bytes after the stream. For example, start 20 and length 10 give end 30 and dataOffset
      // 34.
      if (length != -1)
      {
        this.formulaLength = length;
        this.dataOffset = position + length + 4;
        end = position + length;
      }
      else if (position == -1)
      {
        // With length -1 and start -1, the buffer begins with a 32-bit stream length. A stored
        // value of 10 puts the tokens at bytes 4 to 13, sets end to 14 and dataOffset to 18.
        position = 4;
        this.formulaLength = BitConverter.ToInt32(this.formulaBytes, 0);
        this.dataOffset = position + this.formulaLength + 4;
        end = position + this.formulaLength;
      }
      else
      {
        // Otherwise the tokens run to the end of the buffer, no trailing-data region is assumed,
        // and dataOffset starts at 0.
        this.formulaLength = 0;
        this.dataOffset = 0;
        end = this.formulaBytes.Length;
      }
      // A new builder is created for each call. The helpers append to this field, so the result
      // has to be taken from the return value before the builder is reused.
      this.builder = new StringBuilder(256 /*0x0100*/);
      // Mark stack. Each operand pushes the builder length before writing its text, so every entry
      // is the start offset of a pending operand. Entries are in ascending order and the top is
      // always the newest operand. This is what lets operators insert at a recorded offset without
      // invalidating the marks below it.
      ArrayList marks = new ArrayList();
      int mark;
      string sheetName;
      while (position < end)
      {
        switch (this.formulaBytes[position])
        {
          // Codes 1 and 2 are not rendered as text; the whole formula returns null.
          case 1:
          case 2:
            return null;
          // Binary operator: the top mark is where the right operand starts. The operator is
          // inserted there and that mark is popped, leaving the left operand's mark as the start
          // of the combined expression. Example: integers 1 and 2 leave marks [0,1] and text 12;
          // inserting '+' at 1 gives 1+2 with marks [0].
          case 3:
            mark = (int) marks[marks.Count - 1];
            this.builder.Insert(mark, '+');
            marks.RemoveAt(marks.Count - 1);
            ++position;
            continue;
          case 4:
            mark = (int) marks[marks.Count - 1];
            this.builder.Insert(mark, '-');
            marks.RemoveAt(marks.Count - 1);
            ++position;
            continue;
          case 5:
            mark = (int) marks[marks.Count - 1];
            this.builder.Insert(mark, '*');
            marks.RemoveAt(marks.Count - 1);
            ++position;
            continue;
          case 6:
            mark = (int) marks[marks.Count - 1];
            this.builder.Insert(mark, '/');
            marks.RemoveAt(marks.Count - 1);
            ++position;
            continue;
          case 7:
            mark = (int) marks[marks.Count - 1];
            this.builder.Insert(mark, '^');
            marks.RemoveAt(marks.Count - 1);
            ++position;
            continue;
          case 8:
            mark = (int) marks[marks.Count - 1];
            this.builder.Insert(mark, '&');
            marks.RemoveAt(marks.Count - 1);
            ++position;
            continue;
          case 9:
            mark = (int) marks[marks.Count - 1];
            this.builder.Insert(mark, '<');
            marks.RemoveAt(marks.Count - 1);
            ++position;
            continue;
          case 10:
            mark = (int) marks[marks.Count - 1];
            // Codes 10, 12 and 14 to 17 insert a multi-character table string at the right
            // operand's start, in the same way as the single-character operators.
            this.builder.Insert(mark, StringTable.GetString(-301450335));
            marks.RemoveAt(marks.Count - 1);
            ++position;
            continue;
          case 11:
            mark = (int) marks[marks.Count - 1];
            this.builder.Insert(mark, '=');
            marks.RemoveAt(marks.Count - 1);
            ++position;
            continue;
          case 12:
            mark = (int) marks[marks.Count - 1];
            this.builder.Insert(mark, StringTable.GetString(-301450344));
            marks.RemoveAt(marks.Count - 1);
            ++position;
            continue;
          case 13:
            mark = (int) marks[marks.Count - 1];
            this.builder.Insert(mark, '>');
            marks.RemoveAt(marks.Count - 1);
            ++position;
            continue;
          case 14:
            mark = (int) marks[marks.Count - 1];
            this.builder.Insert(mark, StringTable.GetString(-301452268));
            marks.RemoveAt(marks.Count - 1);
            ++position;
            continue;
          case 15:
            mark = (int) marks[marks.Count - 1];
            this.builder.Insert(mark, StringTable.GetString(-301352415));
            marks.RemoveAt(marks.Count - 1);
            ++position;
            continue;
          case 16 /*0x10*/:
            mark = (int) marks[marks.Count - 1];
            this.builder.Insert(mark, StringTable.GetString(-301353964));
            marks.RemoveAt(marks.Count - 1);
            ++position;
            continue;
          case 17:
            mark = (int) marks[marks.Count - 1];
            this.builder.Insert(mark, StringTable.GetString(-301351153));
            marks.RemoveAt(marks.Count - 1);
            ++position;
            continue;
          // Prefix unary operators insert their text at the operand's start but keep its mark,
          // because the result is still one operand starting there.
          case 18:
            mark = (int) marks[marks.Count - 1];
            this.builder.Insert(mark, StringTable.GetString(-301418063));
            ++position;
            continue;
          case 19:
            mark = (int) marks[marks.Count - 1];
            this.builder.Insert(mark, StringTable.GetString(-301378435));
            ++position;
            continue;
          // Postfix '%' is appended after the last operand, and the mark stack is unchanged.
          case 20:
            this.builder.Append('%');
            ++position;
            continue;
          // Code 21 wraps the top operand: a table string is inserted before it and ')' is
          // appended after it. The mark stays as the start of the wrapped text.
          case 21:
            mark = (int) marks[marks.Count - 1];
            this.builder.Insert(mark, StringTable.GetString(-301355190));
            this.builder.Append(')');
            ++position;
            continue;
          // Code 22 pushes a mark without writing any text, so an empty operand occupies a stack
          // slot.
          case 22:
            marks.Add((object) this.builder.Length);
            ++position;
            continue;
          // String literal: a code byte, a 16-bit character count and that many UTF-16 characters.
          // A 3-character string consumes 1 + 2 + 6 = 9 bytes. Any failed read, such as a count
          // running past the buffer, becomes a formula CellsException.
          case 23:
            try
            {
              ++position;
              int textLength = BitConverter.ToUInt16(this.formulaBytes, position);
              marks.Add((object) this.builder.Length);
              this.builder.Append('"');
              if (textLength > 0)
              {
                string text = Encoding.Unicode.GetString(this.formulaBytes, position + 2, 2 * textLength);
                text = text.Replace(StringTable.GetString(-301352431), StringTable.GetString(-301352354));
                this.builder.Append(text);
              }
              this.builder.Append('"');
              position += 2 * textLength + 2;
            }
            catch
            {
              throw new CellsException(ExceptionType.Formula, StringTable.GetString(-301461338));
            }
            continue;
          // ReadExtendedToken advances position itself, and its text becomes one operand.
          case 24:
            string extended = this.ReadExtendedToken(this.formulaBytes, ref position, row, column, extendedFlag);
            marks.Add((object) this.builder.Length);
            this.builder.Append(extended);
            continue;
          // Attribute token: ProcessAttribute reads the sub-type byte and returns the position
          // after it and its payload. It may wrap the top operand but never pushes a mark.
          case 25:
            ++position;
            position = this.ProcessAttribute(this.formulaBytes, position, marks);
            continue;
          // Error constant, 2 bytes: the code and the error value.
          case 28:
            marks.Add((object) this.builder.Length);
            ++position;
            this.builder.Append(ErrorValue.GetText(this.formulaBytes[position]));
            ++position;
            continue;
          // Boolean constant, 2 bytes. A value of 0 selects one table string, and any other value
          // selects the other.
          case 29:
            ++position;
            marks.Add((object) this.builder.Length);
            if (this.formulaBytes[position] == (byte) 0)
              this.builder.Append(StringTable.GetString(-301351972));
            else
              this.builder.Append(StringTable.GetString(-301351961));
            ++position;
            continue;
          // Integer constant, 3 bytes: the code plus an unsigned 16-bit value.
          case 30:
            ushort integer = BitConverter.ToUInt16(this.formulaBytes, position + 1);
            marks.Add((object) this.builder.Length);
            this.builder.Append(NumberFormatter.FormatInteger((int) integer));
            position += 3;
            continue;
          // Double constant, 9 bytes. Values at or above 1E+21, or with magnitude at most 1E-21,
          // use NumberFormatter; all others use DoubleFormatter.
          case 31:
            double number = BitConverter.ToDouble(this.formulaBytes, position + 1);
            marks.Add((object) this.builder.Length);
            if (number >= 1E+21 || Math.Abs(number) <= 1E-21)
              this.builder.Append(NumberFormatter.FormatDouble(number));
            else
              this.builder.Append(DoubleFormatter.Format(number));
            position += 9;
            continue;
          // The array's values come from the trailing data through dataOffset, not from the token
          // itself, which occupies 15 bytes.
          case 32:
          case 64:
          case 96:
            this.AppendArrayConstant(this.formulaBytes, marks);
            position += 15;
            continue;
          // Fixed-argument function: the code plus a 16-bit function index, 3 bytes.
          // AppendFunction consumes the marks of its arguments.
          case 33:
          case 65:
          case 97:
            ++position;
            this.AppendFunction(this.formulaBytes, position, marks);
            position += 2;
            continue;
          // Variable-argument function: the code, an argument-count byte and a 16-bit index, 4
          // bytes.
          case 34:
          case 66:
          case 98:
            ++position;
            this.AppendVarFunction(this.formulaBytes, position, marks);
            position += 3;
            continue;
          // Defined name: the code plus a 32-bit index, 5 bytes.
          case 35:
          case 67:
          case 99:
            marks.Add((object) this.builder.Length);
            ++position;
            this.AppendDefinedName(this.builder, this.formulaBytes, position);
            position += 4;
            continue;
          // Cell: the code, a 32-bit row and a 16-bit column with flags, 7 bytes.
          case 36:
          case 68:
          case 100:
            marks.Add((object) this.builder.Length);
            ++position;
            this.AppendCell(this.builder, this.formulaBytes, position);
            position += 6;
            continue;
          // Area: the code, two 32-bit rows and two 16-bit columns, 13 bytes.
          case 37:
          case 69:
          case 101:
            marks.Add((object) this.builder.Length);
            ++position;
            this.AppendArea(this.builder, this.formulaBytes, position);
            position += 12;
            continue;
          // Tokens in the 38, 39 and 40 groups are skipped, 7 bytes each, without writing text or
          // pushing a mark.
          case 38:
          case 70:
          case 102:
            position += 7;
            continue;
          case 39:
          case 71:
          case 103:
            position += 7;
            continue;
          case 40:
          case 72:
          case 104:
            position += 7;
            continue;
          // The code 41 group is skipped, 3 bytes.
          case 41:
          case 73:
          case 105:
            position += 3;
            continue;
          // Reference error: written as the error text, 7 bytes. The area error in the 43 group
          // below takes 13 bytes.
          case 42:
          case 74:
          case 106:
            marks.Add((object) this.builder.Length);
            this.builder.Append(StringTable.GetString(-301374369));
            position += 7;
            continue;
          case 43:
          case 75:
          case 107:
            marks.Add((object) this.builder.Length);
            this.builder.Append(StringTable.GetString(-301374369));
            position += 13;
            continue;
          // Relative cells and areas are resolved against row and column, and consume the same 7
          // and 13 bytes as the absolute forms.
          case 44:
          case 76:
          case 108:
            marks.Add((object) this.builder.Length);
            ++position;
            this.AppendRelativeCell(this.builder, this.formulaBytes, position, row, column);
            position += 6;
            continue;
          case 45:
          case 77:
          case 109:
            marks.Add((object) this.builder.Length);
            ++position;
            this.AppendRelativeArea(this.builder, this.formulaBytes, position, row, column);
            position += 12;
            continue;
          // External name: the code, a 16-bit extern sheet and a 32-bit name index, 7 bytes.
          case 57:
          case 89:
          case 121:
            marks.Add((object) this.builder.Length);
            ++position;
            this.AppendExternalReference(this.builder, this.formulaBytes, position);
            position += 6;
            continue;
          // 3D cell, 9 bytes. The sheet prefix and '!' are written unless currentSheet equals the
          // stored sheet, read here as a signed 16-bit value. This keeps references to the
          // formula's own sheet unqualified. A currentSheet of -1 always forces the prefix.
          case 58:
          case 90:
          case 122:
            marks.Add((object) this.builder.Length);
            ++position;
            if (currentSheet == -1 || currentSheet != (int) BitConverter.ToInt16(this.formulaBytes, position))
            {
              sheetName = this.ResolveSheetName(position);
              this.builder.Append(sheetName);
              this.builder.Append('!');
            }
            else
              sheetName = string.Empty;
            // An empty prefix (same sheet) or one not starting with '#' means the sheet resolved,
            // so the cell body follows. relative chooses between anchor-based and absolute
            // formatting. An error prefix skips the 6-byte body, which is still 8 bytes after the
            // code.
            if (sheetName.Length == 0 || sheetName[0] != '#')
            {
              position += 2;
              if (relative)
                this.AppendRelativeCell(this.builder, this.formulaBytes, position, row, column);
              else
                this.AppendCell(this.builder, this.formulaBytes, position);
              position += 6;
              continue;
            }
            position += 8;
            continue;
          // 3D area: the same rules with a 12-byte body, 15 bytes in total.
          case 59:
          case 91:
          case 123:
            marks.Add((object) this.builder.Length);
            ++position;
            if (currentSheet == -1 || currentSheet != (int) BitConverter.ToInt16(this.formulaBytes, position))
            {
              sheetName = this.ResolveSheetName(position);
              this.builder.Append(sheetName);
              this.builder.Append('!');
            }
            else
              sheetName = string.Empty;
            if (sheetName.Length == 0 || sheetName[0] != '#')
            {
              position += 2;
              if (relative)
                this.AppendRelativeArea(this.builder, this.formulaBytes, position, row, column);
              else
                this.AppendArea(this.builder, this.formulaBytes, position);
              position += 12;
              continue;
            }
            position += 14;
            continue;
          // 3D reference error, 9 bytes. The resolved sheet text is written, followed by a table
          // string when the sheet resolved, or by '!' after an error prefix.
          case 60:
          case 92:
          case 124:
            marks.Add((object) this.builder.Length);
            ++position;
            sheetName = this.ResolveSheetName(position);
            this.builder.Append(sheetName);
            if (sheetName[0] != '#')
              this.builder.Append(StringTable.GetString(-301463800));
            else
              this.builder.Append('!');
            position += 8;
            continue;
          // 3D area error, 15 bytes. A null or empty sheet name leaves only the error text.
          case 61:
          case 93:
          case 125:
            marks.Add((object) this.builder.Length);
            ++position;
            sheetName = this.ResolveSheetName(position);
            if (string.IsNullOrEmpty(sheetName))
            {
              this.builder.Append(StringTable.GetString(-301374369));
            }
            else
            {
              this.builder.Append(sheetName);
              if (sheetName[0] != '#')
                this.builder.Append(StringTable.GetString(-301463800));
              else
                this.builder.Append('!');
            }
            position += 14;
            continue;
          // Any unrecognised code returns null rather than partial text.
          default:
            return null;
        }
      }
      // The '=' is added last because operators insert at earlier offsets throughout the parse.
      this.builder.Insert(0, '=');
      return this.builder.ToString();
    }

    /// <summary>
    /// Formats the 16-bit sheet reference at offset in formulaBytes, using the current mode and
    /// book map. Callers pass the offset just after the token code.
    /// </summary>
    internal string ResolveSheetName(int offset)
    {
      return NameFormatter2.FormatSheetReference((int) BitConverter.ToUInt16(this.formulaBytes, offset), this.worksheets, this.ReferenceMode, this.externalBookNumbers);
    }

    /// <summary>
    /// Decodes a code 24 token by the sub-type byte at offset + 1, then advances offset past the
    /// token. Sub-type 25 delegates to ExpressionResolver2, which can read trailing data and
    /// returns the new cursor through nextOffset; that token spans 14 bytes. Sub-type 29 spans 6
    /// bytes and any other sub-type 1 byte, and both produce the error text.
    /// </summary>
    private string ReadExtendedToken(byte[] data, ref int offset, int row, int column, bool flag)
    {
      switch (data[offset + 1])
      {
        case 25:
          int nextOffset = this.dataOffset;
          string text = ExpressionResolver2.Resolve(this.worksheets, this.cell, data, offset, row, column, this.ReferenceMode, flag, this.externalBookNumbers, ref nextOffset);
          this.dataOffset = nextOffset;
          offset += 14;
          return text;
        case 29:
          offset += 6;
          return StringTable.GetString(-301374369);
        default:
          ++offset;
          return StringTable.GetString(-301374369);
      }
    }

    /// <summary>
    /// Reads an array constant from the trailing data. Layout: a 32-bit row count, a 32-bit column
    /// count, then rows × columns entries, each led by a type byte. Type 0 is a double (9 bytes),
    /// type 1 a string (1 + 2 + 2n bytes), type 2 a boolean (2 bytes) and type 4 an error (5
    /// bytes).
    /// </summary>
    private void AppendArrayConstant(byte[] data, ArrayList stack)
    {
      // The mark is pushed before '{' so the whole constant counts as one operand for later
      // operators.
      stack.Add((object) this.builder.Length);
      this.builder.Append('{');
      int rowCount = BitConverter.ToInt32(data, this.dataOffset);
      this.dataOffset += 4;
      int columnCount = BitConverter.ToInt32(data, this.dataOffset);
      this.dataOffset += 4;
      for (int rowIndex = 0; rowIndex < rowCount; ++rowIndex)
      {
        for (int columnIndex = 0; columnIndex < columnCount; ++columnIndex)
        {
          switch (data[this.dataOffset])
          {
            case 0:
              ++this.dataOffset;
              double number = BitConverter.ToDouble(data, this.dataOffset);
              this.builder.Append(NumberFormatter.FormatDouble(number));
              this.dataOffset += 8;
              if (columnIndex != columnCount - 1)
              {
                this.builder.Append(',');
                continue;
              }
              continue;
            case 1:
              ++this.dataOffset;
              int textLength = (int) BitConverter.ToUInt16(data, this.dataOffset);
              this.builder.Append('"');
              // An empty string still consumes its 2-byte count, which keeps the cursor aligned
              // with the next entry.
              if (textLength != 0)
              {
                // Example: a 2-character string uses its type byte, the count and 4 text bytes,
                // moving the cursor 7 bytes in total.
                string text = Encoding.Unicode.GetString(data, this.dataOffset + 2, textLength * 2);
                this.dataOffset += 2 + textLength * 2;
                if (!string.IsNullOrEmpty(text))
                  text = text.Replace(StringTable.GetString(-301352431), StringTable.GetString(-301352354));
                this.builder.Append(text);
              }
              else
                this.dataOffset += 2;
              this.builder.Append('"');
              if (columnIndex != columnCount - 1)
              {
                this.builder.Append(',');
                continue;
              }
              continue;
            case 2:
              // Type 2 tests for 1 to pick its first table string, whereas the boolean token tests
              // for 0; the two table strings are the same ones in both places.
              this.builder.Append(data[this.dataOffset + 1] == (byte) 1 ? StringTable.GetString(-301351961) : StringTable.GetString(-301351972));
              if (columnIndex != columnCount - 1)
                this.builder.Append(',');
              this.dataOffset += 2;
              continue;
            case 4:
              this.builder.Append(ErrorValue.GetText(data[this.dataOffset + 1]));
              if (columnIndex != columnCount - 1)
                this.builder.Append(',');
              this.dataOffset += 5;
              continue;
            default:
              continue;
          }
        }
        // ';' separates rows and is never written after the last row.
        if (rowIndex != rowCount - 1)
          this.builder.Append(';');
      }
      this.builder.Append('}');
    }

    /// <summary>
    /// Handles an attribute token's payload, starting at its sub-type byte, and returns the new
    /// position. Sub-type 16 wraps the top operand by inserting a table string at its mark and
    /// appending ')', keeping the mark. Other sub-types, apart from 4, are skipped as 3 bytes.
    /// </summary>
    private int ProcessAttribute(byte[] data, int offset, ArrayList stack)
    {
      switch (data[offset])
      {
        // Sub-type 4 moves 3 bytes, reads a 16-bit count at that point, and advances by the count
        // measured from the count's own position. The skipped bytes are never written.
        case 4:
          offset += 3;
          int skip = BitConverter.ToUInt16(data, offset);
          offset += skip;
          break;
        case 16 /*0x10*/:
          int position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301463393));
          this.builder.Append(')');
          offset += 3;
          break;
        default:
          offset += 3;
          break;
      }
      return offset;
    }

    /// <summary>
    /// Writes an area from 32-bit first and last rows and 16-bit columns whose high bytes, at
    /// offset + 9 and offset + 11, hold the relative flags. An area spanning rows 0 to 1048575
    /// prints as columns only. One spanning columns 0 to 16383 prints as rows only. Anything else
    /// prints as two full cell addresses, with '$' wherever a flag bit is clear.
    /// </summary>
    private void AppendArea(StringBuilder output, byte[] data, int offset)
    {
      int firstRow = BitConverter.ToInt32(data, offset);
      int lastRow = BitConverter.ToInt32(data, offset + 4);
      int firstColumn = BitWriter2.ReadColumn(data, offset + 8);
      int lastColumn = BitWriter2.ReadColumn(data, offset + 10);
      // The whole-column test runs first, so an area spanning every row and every column prints as
      // columns.
      if (firstRow == 0 && lastRow == 1048575)
      {
        if (((uint) data[offset + 9] & 64U) == 0U)
          output.Append('$');
        CellsHelper.AppendColumnName(output, firstColumn);
        output.Append(':');
        if (((uint) data[offset + 11] & 64U) == 0U)
          output.Append('$');
        CellsHelper.AppendColumnName(output, lastColumn);
      }
      else if (firstColumn == 0 && lastColumn == 16383)
      {
        // Rows are written one-based: stored rows 2 and 4 print as 3:5, with '$' added for each
        // end whose row flag 0x80 is clear.
        if (((uint) data[offset + 9] & 128U /*0x80*/) == 0U)
          output.Append('$');
        output.Append(NumberFormatter.FormatInteger(firstRow + 1));
        output.Append(':');
        if (((uint) data[offset + 11] & 128U /*0x80*/) == 0U)
          output.Append('$');
        output.Append(NumberFormatter.FormatInteger(lastRow + 1));
      }
      else
      {
        // Example: first flags 0xC0 and last flags 0x00 give an unmarked start address and an end
        // address with '$' before both its column and its row.
        byte firstFlags = data[offset + 9];
        if (((uint) firstFlags & 64U) == 0U)
          output.Append('$');
        CellsHelper.AppendColumnName(output, firstColumn);
        if (((uint) firstFlags & 128U /*0x80*/) == 0U)
          output.Append('$');
        output.Append(NumberFormatter.FormatInteger(firstRow + 1));
        output.Append(':');
        byte lastFlags = data[offset + 11];
        if (((uint) lastFlags & 64U) == 0U)
          output.Append('$');
        CellsHelper.AppendColumnName(output, lastColumn);
        if (((uint) lastFlags & 128U /*0x80*/) == 0U)
          output.Append('$');
        output.Append(NumberFormatter.FormatInteger(lastRow + 1));
      }
    }

    /// <summary>
    /// Same output rules as AppendArea, but each coordinate is read through BitWriter2 with the
    /// anchor row and column and that end's flag byte. Flagged relative parts are therefore
    /// resolved against the anchor passed in.
    /// </summary>
    private void AppendRelativeArea(StringBuilder output, byte[] data, int offset, int row, int column)
    {
      byte firstFlags = data[offset + 9];
      byte lastFlags = data[offset + 11];
      int firstRow = BitWriter2.ReadRow(data, offset, row, firstFlags);
      int lastRow = BitWriter2.ReadRow(data, offset + 4, row, lastFlags);
      int firstColumn = BitWriter2.ReadColumn(data, offset + 8, column, firstFlags);
      int lastColumn = BitWriter2.ReadColumn(data, offset + 10, column, lastFlags);
      if (firstRow == 0 && lastRow == 1048575)
      {
        if (((uint) data[offset + 9] & 64U) == 0U)
          output.Append('$');
        CellsHelper.AppendColumnName(output, firstColumn);
        output.Append(':');
        if (((uint) data[offset + 11] & 64U) == 0U)
          output.Append('$');
        CellsHelper.AppendColumnName(output, lastColumn);
      }
      else if (firstColumn == 0 && lastColumn == 16383)
      {
        if (((uint) data[offset + 9] & 128U /*0x80*/) == 0U)
          output.Append('$');
        output.Append(NumberFormatter.FormatInteger(firstRow + 1));
        output.Append(':');
        if (((uint) data[offset + 11] & 128U /*0x80*/) == 0U)
          output.Append('$');
        output.Append(NumberFormatter.FormatInteger(lastRow + 1));
      }
      else
      {
        byte startFlags = data[offset + 9];
        if (((uint) startFlags & 64U) == 0U)
          output.Append('$');
        CellsHelper.AppendColumnName(output, firstColumn);
        if (((uint) startFlags & 128U /*0x80*/) == 0U)
          output.Append('$');
        output.Append(NumberFormatter.FormatInteger(firstRow + 1));
        output.Append(':');
        byte endFlags = data[offset + 11];
        if (((uint) endFlags & 64U) == 0U)
          output.Append('$');
        CellsHelper.AppendColumnName(output, lastColumn);
        if (((uint) endFlags & 128U /*0x80*/) == 0U)
          output.Append('$');
        output.Append(NumberFormatter.FormatInteger(lastRow + 1));
      }
    }

    /// <summary>
    /// Single cell that is resolved against the anchor. The flag byte at offset + 5 decides both
    /// the '$' marks and, through BitWriter2, how the row and column are derived.
    /// </summary>
    private void AppendRelativeCell(StringBuilder output, byte[] data, int offset, int row, int column)
    {
      byte flags = data[offset + 5];
      int cellRow = BitWriter2.ReadRow(data, offset, row, flags);
      int cellColumn = BitWriter2.ReadColumn(data, offset + 4, column, flags);
      if (((uint) flags & 64U) == 0U)
        output.Append('$');
      CellsHelper.AppendColumnName(output, cellColumn);
      if (((uint) flags & 128U /*0x80*/) == 0U)
        output.Append('$');
      output.Append(NumberFormatter.FormatInteger(cellRow + 1));
    }

    /// <summary>
    /// Cell with stored coordinates: a 32-bit row, and a 16-bit column whose high byte holds the
    /// flags. With flags 0x80 the row is relative, so only the column gets '$', and stored row 4
    /// prints as 5.
    /// </summary>
    private void AppendCell(StringBuilder output, byte[] data, int offset)
    {
      int cellRow = BitConverter.ToInt32(data, offset);
      int cellColumn = BitWriter2.ReadColumn(data, offset + 4);
      bool absoluteRow = true;
      bool absoluteColumn = true;
      byte flags = data[offset + 5];
      if (((int) flags & 64 /*0x40*/) != 0)
        absoluteColumn = false;
      if (((int) flags & 128 /*0x80*/) != 0)
        absoluteRow = false;
      if (absoluteColumn)
        output.Append('$');
      CellsHelper.AppendColumnName(output, cellColumn);
      if (absoluteRow)
        output.Append('$');
      output.Append(NumberFormatter.FormatInteger(cellRow + 1));
    }

    /// <summary>
    /// Custom function call, reached for variable-function index 255. The count byte includes the
    /// function-name operand pushed before the arguments, so argumentCount is one less; a count of
    /// 3 means two real arguments.
    /// </summary>
    private void AppendCustomFunction(byte[] data, int offset, ArrayList stack)
    {
      int argumentCount = (int) data[offset] - 1;
      int position;
      // Commas are inserted from the top mark downward, so each insertion lies after every mark
      // still to be used.
      for (int index = 1; index < argumentCount; ++index)
      {
        position = (int) stack[stack.Count - index];
        this.builder.Insert(position, ',');
      }
      // The opening text goes at the first argument's start and the argument marks are dropped.
      // The name's mark below them then stands for the whole call.
      if (argumentCount > 0)
      {
        int first = stack.Count - argumentCount;
        position = (int) stack[first];
        this.builder.Insert(position, StringTable.GetString(-301355190));
        stack.RemoveRange(first, argumentCount);
        // Outside indexed mode, the name text may start with the six characters '_', 'x', 'l',
        // 'f', 'n', '.', with the letters compared case-insensitively by OR-ing 32. When it does
        // and the name is longer than that prefix, the prefix is removed from the output.
        if (first > 0 && this.ReferenceMode != 1)
        {
          int nameStart = (int) stack[first - 1];
          if (nameStart + 6 < position && (int) this.builder[nameStart] == 95 && (int) this.builder[nameStart + 5] == 46 && ((int) this.builder[nameStart + 1] | 32) == 120 && ((int) this.builder[nameStart + 2] | 32) == 108 && ((int) this.builder[nameStart + 3] | 32) == 102 && ((int) this.builder[nameStart + 4] | 32) == 110)
            this.builder.Remove(nameStart, 6);
        }
      }
      else
        this.builder.Append('(');
      // Closes the call in both branches. With no real arguments the else branch has already
      // appended '(' and the name's mark is kept, so the output is the name followed by ().
      this.builder.Append(')');
    }

    /// <summary>
    /// Wraps the last argumentCount operands in a call to the given function and collapses their
    /// marks to the first one. With argumentCount 0, a new mark at the builder end is pushed, so
    /// the call still counts as one operand. The caller appends the closing ')'.
    /// </summary>
    private void InsertFunction(string functionName, int argumentCount, ArrayList stack)
    {
      int position = 0;
      for (int index = 1; index < argumentCount; ++index)
      {
        position = (int) stack[stack.Count - index];
        this.builder.Insert(position, ',');
      }
      int first = stack.Count - argumentCount;
      if (first < stack.Count)
      {
        position = (int) stack[first];
      }
      else
      {
        position = this.builder.Length;
        stack.Add((object) position);
      }
      this.builder.Insert(position, functionName + StringTable.GetString(-301355190));
      if (argumentCount - 1 <= 0)
        return;
      stack.RemoveRange(stack.Count - argumentCount + 1, argumentCount - 1);
    }

    /// <summary>
    /// Variable-argument call: data[offset] is the argument count, and the 16-bit index at offset +
    /// 1 selects the function. Index 255 goes to AppendCustomFunction. Otherwise commas separate
    /// the arguments, the name text is inserted at the first argument's mark, the remaining
    /// argument marks are dropped and ')' is appended.
    /// </summary>
    private void AppendVarFunction(byte[] data, int offset, ArrayList stack)
    {
      ushort functionIndex = BitConverter.ToUInt16(data, offset + 1);
      if ((int) functionIndex == (int) byte.MaxValue)
      {
        this.AppendCustomFunction(data, offset, stack);
      }
      else
      {
        int position;
        // Commas go at the top count - 1 marks, highest first, so lower marks are never shifted.
        for (int index = 1; index < (int) data[offset]; ++index)
        {
          position = (int) stack[stack.Count - index];
          this.builder.Insert(position, ',');
        }
        // first equals stack.Count only when the count byte is 0. A mark at the builder end is
        // then pushed, so a call with no arguments still forms one operand.
        int first = stack.Count - (int) data[offset];
        if (first < stack.Count)
        {
          position = (int) stack[first];
        }
        else
        {
          position = this.builder.Length;
          stack.Add((object) position);
        }
        // Known indexes map directly to table strings; indexes 13 and 204 share the same string.
        switch (functionIndex)
        {
          case 0:
            this.builder.Insert(position, StringTable.GetString(-301463404));
            break;
          case 1:
            this.builder.Insert(position, StringTable.GetString(-301463417));
            break;
          case 4:
            this.builder.Insert(position, StringTable.GetString(-301463393));
            break;
          case 5:
            this.builder.Insert(position, StringTable.GetString(-301463299));
            break;
          case 6:
            this.builder.Insert(position, StringTable.GetString(-301450316));
            break;
          case 7:
            this.builder.Insert(position, StringTable.GetString(-301450305));
            break;
          case 8:
            this.builder.Insert(position, StringTable.GetString(-301463314));
            break;
          case 9:
            this.builder.Insert(position, StringTable.GetString(-301463333));
            break;
          case 11:
            this.builder.Insert(position, StringTable.GetString(-301463339));
            break;
          case 12:
            this.builder.Insert(position, StringTable.GetString(-301463358));
            break;
          case 13:
            this.builder.Insert(position, StringTable.GetString(-301463491));
            break;
          case 14:
            this.builder.Insert(position, StringTable.GetString(-301463505));
            break;
          case 28:
            this.builder.Insert(position, StringTable.GetString(-301463526));
            break;
          case 29:
            this.builder.Insert(position, StringTable.GetString(-301463532));
            break;
          case 36:
            this.builder.Insert(position, StringTable.GetString(-301463545));
            break;
          case 37:
            this.builder.Insert(position, StringTable.GetString(-301463428));
            break;
          case 46:
            this.builder.Insert(position, StringTable.GetString(-301463446));
            break;
          case 49:
            this.builder.Insert(position, StringTable.GetString(-301463449));
            break;
          case 50:
            this.builder.Insert(position, StringTable.GetString(-301463471));
            break;
          case 51:
            this.builder.Insert(position, StringTable.GetString(-301463476));
            break;
          case 52:
            this.builder.Insert(position, StringTable.GetString(-301463106));
            break;
          case 56:
            this.builder.Insert(position, StringTable.GetString(-301463128));
            break;
          case 57:
            this.builder.Insert(position, StringTable.GetString(-301463130));
            break;
          case 58:
            this.builder.Insert(position, StringTable.GetString(-301463685));
            break;
          case 59:
            this.builder.Insert(position, StringTable.GetString(-301463140));
            break;
          case 62:
            this.builder.Insert(position, StringTable.GetString(-301463159));
            break;
          case 64:
            this.builder.Insert(position, StringTable.GetString(-301463162));
            break;
          case 70:
            this.builder.Insert(position, StringTable.GetString(-301463055));
            break;
          case 78:
            this.builder.Insert(position, StringTable.GetString(-301463070));
            break;
          case 82:
            this.builder.Insert(position, StringTable.GetString(-301463076));
            break;
          case 100:
            this.builder.Insert(position, StringTable.GetString(-301463090));
            break;
          case 101:
            this.builder.Insert(position, StringTable.GetString(-301463240));
            break;
          case 102:
            this.builder.Insert(position, StringTable.GetString(-301463255));
            break;
          case 109:
            this.builder.Insert(position, StringTable.GetString(-301463270));
            break;
          case 115:
            this.builder.Insert(position, StringTable.GetString(-301463273));
            break;
          case 116:
            this.builder.Insert(position, StringTable.GetString(-301463293));
            break;
          case 120:
            this.builder.Insert(position, StringTable.GetString(-301463170));
            break;
          case 124:
            this.builder.Insert(position, StringTable.GetString(-301463188));
            break;
          case 125:
            this.builder.Insert(position, StringTable.GetString(-301463208));
            break;
          case 144:
            this.builder.Insert(position, StringTable.GetString(-301463212));
            break;
          case 148:
            this.builder.Insert(position, StringTable.GetString(-301463231));
            break;
          case 167:
            this.builder.Insert(position, StringTable.GetString(-301463689));
            break;
          case 168:
            this.builder.Insert(position, StringTable.GetString(-301463709));
            break;
          case 169:
            this.builder.Insert(position, StringTable.GetString(-301461839));
            break;
          case 183:
            this.builder.Insert(position, StringTable.GetString(-301461853));
            break;
          case 193:
            this.builder.Insert(position, StringTable.GetString(-301450485));
            break;
          case 194:
            this.builder.Insert(position, StringTable.GetString(-301461860));
            break;
          case 197:
            this.builder.Insert(position, StringTable.GetString(-301461880));
            break;
          case 204:
            this.builder.Insert(position, StringTable.GetString(-301463491));
            break;
          case 216:
            this.builder.Insert(position, StringTable.GetString(-301461765));
            break;
          case 219:
            this.builder.Insert(position, StringTable.GetString(-301461769));
            break;
          case 220:
            this.builder.Insert(position, StringTable.GetString(-301461792));
            break;
          case 227:
            this.builder.Insert(position, StringTable.GetString(-301461807));
            break;
          case 228:
            this.builder.Insert(position, StringTable.GetString(-301461821));
            break;
          case 269:
            this.builder.Insert(position, StringTable.GetString(-301461967));
            break;
          case 270:
            this.builder.Insert(position, StringTable.GetString(-301461981));
            break;
          case 272:
            this.builder.Insert(position, StringTable.GetString(-301461997));
            break;
          case 317:
            this.builder.Insert(position, StringTable.GetString(-301462004));
            break;
          case 318:
            this.builder.Insert(position, StringTable.GetString(-301461896));
            break;
          case 319:
            this.builder.Insert(position, StringTable.GetString(-301461909));
            break;
          case 320:
            this.builder.Insert(position, StringTable.GetString(-301461916));
            break;
          case 321:
            this.builder.Insert(position, StringTable.GetString(-301461931));
            break;
          case 322:
            this.builder.Insert(position, StringTable.GetString(-301461952));
            break;
          case 323:
            this.builder.Insert(position, StringTable.GetString(-301461572));
            break;
          case 324:
            this.builder.Insert(position, StringTable.GetString(-301461592));
            break;
          case 329:
            this.builder.Insert(position, StringTable.GetString(-301461605));
            break;
          case 330:
            this.builder.Insert(position, StringTable.GetString(-301461624));
            break;
          case 336:
            this.builder.Insert(position, StringTable.GetString(-301461628));
            break;
          case 344:
            this.builder.Insert(position, StringTable.GetString(-301461527));
            break;
          case 345:
            this.builder.Insert(position, StringTable.GetString(-301461543));
            break;
          case 354:
            this.builder.Insert(position, StringTable.GetString(-301461548));
            break;
          case 358:
            this.builder.Insert(position, StringTable.GetString(-301461561));
            break;
          case 359:
            this.builder.Insert(position, StringTable.GetString(-301461717));
            break;
          case 361:
            this.builder.Insert(position, StringTable.GetString(-301461734));
            break;
          case 363:
            this.builder.Insert(position, StringTable.GetString(-301461750));
            break;
          case 364:
            this.builder.Insert(position, StringTable.GetString(-301461754));
            break;
          case 366:
            this.builder.Insert(position, StringTable.GetString(-301461641));
            break;
          case 367:
            this.builder.Insert(position, StringTable.GetString(-301461663));
            break;
          // Other indexes are looked up in FunctionDescriptor. An unknown index returns at once,
          // leaving any commas already inserted and adding neither the name nor ')'.
          default:
            FunctionDescriptor descriptor = FunctionDescriptor.FromIndex((int) functionIndex);
            if (descriptor != null)
              this.builder.Insert(position, descriptor.Name + StringTable.GetString(-301355190));
            else
              return;
            break;
        }
        // Only count - 1 marks are removed. The first argument's mark, where the name was
        // inserted, stays as the call's mark.
        if ((int) data[offset] - 1 > 0)
          stack.RemoveRange(stack.Count - (int) data[offset] + 1, (int) data[offset] - 1);
        this.builder.Append(')');
      }
    }

    /// <summary>
    /// Fixed-arity call: the 16-bit index decides both the name text and how many operands the call
    /// consumes. One-argument functions insert their text at the top mark, and zero-argument ones
    /// push a mark and append. Two-, three- and four-argument ones put commas at the upper marks
    /// and the name at the lowest, then reduce the marks to one. Every completed path appends ')',
    /// because the last argument always ends at the end of the builder.
    /// </summary>
    private void AppendFunction(byte[] data, int offset, ArrayList stack)
    {
      int position;
      ushort functionIndex = BitConverter.ToUInt16(data, offset);
      switch (functionIndex)
      {
        // One argument: the text goes before the operand, and its mark is kept as the start of the
        // call.
        case 2:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301461667));
          break;
        case 3:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301461687));
          break;
        // No arguments: the mark is pushed before appending, so the call acts as an operand for
        // later operators.
        case 10:
          stack.Add((object) this.builder.Length);
          this.builder.Append(StringTable.GetString(-301462342));
          break;
        case 15:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462352));
          break;
        case 16 /*0x10*/:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462355));
          break;
        case 17:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462374));
          break;
        case 18:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462377));
          break;
        case 19:
          stack.Add((object) this.builder.Length);
          this.builder.Append(StringTable.GetString(-301462397));
          break;
        case 20:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462279));
          break;
        case 21:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462283));
          break;
        case 22:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462302));
          break;
        case 23:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462312));
          break;
        case 24:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462325));
          break;
        case 25:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462336));
          break;
        case 26:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462467));
          break;
        // Two arguments: ',' goes at the second operand's start and the name at the first's, then
        // the top mark is popped. With fewer than 2 marks the method returns without writing
        // anything.
        case 27:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301462487));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 30:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301462492));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        // Three arguments: commas at the top two marks (highest first) and the name at the third
        // from the top. The top two marks are then removed, leaving the first as the call's start.
        case 31:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301462512));
          stack.RemoveRange(stack.Count - 2, 2);
          break;
        case 32 /*0x20*/:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462515));
          break;
        case 33:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462406));
          break;
        case 34:
          stack.Add((object) this.builder.Length);
          this.builder.Append(StringTable.GetString(-301462411));
          break;
        case 35:
          stack.Add((object) this.builder.Length);
          this.builder.Append(StringTable.GetString(-301462431));
          break;
        case 38:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462436));
          break;
        case 39:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301462455));
          // RemoveRange(Count - 2, 1) drops the first operand's mark, and the next line rewrites
          // the surviving top mark to the call start. The result matches the other two-argument
          // cases.
          stack.RemoveRange(stack.Count - 2, 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 40:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301462458));
          // Removing the lower two marks and rewriting the remaining top one to position ends in
          // the same single mark as removing the top two.
          stack.RemoveRange(stack.Count - 3, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 41:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301462096));
          stack.RemoveRange(stack.Count - 3, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 42:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301462100));
          stack.RemoveRange(stack.Count - 3, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 43:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301462116));
          stack.RemoveRange(stack.Count - 2, 2);
          break;
        case 44:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301462136));
          stack.RemoveRange(stack.Count - 2, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          else
            stack.Add((object) position);
          break;
        case 45:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301462140));
          stack.RemoveRange(stack.Count - 3, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 47:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301462026));
          stack.RemoveRange(stack.Count - 3, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 48 /*0x30*/:
          // Two-argument pattern again. The value written back equals the mark already left in
          // place, so the rewrite changes nothing.
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301462046));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 63:
          stack.Add((object) this.builder.Length);
          this.builder.Append(StringTable.GetString(-301462050));
          break;
        case 65:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301462070));
          stack.RemoveRange(stack.Count - 2, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          else
            stack.Add((object) position);
          break;
        case 66:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301462074));
          stack.RemoveRange(stack.Count - 3, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 67:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462222));
          break;
        case 68:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462225));
          break;
        case 69:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462246));
          break;
        case 71:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462250));
          break;
        case 72:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462270));
          break;
        case 73:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462148));
          break;
        case 74:
          stack.Add((object) this.builder.Length);
          this.builder.Append(StringTable.GetString(-301462162));
          break;
        case 75:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462181));
          break;
        case 76:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462186));
          break;
        case 77:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301462206));
          break;
        case 83:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464909));
          break;
        case 97:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301464926));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 98:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464931));
          break;
        case 99:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464951));
          break;
        case 105:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464955));
          break;
        case 111:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464848));
          break;
        case 112:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464852));
          break;
        case 113:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464865));
          break;
        case 114:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464886));
          break;
        case 117:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301464892));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 118:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301465033));
          break;
        // Four arguments: three commas from the top down, the name at the fourth mark from the
        // top, then three marks are removed.
        case 119:
          if (stack.Count < 4)
            return;
          for (int n = 1; n < 4; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 4];
          this.builder.Insert(position, StringTable.GetString(-301465053));
          stack.RemoveRange(stack.Count - 3, 3);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 121:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301465060));
          break;
        case 126:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301463713));
          break;
        case 127:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301465080));
          break;
        case 128 /*0x80*/:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464966));
          break;
        case 129:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464982));
          break;
        case 130:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464997));
          break;
        case 131:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301465006));
          break;
        case 140:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301465015));
          break;
        case 141:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464648));
          break;
        case 142:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301464657));
          stack.RemoveRange(stack.Count - 2, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 143:
          if (stack.Count < 4)
            return;
          for (int n = 1; n < 4; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 4];
          this.builder.Insert(position, StringTable.GetString(-301464668));
          stack.RemoveRange(stack.Count - 3, 3);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 163:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464687));
          break;
        case 164:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464702));
          break;
        case 165:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301464590));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 184:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464595));
          break;
        case 189:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301464615));
          stack.RemoveRange(stack.Count - 3, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 190:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464631));
          break;
        case 195:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301464776));
          stack.RemoveRange(stack.Count - 3, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 196:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301464791));
          stack.RemoveRange(stack.Count - 3, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 198:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464796));
          break;
        case 199:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301464821));
          stack.RemoveRange(stack.Count - 3, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 212:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301464828));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 213:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301464715));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 214:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464732));
          break;
        case 215:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301464751));
          break;
        // Zero-argument call that records the builder length before appending, with the same
        // effect as the other zero-argument cases.
        case 221:
          position = this.builder.Length;
          this.builder.Append(StringTable.GetString(-301464767));
          stack.Add((object) position);
          break;
        case 229:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301465412));
          break;
        case 230:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301465432));
          break;
        case 231:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301465436));
          break;
        case 232:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301465456));
          break;
        case 233:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301465469));
          break;
        case 234:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301465346));
          break;
        case 235:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301465367));
          stack.RemoveRange(stack.Count - 3, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        // The pop leaves the first operand's mark, which already equals the call start, so no
        // rewrite is needed.
        case 252:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301465371));
          stack.RemoveAt(stack.Count - 1);
          break;
        case 273:
          if (stack.Count < 4)
            return;
          for (int n = 1; n < 4; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 4];
          this.builder.Insert(position, StringTable.GetString(-301465388));
          stack.RemoveRange(stack.Count - 3, 3);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 274:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301465541));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 275:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301465548));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 276:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301465562));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 277:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301465584));
          stack.RemoveRange(stack.Count - 2, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 278:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301465594));
          stack.RemoveRange(stack.Count - 2, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 279:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301465483));
          break;
        // Three-argument form without the rewrite step. The lowest surviving mark already holds
        // the call start.
        case 280:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301465503));
          stack.RemoveRange(stack.Count - 2, 2);
          break;
        case 281:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301465520));
          stack.RemoveRange(stack.Count - 2, 2);
          break;
        case 282:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301465533));
          stack.RemoveRange(stack.Count - 2, 2);
          break;
        case 283:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301465153));
          break;
        case 284:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301465175));
          break;
        case 285:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301465089));
          stack.RemoveAt(stack.Count - 1);
          break;
        case 286:
          if (stack.Count < 4)
            return;
          for (int n = 1; n < 4; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 4];
          this.builder.Insert(position, StringTable.GetString(-301465192));
          stack.RemoveRange(stack.Count - 3, 3);
          break;
        case 287:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301465201));
          stack.RemoveRange(stack.Count - 2, 2);
          break;
        case 288:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301465110));
          stack.RemoveAt(stack.Count - 1);
          break;
        case 289:
          if (stack.Count < 4)
            return;
          for (int n = 1; n < 4; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 4];
          this.builder.Insert(position, StringTable.GetString(-301465125));
          stack.RemoveRange(stack.Count - 3, 3);
          break;
        case 290:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301465144));
          stack.RemoveRange(stack.Count - 2, 2);
          break;
        case 291:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301465283));
          stack.RemoveRange(stack.Count - 2, 2);
          break;
        case 292:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301465297));
          stack.RemoveRange(stack.Count - 2, 2);
          break;
        case 293:
          if (stack.Count < 4)
            return;
          for (int n = 1; n < 4; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 4];
          this.builder.Insert(position, StringTable.GetString(-301465325));
          stack.RemoveRange(stack.Count - 3, 3);
          break;
        case 294:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301465341));
          break;
        case 295:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301465230));
          stack.RemoveRange(stack.Count - 2, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 296:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301465245));
          break;
        case 297:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301465261));
          stack.RemoveRange(stack.Count - 2, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 298:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301465280));
          break;
        case 299:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301463875));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 300:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301463889));
          stack.RemoveRange(stack.Count - 2, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 301:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301463912));
          stack.RemoveRange(stack.Count - 2, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 302:
          if (stack.Count < 4)
            return;
          for (int n = 1; n < 4; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 4];
          this.builder.Insert(position, StringTable.GetString(-301463925));
          stack.RemoveRange(stack.Count - 3, 3);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 303:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301463932));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 304:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301463819));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 305:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301463835));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 306:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301463851));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 307:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301463866));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 308:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301464016));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 309:
          if (stack.Count < 3)
            return;
          for (int n = 1; n < 3; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 3];
          this.builder.Insert(position, StringTable.GetString(-301464029));
          stack.RemoveRange(stack.Count - 2, 2);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 310:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301464045));
          stack.RemoveAt(stack.Count - 1);
          break;
        case 311:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301464050));
          stack.RemoveAt(stack.Count - 1);
          break;
        case 312:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301463939));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 313:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301463954));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 314:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301463973));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 315:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301463978));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 316:
          if (stack.Count < 4)
            return;
          for (int n = 1; n < 4; ++n)
          {
            position = (int) stack[stack.Count - n];
            this.builder.Insert(position, ',');
          }
          position = (int) stack[stack.Count - 4];
          this.builder.Insert(position, StringTable.GetString(-301463999));
          stack.RemoveRange(stack.Count - 3, 3);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        // Two-argument form without the rewrite step, for the same reason.
        case 325:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301450635));
          stack.RemoveAt(stack.Count - 1);
          break;
        case 326:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301450656));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 327:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301463620));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 328:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301463636));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 331:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301463662));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 332:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301463678));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 337:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301463554));
          stack.RemoveAt(stack.Count - 1);
          break;
        case 342:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301463575));
          break;
        case 343:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301463590));
          break;
        case 346:
          if (stack.Count < 2)
            return;
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, ',');
          position = (int) stack[stack.Count - 2];
          this.builder.Insert(position, StringTable.GetString(-301450385));
          stack.RemoveAt(stack.Count - 1);
          if (stack.Count > 0)
            stack[stack.Count - 1] = (object) position;
          break;
        case 347:
          position = (int) stack[stack.Count - 1];
          this.builder.Insert(position, StringTable.GetString(-301463605));
          break;
        // These three indexes go through InsertFunction with explicit argument counts of 3, 1 and
        // 2. The shared ')' below closes them.
        case 351:
          this.InsertFunction(StringTable.GetString(-301463734), 3, stack);
          break;
        case 352:
          this.InsertFunction(StringTable.GetString(-301463740), 1, stack);
          break;
        case 480:
          this.InsertFunction(StringTable.GetString(-301463773), 2, stack);
          break;
        // Unlisted indexes take their name and argument count from FunctionDescriptor. Too few
        // marks, or an unknown index, return without ')'. Example: ArgumentCount 2 with marks
        // [0,4,7] puts ',' at 7 and the name at 4, and the marks become [0,4].
        default:
          FunctionDescriptor descriptor = FunctionDescriptor.FromIndex((int) functionIndex);
          if (descriptor != null)
          {
            if (stack.Count < descriptor.ArgumentCount)
              return;
            for (int n = 1; n < descriptor.ArgumentCount; n++)
            {
              position = (int) stack[stack.Count - n];
              this.builder.Insert(position, ',');
            }
            if (stack.Count > 0)
              position = (int) stack[stack.Count - descriptor.ArgumentCount];
            else
              position = 0;
            this.builder.Insert(position, descriptor.Name + StringTable.GetString(-301355190));
            if (descriptor.ArgumentCount > 1)
              stack.RemoveRange(stack.Count - descriptor.ArgumentCount + 1, descriptor.ArgumentCount - 1);
            if (stack.Count > 0)
              stack[stack.Count - 1] = (object) position;
            else
              stack.Add((object) position);
          }
          else
          {
            return;
          }
          break;
      }
      // Closes the call; at this point its last argument is the final text in the builder.
      this.builder.Append(')');
    }
}
