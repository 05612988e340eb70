#pragma warning disable

internal interface IDocumentView
{
	 string GetDocumentTitle();

	 /// <summary>
	 /// Unlike most settings here, the title uses separate Get and Set method names rather than one
	 /// overloaded name.
	 /// </summary>
	 void SetDocumentTitle(string p0);

	 /// <summary>
	 /// Language and Text follow the overloaded getter and setter pattern used by most settings
	 /// below.
	 /// </summary>
	 string Language();

	 void Language(string p0);

	 string Text();

	 void Text(string p0);

	 void AddJustification(Alignment7 p0);

	// -------------------- Methods

	 CommandResult CreateCurve(float p0, float p1, float p2, float p3, float p4, float p5, Color2 p6);

	 CommandResult CreateStyledRun(float p0, Color2 p1, bool p2);

	 CommandResult CreateEllipse(float p0, float p1, Color2 p2, bool p3);

	 CommandResult CreateFramedText(float p0, float p1, string p2, Color2 p3);

	 void DefineStyle(string p0, Color2 p1);

	 /// <summary>
	 /// The two PlaceImage overloads differ only in the pair of float arguments; both take an
	 /// IValueConverter3 last and return a CommandResult.
	 /// </summary>
	 CommandResult PlaceImage(string p0, float p1, float p2, IValueConverter3 p3);

	 CommandResult PlaceImage(string p0, IValueConverter3 p1);

	 /// <summary>
	 /// CreateLine comes in a three-float form and a four-float form.
	 /// </summary>
	 CommandResult CreateLine(float p0, float p1, float p2);

	 CommandResult CreateLine(float p0, float p1, float p2, float p3);

	 void PushMark(ListItem.ListItemKind p0);

	 void AddListener(Listener p0);

	 /// <summary>
	 /// CommitItems takes a concrete List, the same type PendingItems returns, while GetItems hands
	 /// back only an IList.
	 /// </summary>
	 void CommitItems(System.Collections.Generic.List<CommandResult> p0);

	 /// <summary>
	 /// CreateNode, CreateGroup and CreateSequence take CommandResult input, so results of other
	 /// Create calls can be nested inside larger ones.
	 /// </summary>
	 CommandResult CreateNode(NodeTypeInfo p0, CommandResult p1);

	 CommandResult CreateGroup(System.Collections.Generic.IList<CommandResult> p0);

	 CommandResult CreateSequence(System.Collections.Generic.IList<CommandResult> p0);

	 CommandResult CreateTextBlock(string p0);

	 void AddItem(CommandResult p0);

	 Color2 GetStyle(string p0);

	 System.Collections.Generic.IDictionary<string, Color2> GetResources();

	 /// <summary>
	 /// LastMark, LastMarkType, PopMark, PushMark and MarkCount all work with ListItem values or
	 /// their ListItemKind.
	 /// </summary>
	 ListItem LastMark();

	 ListItem.ListItemKind LastMarkType();

	 PointCoord CurrentPosition();

	 int PageIndex();

	 void PageIndex(int p0);

	 System.Collections.Generic.List<CommandResult> PendingItems();

	 PageView CurrentPage();

	 int MarkCount();

	 FontMetrics5 CurrentFont();

	 float LineHeight();

	 System.Drawing.FontStyle TextStyle();

	 void ResetLayout();

	 /// <summary>
	 /// Dirty state has a getter plus a SetDirty method, instead of the overloaded pair used by the
	 /// flags that follow.
	 /// </summary>
	 bool IsDirty();

	 void SetDirty(bool p0);

	 bool IsFrozen();

	 void IsFrozen(bool p0);

	 bool IsBusy();

	 void IsBusy(bool p0);

	 bool IsSelectionHidden();

	 void IsSelectionHidden(bool p0);

	 bool IsEditing();

	 void IsEditing(bool p0);

	 bool IsSuspended();

	 void IsSuspended(bool p0);

	 /// <summary>
	 /// IsBold has no matching setter here, unlike the flags around it.
	 /// </summary>
	 bool IsBold();

	 bool IsReadOnly();

	 void IsReadOnly(bool p0);

	 void ClearSelection();

	 void ShowView(bool p0);

	 void RefreshView();

	 void FlushPending();

	 void MoveCursor(float p0, float p1, bool p2);

	 Alignment7 DefaultJustification();

	 ListItem PopMark();

	 void ScrollToTop();

	 void ScrollToBottom();

	 Alignment7 Justification();

	 void Justification(Alignment7 p0);

	 void SetAutoFit(bool p0);

	 Color2 ForeColor();

	 void ForeColor(Color2 p0);

	 void SetContext(int p0, bool p1);

	 void BeginBatch();

	 void EndBatch();

	 bool IsCurrentEmpty();

	 void ApplyAlignment(TokenKind4 p0);

	 void SetAlignment(TokenKind4 p0);

	 System.Collections.Generic.IList<CommandResult> GetItems();

	 void CopyStyleFrom();

	 float LineWidth();

	 void LineWidth(float p0);

	 /// <summary>
	 /// PaddingLeft is read-only in this interface, while PaddingRight also has a setter.
	 /// </summary>
	 float PaddingLeft();

	 float PaddingRight();

	 void PaddingRight(float p0);

	 float CursorX();

	 void CursorX(float p0);

	 float GetMeasure(string p0);

	 void SetMeasure(string p0, float p1);

	 bool IsMeasuring();

	 void IsMeasuring(bool p0);

	 PointCoord Origin();

	 void Origin(PointCoord p0);

	 PointCoord Anchor();

	 void Anchor(PointCoord p0);

	 System.Drawing.SizeF ExtentSize();

	 void ExtentSize(System.Drawing.SizeF p0);

	 PointCoord EndPosition();

	 bool IsRecording();

	 void IsRecording(bool p0);

	 /// <summary>
	 /// CurrentFontStyle and TextStyle() both return System.Drawing.FontStyle, a flags enum, so
	 /// values such as Bold | Italic combine. Only TextStyle has a setter.
	 /// </summary>
	 System.Drawing.FontStyle CurrentFontStyle();

	 void TextStyle(System.Drawing.FontStyle p0);

	 void SetFlag(string p0, bool p1);

	 void SetFontSize(float p0, bool p1);

	 void SetSpacing(float p0);

	 void SetFontStyle(System.Drawing.FontStyle p0, bool p1);

	 void SetFontFamily(string p0);

	 void ApplyEffects();

	 void UpdateSelectionHighlight(bool p0);

	 void AddToDocument(CommandResult p0);

	 void RefreshDisplay();

	 void ResetSelection();

	 void InsertSymbol();

	 ContentBuffer Ruler();

	 bool Paused();

	 void Paused(bool p0);

	 void SetZoom(float p0, bool p1);

	 void SetScale(float p0);

	 void ResetScale();

	 float ScaleX();

	 float ScaleY();

	 float GetZoom();

	 void CopyPrintSettings(smf p0);

	 PrinterInfo Printer();

	 void Printer(PrinterInfo p0);

	 bool IsHostAttached();

	 bool IsAtLineStart(PointCoord p0);

	 bool IsScrolling();

	 void IsScrolling(bool p0);

	 StringMap Settings();

	 StringMap DefaultSettings();

	 bool IsCapturing();

	 void IsCapturing(bool p0);

	 bool IsSkipping();

	 void IsSkipping(bool p0);

	 void ShowSummary();

	 void HideSummary();

	 /// <summary>
	 /// ShowMessage returns a whole List of CommandResult rather than a single one.
	 /// </summary>
	 System.Collections.Generic.List<CommandResult> ShowMessage(string p0, PointCoord p1);

	 FontInfo CreateNumberedItem();

	 void AlignRight(FontInfo p0);
}
