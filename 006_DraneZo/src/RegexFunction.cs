/*
 * Exposes regular-expression operations to script code as one named callable. The name given at
 * construction selects, in Bind, which operation runs against the calling scope treated as a
 * PatternFilter2. Each operation builds its result through the runtime's factories, and Bind both
 * records the result on the call and returns it.
 */
using System;
using System.Text.RegularExpressions;

#nullable disable
internal sealed class RegexFunction : PropertySpec
{
  private readonly IRenderContext3 runtime;

  public RegexFunction(IRenderContext3 runtime, string name, ScriptValue access)
    : base(access)
  {
    this.SetName(name);
    this.runtime = runtime;
  }

  /// <summary>
  /// Returns the scope's own ToString text wrapped as a script string; args are not read.
  /// </summary>
  public Operand ToStringValue(VariableScope scope, Operand[] args)
  {
    return (Operand) this.runtime.GetDomImplementation().WrapString(((object) scope).ToString());
  }

  public static Operand ReadProperty(PatternFilter2 pattern, Operand[] args) => pattern[StringDecoder2.GetString(1580838723)];

  /// <summary>
  /// Returns a script array holding the input under one key. When anything matches and
  /// pattern.IsEmpty() is true, numbered entries hold every match; otherwise they hold the groups
  /// of the first match, group 0 being the whole match. For example, pattern (\d)(\w) on x1a gives
  /// 1a, 1 and a at 0 to 2, and the first match's index, 1, under a second key. With no match only
  /// the input entry is set.
  /// </summary>
  public Operand Matches(PatternFilter2 pattern, Operand[] args)
  {
    SparseArray result = this.runtime.GetCanvas().CreateArray();
    string input = args[0].ToString();
    result[StringDecoder2.GetString(1580592362)] = (Operand) this.runtime.GetDomImplementation().WrapString(input);
    int num1 = 0;
    System.Text.RegularExpressions.MatchCollection matchCollection = Regex.Matches(input, pattern.GetPattern(), pattern.GetOptions());
    if (matchCollection.Count > 0)
    {
      if (pattern.IsEmpty())
      {
        foreach (Match match in matchCollection)
          result[(Operand) this.runtime.GetTextContent().CreateNumber((double) num1++)] = (Operand) this.runtime.GetDomImplementation().WrapString(match.Value);
      }
      else
      {
        foreach (Group group in matchCollection[0].Groups)
          result[(Operand) this.runtime.GetTextContent().CreateNumber((double) num1++)] = (Operand) this.runtime.GetDomImplementation().WrapString(group.Value);
      }
      result[StringDecoder2.GetString(1580710985)] = (Operand) this.runtime.GetTextContent().CreateNumber((double) matchCollection[0].Index);
    }
    return (Operand) result;
  }

  public Operand TestNoMatch(PatternFilter2 pattern, Operand[] args)
  {
    // True when the pattern matches the input text.
    return this.runtime.GetStyleSheet().CreateSession(Regex.IsMatch(args[0].ToString(), pattern.GetPattern(), pattern.GetOptions()));
  }

  public override Operand Bind(CallInfo call, VariableScope scope, Operand[] args)
  {
    Operand result;
    // The name is compared with decoded strings in turn; two names share ToStringValue, and a name
    // matching none throws ScriptException.
    if (this.GetName() == StringDecoder2.GetString(1580888417))
      result = this.ToStringValue(scope, args);
    else if (this.GetName() == StringDecoder2.GetString(1580888438))
      result = this.ToStringValue(scope, args);
    else if (this.GetName() == StringDecoder2.GetString(1580838723))
      result = RegexFunction.ReadProperty((object) scope as PatternFilter2, args);
    else if (this.GetName() == StringDecoder2.GetString(1580220566))
      result = this.Matches((object) scope as PatternFilter2, args);
    else if (this.GetName() == StringDecoder2.GetString(1580690984))
      result = this.TestNoMatch((object) scope as PatternFilter2, args);
    else
      throw new ScriptException(StringDecoder2.GetString(1580891791));
    call.SetReturnValue(result);
    return result;
  }

  public override string ToString() => string.Format(StringDecoder2.GetString(1580888175), (object) this.GetName());
}
