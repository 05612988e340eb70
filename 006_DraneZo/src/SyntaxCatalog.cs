sealed internal partial class SyntaxCatalog : IDescriptor
  , IBindable
  , IIdentified
  , IComparableValue
  , ILookupItem
  , IEntryProvider {
  sealed public partial class KeywordKind : ValueRule
    , ISyntaxPart
    , IValueSource
    , IComparableValue {
    /// <summary>
    /// Seven shared keyword kinds, each wrapping one resolved string. Most rules below use
    /// Keyword4, and a few use Keyword2, Keyword3, Keyword5 or Keyword6.
    /// </summary>
    public static KeywordKind Keyword1 = new KeywordKind(StringResolver.Resolve(105280496)), Keyword2 = new KeywordKind(StringResolver.Resolve(105280455)), Keyword3 = new KeywordKind(StringResolver.Resolve(105280469)), Keyword4 = new KeywordKind(StringResolver.Resolve(105280475)), Keyword5 = new KeywordKind(StringResolver.Resolve(105280047)), Keyword6 = new KeywordKind(StringResolver.Resolve(105280063)), Keyword7 = new KeywordKind(StringResolver.Resolve(105280010));
  }
  sealed public partial class OperatorKind : ValueRule
    , ISyntaxPart
    , IValueSource
    , IComparableValue {
    /// <summary>
    /// Six shared operator kinds. Their six resolved ids are the same ids, in the same order, that
    /// LiteralKind uses. The fourth id also backs Separator1, Modifier1 and TypeName1, and every
    /// non-empty rule below uses Operator4.
    /// </summary>
    public static OperatorKind Operator1 = new OperatorKind(StringResolver.Resolve(105280321)), Operator2 = new OperatorKind(StringResolver.Resolve(105280342)), Operator3 = new OperatorKind(StringResolver.Resolve(105280422)), Operator4 = new OperatorKind(StringResolver.Resolve(105750300)), Operator5 = new OperatorKind(StringResolver.Resolve(105280426)), Operator6 = new OperatorKind(StringResolver.Resolve(105280446));
  }
  sealed public partial class SyntaxRule : OptionBase
    , ISyntaxRule
    , IProjectable
    , IComparableValue {
    /// <summary>
    /// Seven parameter names, shared by every SyntaxRule through GetParameterNames. The last id is
    /// the one WithLevel uses to name its rule, so the rule WithLevel adds carries the last of
    /// these names.
    /// </summary>
    static private string[] parameterNames = new string[] {StringResolver.Resolve(105280363), StringResolver.Resolve(105280398), StringResolver.Resolve(105280485), StringResolver.Resolve(105280024), StringResolver.Resolve(105280117), StringResolver.Resolve(105280066), StringResolver.Resolve(105280093)};
    /// <summary>
    /// Twenty-nine shared rules, each frozen as the last step of its expression. Rule01 has no
    /// parts. Rule02 to Rule28 each list six parts in the order operator, literal, keyword,
    /// modifier, separator, type, and Rule29 drops the keyword. The usual parts are Operator4,
    /// Literal4, Keyword4, Modifier1, Separator1 and TypeName1. The exceptions are the keyword in
    /// Rule03, Rule09, Rule15, Rule22 to Rule24 and Rule27, the literal in Rule16 to Rule20, and
    /// the modifier in Rule24. Rule22 to Rule24 also add level 0 before Freeze, which works because
    /// WithLevel returns the same rule.
    /// </summary>
    public static SyntaxRule Rule01 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105470486), new ISyntaxPart[0]).Freeze(),
      Rule02 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280174), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule03 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280185), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword3, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule04 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280145), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule05 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280224), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule06 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280252), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule07 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280200), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule08 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280800), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule09 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280825), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword5, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule10 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280778), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule11 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280867), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule12 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280883), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule13 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280852), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule14 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280940), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule15 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280955), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword3, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule16 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280926), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal1, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule17 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105281011), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal2, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule18 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280979), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal3, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule19 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280547), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal5, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule20 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280519), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal6, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule21 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280615), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule22 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280631), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword2, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).WithLevel(0).Freeze(),
      Rule23 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280576), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword2, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).WithLevel(0).Freeze(),
      Rule24 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280606), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword2, ModifierKind.Modifier3, SeparatorKind.Separator1, TypeKind.TypeName1}).WithLevel(0).Freeze(),
      Rule25 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280683), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule26 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280642), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule27 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280667), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword6, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule28 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105280754), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, KeywordKind.Keyword4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze(),
      Rule29 = (SyntaxRule)new SyntaxRule(StringResolver.Resolve(105271478), new ISyntaxPart[] {OperatorKind.Operator4, LiteralKind.Literal4, ModifierKind.Modifier1, SeparatorKind.Separator1, TypeKind.TypeName1}).Freeze();
    /// <summary>
    /// Appends the given parts to this rule and returns it for chaining; no new rule is made, so
    /// the caller gets back the object it called on.
    /// </summary>
    public SyntaxRule WithParts(ISyntaxPart[] parts) {
      AddValues(parts);
      return this;
    }
    /// <summary>
    /// Unlike the size methods in OptionCatalog.Option, there is no range check here, so zero and
    /// negative levels are accepted; Rule22 to Rule24 pass 0. Because it returns this same rule,
    /// Freeze can follow in one expression.
    /// </summary>
    public SyntaxRule WithLevel(int level) {
      // Wraps the level as an IntegerValue inside a rule named with the last parameter name, with
      // an empty option array; OptionCatalog.Option uses the same shape for its sizes.
      AddValues(new IValueSource[] {new ValueRule(StringResolver.Resolve(105280093), (IValueExpression)new IntegerValue(level), new ValueOption[0])});
      return this;
    }
    /// <summary>
    /// Builds a separate SyntaxRule object from this one through the constructor that takes an
    /// existing rule. A caller wanting a variant of a shared static rule can start from that object
    /// instead of the shared instance.
    /// </summary>
    public SyntaxRule Clone() => new SyntaxRule(this);
    /// <summary>
    /// Returns the one static array of seven names for every rule, not a copy.
    /// </summary>
    internal override string[] GetParameterNames() => parameterNames;
  }
  sealed public partial class LiteralKind : ValueRule
    , ISyntaxPart
    , IValueSource
    , IComparableValue {
    /// <summary>
    /// Six literal kinds built from the same six resolved ids, in the same order, as the operator
    /// kinds. Literal4 is the usual literal in the rules above. Literal1, Literal2, Literal3,
    /// Literal5 and Literal6 each appear in exactly one rule, Rule16 to Rule20 in turn.
    /// </summary>
    public static LiteralKind Literal1 = new LiteralKind(StringResolver.Resolve(105280321)), Literal2 = new LiteralKind(StringResolver.Resolve(105280342)), Literal3 = new LiteralKind(StringResolver.Resolve(105280422)), Literal4 = new LiteralKind(StringResolver.Resolve(105750300)), Literal5 = new LiteralKind(StringResolver.Resolve(105280426)), Literal6 = new LiteralKind(StringResolver.Resolve(105280446));
  }
  sealed public partial class SeparatorKind : ValueRule
    , ISyntaxPart
    , IValueSource
    , IComparableValue {
    /// <summary>
    /// Two separator kinds. Separator1 shares its resolved id with Operator4, Literal4, Modifier1
    /// and TypeName1, and it is the separator in every non-empty rule above.
    /// </summary>
    public static SeparatorKind Separator1 = new SeparatorKind(StringResolver.Resolve(105750300)), Separator2 = new SeparatorKind(StringResolver.Resolve(105281333));
  }
  sealed public partial class ModifierKind : ValueRule
    , ISyntaxPart
    , IValueSource
    , IComparableValue {
    /// <summary>
    /// Three modifier kinds. Modifier1 uses the same resolved id as Separator1 and appears in every
    /// non-empty rule except Rule24, which takes Modifier3 instead.
    /// </summary>
    public static ModifierKind Modifier1 = new ModifierKind(StringResolver.Resolve(105750300)), Modifier2 = new ModifierKind(StringResolver.Resolve(105280715)), Modifier3 = new ModifierKind(StringResolver.Resolve(105281316));
  }
  sealed public partial class TypeKind : ValueRule
    , ISyntaxPart
    , IValueSource
    , IComparableValue {
    /// <summary>
    /// Two type kinds. TypeName1 uses the same resolved id as Separator1 and is the type part in
    /// every non-empty rule above.
    /// </summary>
    public static TypeKind TypeName1 = new TypeKind(StringResolver.Resolve(105750300)), TypeName2 = new TypeKind(StringResolver.Resolve(105281286));
  }
}
