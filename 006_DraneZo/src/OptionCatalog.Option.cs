abstract internal partial class OptionCatalog : IDescriptor {
  sealed public partial class Option : OptionBase {
    /// <summary>
    /// GetParameterNames returns these two names. Their ids are the ones WithPrefixSize and
    /// WithSuffixSize use to name the rules they add: the first for the prefix, the second for the
    /// suffix.
    /// </summary>
    static private string[] parameterNames = new string[] {StringResolver.Resolve(105283453), StringResolver.Resolve(105283200)};
    public static Option Option1 = new Option(StringResolver.Resolve(105283224)), Option2 = new Option(StringResolver.Resolve(105283319)), Option3 = new Option(StringResolver.Resolve(105283274)), Option4 = new Option(StringResolver.Resolve(105275694)), Option5 = new Option(StringResolver.Resolve(105275649)), Option6 = new Option(StringResolver.Resolve(105275674)), Option7 = new Option(StringResolver.Resolve(105275772)), Option8 = new Option(StringResolver.Resolve(105271478)), Option9 = new Option(StringResolver.Resolve(105275732)), Option10 = new Option(StringResolver.Resolve(105275820));
    /// <summary>
    /// Adds the items to this same option and returns it, so calls chain with no copy made.
    /// </summary>
    public Option WithItems(OptionItem[] items) {
      AddValues(items);
      return this;
    }
    public Option WithPrefixSize(int size) {
      // Sizes must be positive. WithPrefixSize(0) or WithPrefixSize(-3) throws ArgumentException,
      // with the size formatted into the message, before anything is added; 1 and above pass.
      if (size <= 0) throw new System.ArgumentException(string.Format(StringResolver.Resolve(105272335), size));
      AddValues(new IValueSource[] {new ValueRule(StringResolver.Resolve(105283453), (IValueExpression)new IntegerValue(size), new ValueOption[0])});
      return this;
    }
    public Option WithSuffixSize(int size) {
      // Same positive-size check and message as the prefix case.
      if (size <= 0) throw new System.ArgumentException(string.Format(StringResolver.Resolve(105272335), size));
      AddValues(new IValueSource[] {new ValueRule(StringResolver.Resolve(105283200), (IValueExpression)new IntegerValue(size), new ValueOption[0])});
      return this;
    }
    internal override string[] GetParameterNames() => parameterNames;
  }
}
