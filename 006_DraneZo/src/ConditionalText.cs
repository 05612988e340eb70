/*
 * Template node that emits one of two texts depending on a value looked up in the render data. The
 * constructor splits the helper text once; Render, Applies and EvaluateCondition then share the
 * same condition rule. The nested factory builds these nodes from a helper name and its body.
 */
#nullable disable
using System.Collections.Generic;
using System.Text;

#nullable disable

internal class ConditionalText : TemplateEngine.INode
{
  protected string ConditionKey;
  protected string TrueText;
  protected string FalseText;

  public ConditionalText(string key, string text)
  {
    this.ConditionKey = key;
    this.ParseText(text);
  }

  /// <summary>
  /// Only the first two parts of the split count: part one is the true text and part two the false
  /// text. Without a separator the whole string is the true text and FalseText stays null.
  /// </summary>
  protected virtual void ParseText(string str)
  {
    string[] strArray = System.Text.RegularExpressions.Regex.Split(str, TemplateEngine.SeparatorPattern);
    if (strArray.Length >= 2)
    {
      this.TrueText = TemplateEngine.ReplaceMarkers(strArray[0]);
      this.FalseText = TemplateEngine.ReplaceMarkers(strArray[1]);
    }
    else
      this.TrueText = TemplateEngine.ReplaceMarkers(str);
  }

  public void Render(
    System.Text.StringBuilder document,
    System.Collections.Generic.Dictionary<string, object> data)
  {
    // With no false text, a false condition appends nothing.
    if (this.EvaluateCondition(data))
    {
      document.Append(this.TrueText);
      return;
    }
    if (this.FalseText == null)
      return;
    document.Append(this.FalseText);
  }

  protected virtual bool EvaluateCondition(
    System.Collections.Generic.Dictionary<string, object> data)
  {
    // The Dictionary indexer throws KeyNotFoundException when the key is absent, so the data must
    // hold every condition key.
    object obj = data[this.ConditionKey];
    // A bool value is used as it stands; any other value counts as true when it is not null.
    return obj is bool ? (bool) obj : obj != null;
  }

  /// <summary>
  /// True exactly when Render would append something: either the condition holds or a false text
  /// exists.
  /// </summary>
  public bool Applies(
    System.Collections.Generic.Dictionary<string, object> data)
  {
    if (this.EvaluateCondition(data))
      return true;
    return this.FalseText != null;
  }

  public override string ToString()
  {
    return StringDecoder2.GetString(1580711842) + this.ConditionKey + StringDecoder2.GetString(1579496581);
  }

  /// <summary>
  /// Each Create call builds a fresh node whose condition key is the helper name and whose text is
  /// the helper body.
  /// </summary>
  internal sealed class ConditionalTextFactory : TemplateEngine.IHelperFactory
  {
    public TemplateEngine.INode Create(string name, string value)
    {
      ConditionalText node = new ConditionalText(name, value);
      return (TemplateEngine.INode) node;
    }

    public string Name() => StringDecoder2.GetString(1580222593);
  }
}
