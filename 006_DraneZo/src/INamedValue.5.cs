/// <summary>
/// Supplies a label, a description and a ResolvedValue.
/// </summary>
internal interface INamedValue
{
    string GetLabel();
  
    string GetDescription();
    ResolvedValue GetNamedValue();
}
