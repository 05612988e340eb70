/// <summary>
/// Tree node with a mode, three child slots, left and right state values and a list of children,
/// able to write itself out.
/// </summary>
internal class StateNode : ResourceBase2
{
  private NodeMode mode;
  private ContextHolder4 auxiliary;
  private ContextHolder4[] slots = new ContextHolder4[3];
  private ValuePair5 leftState = ValuePair5.Empty;
  private ValuePair5 rightState = ValuePair5.Empty;
  private System.Collections.Generic.List<ResourceBase2> children = new System.Collections.Generic.List<ResourceBase2>();

  internal StateNode(NodeKind13 kind, NodeMode mode)
    : base(kind)
  {
    this.mode = mode;
    // Every slot starts from DefaultProvider, so Dispose and WriteTo never find a null slot in a
    // new node.
    for (int index = 0; index < 3; ++index)
      this.slots[index] = DefaultProvider.GetInstance();
  }

  /// <summary>
  /// Copy constructor. Slots and state values are assigned, not cloned, and the children list is
  /// shared, so changes to the list show up in both nodes.
  /// </summary>
  internal StateNode(StateNode source, NodeKind13 kind)
    : base(kind)
  {
    this.mode = source.mode;
    this.SetFirstSlot(source.GetFirstSlot());
    this.SetSecondSlot(source.GetSecondSlot());
    this.SetThirdSlot(source.GetThirdSlot());
    this.leftState = source.leftState;
    this.rightState = source.rightState;
    this.children = source.children;
  }

  internal NodeMode GetMode() => this.mode;

  internal void SetMode(NodeMode value) => this.mode = value;

  internal ContextHolder4 GetFirstSlot() => this.slots[0];

  internal void SetFirstSlot(ContextHolder4 value) => this.slots[0] = value;

  internal ContextHolder4 GetSecondSlot() => this.slots[1];

  internal void SetSecondSlot(ContextHolder4 value) => this.slots[1] = value;

  internal ContextHolder4 GetThirdSlot() => this.slots[2];

  internal void SetThirdSlot(ContextHolder4 value) => this.slots[2] = value;

  internal ContextHolder4 GetSlot(int index) => this.slots[index];

  internal void SetSlot(int index, ContextHolder4 value) => this.slots[index] = value;

  internal ValuePair5 GetLeftState() => this.leftState;

  internal void SetLeftState(ValuePair5 value) => this.leftState = value;

  internal ValuePair5 GetRightState() => this.rightState;

  internal void SetRightState(ValuePair5 value) => this.rightState = value;

  internal ContextHolder4 GetAuxiliary() => this.auxiliary;

  internal void SetAuxiliary(ContextHolder4 value) => this.auxiliary = value;

  /// <summary>
  /// Same field as leftState; the two accessor pairs are interchangeable.
  /// </summary>
  internal ValuePair5 GetPrimaryState() => this.leftState;

  internal void SetPrimaryState(ValuePair5 value) => this.leftState = value;

  /// <summary>
  /// True for categories 16 through 29, counted on the underlying integer value of NodeKind13.
  /// </summary>
  internal bool HasExtendedKind()
  {
    return (int) this.GetCategory() >= 16 && (int) this.GetCategory() < 30;
  }

  internal System.Collections.Generic.List<ResourceBase2> GetChildren() => this.children;

  internal void SetChildren(System.Collections.Generic.List<ResourceBase2> value) => this.children = value;

  /// <summary>
  /// Writes a kind-specific header first. Kinds with no case fall through to the slot output only.
  /// </summary>
  internal virtual void WriteTo(OutputWriter writer, int indent, string prefix)
  {
    switch (this.GetCategory())
    {
      case NodeKind13.ArrObj:
        writer.Write(StringDecoder2.GetString(1579595902));
        break;
      case NodeKind13.BoolObj:
        writer.Write(StringDecoder2.GetString(1579595788));
        break;
      case NodeKind13.DictObj:
        writer.Write(StringDecoder2.GetString(1579595779));
        break;
      case NodeKind13.GenObj:
        writer.Write(StringDecoder2.GetString(1579595793));
        break;
      case NodeKind13.IRefObj:
        writer.Write(StringDecoder2.GetString(1579595815));
        break;
      case NodeKind13.IntObj:
        writer.Write(StringDecoder2.GetString(1579595828));
        break;
      case NodeKind13.NameObj:
        writer.Write(StringDecoder2.GetString(1579595972));
        break;
      case NodeKind13.RealObj:
        writer.Write(StringDecoder2.GetString(1579595988));
        break;
      case NodeKind13.Comment:
        writer.Write(StringDecoder2.GetString(1580691522));
        break;
      case NodeKind13.Keyword:
        writer.Write(StringDecoder2.GetString(1580697638));
        break;
      case NodeKind13.StmObj:
        writer.Write(StringDecoder2.GetString(1579633478));
        break;
      case NodeKind13.StrObj:
        writer.Write(StringDecoder2.GetString(1580596989));
        this.leftState.WriteTo(writer);
        break;
      case NodeKind13.Table:
        ((PairedByteElement) (object) this.auxiliary).AppendTo(writer);
        break;
      case NodeKind13.XRefEntry:
        writer.Write(StringDecoder2.GetString(1580725851));
        this.GetPrimaryState().WriteTo(writer);
        break;
      case NodeKind13.XRefSubSec:
        writer.Write(this.mode == NodeMode.Default ? StringDecoder2.GetString(1580719903) : StringDecoder2.GetString(1580691475));
        this.GetPrimaryState().WriteTo(writer);
        break;
    }
    // Kinds ordered before XRefEntry also write the mode marker and the first slot. XRefEntry and
    // later kinds write only the second and third slots.
    if (this.GetCategory() < NodeKind13.XRefEntry)
    {
      if (this.mode != NodeMode.Default)
        writer.Write(this.mode == NodeMode.Alternate ? StringDecoder2.GetString(1579595905) : StringDecoder2.GetString(1579596016));
      writer.WriteSlot(this.GetFirstSlot(), prefix + StringDecoder2.GetString(1580704052), indent);
    }
    writer.WriteSlot(this.GetSecondSlot(), prefix + StringDecoder2.GetString(1580711866), indent);
    writer.WriteSlot(this.GetThirdSlot(), prefix + StringDecoder2.GetString(1580711826), indent);
  }

  /// <summary>
  /// Disposes all three slots, so each must be non-null. The state values are reset only when they
  /// are not empty.
  /// </summary>
  public override void Dispose()
  {
    this.GetFirstSlot().Dispose();
    this.GetSecondSlot().Dispose();
    this.GetThirdSlot().Dispose();
    this.leftState.ResetUnlessEmpty();
    this.rightState.ResetUnlessEmpty();
  }

  internal static StateNode CreateDefault() => new StateNode(NodeKind13.ArrObj, NodeMode.Default);
}
