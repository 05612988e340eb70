/// <summary>
/// Operand holding one fixed object. Evaluate hands the object to the context via bwwn and reports
/// 1, and GetLevel is always 1. ToString joins GetText, a separator string and the value's text,
/// substituting a placeholder string when the value is null.
/// </summary>
internal sealed class ObjectSetter : OperandBase
{
    private readonly object value;

    internal ObjectSetter(object value) => this.value = value;

    public override int GetLevel() => 1;

    public override string GetText() => StringTable5.Lookup(-845074322);

    public override int Evaluate(RtfContext context)
    {
      context.bwwn(this.value);
      return 1;
    }

    public override string ToString()
    {
      string text = this.GetText();
      string str = StringTable5.Lookup(-844756260);
      object current = this.value;
      object shown;
      if (current == null)
      {
        shown = (object) StringTable5.Lookup(-844753787);
      }
      else
        shown = (object) current.ToString();
      return text + str + shown;
    }
}
