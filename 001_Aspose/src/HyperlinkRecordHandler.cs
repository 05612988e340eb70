/*
 * Reads one formula record for the function given to the base filter and turns it into a hyperlink
 * on the current cell. The first argument is evaluated to text and becomes the address. If a
 * second argument is present, it becomes the cell's reference, and the cell's displayed string
 * becomes the link text. Otherwise the address itself is written into the cell as a string and
 * shown. Hyperlink collections are created lazily, one per sheet index, in the array shared
 * through the constructor.
 */
using System;
using Aspose.Cells;

internal sealed class HyperlinkRecordHandler : TypeFilter {
  private readonly EvalContext3 context;
  private readonly HyperlinkCollection[] hyperlinkCollections;

  public HyperlinkRecordHandler(HyperlinkCollection[] collections, EvalContext3 evalContext) : base(FormulaValue.GetFunction(359), evalContext.Environment.Workbook, true, false, true) {
    context = evalContext;
    hyperlinkCollections = collections;
  }

  /// <summary>
  /// Always returns false, whether it stops early or adds a link. It stops early when the record is
  /// not active for this filter or when either argument's Simplify returns true.
  /// </summary>
  public override bool ReadRecord(byte[] data, int offset, int length) {
    ResetState();
    base.ReadRecord(data, offset, length);
    if (!IsActive()) {
      return false;
    }
    RecordData.Load(data, offset, length);
    EvalContext3 evalContext = context;
    FormulaValue2 value = FormulaParser.Parse(evalContext, RecordData, false);
    FormulaCell cell;
    HyperlinkCollection collection;
    FormulaValue2[] arguments = ((FormulaFunction) value).GetArguments();
    value = arguments[0].Resolve(evalContext);
    if (value.Simplify()) {
      return false;
    }
    string address = value.Evaluate(evalContext).ToText();
    cell = (FormulaCell) evalContext.CurrentCell;
    Hyperlink hyperlink;
    string textToDisplay;
    if (arguments.Length > 1) {
      value = arguments[1].Resolve(evalContext);
      if (value.Simplify()) {
        return false;
      }
      cell.SetReference(value, evalContext);
      textToDisplay = evalContext.Cells[cell.RowIndex, cell.ColumnIndex].StringValue;
    } else {
      cell.ValueKind = ValueKind5.String;
      cell.Value = address;
      textToDisplay = address;
    }
    // The array needs a slot for every sheet index. A missing collection is created and stored
    // back, so later records for the same sheet reuse it.
    collection = hyperlinkCollections[evalContext.SheetIndex];
    if (collection == null) {
      collection = new HyperlinkCollection(evalContext.Worksheet);
      hyperlinkCollections[evalContext.SheetIndex] = collection;
    }
    hyperlink = new Hyperlink(collection, CellArea.FromCell(evalContext.Row, evalContext.Column));
    collection.AddHyperlink(hyperlink);
    hyperlink.SetAddress(address, true);
    hyperlink.SetTextToDisplay(textToDisplay);
    return false;
  }

  public override bool IsSupported() {
    return true;
  }

  public override EvalContext2 GetContext() {
    return context;
  }
}
