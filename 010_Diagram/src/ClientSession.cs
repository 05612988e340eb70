/*
 * Holds a session's named collections and seeds them with one default module and one default
 * configuration. ProcessRequest adds an unlinked shape to the page-cache table named by the active
 * setting and links it to that table's symbol table. ComputeSize passes a running value, starting
 * at 10, through modules, extensions, every symbol table, then each table, its writer and its
 * shapes.
 */
using System;
using System.IO;
internal sealed class ClientSession : NamedNode3 {
private NamedItemCollection2 pageCache;
private NamedItemCollection8 settings;
private NamedItemCollection extensions;
private NamedItemCollection6 clock;
private NamedFieldCollection modules;
private string activeKey;
public ClientSession() : base(StringTable.GetString2(-231449978)) {
Initialize();
}
private void Initialize() {
clock = new NamedItemCollection6();
pageCache = new NamedItemCollection2(this);
settings = new NamedItemCollection8(this);
modules = new NamedFieldCollection();
extensions = new NamedItemCollection();
activeKey = StringTable.GetString2(-231449963);
modules.AddItem(ModuleItem.CreateDefault());
settings.AddItem(ConfigurationItem.CreateDefault());
}
public void ProcessRequest(ShapeBase e) {
// A shape that already has a next link is rejected, so it is never attached twice.
if (e.GetNext() != null) {
throw new ArgumentException(StringTable.GetString2(-231450263), string.Empty);
}
// The target table is the page-cache table whose name matches the setting stored under activeKey.
DxfTable f = GetPageCache().FindByName(settings[activeKey].GetValue().GetName2());
f.GetEntries().Add(e);
e.SetNext(f.GetSymbolTable());
}
public NamedItemCollection2 GetPageCache() {
return pageCache;
}
public void SetPageCache(NamedItemCollection2 e) {
pageCache = e;
}
public NamedItemCollection6 GetClock() {
return clock;
}
public NamedItemCollection GetExtensions() {
return extensions;
}
public void SetExtensions(NamedItemCollection e) {
extensions = e;
}
public NamedFieldCollection GetModules() {
return modules;
}
public void LoadFrom(Stream e) {
ComputeSize();
}
internal void ComputeSize() {
long e = 10L;
foreach (ModuleItem module in modules) {
e = module.Advance(e);
}
foreach (TextEntity extension in extensions) {
e = extension.Advance(e);
}
// All symbol tables advance before any table does, so each table's value starts after the last
// symbol table.
foreach (DxfTable table in pageCache) {
e = table.GetSymbolTable().Advance(e);
}
foreach (DxfTable table in pageCache) {
e = table.Advance(e);
e = table.GetTableWriter().Advance(e);
foreach (ShapeBase shape in table.GetEntries()) {
e = shape.Advance(e);
}
}
}
}
