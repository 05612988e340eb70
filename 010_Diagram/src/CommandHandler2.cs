/// <summary>
/// Reads tokens from its source and dispatches on each token's name, changing the ThemedShapeStyle
/// it was built with. A "Structure" token can set the style's fill colour. A "ForeignData" token
/// runs a SheetNodeHandler over the style's style set.
/// </summary>
internal sealed class CommandHandler2 : ProcessorBase { private ThemedShapeStyle style;
public CommandHandler2(ThemedShapeStyle e, DisposableBase f) : base(e.__n7cadf520b0df4afbf2bf68dd(), f) { style = e; }
/// <summary>
/// The loop runs for as long as source.dsr reports another token; names other than the two matched
/// here are skipped.
/// </summary>
protected override void OnEnd() { TokenReader reader=new TokenReader(); reader.ooh(""); while(source.dsr(reader,GetOwner().wom())){ if (reader.ooh()=="Structure"){ OpenFromArgument(); }else if (reader.ooh()=="ForeignData") { ShowSettings(); } } }
/// <summary>
/// Each name gets its own single-entry handler array, registered on a separately fetched options
/// registry.
/// </summary>
protected void RegisterHandlers (){ HandlerRegistry structureOptions=GetOptions(); string structureName="Structure";MethodInvoker[]structureHandlers=new MethodInvoker[1]; structureHandlers[0]=new MethodInvoker(this,"url(http://schemas.microsoft.com/visio/2003/core)"); structureOptions.Register(structureName,structureHandlers); HandlerRegistry foreignOptions=GetOptions(); string foreignName="ForeignData"; MethodInvoker[]foreignHandlers=new MethodInvoker[1]; foreignHandlers[0]=new MethodInvoker(this,"url(http://schemas.microsoft.com/visio/2003/core/relationships)"); foreignOptions.Register(foreignName,foreignHandlers); }
/// <summary>
/// An empty or absent "rels" value falls back to string.Empty and leaves the current fill colour
/// unchanged.
/// </summary>
public void OpenFromArgument() { string rels = GetSource().dsr("rels", string.Empty); if (rels.Length > 0) { style.SetFillColor(DiagramValueConverter.ParseHtmlColor("xmlns:r=" + rels)); } }
public void ShowSettings () { new SheetNodeHandler(style.GetStyleSet(),GetSource()).Run(); }
public void Reserved1() {}
public void Reserved2() {}
public void Reserved3() {}
public void Reserved4() {} }
