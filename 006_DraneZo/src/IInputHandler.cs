/// <summary>
/// Layout source configured through setters: an encoding context, five numbered ObjectKind4 slots,
/// and an Alignment given as owner and as attachment.
/// </summary>
internal interface IInputHandler : ILayoutSource
{
  void SetContext(TextEncoding2 encoding);

  void SetFirstSlot(ObjectKind4 kind);

  void SetSecondSlot(ObjectKind4 kind);

  void SetThirdSlot(ObjectKind4 kind);

  void SetFourthSlot(ObjectKind4 kind);

  void SetFifthSlot(ObjectKind4 kind);

  void SetOwner(Alignment alignment);

  void Attach(Alignment alignment);
}
