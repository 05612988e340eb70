/// <summary>
/// Pops the right operand and then the left one and pushes their OR: bitwise for int when the left
/// operand's kind is 0, otherwise non-short-circuit boolean.
/// </summary>
internal sealed class SubscriptNode : ValueValidator2
{
  public override void Accept(OperandStack stack)
  {
    VariantValue right = stack.Pop();
    VariantValue left = stack.Pop();
    if (left.Kind() == 0)
      stack.Push((VariantValue) (((int) left) | (int) right));
    else
      stack.Push((VariantValue) (((bool) left) | (bool) right));
  }
}
