/// <summary>
/// Holds numbered static descriptors whose names come from the string table. It also builds
/// ExpressionParser4 instances from an element and a document, with an optional string or stream as
/// the source. ComputeOffset shifts the base class's offset by a fixed amount.
/// </summary>
class ContentFactory : ConstantBase
{
  /// <summary>
  /// Descriptor number 10, named by a string-table entry.
  /// </summary>
  internal static readonly DescriptorBase Tag10 = new DescriptorBase(10, StringTable5.Lookup(-843641468));
  /// <summary>
  /// Tag0 to Tag3 are lookup entries numbered 0 to 3, each named by its own string-table entry.
  /// </summary>
  internal static readonly LookupEntry Tag0 = new LookupEntry(0, StringTable5.Lookup(-843649308));
  internal static readonly LookupEntry Tag1 = new LookupEntry(1, StringTable5.Lookup(-843649285));
  internal static readonly LookupEntry Tag2 = new LookupEntry(2, StringTable5.Lookup(-843649385));
  internal static readonly LookupEntry Tag3 = new LookupEntry(3, StringTable5.Lookup(-843649374));
  /// <summary>
  /// Entry55 to Entry64 are ten boolean descriptors numbered 55 through 64, and each one is created
  /// with false as its third argument.
  /// </summary>
  internal static readonly BoolDescriptorBase Entry55 = new BoolDescriptorBase(55, StringTable5.Lookup(-843641451), false);
  internal static readonly BoolDescriptorBase Entry56 = new BoolDescriptorBase(56, StringTable5.Lookup(-843641440), false);
  internal static readonly BoolDescriptorBase Entry57 = new BoolDescriptorBase(57, StringTable5.Lookup(-843641412), false);
  internal static readonly BoolDescriptorBase Entry58 = new BoolDescriptorBase(58, StringTable5.Lookup(-843641269), false);
  internal static readonly BoolDescriptorBase Entry59 = new BoolDescriptorBase(59, StringTable5.Lookup(-843641245), false);
  internal static readonly BoolDescriptorBase Entry60 = new BoolDescriptorBase(60, StringTable5.Lookup(-843641218), false);
  internal static readonly BoolDescriptorBase Entry61 = new BoolDescriptorBase(61, StringTable5.Lookup(-843641324), false);
  internal static readonly BoolDescriptorBase Entry62 = new BoolDescriptorBase(62, StringTable5.Lookup(-843641310), false);
  internal static readonly BoolDescriptorBase Entry63 = new BoolDescriptorBase(63, StringTable5.Lookup(-843641284), false);
  internal static readonly BoolDescriptorBase Entry64 = new BoolDescriptorBase(64, StringTable5.Lookup(-843641130), false);

  [System.Runtime.CompilerServices.SpecialName]
  internal override int ComputeOffset()
  {
    // Adds 57900 to whatever the base returns. A base result of 100, for example, becomes 58000.
    return base.ComputeOffset() + 57900;
  }

  /// <summary>
  /// The three overloads differ only in their source (none, a string or a stream). Each passes its
  /// arguments unchanged to the matching ExpressionParser4 constructor.
  /// </summary>
  internal override ScriptParser __nd78eced9f9dc139f31376428(GraphicElement3 a, Document7 b)
  {
    return new ExpressionParser4(a, b);
  }

  internal override ScriptParser __nd78eced9f9dc139f31376428(string a, GraphicElement3 b, Document7 c)
  {
    return new ExpressionParser4(a, b, c);
  }

  internal override ScriptParser __nd78eced9f9dc139f31376428(System.IO.Stream a, GraphicElement3 b, Document7 c)
  {
    return new ExpressionParser4(a, b, c);
  }
}
