/*
 * A tagged choice value in which an integer type code from 0 to 0x1a selects the wrapper class
 * that holds the content. Open encodes it as a TaggedObject built from true, the code and the
 * content. Building from a code normalises the content through WrapContent. TryFrom reads a tagged
 * CellRangeExpression through WrapTagged and then uses that same constructor. The two switch
 * tables map each code to the same class and must stay aligned, so that a value read by WrapTagged
 * keeps its class when it passes through WrapContent.
 */
using System;

internal sealed class SignerInfo : WritableContent, IAsn1Choice {

    private readonly int typeCode;

    private readonly WritableContent content;

    /// <summary>
    /// WrapContent runs first, so an unknown code throws ArgumentException, and a wrapper that
    /// returns null makes the private constructor throw ArgumentNullException.
    /// </summary>
    public SignerInfo(int c, WritableContent e) :
        this(WrapContent(c, e), c) {
    }

    /// <summary>
    /// The parameter order is reversed from the public constructor so that both signatures can
    /// exist.
    /// </summary>
    private SignerInfo(WritableContent c, int e) {

        this.typeCode = e;

        this.content = c ?? throw new ArgumentNullException(StringTable.xjd(-301987316));
    }

    /// <summary>
    /// Null input throws, and an existing SignerInfo is returned as it is. Otherwise the method
    /// returns null when FromSourceStrict gives null or WrapTagged yields nothing. For example,
    /// Columns() == 4 reads through QuaternaryValueFactory.azfw, and the constructor then passes
    /// that result to azfv.
    /// </summary>
    public static SignerInfo TryFrom(WritableContent c) {
        if (c == null) {
            throw new ArgumentNullException(StringTable.xjd(-301987207));
        }

        if (c is SignerInfo e) {
            return e;
        }

        CellRangeExpression g = CellRangeExpression.FromSourceStrict(c);
        if (g != null) {
            WritableContent i = WrapTagged(g);
            if (i != null) {
                return new SignerInfo(g.Columns(), i);
            }
        }

        return null;
    }

    private static WritableContent WrapTagged(CellRangeExpression c) {

        // Only a source for which IsAllRows() is true is read, with the code taken from Columns().
        // A code above 0x1a or a false IsAllRows gives null rather than an exception.
        if (c.IsAllRows()) {
            switch (c.Columns()) {
                // Codes 0, 2, 7, 9 and 13 all use ValueWrapper5, and 1, 3, 8 and 14 use
                // GroupBuilder, as in WrapContent.
                case 0x0: {
                        return ValueWrapper5.FromRawSource(c, true);
                    }
                case 0x1: {
                        return GroupBuilder.FromCrl(c, true);
                    }
                case 0x2: {
                        return ValueWrapper5.FromRawSource(c, true);
                    }
                case 0x3: {
                        return GroupBuilder.FromCrl(c, true);
                    }
                case 0x4: {
                        return QuaternaryValueFactory.azfw(c, true);
                    }
                case 0x5: {
                        return NativeWrapper.FromSourceReadOnly(c, true);
                    }
                case 0x6: {
                        return SimpleWrapper.WrapAlternate(c, true);
                    }
                case 0x7: {
                        return ValueWrapper5.FromRawSource(c, true);
                    }
                case 0x8: {
                        return GroupBuilder.FromCrl(c, true);
                    }
                case 0x9: {
                        return ValueWrapper5.FromRawSource(c, true);
                    }
                case 0xa: {
                        return TaggedSequenceHolder.FromSourceTagged(c, true);
                    }
                case 0xb: {
                        return ConditionGroup2.FromSourceNegated(c, true);
                    }
                case 0xc: {
                        return TaggedSequence.FromRawSource(c, true);
                    }
                case 0xd: {
                        return ValueWrapper5.FromRawSource(c, true);
                    }
                case 0xe: {
                        return GroupBuilder.FromCrl(c, true);
                    }
                case 0xf: {
                        return ChannelTriple.WrapVariant(c, true);
                    }
                case 0x10: {
                        return Asn1Tag.amip(c, true);
                    }
                case 0x11: {
                        return SignatureParameterSet.FromSourceStrict(c, true);
                    }
                case 0x12: {
                        return FormulaWrapper.WrapAlternate(c, true);
                    }
                case 0x13: {
                        return WrappedKey.WrapAlternate(c, true);
                    }
                case 0x14: {
                        return SequenceWrapper2.FromTaggedExplicit(c, true);
                    }
                case 0x15: {
                        return AttributeSet.ParseTagged(c, true);
                    }
                case 0x16: {
                        return TokenArray.WrapAlternate(c, true);
                    }
                case 0x17: {
                        return ThreePartFilter.FromSourceStrict(c, true);
                    }
                case 0x18: {
                        return DigestInfo.WrapStreamLazy(c, true);
                    }
                case 0x19: {
                        return IntegerSequence.GetOptional(c, true);
                    }
                case 0x1a: {
                        return PairSequence.FromExplicit(c, true);
                    }
                default: {
                        break;
                    }
            }
        }

        return null;
    }

    private static WritableContent WrapContent(int c, WritableContent e) {
        switch (c) {
            // Uses the same code-to-class table as WrapTagged, but converts an existing object
            // instead of reading a tagged source.
            case 0x0: {
                    return ValueWrapper5.FromObject(e);
                }
            case 0x1: {
                    return GroupBuilder.FromObject(e);
                }
            case 0x2: {
                    return ValueWrapper5.FromObject(e);
                }
            case 0x3: {
                    return GroupBuilder.FromObject(e);
                }
            case 0x4: {
                    return QuaternaryValueFactory.azfv(e);
                }
            case 0x5: {
                    return NativeWrapper.FromObject(e);
                }
            case 0x6: {
                    return SimpleWrapper.Wrap(e);
                }
            case 0x7: {
                    return ValueWrapper5.FromObject(e);
                }
            case 0x8: {
                    return GroupBuilder.FromObject(e);
                }
            case 0x9: {
                    return ValueWrapper5.FromObject(e);
                }
            case 0xa: {
                    return TaggedSequenceHolder.FromObject(e);
                }
            case 0xb: {
                    return ConditionGroup2.FromObject(e);
                }
            case 0xc: {
                    return TaggedSequence.FromObject(e);
                }
            case 0xd: {
                    return ValueWrapper5.FromObject(e);
                }
            case 0xe: {
                    return GroupBuilder.FromObject(e);
                }
            case 0xf: {
                    return ChannelTriple.Wrap(e);
                }
            case 0x10: {
                    return Asn1Tag.amio(e);
                }
            case 0x11: {
                    return SignatureParameterSet.FromObject(e);
                }
            case 0x12: {
                    return FormulaWrapper.brtb(e);
                }
            case 0x13: {
                    return WrappedKey.Wrap(e);
                }
            case 0x14: {
                    return SequenceWrapper2.FromObject(e);
                }
            case 0x15: {
                    return AttributeSet.Parse(e);
                }
            case 0x16: {
                    return TokenArray.Wrap(e);
                }
            case 0x17: {
                    return ThreePartFilter.FromObject(e);
                }
            case 0x18: {
                    return DigestInfo.Wrap(e);
                }
            case 0x19: {
                    return IntegerSequence.GetInstance(e);
                }
            case 0x1a: {
                    return PairSequence.FromObject(e);
                }
        }

        // Any code outside 0..0x1a reaches here, and the message includes the code.
        throw new ArgumentException(StringTable.xjd(-301987210) + c.ToString(), StringTable.xjd(-301987245));
    }

    public WritableContent GetWrapped() {
        return content;
    }

    public int GetTypeCode() {
        return typeCode;
    }

    public override BinaryObject Open() {
        // The stored code becomes the tag number, so GetTypeCode and the encoded tag always agree.
        return new TaggedObject(true, typeCode, content);
    }
}
