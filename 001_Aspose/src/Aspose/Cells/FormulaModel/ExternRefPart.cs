/*
 * Models the part of a formula reference that picks a workbook and sheet range, in several forms.
 * The forms are an already resolved extern-sheet index, three unresolved forms built from the
 * reference text, DDE, same-workbook and add-in markers, and ready-made revision bytes. The
 * unresolved forms become a resolved part through Parse, which reads and fills the reference cache
 * on FormulaParseRelInfo, so one reference text is resolved once and its part reused.
 * Serialization runs in two passes: ToSize adds byte counts to a FormulaBinaryBuffer, the buffer
 * is allocated, and ToBinary writes at the matching offsets. ToRevNamePart and ToRevExternPart
 * turn any form into a revision part whose bytes come from the static ToRev helpers.
 */
using Aspose.Cells.Internal.Porting;
using System;
using System.Text;

namespace Aspose.Cells.FormulaModel
{
  internal abstract class ExternRefPart
  {
    /// <summary>
    /// True for every form except the resolved index; the rough forms' Parse treats a cached part
    /// that still reports true as not yet resolved, resolves again and replaces the cache entry.
    /// </summary>
    public virtual bool ToAdd => true;

    public abstract SupbookType GetRefType(FormulaParseRelInfo relInfo);

    /// <summary>
    /// Only the resolved index and the first rough form override this; every other form returns
    /// null.
    /// </summary>
    public virtual ExternalSheet GetExternalSheet(FormulaBaseRelInfo relInfo)
    {
      return (ExternalSheet) null;
    }

    /// <summary>
    /// Returns a part ready for ToSize and ToBinary: the resolved index and revision forms return
    /// themselves, the others obtain a resolved part through relInfo.
    /// </summary>
    public abstract ExternRefPart Parse(FormulaParseRelInfo relInfo);

    /// <summary>
    /// Only the resolved index form supplies a value; reading it on any other form throws a
    /// CellsException of type UnknownFormat that includes the part's text.
    /// </summary>
    internal virtual short ExternRefIndex
    {
      get
      {
        throw new CellsException(ExceptionType.UnknownFormat, "Internal error: unparsed reference-" + this?.ToString());
      }
    }

    /// <summary>
    /// The base ToSize and ToBinary each call Parse, so the size pass and the write pass each
    /// resolve the part and delegate to the resolved form's overrides, which do the actual counting
    /// and writing.
    /// </summary>
    public virtual ExternRefPart ToSize(
      FormulaParseRelInfo relInfo,
      FormulaBinaryBuffer buffer)
    {
      return this.Parse(relInfo).ToSize(relInfo, buffer);
    }

    public virtual ExternRefPart ToBinary(
      FormulaParseRelInfo relInfo,
      FormulaBinaryBuffer buffer)
    {
      return this.Parse(relInfo).ToBinary(relInfo, buffer);
    }

    /// <summary>
    /// The short index is stored as given and later read as unsigned through a 0xFFFF mask, so an
    /// index of 40000 arrives here as the short -25536.
    /// </summary>
    public static ExternRefPart CreateInstance(short externIndex)
    {
      return (ExternRefPart) new ExternRefPart.ExternRefPartIndex(externIndex);
    }

    public static ExternRefPart CreateInstance(
      string original,
      int supbook,
      int startSheet,
      int endSheet)
    {
      return (ExternRefPart) new ExternRefPart.ExternRefPartRough1(original, supbook, startSheet, endSheet);
    }

    public static ExternRefPart CreateInstance(
      string original,
      int supbook,
      string startSheet,
      string endSheet)
    {
      return (ExternRefPart) new ExternRefPart.ExternRefPartRough2(original, supbook, startSheet, endSheet);
    }

    public static ExternRefPart CreateInstance(
      string original,
      string supbook,
      string startSheet,
      string endSheet)
    {
      return (ExternRefPart) new ExternRefPart.ExternRefPartRough3(original, supbook, startSheet, endSheet);
    }

    public static ExternRefPart CreateDDE(string dde)
    {
      return (ExternRefPart) new ExternRefPart.ExternRefPartDDE(dde);
    }

    public static ExternRefPart CreateSame()
    {
      return (ExternRefPart) new ExternRefPart.ExternRefPartSame();
    }

    public static ExternRefPart CreateAddIn()
    {
      return (ExternRefPart) new ExternRefPart.ExternRefPartAddIn();
    }

    /// <summary>
    /// Keeps a reference to data together with offset and size; the bytes are read only when
    /// ToBinary copies them.
    /// </summary>
    public static ExternRefPart CreateRevision(byte[] data, int offset, int size)
    {
      return (ExternRefPart) new ExternRefPart.ExternRefPartRevision(data, offset, size);
    }

    public abstract ExternRefPart ToRevNamePart(FormulaParseRelInfo relInfo);

    public abstract ExternRefPart ToRevExternPart(FormulaParseRelInfo relInfo);

    /// <summary>
    /// Appends a text form of the part and reports whether anything was appended; every override of
    /// this overload appends and returns true.
    /// </summary>
    public abstract bool ToString(StringBuilder sb);

    /// <summary>
    /// Context-aware variant: the resolved index and add-in forms override it to return false and
    /// append nothing when the reference should not show in formula text.
    /// </summary>
    public virtual bool ToString(FormulaParseRelInfo relInfo, StringBuilder sb)
    {
      return this.ToString(sb);
    }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      this.ToString(sb);
      return sb.ToString();
    }

    /// <summary>
    /// Fixed three-byte name block used for internal, same-workbook and add-in references: the
    /// prefix 1, 2 that ToRevExtern also uses when there is no URL, followed by 0.
    /// </summary>
    protected static byte[] ToRevNameInternal() => new byte[3]{ (byte) 1, (byte) 2, (byte) 0 };

    /// <summary>
    /// Layout is the URL block, a separator byte 1, then the sheet-name block; a null sheet name is
    /// written as an empty string.
    /// </summary>
    protected static byte[] ToRevName(string url, string sheetName)
    {
      byte[] b1 = FormulaTreeNodeString.WriteAdditionalString(url, true, 0, 0);
      if (sheetName == null)
        sheetName = "";
      // The sheet block is created with b1.Length + 1 leading bytes reserved, and the URL block
      // and the separator are copied into that space.
      byte[] b2 = FormulaTreeNodeString.WriteAdditionalString(sheetName, true, b1.Length + 1, 0);
      Array.Copy((Array) b1, 0, (Array) b2, 0, b1.Length);
      b2[b1.Length] = (byte) 1;
      return b2;
    }

    protected static byte[] ToRevExtern(
      string url,
      int sheet1,
      int sheet2,
      FormulaParseRelInfo relInfo)
    {
      byte[] rev;
      // An empty or null URL means the current workbook: prefix 1, 2, one byte at index 2, then
      // the sheets' tab ids instead of names.
      if (string.IsNullOrEmpty(url))
      {
        if (sheet1 == sheet2)
        {
          // Single sheet: bytes 3-4 receive the tab id and the last byte is 2.
          rev = new byte[6]{ (byte) 1, (byte) 2, (byte) 0, (byte) 0, (byte) 0, (byte) 2 };
        }
        else
        {
          // Range: byte 5 stays 0 and bytes 6-7 take the second tab id, so tab ids 4 and 7 give 1,
          // 2, 0, then 4 in two bytes, 0, then 7 in two bytes.
          rev = new byte[8]{ (byte) 1, (byte) 2, (byte) 0, (byte) 0, (byte) 0, (byte) 0, (byte) 0, (byte) 0 };
          PalConvertUtil.ToBytes(rev, 6, (short) relInfo.Worksheets[sheet2].TabId);
        }
        // sheet1 and sheet2 are positions in relInfo.Worksheets, and the tab id stored on that
        // sheet is written, not the position.
        PalConvertUtil.ToBytes(rev, 3, (short) relInfo.Worksheets[sheet1].TabId);
      }
      else if (sheet1 == sheet2)
      {
        // External workbook, one sheet: the URL block is followed by the four tail bytes filled
        // below, which hold the tab id in the two middle bytes and 2 in the last, like the
        // six-byte form.
        rev = FormulaTreeNodeString.WriteAdditionalString(url, true, 0, 4);
        rev[rev.Length - 1] = (byte) 2;
        PalConvertUtil.ToBytes(rev, rev.Length - 3, (short) relInfo.Worksheets[sheet1].TabId);
      }
      else
      {
        // Range: the first tab id goes at length-5 and the second at length-2, matching the layout
        // of the eight-byte form.
        rev = FormulaTreeNodeString.WriteAdditionalString(url, true, 0, 6);
        PalConvertUtil.ToBytes(rev, rev.Length - 5, (short) relInfo.Worksheets[sheet1].TabId);
        PalConvertUtil.ToBytes(rev, rev.Length - 2, (short) relInfo.Worksheets[sheet2].TabId);
      }
      return rev;
    }

    /// <summary>
    /// Name-based variant: with no URL the prefix is 1, 2, otherwise the URL block, then one or two
    /// sheet-name blocks.
    /// </summary>
    protected static byte[] ToRevExtern(string url, string sheetName1, string sheetName2)
    {
      byte[] rev;
      if (string.IsNullOrEmpty(url))
      {
        rev = new byte[2]{ (byte) 1, (byte) 2 };
      }
      else
      {
        rev = FormulaTreeNodeString.WriteAdditionalString(url, true, 0, 0);
      }
      // A missing or equal second name selects the one-sheet layout: separator 1, the first name
      // block, then a final 2, so ToRevExtern(null, "A", "A") gives 1, 2, 1, the block for A, and
      // 2.
      if (sheetName1 == sheetName2 || string.IsNullOrEmpty(sheetName2))
      {
        byte[] rev1 = rev;
        rev = FormulaTreeNodeString.WriteAdditionalString(sheetName1 == null ? "" : sheetName1, true, rev1.Length + 1, 1);
        Array.Copy((Array) rev1, 0, (Array) rev, 0, rev1.Length);
        rev[rev1.Length] = (byte) 1;
        rev[rev.Length - 1] = (byte) 2;
      }
      else
      {
        // Two sheets: prefix, 1, the first name block, 1, then the second name block, appended by
        // growing the array once more.
        byte[] rev2 = rev;
        rev = FormulaTreeNodeString.WriteAdditionalString(sheetName1, true, rev2.Length + 1, 1);
        Array.Copy((Array) rev2, 0, (Array) rev, 0, rev2.Length);
        rev[rev2.Length] = (byte) 1;
        rev[rev.Length - 1] = (byte) 1;
        byte[] additionalString = FormulaTreeNodeString.WriteAdditionalString(sheetName2, true, rev.Length, 0);
        Array.Copy((Array) rev, 0, (Array) additionalString, 0, rev.Length);
        rev = additionalString;
      }
      return rev;
    }

    /// <summary>
    /// Resolved form: an index into the workbook's extern-sheet list, written as two bytes of token
    /// data.
    /// </summary>
    private class ExternRefPartIndex : ExternRefPart
    {
      private readonly short mExternIndex;

      internal ExternRefPartIndex(short index) => this.mExternIndex = index;

      public override bool ToAdd => false;

      public override ExternalSheet GetExternalSheet(FormulaBaseRelInfo relInfo)
      {
        // The mask reads the stored short as unsigned, so -1 selects entry 65535.
        return relInfo.GetWorksheets().ExternSheets[(int) this.mExternIndex & (int) ushort.MaxValue];
      }

      internal override short ExternRefIndex => this.mExternIndex;

      public override SupbookType GetRefType(FormulaParseRelInfo relInfo)
      {
        ExternalSheet externSheet = relInfo.Worksheets.ExternSheets[(int) this.mExternIndex & (int) ushort.MaxValue];
        // Entries that point at the workbook's own internal supbook are reported as Internal
        // without reading the supbook list.
        return externSheet.SupbookIndex != relInfo.Worksheets.InternalSupbook ? relInfo.Worksheets.SupbookList[(int) externSheet.SupbookIndex].Type : SupbookType.Internal;
      }

      public override ExternRefPart Parse(FormulaParseRelInfo relInfo) => (ExternRefPart) this;

      public override ExternRefPart ToSize(
        FormulaParseRelInfo relInfo,
        FormulaBinaryBuffer buffer)
      {
        // Only counts two bytes; ToBinary writes them at the same offset once the buffer exists.
        buffer.DataSize += 2;
        return (ExternRefPart) this;
      }

      public override ExternRefPart ToBinary(
        FormulaParseRelInfo relInfo,
        FormulaBinaryBuffer buffer)
      {
        // The count returned by ToBytes advances the data offset.
        buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.DataSize, this.mExternIndex);
        return (ExternRefPart) this;
      }

      public override ExternRefPart ToRevNamePart(FormulaParseRelInfo relInfo)
      {
        ExternalSheet externSheet = relInfo.Worksheets.ExternSheets[(int) this.mExternIndex & (int) ushort.MaxValue];
        SupbookData supbookData = relInfo.Worksheets.SupbookList[(int) externSheet.SupbookIndex];
        // Internal supbooks get the fixed block, with no URL or sheet name.
        if (supbookData.IsInternal)
          return (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevNameInternal());
        string sheetName;
        // A sheet name is looked up only for external-reference supbooks whose FirstSheet is below
        // 65534; otherwise the name block is empty.
        if (supbookData.IsExternalRef && externSheet.FirstSheet < 65534)
          sheetName = supbookData.SheetNamesList[(int) externSheet.FirstSheet];
        else
          sheetName = (string) null;
        return (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevName(supbookData.EncodedURL, sheetName));
      }

      public override ExternRefPart ToRevExternPart(FormulaParseRelInfo relInfo)
      {
        ExternalSheet externSheet = relInfo.Worksheets.ExternSheets[(int) this.mExternIndex & (int) ushort.MaxValue];
        SupbookData supbookData = relInfo.Worksheets.SupbookList[(int) externSheet.SupbookIndex];
        if (supbookData.IsInternal)
          return (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevExtern((string) null, (int) externSheet.FirstSheet, (int) externSheet.LastSheet, relInfo));
        string sheetName1 = (string) null;
        string sheetName2 = (string) null;
        if (supbookData.IsExternalRef && externSheet.FirstSheet < 65534)
        {
          sheetName1 = supbookData.SheetNamesList[(int) externSheet.FirstSheet];
          // A second name is kept only for a real range, so a single sheet takes the one-sheet
          // layout in ToRevExtern.
          if ((int) externSheet.LastSheet != (int) externSheet.FirstSheet)
            sheetName2 = supbookData.SheetNamesList[(int) externSheet.LastSheet];
        }
        return (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevExtern(supbookData.EncodedURL, sheetName1, sheetName2));
      }

      /// <summary>
      /// Returns false and writes nothing when the sheet belongs to this workbook or its supbook
      /// type is Internal or AddIn; only other references print ExternIndex[n].
      /// </summary>
      public override bool ToString(FormulaParseRelInfo relInfo, StringBuilder sb)
      {
        ExternalSheet externSheet = relInfo.Worksheets.ExternSheets[(int) this.mExternIndex & (int) ushort.MaxValue];
        if (externSheet.SupbookIndex == relInfo.Worksheets.InternalSupbook)
          return false;
        SupbookType refType = relInfo.Worksheets.SupbookList[(int) externSheet.SupbookIndex].Type;
        return refType != SupbookType.Internal && refType != SupbookType.AddIn && this.ToString(sb);
      }

      public override bool ToString(StringBuilder sb)
      {
        sb.Append("ExternIndex[");
        // Printed unsigned, so a stored -1 prints 65535.
        sb.Append(PalFormatter.IntToStr((int) this.mExternIndex & (int) ushort.MaxValue));
        sb.Append(']');
        return true;
      }
    }

    /// <summary>
    /// Unresolved form holding the reference text, a supbook index and the positions of the first
    /// and last sheet.
    /// </summary>
    private class ExternRefPartRough1 : ExternRefPart
    {
      private readonly string mOriginal;
      private readonly int mSupbookIndex;
      private readonly int mSheet1;
      private readonly int mSheet2;

      internal ExternRefPartRough1(string original, int supbook, int sheet1, int sheet2)
      {
        this.mOriginal = original;
        this.mSupbookIndex = supbook;
        this.mSheet1 = sheet1;
        this.mSheet2 = sheet2;
      }

      public override ExternalSheet GetExternalSheet(FormulaBaseRelInfo relInfo)
      {
        // Builds a new sheet entry from the stored indices without looking it up in the
        // extern-sheet list.
        return new ExternalSheet(this.mSupbookIndex, this.mSheet1, this.mSheet2);
      }

      public override SupbookType GetRefType(FormulaParseRelInfo relInfo)
      {
        return relInfo.Worksheets.SupbookList[this.mSupbookIndex].Type;
      }

      public override ExternRefPart Parse(FormulaParseRelInfo relInfo)
      {
        // A cached part for the same text is reused only if it is already resolved; otherwise
        // FindIndex supplies the index, which is narrowed to short and cached under the text.
        ExternRefPart externReference = relInfo.CheckExternReference(this.mOriginal);
        if (externReference == null || externReference.ToAdd)
        {
          externReference = (ExternRefPart) new ExternRefPart.ExternRefPartIndex((short) relInfo.Worksheets.ExternSheets.FindIndex(this.mSupbookIndex, this.mSheet1, this.mSheet2, true));
          relInfo.MapExternReference(this.mOriginal, externReference);
        }
        return externReference;
      }

      public override ExternRefPart ToRevNamePart(FormulaParseRelInfo relInfo)
      {
        SupbookData supbook = relInfo.Worksheets.SupbookList[this.mSupbookIndex];
        // External supbooks are named by their encoded URL and by the first sheet's name from the
        // supbook's name list.
        return supbook.IsInternal ? (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevNameInternal()) : (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevName(supbook.EncodedURL, supbook.SheetNamesList[this.mSheet1]));
      }

      public override ExternRefPart ToRevExternPart(FormulaParseRelInfo relInfo)
      {
        SupbookData supbook = relInfo.Worksheets.SupbookList[this.mSupbookIndex];
        // Internal supbooks use the tab-id layout and external ones the name layout; equal sheet
        // positions give equal names and therefore the one-sheet layout.
        return supbook.IsInternal ? (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevExtern((string) null, this.mSheet1, this.mSheet2, relInfo)) : (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevExtern(supbook.EncodedURL, supbook.SheetNamesList[this.mSheet1], supbook.SheetNamesList[this.mSheet2]));
      }

      public override bool ToString(StringBuilder sb)
      {
        sb.Append(this.mOriginal);
        sb.Append("(ExternIndex[");
        sb.Append(PalFormatter.IntToStr(this.mSupbookIndex));
        sb.Append('-');
        sb.Append(PalFormatter.IntToStr(this.mSheet1));
        sb.Append(':');
        sb.Append(PalFormatter.IntToStr(this.mSheet2));
        sb.Append("])");
        return true;
      }
    }

    /// <summary>
    /// Unresolved form holding a supbook index and sheet names; it resolves through
    /// ReferenceParser.GetExternReference and the same text cache.
    /// </summary>
    private class ExternRefPartRough2 : ExternRefPart
    {
      private readonly string mOriginal;
      private readonly int mSupbookIndex;
      private readonly string mSheet1;
      private readonly string mSheet2;

      internal ExternRefPartRough2(string original, int supbook, string sheet1, string sheet2)
      {
        this.mOriginal = original;
        this.mSupbookIndex = supbook;
        this.mSheet1 = sheet1;
        this.mSheet2 = sheet2;
      }

      public override SupbookType GetRefType(FormulaParseRelInfo relInfo)
      {
        return relInfo.Worksheets.SupbookList[this.mSupbookIndex].Type;
      }

      public override ExternRefPart Parse(FormulaParseRelInfo relInfo)
      {
        ExternRefPart externReference = relInfo.CheckExternReference(this.mOriginal);
        if (externReference == null || externReference.ToAdd)
        {
          externReference = ReferenceParser.GetExternReference(relInfo, this.mOriginal, this.mSupbookIndex, this.mSheet1, this.mSheet2, true);
          relInfo.MapExternReference(this.mOriginal, externReference);
        }
        return externReference;
      }

      public override ExternRefPart ToRevNamePart(FormulaParseRelInfo relInfo)
      {
        SupbookData supbook = relInfo.Worksheets.SupbookList[this.mSupbookIndex];
        return supbook.IsInternal ? (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevNameInternal()) : (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevName(supbook.EncodedURL, this.mSheet1));
      }

      public override ExternRefPart ToRevExternPart(FormulaParseRelInfo relInfo)
      {
        SupbookData supbook = relInfo.Worksheets.SupbookList[this.mSupbookIndex];
        // Internal supbooks drop the URL but keep the names, so the name layout with prefix 1, 2
        // is used rather than tab ids.
        return supbook.IsInternal ? (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevExtern((string) null, this.mSheet1, this.mSheet2)) : (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevExtern(supbook.EncodedURL, this.mSheet1, this.mSheet2));
      }

      public override bool ToString(StringBuilder sb)
      {
        sb.Append(this.mOriginal);
        return true;
      }

      /// <summary>
      /// Returns the same text the StringBuilder overload appends, without building it.
      /// </summary>
      public override string ToString() => this.mOriginal;
    }

    /// <summary>
    /// Unresolved form that names the other workbook by path; its type is reported as External
    /// without consulting relInfo.
    /// </summary>
    private class ExternRefPartRough3 : ExternRefPart
    {
      private readonly string mOriginal;
      private readonly string mSupbook;
      private readonly string mSheet1;
      private readonly string mSheet2;

      internal ExternRefPartRough3(string original, string supbook, string sheet1, string sheet2)
      {
        this.mOriginal = original;
        this.mSupbook = supbook;
        this.mSheet1 = sheet1;
        this.mSheet2 = sheet2;
      }

      public override SupbookType GetRefType(FormulaParseRelInfo relInfo)
      {
        return SupbookType.External;
      }

      public override ExternRefPart Parse(FormulaParseRelInfo relInfo)
      {
        ExternRefPart externReference = relInfo.CheckExternReference(this.mOriginal);
        if (externReference == null || externReference.ToAdd)
        {
          externReference = ReferenceParser.GetExternReference(relInfo, this.mOriginal, this.mSupbook, this.mSheet1, this.mSheet2, true);
          relInfo.MapExternReference(this.mOriginal, externReference);
        }
        return externReference;
      }

      public override ExternRefPart ToRevNamePart(FormulaParseRelInfo relInfo)
      {
        // The path is encoded with EncodedFlag.None each time a revision part is built.
        return (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevName(SupbookData.EncodeURL(this.mSupbook, EncodedFlag.None), this.mSheet1));
      }

      public override ExternRefPart ToRevExternPart(FormulaParseRelInfo relInfo)
      {
        return (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevExtern(SupbookData.EncodeURL(this.mSupbook, EncodedFlag.None), this.mSheet1, this.mSheet2));
      }

      public override bool ToString(StringBuilder sb)
      {
        sb.Append(this.mOriginal);
        return true;
      }

      public override string ToString() => this.mOriginal;
    }

    /// <summary>
    /// DDE link kept as its text; Parse hands the text to relInfo.GetRefPartDDE, and the revision
    /// bytes use the text as the URL with empty sheet names.
    /// </summary>
    private class ExternRefPartDDE : ExternRefPart
    {
      private readonly string mOriginal;

      internal ExternRefPartDDE(string original) => this.mOriginal = original;

      public override SupbookType GetRefType(FormulaParseRelInfo relInfo)
      {
        return SupbookType.DDELink;
      }

      public override ExternRefPart Parse(FormulaParseRelInfo relInfo)
      {
        return relInfo.GetRefPartDDE(this.mOriginal, true);
      }

      public override ExternRefPart ToRevNamePart(FormulaParseRelInfo relInfo)
      {
        return (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevName(this.mOriginal, ""));
      }

      public override ExternRefPart ToRevExternPart(FormulaParseRelInfo relInfo)
      {
        // An empty second name selects the one-sheet layout, so the bytes end with separator 1, an
        // empty name block and 2.
        return (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevExtern(this.mOriginal, "", ""));
      }

      public override bool ToString(StringBuilder sb)
      {
        sb.Append(this.mOriginal);
        return true;
      }

      public override string ToString() => this.mOriginal;
    }

    /// <summary>
    /// Same-workbook marker; Parse delegates to relInfo, and the revision bytes use the no-URL
    /// forms with an empty sheet name.
    /// </summary>
    private class ExternRefPartSame : ExternRefPart
    {
      public override SupbookType GetRefType(FormulaParseRelInfo relInfo)
      {
        return SupbookType.Same;
      }

      public override ExternRefPart Parse(FormulaParseRelInfo relInfo) => relInfo.GetRefPartSame(true);

      public override ExternRefPart ToRevNamePart(FormulaParseRelInfo relInfo)
      {
        return (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevNameInternal());
      }

      public override ExternRefPart ToRevExternPart(FormulaParseRelInfo relInfo)
      {
        return (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevExtern("", "", ""));
      }

      public override bool ToString(StringBuilder sb)
      {
        sb.Append("SAME");
        return true;
      }

      public override string ToString() => "SAME";
    }

    /// <summary>
    /// Add-in marker; Parse delegates to relInfo.GetRefPartAddIn.
    /// </summary>
    private class ExternRefPartAddIn : ExternRefPart
    {
      public override SupbookType GetRefType(FormulaParseRelInfo relInfo) => SupbookType.AddIn;

      public override ExternRefPart Parse(FormulaParseRelInfo relInfo) => relInfo.GetRefPartAddIn(true);

      public override ExternRefPart ToRevNamePart(FormulaParseRelInfo relInfo)
      {
        return (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevNameInternal());
      }

      public override ExternRefPart ToRevExternPart(FormulaParseRelInfo relInfo)
      {
        return (ExternRefPart) new ExternRefPart.ExternRefPartRevision(ExternRefPart.ToRevExtern("", "", ""));
      }

      /// <summary>
      /// Prints nothing when formatted with context, although the context-free overload prints
      /// ADDIN.
      /// </summary>
      public override bool ToString(FormulaParseRelInfo relInfo, StringBuilder sb) => false;

      public override bool ToString(StringBuilder sb)
      {
        sb.Append("ADDIN");
        return true;
      }

      public override string ToString() => "ADDIN";
    }

    /// <summary>
    /// Holds ready-made revision bytes, either a whole array or a slice, which go into the buffer's
    /// additional area rather than the token data.
    /// </summary>
    private class ExternRefPartRevision : ExternRefPart
    {
      private readonly byte[] mAdditionalData;
      private readonly int mOffset;
      private readonly int mSize;

      public ExternRefPartRevision(byte[] data)
      {
        this.mAdditionalData = data;
        this.mOffset = 0;
        this.mSize = data.Length;
      }

      public ExternRefPartRevision(byte[] data, int offset, int size)
      {
        this.mAdditionalData = data;
        this.mOffset = offset;
        this.mSize = size;
      }

      public override SupbookType GetRefType(FormulaParseRelInfo relInfo)
      {
        return SupbookType.External;
      }

      public override ExternRefPart Parse(FormulaParseRelInfo relInfo) => (ExternRefPart) this;

      public override ExternRefPart ToSize(
        FormulaParseRelInfo relInfo,
        FormulaBinaryBuffer buffer)
      {
        // Counted in AdditionalSize, which BuildBuffer turns into the write offset of the area
        // after the data.
        buffer.AdditionalSize += this.mSize;
        return (ExternRefPart) this;
      }

      public override ExternRefPart ToBinary(
        FormulaParseRelInfo relInfo,
        FormulaBinaryBuffer buffer)
      {
        // Copies the slice to the current additional offset and advances it; Buffer must already
        // have been allocated by BuildBuffer.
        Array.Copy((Array) this.mAdditionalData, this.mOffset, (Array) buffer.Buffer, buffer.AdditionalSize, this.mSize);
        buffer.AdditionalSize += this.mSize;
        return (ExternRefPart) this;
      }

      /// <summary>
      /// Already in revision form, so both conversions return this same instance.
      /// </summary>
      public override ExternRefPart ToRevNamePart(FormulaParseRelInfo relInfo)
      {
        return (ExternRefPart) this;
      }

      public override ExternRefPart ToRevExternPart(FormulaParseRelInfo relInfo)
      {
        return (ExternRefPart) this;
      }

      public override bool ToString(FormulaParseRelInfo relInfo, StringBuilder sb) => this.ToString(sb);

      public override bool ToString(StringBuilder sb)
      {
        sb.Append("RevisionExtraData");
        return true;
      }

      public override string ToString() => "RevisionExtraData";
    }
  }
}
