/*
 * Builds the Tab entries of a TabCollection when OnEnd runs, looping while ReaderHelper.dst
 * succeeds on a TokenReader. A token with one prefix appends a new tab, and the other two prefixes
 * set alignment or leader on the most recently added tab. Tabs get consecutive IX values from 0.
 * Any exception from a token is reported through DiagramErrors with the token text, the owner's
 * name and the original message.
 */
using System;
using Aspose.Diagram;

#nullable disable
internal sealed class TabCollectionReader : TextSheetWriter
{
  private TabCollection tabs;
  private Tab currentTab;
  private int tabIndex;

  public TabCollectionReader(TabCollection tabCollection, DisposableBase parent)
    : base(tabCollection.afxo(), parent)
  {
    this.tabs = tabCollection;
  }

  protected void OnStarted()
  {
  }

  protected override void OnEnd()
  {
    TokenReader token = new TokenReader();
    token.ooh(string.Empty);
    while (ReaderHelper.dst(token, StringTable.GetString2(-231419251)))
    {
      try
      {
        if (token.ooh().StartsWith(StringTable.GetString2(-231412278)))
          this.AddTab();
        else if (token.ooh().StartsWith(StringTable.GetString2(-231412263)))
          this.ReadAlignment();
        else if (token.ooh().StartsWith(StringTable.GetString2(-231412311)))
          this.ReadLeader();
      }
      catch (Exception ex)
      {
        DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(StringTable.GetString2(-231421885), new string[2]
        {
          token.ooh(),
          this.GetOwner().wok()
        }) + StringTable.GetString2(-231421870) + ex.Message);
      }
    }
  }

  protected override void OnProcess()
  {
  }

  private void AddTab()
  {
    this.currentTab = new Tab(this.tabs.afxo());
    this.tabs.Add(this.currentTab);
    this.currentTab.IX = this.tabIndex;
    // The position starts as double.MinValue with an Undefined unit and keeps those values unless
    // ApplyValue overwrites them.
    DoubleValue doubleValue = new DoubleValue(double.MinValue, MeasureConst.Undefined);
    this.ApplyValue(doubleValue);
    this.currentTab.Position = doubleValue;
    ++this.tabIndex;
  }

  /// <summary>
  /// This needs AddTab to have run first, because a null currentTab throws, and OnEnd then reports
  /// the error.
  /// </summary>
  private void ReadAlignment()
  {
    Alignment alignment = new Alignment(AlignmentValue.Undefined);
    this.ApplyFormulaError(alignment.Ufe);
    alignment.Value = (AlignmentValue) this.GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
    this.currentTab.Alignment = alignment;
  }

  private void ReadLeader()
  {
    this.ApplyValue(this.currentTab.Leader);
  }
}
