/*
 * Holds the title, index, GUID and name of one node, together with four collections that all share
 * a ChildNode context created in the constructor. The ChildNode takes the node's name as its seed,
 * which fixes the order of steps in the constructor.
 */
using System;
internal sealed class NodeContext3{
private ParentContext texshape;
private string text;
private int pheltSerno;
private Guid pheltId;
private string name;

private ShapeCollection5 textBlockData;

private ItemCollection5 il_text_block;

private ParentedCollection hoststyle;
private ItemCollection5 pheltHeader;

internal NodeContext3(ParentContext parent,string name) {
// Must come before the ChildNode is built, since ChildNode passes owner.GetSeed() to its base.
this.name=name;
texshape = new NodeContext3.ChildNode(this,parent);
// The collections read GetContext(), so texshape must already be assigned.
textBlockData = new ShapeCollection5(this.GetContext());
il_text_block = new ItemCollection5(this.GetContext());
hoststyle = new ParentedCollection(this.GetContext());
// Differs from il_text_block only in the extra true argument.
pheltHeader = new ItemCollection5(this.GetContext(),true);
}

public string GetTitle() {
return text;
}

public void SetTitle(string text) {
this.text = text;
}

public int GetIndex() {
return pheltSerno;
}

public void SetIndex(int serno) {
this.pheltSerno = serno;
}

public Guid GetGuid() {
return pheltId;
}

public void SetGuid(Guid id) {
this.pheltId = id;
}

public ShapeCollection5 GetNames() {
return textBlockData;
}

public ItemCollection5 GetIds() {
return il_text_block;
}

public ParentedCollection GetRefs() {
return hoststyle;
}

public ItemCollection5 GetSharedIds() {
return pheltHeader;
}

internal bool IsRoot() {
return false;
}

internal ParentContext GetContext(){
return texshape;
}

internal string GetSeed() {
return this.name;
}

internal sealed class ChildNode: ParentContext{
private NodeContext3 owner;

internal ChildNode(NodeContext3 owner,ParentContext parent):base(owner.GetSeed(),parent) {
this.owner = owner;
}

/// <summary>
/// This form passes a null parent to the main constructor.
/// </summary>
internal ChildNode(NodeContext3 owner):this(owner,(ParentContext)null) {
}
}
}
