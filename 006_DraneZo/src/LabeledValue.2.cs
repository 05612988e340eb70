/*
 * Serializable base that holds a label and a ValueNode, and subclasses implement Apply for a
 * Visitor. A new instance starts with an empty label and a null value.
 */
using System;

[Serializable]
internal abstract class LabeledValue
{
  protected ValueNode valueNode;
  private string label;

  public abstract void Apply(Visitor visitor);

  public LabeledValue() => this.SetLabel(string.Empty);

  public string GetLabel()
  {
    return this.label;
  }

  public void SetLabel(string value)
  {
    this.label = value;
  }

  public ValueNode GetValue() => this.valueNode;

  public void SetValue(ValueNode value) => this.valueNode = value;
}
