/*
 * Wraps a delegate as a script function binding in the tag's scope, under a fixed operator name at
 * normal priority. Applying it passes only the state to the delegate and ignores the operands.
 */
using System;
internal sealed class TransformedNode : BindingResult2
{
  /// <summary>
  /// The name is decoded once and shared by every instance.
  /// </summary>
  private static readonly InternedText OperatorName = new InternedText(StringDecoder2.GetString(1580572031));
  private readonly Func<ScriptValue2, ScriptValue2> action;

  public TransformedNode(
    Context6 tag,
    Func<ScriptValue2, ScriptValue2> action)
    : base(tag, tag.GetScope(), TransformedNode.OperatorName, Priority2.Normal, ScriptValueType.Function)
    => this.action = action;

  public override ScriptValue2 Apply(ScriptValue2 state, ScriptValue2[] operands) => this.action(state);
}
