/// <summary>
/// Creates a Node shape or a jqy group from a bha shape and a yud pen, or a qdy text from a string
/// or an object.
/// </summary>
internal interface IShapeFactory
{
  Node CreateShape(bha shape, yud pen);

  jqy CreateGroup(bha shape, yud pen);

  qdy CreateText(zhk text, string value);

  qdy CreateText(zhk text, object value);
}
