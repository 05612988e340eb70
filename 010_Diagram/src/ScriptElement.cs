/// <summary>
/// Reads tokens from the owner when the element ends and calls Execute for each token equal to a
/// fixed table string; Register maps that same string to a handler named by another table string.
/// Execute builds a style set, fills it from the source and stores the index drawdef returns on the
/// set.
/// </summary>
internal sealed class ScriptElement: ProcessorBase{
private ItemCollection8 drawdef;
public ScriptElement(ItemCollection8 d, DisposableBase shape):base(d.GetBinding(), shape) {
this.drawdef = d;
}
protected override void OnEnd() {
TokenReader eb = new TokenReader();
eb.ooh(string.Empty);
while(ReaderHelper.dsr(eb,GetOwner().wom()) ){
if (eb.ooh() == StringTable.GetString2(-231283039)) {
Execute();
}
}
}

protected void Register() {
HandlerRegistry page = GetOptions();
string tagName = StringTable.GetString2(-231283039);
MethodInvoker[] handlers = new MethodInvoker[1];
handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231301921));
page.Register(tagName,handlers);
}
public void Execute() {
ShapeStyleSet para = new ShapeStyleSet(GetOwner());
new ChildElementReader(para,GetSource()).Run();
para.SetStyleIndex(drawdef.Add(para));
}
}
