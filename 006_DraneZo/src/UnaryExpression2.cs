/*
 * Represents a unary operator applied to one operand, with a prefix flag, and converts between
 * operator text and UnaryOperator values. ParseOperator narrows by length and first character
 * before comparing against decoded strings. Both conversions throw ArgumentOutOfRangeException on
 * input they do not recognize. ReplaceOperand returns this node when handed its current operand
 * and otherwise builds a copy through an overridable factory.
 */
using System;
using System.Runtime.CompilerServices;

internal partial class UnaryExpression2 : ListBackedPropertyHost
{
  private UnaryOperator unaryOperator;
  private ListBackedPropertyHost operand;
  private bool isPrefix;

  protected UnaryExpression2(NodeKind5 kind, UnaryOperator op, ListBackedPropertyHost operand, bool isPrefix)
    : base(kind)
  {
    this.SetOperator(op);
    this.SetOperand(operand);
    this.SetIsPrefix(isPrefix);
  }

  public static UnaryOperator ParseOperator(string text)
  {
    // Null text skips the switch and reaches the exception.
    if (text != null)
    {
      switch (text.Length)
      {
        // Single-character operators are decided by the character alone.
        case 1:
          switch (text[0])
          {
            case '!':
              return UnaryOperator.LogicalNot;
            case '+':
              return UnaryOperator.Plus;
            case '-':
              return UnaryOperator.Minus;
            case '~':
              return UnaryOperator.BitwiseNot;
          }
          break;
        case 2:
          // The first-character test rejects most candidates before the full comparison with the
          // decoded text.
          if (text[0] == '+' && text == StringDecoder2.GetString(1580880401))
            return UnaryOperator.Increment;
          if (text[0] == '-' && text == StringDecoder2.GetString(1580423844))
            return UnaryOperator.Decrement;
          break;
        case 4:
          // Only one four-character text is recognized, and it maps to Void.
          if (text == StringDecoder2.GetString(1580883221))
            return UnaryOperator.Void;
          break;
        case 6:
          // The characters 'd' and 't' separate the two six-character operators before the full
          // comparison.
          if (text[0] == 'd' && text == StringDecoder2.GetString(1580438373))
            return UnaryOperator.Delete;
          if (text[0] == 't' && text == StringDecoder2.GetString(1580883206))
            return UnaryOperator.TypeOf;
          break;
      }
    }
    // Reached for null, for unmatched lengths, and for text that matched no case.
    throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579553648), text, StringDecoder2.GetString(1579553541));
  }

  public static string ToOperatorText(UnaryOperator op)
  {
    // Delete, Void, TypeOf, Increment and Decrement return the same decoded strings that
    // ParseOperator compares against, so those five round-trip through both methods.
    switch (op)
    {
      case UnaryOperator.Plus:
        return StringDecoder2.GetString(1580665414);
      case UnaryOperator.Minus:
        return StringDecoder2.GetString(1580698598);
      case UnaryOperator.BitwiseNot:
        return StringDecoder2.GetString(1580267961);
      case UnaryOperator.LogicalNot:
        return StringDecoder2.GetString(1580377366);
      case UnaryOperator.Delete:
        return StringDecoder2.GetString(1580438373);
      case UnaryOperator.Void:
        return StringDecoder2.GetString(1580883221);
      case UnaryOperator.TypeOf:
        return StringDecoder2.GetString(1580883206);
      case UnaryOperator.Increment:
        return StringDecoder2.GetString(1580880401);
      case UnaryOperator.Decrement:
        return StringDecoder2.GetString(1580423844);
      default:
        throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579553579), op, StringDecoder2.GetString(1579553541));
    }
  }

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  internal UnaryOperator Operator() => this.unaryOperator;

  private void SetOperator(UnaryOperator value) => this.unaryOperator = value;

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  internal ListBackedPropertyHost Operand() => this.operand;

  private void SetOperand(ListBackedPropertyHost value) => this.operand = value;

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  internal bool IsPrefix() => this.isPrefix;

  private void SetIsPrefix(bool value) => this.isPrefix = value;

  /// <summary>
  /// The default copy passes only the operator and the new operand to the two-argument constructor.
  /// Subclasses override it to rebuild their own type.
  /// </summary>
  protected virtual UnaryExpression2 __n3ed3defbd685fc718b5ce79d(ListBackedPropertyHost newOperand) => new UnaryExpression2(this.Operator(), newOperand);

  /// <summary>
  /// The operand is yielded as the node's single child during enumeration.
  /// </summary>
  internal sealed override ElementBase Visit(ref ExpressionContext.NodeEnumerator enumerator) => enumerator.NextSingle((ElementBase) this.Operand());

  protected internal sealed override object __n8434553e4cedd6c23429b2a2(NodeVisitor visitor) => visitor.VisitChecked(this);

  public UnaryExpression2 ReplaceOperand(ListBackedPropertyHost newOperand)
  {
    // This is a reference comparison, so an equal but distinct operand still produces a new node.
    if (!ReferenceEquals(newOperand, this.Operand()))
      return this.__n3ed3defbd685fc718b5ce79d(newOperand);
    return this;
  }
}
