/*
 * Builds the parser's static lookup data once, when the type initializes: a private name list, a
 * number format and a text encoding, three groups of state tables, and a long run of TokenKind5
 * values. Strings come from StringTable5.Lookup by integer key, and StateMachineBase turns them
 * into short arrays, char arrays and, from string arrays declared here, jagged short tables. Each
 * TokenKind5 is built from its own literal array of one to three 64-bit words, and many share the
 * same words. Static initializers run in the order they appear within this part, so each string
 * array must stay above the jagged table built from it. The order against fields in other parts of
 * the partial class is unspecified, so nothing here may read them.
 */
using System.Globalization;
using System.Text;

internal sealed partial class ExpressionParser2 : ProxyNode {
    /// <summary>
    /// Every entry is resolved through StringTable5.Lookup while the type initializes. If Lookup
    /// throws for any key, the exception surfaces as a TypeInitializationException, and every later
    /// use of ExpressionParser2 fails the same way, not only uses of this array. The field has no
    /// access modifier, so it is private. readonly fixes only the reference, not the elements, and
    /// one array is shared by every parser instance.
    /// </summary>
    readonly static string[] KnownNames = new string[] { StringTable5.Lookup(-844939077), StringTable5.Lookup(-844938933), StringTable5.Lookup(-844938913), StringTable5.Lookup(-844938910), StringTable5.Lookup(-844377003), StringTable5.Lookup(-844376986), StringTable5.Lookup(-844376980), StringTable5.Lookup(-844690334), StringTable5.Lookup(-844376961), StringTable5.Lookup(-844377086), StringTable5.Lookup(-844175673), StringTable5.Lookup(-844377065), StringTable5.Lookup(-844377062), StringTable5.Lookup(-844377038), StringTable5.Lookup(-844376890), StringTable5.Lookup(-844376888), StringTable5.Lookup(-844376868), StringTable5.Lookup(-844376849), StringTable5.Lookup(-844376847), StringTable5.Lookup(-844376957), StringTable5.Lookup(-844376952), StringTable5.Lookup(-844376931), StringTable5.Lookup(-844376926), StringTable5.Lookup(-844376906), StringTable5.Lookup(-844376902), StringTable5.Lookup(-844376753), StringTable5.Lookup(-844376735), StringTable5.Lookup(-844929509), StringTable5.Lookup(-844938994), StringTable5.Lookup(-844376715), StringTable5.Lookup(-844376711), StringTable5.Lookup(-844202026), StringTable5.Lookup(-844376822), StringTable5.Lookup(-844376805), StringTable5.Lookup(-844376799), StringTable5.Lookup(-844376770), StringTable5.Lookup(-844376622), StringTable5.Lookup(-844376595), StringTable5.Lookup(-845109638), StringTable5.Lookup(-845020049), StringTable5.Lookup(-844376577), StringTable5.Lookup(-844308472), StringTable5.Lookup(-844938812), StringTable5.Lookup(-844376702), StringTable5.Lookup(-844376683), StringTable5.Lookup(-844376680), StringTable5.Lookup(-844376659), StringTable5.Lookup(-844376654), StringTable5.Lookup(-844376648), StringTable5.Lookup(-844376497), StringTable5.Lookup(-844376486), StringTable5.Lookup(-844376457), StringTable5.Lookup(-844376454), StringTable5.Lookup(-844376561), StringTable5.Lookup(-844938864), StringTable5.Lookup(-844902049), StringTable5.Lookup(-844376559), StringTable5.Lookup(-844376539), StringTable5.Lookup(-844938844), StringTable5.Lookup(-844376521), StringTable5.Lookup(-844376515), StringTable5.Lookup(-844376369), StringTable5.Lookup(-844376367), StringTable5.Lookup(-844376350), StringTable5.Lookup(-844896851), StringTable5.Lookup(-844376329), StringTable5.Lookup(-844376323), StringTable5.Lookup(-844376434), StringTable5.Lookup(-844376410), StringTable5.Lookup(-844376386), StringTable5.Lookup(-844376243), StringTable5.Lookup(-844379187), StringTable5.Lookup(-844376210), StringTable5.Lookup(-844297352), StringTable5.Lookup(-844376317), StringTable5.Lookup(-844376302), StringTable5.Lookup(-844938752), StringTable5.Lookup(-844376283), StringTable5.Lookup(-844376277), StringTable5.Lookup(-844175649), StringTable5.Lookup(-844376262), StringTable5.Lookup(-844376118), StringTable5.Lookup(-844376112), StringTable5.Lookup(-844376091), StringTable5.Lookup(-844376074), StringTable5.Lookup(-844376069), StringTable5.Lookup(-844376178), StringTable5.Lookup(-844376175), StringTable5.Lookup(-844376168), StringTable5.Lookup(-844376141), StringTable5.Lookup(-844376136), StringTable5.Lookup(-844938535), StringTable5.Lookup(-844182860), StringTable5.Lookup(-844897706), StringTable5.Lookup(-844378034), StringTable5.Lookup(-844378028), StringTable5.Lookup(-844378022), StringTable5.Lookup(-844929400), StringTable5.Lookup(-844378003), StringTable5.Lookup(-844378000), StringTable5.Lookup(-844378103), StringTable5.Lookup(-844378088), StringTable5.Lookup(-844378069), StringTable5.Lookup(-844378064), StringTable5.Lookup(-844377914), StringTable5.Lookup(-844377908), StringTable5.Lookup(-844377902), StringTable5.Lookup(-844377896), StringTable5.Lookup(-844790820), StringTable5.Lookup(-845016623), StringTable5.Lookup(-844377876), StringTable5.Lookup(-844377861), StringTable5.Lookup(-844377967), StringTable5.Lookup(-844377929), StringTable5.Lookup(-844377922), StringTable5.Lookup(-844377790), StringTable5.Lookup(-844377772), StringTable5.Lookup(-844377754), StringTable5.Lookup(-844377749), StringTable5.Lookup(-844377744), StringTable5.Lookup(-844377850), StringTable5.Lookup(-844377848), StringTable5.Lookup(-844182170), StringTable5.Lookup(-845126754), StringTable5.Lookup(-844377832), StringTable5.Lookup(-844377810), StringTable5.Lookup(-844377807), StringTable5.Lookup(-844377660), StringTable5.Lookup(-844377640), StringTable5.Lookup(-844379253), StringTable5.Lookup(-844377721), StringTable5.Lookup(-844938363), StringTable5.Lookup(-844377718), StringTable5.Lookup(-844377697), StringTable5.Lookup(-844377693), StringTable5.Lookup(-844377687), StringTable5.Lookup(-844377668), StringTable5.Lookup(-844377536), StringTable5.Lookup(-844377514), StringTable5.Lookup(-844377511), StringTable5.Lookup(-844377489), StringTable5.Lookup(-844377486), StringTable5.Lookup(-844203747), StringTable5.Lookup(-844377590), StringTable5.Lookup(-844377571), StringTable5.Lookup(-844377568), StringTable5.Lookup(-844377540), StringTable5.Lookup(-844377406), StringTable5.Lookup(-844377387), StringTable5.Lookup(-844377383), StringTable5.Lookup(-844377364), StringTable5.Lookup(-844377351), StringTable5.Lookup(-844377457), StringTable5.Lookup(-844377452), StringTable5.Lookup(-844377448), StringTable5.Lookup(-844377429), StringTable5.Lookup(-844936048), StringTable5.Lookup(-844377413), StringTable5.Lookup(-844377279), StringTable5.Lookup(-844377260), StringTable5.Lookup(-844377240), StringTable5.Lookup(-844940967), StringTable5.Lookup(-844377218), StringTable5.Lookup(-844377341), StringTable5.Lookup(-844192434), StringTable5.Lookup(-844377324), StringTable5.Lookup(-844377320), StringTable5.Lookup(-844377289), StringTable5.Lookup(-844377284), StringTable5.Lookup(-844377150), StringTable5.Lookup(-844377131) };

    /// <summary>
    /// The parameterless NumberFormatInfo constructor gives a culture-independent instance that,
    /// unlike NumberFormatInfo.InvariantInfo, is writable. Because the field is static, a write to
    /// any of its properties changes number formatting or parsing for every user of this class on
    /// every thread. Parsing with it gives the same result whatever the current culture is.
    /// </summary>
    readonly static NumberFormatInfo InvariantFormat = new NumberFormatInfo();

    /// <summary>
    /// The encoding name comes from StringTable5.Lookup and is resolved once. Encoding.GetEncoding
    /// throws ArgumentException for a name it cannot resolve. On .NET Core and later, code-page
    /// encodings beyond the built-in ones resolve only after an EncodingProvider such as
    /// CodePagesEncodingProvider has been registered. Registration has to happen before this type
    /// first initializes, because a failure here breaks the whole type, not just this field.
    /// </summary>
    readonly static Encoding byteEncoding = Encoding.GetEncoding(StringTable5.Lookup(-844765233));

    /// <summary>
    /// This is the input for ShortTable05, so it must stay declared above that field. If it were
    /// moved below, DecodeShortTables would receive null, because the array would not yet have been
    /// assigned. Only the first three entries come from Lookup, and the second and third use the
    /// same key. The rest are string.Empty and still count toward the array length that
    /// DecodeShortTables is given.
    /// </summary>
    private static readonly string[] StringTable01 = new string[] { StringTable5.Lookup(-844377117), StringTable5.Lookup(-844374914), StringTable5.Lookup(-844374914), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

    /// <summary>
    /// This begins the first of three groups with the same shape: two short arrays, two char
    /// arrays, two more short arrays and one jagged short table. ShortTable01 and ShortTable02 are
    /// decoded from the same lookup key.
    /// </summary>
    internal static readonly short[] ShortTable01 = StateMachineBase.DecodeShorts(StringTable5.Lookup(-844375037));

    /// <summary>
    /// This uses the same key as ShortTable01 but is kept as its own field. Code that reads one of
    /// the two must not be switched to the other just because their sources match.
    /// </summary>
    internal static readonly short[] ShortTable02 = StateMachineBase.DecodeShorts(StringTable5.Lookup(-844375037));

    /// <summary>
    /// DecodeChars builds this from its own lookup key. CharTable01 and CharTable02 form the char
    /// pair of the first group.
    /// </summary>
    internal static readonly char[] CharTable01 = StateMachineBase.DecodeChars(StringTable5.Lookup(-844375032));

    internal static readonly char[] CharTable02 = StateMachineBase.DecodeChars(StringTable5.Lookup(-844375003));

    /// <summary>
    /// ShortTable03 and ShortTable04 come from two distinct keys. They complete the flat short
    /// arrays of the first group before its jagged table.
    /// </summary>
    internal static readonly short[] ShortTable03 = StateMachineBase.DecodeShorts(StringTable5.Lookup(-844374990));

    internal static readonly short[] ShortTable04 = StateMachineBase.DecodeShorts(StringTable5.Lookup(-844374825));

    /// <summary>
    /// This is built from StringTable01, the string array declared first in this part. Because
    /// initializers run in textual order within this part, StringTable01 is already filled when
    /// this line runs.
    /// </summary>
    internal static readonly short[][] ShortTable05 = StateMachineBase.DecodeShortTables(StringTable01);

    /// <summary>
    /// Unlike StringTable01 and StringTable03, this array is internal, so other code in the
    /// assembly can reach it directly. It has fifteen entries: only the first and fifth come from
    /// Lookup, and all the others are string.Empty. ShortTable10 depends on it, so it must keep its
    /// position above that field.
    /// </summary>
    internal static readonly string[] StringTable02 = new string[] { StringTable5.Lookup(-844374804), string.Empty, string.Empty, string.Empty, StringTable5.Lookup(-844374745), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

    /// <summary>
    /// This starts the second group, laid out like the first. Unlike ShortTable01 and ShortTable02,
    /// its two leading short arrays come from different keys.
    /// </summary>
    internal static readonly short[] ShortTable06 = StateMachineBase.DecodeShorts(StringTable5.Lookup(-844374464));

    internal static readonly short[] ShortTable07 = StateMachineBase.DecodeShorts(StringTable5.Lookup(-844374443));

    /// <summary>
    /// CharTable03 and CharTable04 are the char pair of the second group. Each is decoded from its
    /// own key.
    /// </summary>
    internal static readonly char[] CharTable03 = StateMachineBase.DecodeChars(StringTable5.Lookup(-844374430));

    internal static readonly char[] CharTable04 = StateMachineBase.DecodeChars(StringTable5.Lookup(-844374405));

    /// <summary>
    /// ShortTable08 and ShortTable09 close the second group's flat short arrays.
    /// </summary>
    internal static readonly short[] ShortTable08 = StateMachineBase.DecodeShorts(StringTable5.Lookup(-844374508));

    internal static readonly short[] ShortTable09 = StateMachineBase.DecodeShorts(StringTable5.Lookup(-844374319));

    /// <summary>
    /// This is built from StringTable02, which is declared a few lines above and so is already
    /// assigned. Moving either field would change that.
    /// </summary>
    internal static readonly short[][] ShortTable10 = StateMachineBase.DecodeShortTables(StringTable02);

    /// <summary>
    /// This feeds ShortTable15 and must remain above it. Its second entry uses the same lookup key
    /// as the second and third entries of StringTable01. Its first entry is unique to this array,
    /// and the remaining entries are string.Empty.
    /// </summary>
    private static readonly string[] StringTable03 = new string[] { StringTable5.Lookup(-844374302), StringTable5.Lookup(-844374914), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

    /// <summary>
    /// This starts the third group. As in the first group, ShortTable11 and ShortTable12 share a
    /// single lookup key, and the two fields are still kept apart.
    /// </summary>
    internal static readonly short[] ShortTable11 = StateMachineBase.DecodeShorts(StringTable5.Lookup(-844374160));

    internal static readonly short[] ShortTable12 = StateMachineBase.DecodeShorts(StringTable5.Lookup(-844374160));

    /// <summary>
    /// CharTable05 and CharTable06 are the char pair of the third group.
    /// </summary>
    internal static readonly char[] CharTable05 = StateMachineBase.DecodeChars(StringTable5.Lookup(-844374267));

    internal static readonly char[] CharTable06 = StateMachineBase.DecodeChars(StringTable5.Lookup(-844374254));

    /// <summary>
    /// ShortTable13 and ShortTable14 are the last flat short arrays before the third jagged table.
    /// </summary>
    internal static readonly short[] ShortTable13 = StateMachineBase.DecodeShorts(StringTable5.Lookup(-844374225));

    internal static readonly short[] ShortTable14 = StateMachineBase.DecodeShorts(StringTable5.Lookup(-844374216));

    /// <summary>
    /// This is built from StringTable03 and is the last decoded table in this part. Like
    /// ShortTable05 and ShortTable10, it depends on textual order for its input to be non-null.
    /// </summary>
    internal static readonly short[][] ShortTable15 = StateMachineBase.DecodeShortTables(StringTable03);

    /// <summary>
    /// This begins the TokenKind5 run. Each instance is constructed from a new ulong array that
    /// exists only as the constructor argument, so no other code in this part holds that array.
    /// Many fields share identical word lists, yet each one is a distinct object. The field names
    /// do not track the contents: CodeDescriptor001, CastRule and BlockRule all hold the single
    /// word 2.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor001 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CastRule = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 BlockRule = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor004 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// ArrayRule holds the same single word as the fields around it. Nothing in its data separates
    /// it from them; only the field reference does.
    /// </summary>
    internal static readonly TokenKind5 ArrayRule = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor006 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor007 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor008 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor009 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor010 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor011 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor012 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor013 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 BooleanLiteralToken = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor015 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor016 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CharLiteralToken = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor018 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor019 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor020 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor021 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor022 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor023 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor024 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor025 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor026 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor027 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// This is the first use of the three-word list 4629700769124188192, 305664373170224,
    /// 18539216898, which recurs throughout the rest of this part. Several later lists are exactly
    /// this list with one word raised.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor028 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    /// <summary>
    /// The value 8 sits in the third word, and the two leading zero words hold it there. The list
    /// {8ul} would be a different value, because the position of each word matters.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor029 = new TokenKind5(new ulong[] { 0ul, 0ul, 8ul });

    internal static readonly TokenKind5 CodeDescriptor030 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// Word for word, this list is the sum of the recurring three-word list and CodeDescriptor032's
    /// list. For example, 4629700769124188192 + 268435456 = 4629700769392623648 and 305664373170224
    /// + 4611686018427387904 = 4611991682800558128. The third word, 18539216898, is unchanged.
    /// Editing either component without this one breaks that equality.
    /// </summary>
    internal static readonly TokenKind5 BracketOpenToken = new TokenKind5(new ulong[] { 4629700769392623648ul, 4611991682800558128ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor032 = new TokenKind5(new ulong[] { 268435456ul, 4611686018427387904ul });

    /// <summary>
    /// CodeDescriptor033 and CodeDescriptor034 repeat the BracketOpenToken and CodeDescriptor032
    /// pair word for word.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor033 = new TokenKind5(new ulong[] { 4629700769392623648ul, 4611991682800558128ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor034 = new TokenKind5(new ulong[] { 268435456ul, 4611686018427387904ul });

    internal static readonly TokenKind5 CodeDescriptor035 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor036 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// CodeDescriptor037 and CodeDescriptor039 differ only in their second word. Here it is larger
    /// by 2305843009213693952, the same value as the second word of CodeDescriptor038 and
    /// CodeDescriptor040.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor037 = new TokenKind5(new ulong[] { 68719476736ul, 2306124484190404656ul, 131072ul });

    internal static readonly TokenKind5 CodeDescriptor038 = new TokenKind5(new ulong[] { 268435456ul, 2305843009213693952ul });

    internal static readonly TokenKind5 CodeDescriptor039 = new TokenKind5(new ulong[] { 68719476736ul, 281474976710704ul, 131072ul });

    internal static readonly TokenKind5 CodeDescriptor040 = new TokenKind5(new ulong[] { 268435456ul, 2305843009213693952ul });

    internal static readonly TokenKind5 CodeDescriptor041 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// AccessorKindRule repeats CodeDescriptor039's list exactly, not CodeDescriptor037's.
    /// </summary>
    internal static readonly TokenKind5 AccessorKindRule = new TokenKind5(new ulong[] { 68719476736ul, 281474976710704ul, 131072ul });

    /// <summary>
    /// CodeDescriptor043 and CodeDescriptor044 hold 136314880 in the second word. That is 134217728
    /// + 2097152, the second words of CodeDescriptor323 and CodeDescriptor318 further down.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor043 = new TokenKind5(new ulong[] { 0ul, 136314880ul });

    internal static readonly TokenKind5 CodeDescriptor044 = new TokenKind5(new ulong[] { 0ul, 136314880ul });

    internal static readonly TokenKind5 CodeDescriptor045 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// 134217728 is placed in the first word here. Elsewhere the same number appears as a second
    /// word, as in CodeDescriptor224, and the two lists are not equal.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor046 = new TokenKind5(new ulong[] { 134217728ul });

    internal static readonly TokenKind5 CodeDescriptor047 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor048 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 AccessorKeywordRule = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor050 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor051 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor052 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 ArraySuffixRule = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor054 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor055 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// This differs from the recurring three-word list in every word, so it is not a one-word
    /// variant of it.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor056 = new TokenKind5(new ulong[] { 4629700485656346624ul, 301266326519856ul, 285343746ul });

    internal static readonly TokenKind5 CodeDescriptor057 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// This is the recurring list with its third word raised by 8: 18539216898 + 8 = 18539216906.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor058 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216906ul });

    /// <summary>
    /// CodeDescriptor059 and CodeDescriptor061 are identical and alternate with two copies of the
    /// recurring list at 058 and 060.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor059 = new TokenKind5(new ulong[] { 268435456ul, 0ul, 8ul });

    internal static readonly TokenKind5 CodeDescriptor060 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor061 = new TokenKind5(new ulong[] { 268435456ul, 0ul, 8ul });

    internal static readonly TokenKind5 CodeDescriptor062 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// This is the recurring list with its second word raised by 2305843009213693952, giving
    /// 2306148673586864176. AttrItemRule and AttrNextRule hold that same amount as their second
    /// word. The attribute fields alternate between the recurring list and that pair, and
    /// AttrCloseRule ends on the single word 2.
    /// </summary>
    internal static readonly TokenKind5 AttrOpenRule = new TokenKind5(new ulong[] { 4629700769124188192ul, 2306148673586864176ul, 18539216898ul });

    internal static readonly TokenKind5 AttrItemRule = new TokenKind5(new ulong[] { 268435456ul, 2305843009213693952ul });

    internal static readonly TokenKind5 AttrSeparatorRule = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 AttrNextRule = new TokenKind5(new ulong[] { 268435456ul, 2305843009213693952ul });

    internal static readonly TokenKind5 AttrCloseRule = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// CodeDescriptor068, 070, 073 and 075 share one two-word list and alternate with the fields
    /// between them.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor068 = new TokenKind5(new ulong[] { 4398046511106ul, 140509184ul });

    internal static readonly TokenKind5 CodeDescriptor069 = new TokenKind5(new ulong[] { 0ul, 136314880ul });

    internal static readonly TokenKind5 CodeDescriptor070 = new TokenKind5(new ulong[] { 4398046511106ul, 140509184ul });

    internal static readonly TokenKind5 CodeDescriptor071 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor072 = new TokenKind5(new ulong[] { 0ul, 4611686018427387904ul });

    internal static readonly TokenKind5 CodeDescriptor073 = new TokenKind5(new ulong[] { 4398046511106ul, 140509184ul });

    internal static readonly TokenKind5 CodeDescriptor074 = new TokenKind5(new ulong[] { 0ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor075 = new TokenKind5(new ulong[] { 4398046511106ul, 140509184ul });

    /// <summary>
    /// This two-word list appears only here in this part.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor076 = new TokenKind5(new ulong[] { 8589934594ul, 8192ul });

    internal static readonly TokenKind5 CodeDescriptor077 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor078 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor079 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor080 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor081 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor082 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor083 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor084 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor085 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor086 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor087 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor088 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor089 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor090 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor091 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// CodeDescriptor092 and CodeDescriptor096 are identical and enclose three copies of the
    /// recurring list.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor092 = new TokenKind5(new ulong[] { 549755813890ul, 10737418240ul });

    internal static readonly TokenKind5 CodeDescriptor093 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor094 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor095 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor096 = new TokenKind5(new ulong[] { 549755813890ul, 10737418240ul });

    /// <summary>
    /// CodeDescriptor097 and CodeDescriptor100 match, and so do CodeDescriptor101 and
    /// CodeDescriptor105. In each pair, the middle word is zero only to keep the last value in the
    /// third position.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor097 = new TokenKind5(new ulong[] { 34ul, 0ul, 262144ul });

    internal static readonly TokenKind5 CodeDescriptor098 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor099 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor100 = new TokenKind5(new ulong[] { 34ul, 0ul, 262144ul });

    internal static readonly TokenKind5 CodeDescriptor101 = new TokenKind5(new ulong[] { 2ul, 0ul, 2624ul });

    internal static readonly TokenKind5 CodeDescriptor102 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor103 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor104 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor105 = new TokenKind5(new ulong[] { 2ul, 0ul, 2624ul });

    /// <summary>
    /// CodeDescriptor106 and CodeDescriptor113 hold 1610633219 as the second word, and
    /// CodeDescriptor114 and CodeDescriptor120 hold 1610629123. The two values differ by 4096.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor106 = new TokenKind5(new ulong[] { 2ul, 1610633219ul });

    internal static readonly TokenKind5 CodeDescriptor107 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor108 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor109 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor110 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor111 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor112 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor113 = new TokenKind5(new ulong[] { 2ul, 1610633219ul });

    internal static readonly TokenKind5 CodeDescriptor114 = new TokenKind5(new ulong[] { 2ul, 1610629123ul });

    internal static readonly TokenKind5 CodeDescriptor115 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor116 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor117 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor118 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor119 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor120 = new TokenKind5(new ulong[] { 2ul, 1610629123ul });

    /// <summary>
    /// CodeDescriptor121, 126, 127 and 132 share this three-word list. The fields between them
    /// repeat the recurring list.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor121 = new TokenKind5(new ulong[] { 281474976710658ul, 9895604649984ul, 16ul });

    internal static readonly TokenKind5 CodeDescriptor122 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor123 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor124 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor125 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor126 = new TokenKind5(new ulong[] { 281474976710658ul, 9895604649984ul, 16ul });

    internal static readonly TokenKind5 CodeDescriptor127 = new TokenKind5(new ulong[] { 281474976710658ul, 9895604649984ul, 16ul });

    internal static readonly TokenKind5 CodeDescriptor128 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor129 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor130 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor131 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor132 = new TokenKind5(new ulong[] { 281474976710658ul, 9895604649984ul, 16ul });

    /// <summary>
    /// The bitwise-and fields form a triple: a start value of the single word 130, the recurring
    /// list, and 130 again. The NoIn triple that follows uses identical word lists, so keeping the
    /// two variants equal means editing both.
    /// </summary>
    internal static readonly TokenKind5 BitwiseAndStartSet = new TokenKind5(new ulong[] { 130ul });

    internal static readonly TokenKind5 AndOperatorSet = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 AndRightSet = new TokenKind5(new ulong[] { 130ul });

    internal static readonly TokenKind5 BitwiseAndNoInStartSet = new TokenKind5(new ulong[] { 130ul });

    internal static readonly TokenKind5 AndNoInOperatorSet = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 AndNoInRightSet = new TokenKind5(new ulong[] { 130ul });

    /// <summary>
    /// The xor triples follow the same start, recurring list, start-again layout with 1099511627776
    /// in the third word. The NoIn triple repeats it exactly.
    /// </summary>
    internal static readonly TokenKind5 BitwiseXorStartSet = new TokenKind5(new ulong[] { 2ul, 0ul, 1099511627776ul });

    internal static readonly TokenKind5 CodeDescriptor140 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor141 = new TokenKind5(new ulong[] { 2ul, 0ul, 1099511627776ul });

    internal static readonly TokenKind5 BitwiseXorNoInStartSet = new TokenKind5(new ulong[] { 2ul, 0ul, 1099511627776ul });

    internal static readonly TokenKind5 CodeDescriptor143 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor144 = new TokenKind5(new ulong[] { 2ul, 0ul, 1099511627776ul });

    /// <summary>
    /// The or triples use 562949953421312 in the second word. The triple starting at
    /// CodeDescriptor151 uses 1048576, and the one at CodeDescriptor157 uses 67108864. Each plain
    /// triple is repeated unchanged by the triple after it.
    /// </summary>
    internal static readonly TokenKind5 BitwiseOrStartSet = new TokenKind5(new ulong[] { 2ul, 562949953421312ul });

    internal static readonly TokenKind5 CodeDescriptor146 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor147 = new TokenKind5(new ulong[] { 2ul, 562949953421312ul });

    internal static readonly TokenKind5 BitwiseOrNoInStartSet = new TokenKind5(new ulong[] { 2ul, 562949953421312ul });

    internal static readonly TokenKind5 CodeDescriptor149 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor150 = new TokenKind5(new ulong[] { 2ul, 562949953421312ul });

    internal static readonly TokenKind5 CodeDescriptor151 = new TokenKind5(new ulong[] { 2ul, 1048576ul });

    internal static readonly TokenKind5 CodeDescriptor152 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor153 = new TokenKind5(new ulong[] { 2ul, 1048576ul });

    internal static readonly TokenKind5 CodeDescriptor154 = new TokenKind5(new ulong[] { 2ul, 1048576ul });

    internal static readonly TokenKind5 CodeDescriptor155 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor156 = new TokenKind5(new ulong[] { 2ul, 1048576ul });

    internal static readonly TokenKind5 CodeDescriptor157 = new TokenKind5(new ulong[] { 2ul, 67108864ul });

    internal static readonly TokenKind5 CodeDescriptor158 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor159 = new TokenKind5(new ulong[] { 2ul, 67108864ul });

    internal static readonly TokenKind5 CodeDescriptor160 = new TokenKind5(new ulong[] { 2ul, 67108864ul });

    internal static readonly TokenKind5 CodeDescriptor161 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor162 = new TokenKind5(new ulong[] { 2ul, 67108864ul });

    /// <summary>
    /// This starts a five-field pattern: a two-word list, the recurring list, the single word
    /// 134217728, the recurring list again, and the single word 2. CodeDescriptor168 through
    /// CodeDescriptor172 repeat it exactly.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor163 = new TokenKind5(new ulong[] { 2ul, 1152921504606846976ul });

    internal static readonly TokenKind5 CodeDescriptor164 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor165 = new TokenKind5(new ulong[] { 134217728ul });

    internal static readonly TokenKind5 CodeDescriptor166 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor167 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor168 = new TokenKind5(new ulong[] { 2ul, 1152921504606846976ul });

    internal static readonly TokenKind5 CodeDescriptor169 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor170 = new TokenKind5(new ulong[] { 134217728ul });

    internal static readonly TokenKind5 CodeDescriptor171 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor172 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// CodeDescriptor173 and CodeDescriptor177 share a list. The first run, though, has two
    /// single-word 2 entries after the recurring list, while the second run has only one.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor173 = new TokenKind5(new ulong[] { 1099511630146ul, 1125921381679104ul, 2199023785088ul });

    internal static readonly TokenKind5 CodeDescriptor174 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor175 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor176 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor177 = new TokenKind5(new ulong[] { 1099511630146ul, 1125921381679104ul, 2199023785088ul });

    internal static readonly TokenKind5 CodeDescriptor178 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor179 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// 268435458 is 268435456 + 2. It is held by CodeDescriptor180, 182, 183 and 185 around two
    /// copies of the recurring list.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor180 = new TokenKind5(new ulong[] { 268435458ul });

    internal static readonly TokenKind5 CodeDescriptor181 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor182 = new TokenKind5(new ulong[] { 268435458ul });

    internal static readonly TokenKind5 CodeDescriptor183 = new TokenKind5(new ulong[] { 268435458ul });

    internal static readonly TokenKind5 CodeDescriptor184 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor185 = new TokenKind5(new ulong[] { 268435458ul });

    /// <summary>
    /// CodeDescriptor186 through CodeDescriptor206 are twenty-one consecutive fields that all hold
    /// the single word 2.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor186 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor187 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor188 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor189 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor190 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor191 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor192 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor193 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor194 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor195 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor196 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor197 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor198 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor199 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor200 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor201 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor202 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor203 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor204 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor205 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor206 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// CodeDescriptor207 and CodeDescriptor208 are identical. Their second word exceeds
    /// CodeDescriptor227's by 2305843009213693952, and their first and third words are the same as
    /// CodeDescriptor227's.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor207 = new TokenKind5(new ulong[] { 5206163721524641824ul, 2306148673586864688ul, 714896441382ul });

    internal static readonly TokenKind5 CodeDescriptor208 = new TokenKind5(new ulong[] { 5206163721524641824ul, 2306148673586864688ul, 714896441382ul });

    internal static readonly TokenKind5 CodeDescriptor209 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor210 = new TokenKind5(new ulong[] { 0ul, 32ul });

    /// <summary>
    /// This list recurs at CodeDescriptor213, 222, 239, 276, 279, 282 and 308. CodeDescriptor210
    /// and CodeDescriptor212, with only 32 in the second word, alternate with it here.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor211 = new TokenKind5(new ulong[] { 140737756790784ul, 2305843043573432320ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor212 = new TokenKind5(new ulong[] { 0ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor213 = new TokenKind5(new ulong[] { 140737756790784ul, 2305843043573432320ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor214 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// 2050 is 2048 + 2. CodeDescriptor215 and CodeDescriptor218 hold it, each followed by the
    /// recurring list and the single word 2.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor215 = new TokenKind5(new ulong[] { 2050ul });

    internal static readonly TokenKind5 CodeDescriptor216 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor217 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor218 = new TokenKind5(new ulong[] { 2050ul });

    internal static readonly TokenKind5 CodeDescriptor219 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor220 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor221 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor222 = new TokenKind5(new ulong[] { 140737756790784ul, 2305843043573432320ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor223 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// CodeDescriptor224 through CodeDescriptor227 form a four-field pattern that repeats unchanged
    /// at CodeDescriptor241 through CodeDescriptor244 and in the Binding fields. At
    /// CodeDescriptor246 it repeats with an altered second list.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor224 = new TokenKind5(new ulong[] { 0ul, 134217728ul });

    internal static readonly TokenKind5 CodeDescriptor225 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor226 = new TokenKind5(new ulong[] { 0ul, 0ul, 8ul });

    /// <summary>
    /// This three-word list recurs at CodeDescriptor229, 234, 244 and 249, and in BindingArrow and
    /// AnnotationSeparator.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor227 = new TokenKind5(new ulong[] { 5206163721524641824ul, 305664373170736ul, 714896441382ul });

    internal static readonly TokenKind5 CodeDescriptor228 = new TokenKind5(new ulong[] { 35184372088834ul });

    internal static readonly TokenKind5 CodeDescriptor229 = new TokenKind5(new ulong[] { 5206163721524641824ul, 305664373170736ul, 714896441382ul });

    internal static readonly TokenKind5 CodeDescriptor230 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor231 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor232 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor233 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor234 = new TokenKind5(new ulong[] { 5206163721524641824ul, 305664373170736ul, 714896441382ul });

    /// <summary>
    /// The single value sits in the third word, held there by two leading zero words.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor235 = new TokenKind5(new ulong[] { 0ul, 0ul, 137438953472ul });

    internal static readonly TokenKind5 CodeDescriptor236 = new TokenKind5(new ulong[] { 0ul, 134217728ul });

    internal static readonly TokenKind5 CodeDescriptor237 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor238 = new TokenKind5(new ulong[] { 0ul, 0ul, 8ul });

    internal static readonly TokenKind5 CodeDescriptor239 = new TokenKind5(new ulong[] { 140737756790784ul, 2305843043573432320ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor240 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor241 = new TokenKind5(new ulong[] { 0ul, 134217728ul });

    internal static readonly TokenKind5 CodeDescriptor242 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor243 = new TokenKind5(new ulong[] { 0ul, 0ul, 8ul });

    internal static readonly TokenKind5 CodeDescriptor244 = new TokenKind5(new ulong[] { 5206163721524641824ul, 305664373170736ul, 714896441382ul });

    internal static readonly TokenKind5 CodeDescriptor245 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor246 = new TokenKind5(new ulong[] { 0ul, 134217728ul });

    /// <summary>
    /// This is the recurring list with its third word raised by 8589934624: 18539216898 +
    /// 8589934624 = 27129151522. Its other words are unchanged.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor247 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 27129151522ul });

    internal static readonly TokenKind5 CodeDescriptor248 = new TokenKind5(new ulong[] { 0ul, 0ul, 8ul });

    internal static readonly TokenKind5 CodeDescriptor249 = new TokenKind5(new ulong[] { 5206163721524641824ul, 305664373170736ul, 714896441382ul });

    internal static readonly TokenKind5 CodeDescriptor250 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor251 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor252 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor253 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor254 = new TokenKind5(new ulong[] { 0ul, 32ul });

    /// <summary>
    /// CodeDescriptor255 holds values seen separately in CodeDescriptor259, which lacks the 4096,
    /// and CodeDescriptor264, which lacks the 268435456.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor255 = new TokenKind5(new ulong[] { 268435456ul, 4096ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor256 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor257 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor258 = new TokenKind5(new ulong[] { 0ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor259 = new TokenKind5(new ulong[] { 268435456ul, 0ul, 32ul });

    /// <summary>
    /// Three runs, starting at CodeDescriptor260, 267 and 271, each hold the same four lists. The
    /// first is the recurring list with its third word raised by 32. Next come {0, 0, 32} and the
    /// recurring list with its first word raised by 2, and each run ends on the single word 2.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor260 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216930ul });

    internal static readonly TokenKind5 CodeDescriptor261 = new TokenKind5(new ulong[] { 0ul, 0ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor262 = new TokenKind5(new ulong[] { 4629700769124188194ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor263 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor264 = new TokenKind5(new ulong[] { 0ul, 4096ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor265 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor266 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor267 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216930ul });

    internal static readonly TokenKind5 CodeDescriptor268 = new TokenKind5(new ulong[] { 0ul, 0ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor269 = new TokenKind5(new ulong[] { 4629700769124188194ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor270 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor271 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216930ul });

    internal static readonly TokenKind5 CodeDescriptor272 = new TokenKind5(new ulong[] { 0ul, 0ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor273 = new TokenKind5(new ulong[] { 4629700769124188194ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor274 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// CodeDescriptor275 and CodeDescriptor278 differ from CodeDescriptor276 and CodeDescriptor279
    /// only in the second word, which is larger by 32.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor275 = new TokenKind5(new ulong[] { 140737756790784ul, 2305843043573432352ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor276 = new TokenKind5(new ulong[] { 140737756790784ul, 2305843043573432320ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor277 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor278 = new TokenKind5(new ulong[] { 140737756790784ul, 2305843043573432352ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor279 = new TokenKind5(new ulong[] { 140737756790784ul, 2305843043573432320ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor280 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// Each word is the sum of the matching words of the recurring list and CodeDescriptor282's
    /// list. For example, 4629700769124188192 + 140737756790784 = 4629841506880978976,
    /// 305664373170224 + 2305843043573432320 = 2306148707946602544, and 18539216898 + 32 =
    /// 18539216930.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor281 = new TokenKind5(new ulong[] { 4629841506880978976ul, 2306148707946602544ul, 18539216930ul });

    internal static readonly TokenKind5 CodeDescriptor282 = new TokenKind5(new ulong[] { 140737756790784ul, 2305843043573432320ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor283 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// The Binding fields repeat the CodeDescriptor224 through CodeDescriptor227 pattern word for
    /// word, and BindingRightStart ends on the single word 2.
    /// </summary>
    internal static readonly TokenKind5 BindingTerminal = new TokenKind5(new ulong[] { 0ul, 134217728ul });

    internal static readonly TokenKind5 BindingSeparator = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 BindingLeftStart = new TokenKind5(new ulong[] { 0ul, 0ul, 8ul });

    internal static readonly TokenKind5 BindingArrow = new TokenKind5(new ulong[] { 5206163721524641824ul, 305664373170736ul, 714896441382ul });

    internal static readonly TokenKind5 BindingRightStart = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// The first three Arguments fields match the first three Binding fields. From ArgumentsArrow
    /// on, the lists differ.
    /// </summary>
    internal static readonly TokenKind5 ArgumentsTerminal = new TokenKind5(new ulong[] { 0ul, 134217728ul });

    internal static readonly TokenKind5 ArgumentsSeparator = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 ArgumentsFirstStart = new TokenKind5(new ulong[] { 0ul, 0ul, 8ul });

    internal static readonly TokenKind5 ArgumentsArrow = new TokenKind5(new ulong[] { 0ul, 2097152ul });

    /// <summary>
    /// ArgumentsSecond, ArgumentsItemStart and ArgumentsItemNext hold the same two-word list, and
    /// ArgumentsEnd closes with the single word 2.
    /// </summary>
    internal static readonly TokenKind5 ArgumentsSecond = new TokenKind5(new ulong[] { 137441050624ul, 2305843009213693952ul });

    internal static readonly TokenKind5 ArgumentsItemStart = new TokenKind5(new ulong[] { 137441050624ul, 2305843009213693952ul });

    internal static readonly TokenKind5 ArgumentsItemNext = new TokenKind5(new ulong[] { 137441050624ul, 2305843009213693952ul });

    internal static readonly TokenKind5 ArgumentsEnd = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor297 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor298 = new TokenKind5(new ulong[] { 134217728ul });

    /// <summary>
    /// CodeDescriptor299, 300, 302 and 303 match the CodeDescriptor227 list except that the first
    /// word is larger by 2. The single-word fields at 298 and 301 separate them.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor299 = new TokenKind5(new ulong[] { 5206163721524641826ul, 305664373170736ul, 714896441382ul });

    internal static readonly TokenKind5 CodeDescriptor300 = new TokenKind5(new ulong[] { 5206163721524641826ul, 305664373170736ul, 714896441382ul });

    internal static readonly TokenKind5 CodeDescriptor301 = new TokenKind5(new ulong[] { 134217728ul });

    internal static readonly TokenKind5 CodeDescriptor302 = new TokenKind5(new ulong[] { 5206163721524641826ul, 305664373170736ul, 714896441382ul });

    internal static readonly TokenKind5 CodeDescriptor303 = new TokenKind5(new ulong[] { 5206163721524641826ul, 305664373170736ul, 714896441382ul });

    /// <summary>
    /// The Annotation fields reuse values seen earlier: 134217728 alone, the CodeDescriptor227
    /// list, and the single word 2.
    /// </summary>
    internal static readonly TokenKind5 AnnotationTerminal = new TokenKind5(new ulong[] { 134217728ul });

    internal static readonly TokenKind5 AnnotationSeparator = new TokenKind5(new ulong[] { 5206163721524641824ul, 305664373170736ul, 714896441382ul });

    internal static readonly TokenKind5 AnnotationStart = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor307 = new TokenKind5(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });

    internal static readonly TokenKind5 CodeDescriptor308 = new TokenKind5(new ulong[] { 140737756790784ul, 2305843043573432320ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor309 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor310 = new TokenKind5(new ulong[] { 0ul, 2097152ul });

    /// <summary>
    /// CodeDescriptor311 and CodeDescriptor312 differ by 2 in their only word.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor311 = new TokenKind5(new ulong[] { 144115188080050176ul });

    internal static readonly TokenKind5 CodeDescriptor312 = new TokenKind5(new ulong[] { 144115188080050178ul });

    internal static readonly TokenKind5 CodeDescriptor313 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor314 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor315 = new TokenKind5(new ulong[] { 0ul, 134217728ul });

    internal static readonly TokenKind5 CodeDescriptor316 = new TokenKind5(new ulong[] { 0ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor317 = new TokenKind5(new ulong[] { 0ul, 0ul, 8ul });

    internal static readonly TokenKind5 CodeDescriptor318 = new TokenKind5(new ulong[] { 0ul, 2097152ul });

    internal static readonly TokenKind5 CodeDescriptor319 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor320 = new TokenKind5(new ulong[] { 0ul, 2097152ul });

    internal static readonly TokenKind5 CodeDescriptor321 = new TokenKind5(new ulong[] { 2ul });

    internal static readonly TokenKind5 CodeDescriptor322 = new TokenKind5(new ulong[] { 0ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor323 = new TokenKind5(new ulong[] { 0ul, 134217728ul });

    /// <summary>
    /// Again 136314880 = 134217728 + 2097152, the second words of CodeDescriptor323 and
    /// CodeDescriptor320. ChainRule holds the same list.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor324 = new TokenKind5(new ulong[] { 0ul, 136314880ul });

    internal static readonly TokenKind5 CloseRule = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// 134217760 is 134217728 + 32, the second words of CodeDescriptor327 and CodeDescriptor322.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor326 = new TokenKind5(new ulong[] { 0ul, 134217760ul });

    internal static readonly TokenKind5 CodeDescriptor327 = new TokenKind5(new ulong[] { 0ul, 134217728ul });

    internal static readonly TokenKind5 ChainRule = new TokenKind5(new ulong[] { 0ul, 136314880ul });

    internal static readonly TokenKind5 CodeDescriptor329 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// {0, 32, 8} combines CodeDescriptor332's second word with the third word of lists such as
    /// CodeDescriptor317. CodeDescriptor331 and CodeDescriptor333 hold {268435456, 0, 8} on either
    /// side of CodeDescriptor332.
    /// </summary>
    internal static readonly TokenKind5 CodeDescriptor330 = new TokenKind5(new ulong[] { 0ul, 32ul, 8ul });

    internal static readonly TokenKind5 CodeDescriptor331 = new TokenKind5(new ulong[] { 268435456ul, 0ul, 8ul });

    internal static readonly TokenKind5 CodeDescriptor332 = new TokenKind5(new ulong[] { 0ul, 32ul });

    internal static readonly TokenKind5 CodeDescriptor333 = new TokenKind5(new ulong[] { 268435456ul, 0ul, 8ul });

    internal static readonly TokenKind5 CodeDescriptor334 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// BodyStartRule and CodeDescriptor336 repeat CodeDescriptor207's list, and BodyEndRule follows
    /// with the single word 2.
    /// </summary>
    internal static readonly TokenKind5 BodyStartRule = new TokenKind5(new ulong[] { 5206163721524641824ul, 2306148673586864688ul, 714896441382ul });

    internal static readonly TokenKind5 CodeDescriptor336 = new TokenKind5(new ulong[] { 5206163721524641824ul, 2306148673586864688ul, 714896441382ul });

    internal static readonly TokenKind5 BodyEndRule = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// ClauseRule repeats CodeDescriptor299's list, with its first word larger by 2 than the
    /// CodeDescriptor227 list.
    /// </summary>
    internal static readonly TokenKind5 ClauseRule = new TokenKind5(new ulong[] { 5206163721524641826ul, 305664373170736ul, 714896441382ul });

    internal static readonly TokenKind5 CodeDescriptor339 = new TokenKind5(new ulong[] { 2ul });

    /// <summary>
    /// CallRule is the last field of this part. Like many named fields here, it holds only the
    /// single word 2, so its data alone does not tell it apart from the others.
    /// </summary>
    internal static readonly TokenKind5 CallRule = new TokenKind5(new ulong[] { 2ul });
}
