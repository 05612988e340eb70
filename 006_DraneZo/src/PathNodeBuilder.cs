/// <summary>
/// Expands a space-separated style value of one to four tokens into separate sub-style providers on
/// the target. Each provider is applied as soon as it is built and then stored in the target's
/// properties under its own key. The tokens are pushed onto a stack, so Peek always yields the last
/// remaining token, and each Pop steps back toward the first.
/// </summary>
internal sealed class PathNodeBuilder : StyleDefinition2
{
  /// <summary>
  /// Delimited list checked in the single-token case; the value is wrapped in the same delimiter on
  /// both sides so only whole entries match.
  /// </summary>
  private string knownValues = StringDecoder2.GetString(1580679323);
  public PathNodeBuilder(string name, ReportElement element) : base(name, element)
  {
  }
  protected override string GetStyleName() => StringDecoder2.GetString(1580725427);
  public override void Apply()
  {
    // When the raw value equals a decoded marker string, it is first replaced by the attribute the
    // markup context holds under this style's name.
    if (this.rawValue.Equals(StringDecoder2.GetString(1580722336)))
      this.rawValue = MarkupLoader.GetAttributeValue(this.target.context, this.GetStyleName());
    System.Collections.Stack stack = new System.Collections.Stack();
    foreach (string str in UtilityHelpers.SplitWithDelimiters(this.rawValue, new char[] { ' ' }))
      stack.Push(str);
    // With one token the base handling runs, and resolvedValue is set only when the token is found
    // in knownValues.
    if (stack.Count == 1)
    {
      base.Apply();
      if (!UtilityHelpers.Contains(this.knownValues, StringDecoder2.GetString(1580709144) + this.rawValue + StringDecoder2.GetString(1580709144), true))
        return;
      this.resolvedValue = this.rawValue;
    }
    else if (stack.Count == 2)
    {
      // For "a b" the top token "b" goes to the style and named providers, and after the pop "a"
      // goes to ProviderName and the label provider.
      StyleProvider3 styleProvider = new StyleProvider3(stack.Peek() as string, this.target);
      styleProvider.Apply();
      this.target.properties.Add(StringDecoder2.GetString(1580692378), styleProvider);
      NamedProvider2 namedProvider = new NamedProvider2(stack.Peek() as string, this.target);
      namedProvider.Apply();
      this.target.properties.Add(StringDecoder2.GetString(1580692386), namedProvider);
      stack.Pop();
      ProviderName providerName = new ProviderName(stack.Peek() as string, this.target);
      providerName.Apply();
      this.target.properties.Add(StringDecoder2.GetString(1580692076), providerName);
      LabelProvider13 labelProvider = new LabelProvider13(stack.Peek() as string, this.target);
      labelProvider.Apply();
      this.target.properties.Add(StringDecoder2.GetString(1580692459), labelProvider);
    }
    else if (stack.Count == 3)
    {
      // With three tokens the last goes to the label provider, the middle one to the style and
      // named providers, and the first to ProviderName.
      LabelProvider13 labelProvider1 = new LabelProvider13(stack.Peek() as string, this.target);
      labelProvider1.Apply();
      this.target.properties.Add(StringDecoder2.GetString(1580692459), labelProvider1);
      stack.Pop();
      StyleProvider3 styleProvider1 = new StyleProvider3(stack.Peek() as string, this.target);
      styleProvider1.Apply();
      this.target.properties.Add(StringDecoder2.GetString(1580692378), styleProvider1);
      NamedProvider2 namedProvider1 = new NamedProvider2(stack.Peek() as string, this.target);
      namedProvider1.Apply();
      this.target.properties.Add(StringDecoder2.GetString(1580692386), namedProvider1);
      stack.Pop();
      ProviderName providerName2 = new ProviderName(stack.Peek() as string, this.target);
      providerName2.Apply();
      this.target.properties.Add(StringDecoder2.GetString(1580692076), providerName2);
    }
    else
    {
      // Zero tokens or more than four add no providers.
      if (stack.Count != 4)
        return;
      // With four tokens they map, from last to first, to style, label, named and ProviderName.
      StyleProvider3 styleProvider2 = new StyleProvider3(stack.Peek() as string, this.target);
      styleProvider2.Apply();
      this.target.properties.Add(StringDecoder2.GetString(1580692378), styleProvider2);
      stack.Pop();
      LabelProvider13 labelProvider2 = new LabelProvider13(stack.Peek() as string, this.target);
      labelProvider2.Apply();
      this.target.properties.Add(StringDecoder2.GetString(1580692459), labelProvider2);
      stack.Pop();
      NamedProvider2 namedProvider2 = new NamedProvider2(stack.Peek() as string, this.target);
      namedProvider2.Apply();
      this.target.properties.Add(StringDecoder2.GetString(1580692386), namedProvider2);
      stack.Pop();
      ProviderName providerName3 = new ProviderName(stack.Peek() as string, this.target);
      providerName3.Apply();
      this.target.properties.Add(StringDecoder2.GetString(1580692076), providerName3);
    }
  }
}
