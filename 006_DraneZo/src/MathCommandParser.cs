/*
 * Maps a fixed table of command strings to output strings, and turns a recognised command into
 * positioned text glyphs for the formula layout. The static Entries table is the one shared source
 * of data: FindEntry searches it by command, FindEntryByName searches it by output, and the
 * exact-match check reports whether a token is one of its commands. Parse cuts the input at a
 * start offset, looks the token up exactly, and passes the entry to CreateElements, which builds
 * one or three glyphs at the current pen position. Parse then moves the pen x coordinate and the
 * stored index past the consumed command. Every lookup is a linear scan in table order, so the
 * first matching row wins.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Renderer for table-driven commands, built on BaseRenderer. While parsing, it reads the inherited
/// eini and eink members and writes the inherited einj member.
/// </summary>
internal sealed class MathCommandParser : BaseRenderer {
    /// <summary>
    /// Immutable record that pairs a command string with the string laid out in its place, plus one
    /// boolean flag per entry.
    /// </summary>
    internal sealed class SymbolEntry {
        /// <summary>
        /// Text that FindEntry compares with the trimmed input, either for equality or as a prefix.
        /// Parse also uses its length to know how many characters were consumed.
        /// </summary>
        private readonly string command;
        /// <summary>
        /// String handed to the text layout by CreateElements. It is also the key that
        /// FindEntryByName compares against.
        /// </summary>
        private readonly string output;
        /// <summary>
        /// Per-entry flag that is returned as given by IsBlock. In the Entries table it is true for
        /// a minority of rows.
        /// </summary>
        private readonly bool isBlock;

        /// <summary>
        /// Stores the three values as given, with no checks. A null command would make prefix
        /// search throw, because StartsWith rejects a null argument. Exact search would just pass
        /// over such a row, because Equals with null returns false.
        /// </summary>
        internal SymbolEntry(string command, string output, bool isBlock) {
            this.command = command;
            this.output = output;
            this.isBlock = isBlock;
        }

        /// <summary>
        /// Read by both search modes of FindEntry and by Parse, which turns its length into the
        /// consumed character count.
        /// </summary>
        public string GetCommand() => this.command;

        /// <summary>
        /// This text is what CreateElements passes to CreateTextLayout and what FindEntryByName
        /// compares with its argument.
        /// </summary>
        public string GetOutput() => this.output;

        /// <summary>
        /// Returns the flag exactly as passed to the constructor.
        /// </summary>
        public bool IsBlock() => this.isBlock;
    }

    /// <summary>
    /// Static table shared by every instance and filled once, when the type is first initialised.
    /// Each string is fetched through StringTable5.Lookup at that moment. The array is declared
    /// with length 367, so adding or removing a row also requires changing that number, or the code
    /// will not compile. Row order matters, because both searches return the first hit. Several
    /// pairs of rows are built from the same command key, and only the earlier row of each pair can
    /// ever be found. In prefix mode, a shorter command placed earlier also shadows any later,
    /// longer command that begins with it.
    /// </summary>
    internal static readonly SymbolEntry[] Entries = new SymbolEntry[367] {
        new SymbolEntry(StringTable5.Lookup(-843784215), StringTable5.Lookup(-844751658), false),
        new SymbolEntry(StringTable5.Lookup(-843784458), StringTable5.Lookup(-844756260), false),
        new SymbolEntry(StringTable5.Lookup(-843784208), StringTable5.Lookup(-844682667), false),
        new SymbolEntry(StringTable5.Lookup(-843784319), StringTable5.Lookup(-844680181), false),
        new SymbolEntry(StringTable5.Lookup(-843784298), StringTable5.Lookup(-844680153), false),
        new SymbolEntry(StringTable5.Lookup(-843784293), StringTable5.Lookup(-844680181), false),
        new SymbolEntry(StringTable5.Lookup(-843784287), StringTable5.Lookup(-844680153), false),
        new SymbolEntry(StringTable5.Lookup(-843784265), StringTable5.Lookup(-843784262), false),
        new SymbolEntry(StringTable5.Lookup(-843786175), StringTable5.Lookup(-844678060), false),
        new SymbolEntry(StringTable5.Lookup(-843786156), StringTable5.Lookup(-844678060), false),
        new SymbolEntry(StringTable5.Lookup(-843788202), StringTable5.Lookup(-844751177), false),
        new SymbolEntry(StringTable5.Lookup(-843786152), StringTable5.Lookup(-844680310), false),
        new SymbolEntry(StringTable5.Lookup(-843786131), StringTable5.Lookup(-843786125), true),
        new SymbolEntry(StringTable5.Lookup(-843786118), StringTable5.Lookup(-843816999), true),
        new SymbolEntry(StringTable5.Lookup(-843786240), StringTable5.Lookup(-844684456), false),
        new SymbolEntry(StringTable5.Lookup(-843786218), StringTable5.Lookup(-844684314), false),
        new SymbolEntry(StringTable5.Lookup(-843786214), StringTable5.Lookup(-844682194), false),
        new SymbolEntry(StringTable5.Lookup(-843786195), StringTable5.Lookup(-844682279), false),
        new SymbolEntry(StringTable5.Lookup(-843786190), StringTable5.Lookup(-843786043), false),
        new SymbolEntry(StringTable5.Lookup(-843786036), StringTable5.Lookup(-844682445), false),
        new SymbolEntry(StringTable5.Lookup(-843786031), StringTable5.Lookup(-844682445), false),
        new SymbolEntry(StringTable5.Lookup(-843786010), StringTable5.Lookup(-844680028), false),
        new SymbolEntry(StringTable5.Lookup(-843786007), StringTable5.Lookup(-843785987), false),
        new SymbolEntry(StringTable5.Lookup(-843786108), StringTable5.Lookup(-844680004), false),
        new SymbolEntry(StringTable5.Lookup(-843786090), StringTable5.Lookup(-843786079), false),
        new SymbolEntry(StringTable5.Lookup(-843786072), StringTable5.Lookup(-843786051), false),
        new SymbolEntry(StringTable5.Lookup(-843785916), StringTable5.Lookup(-843785897), false),
        new SymbolEntry(StringTable5.Lookup(-843785890), StringTable5.Lookup(-843785884), false),
        new SymbolEntry(StringTable5.Lookup(-843785877), StringTable5.Lookup(-844682041), false),
        new SymbolEntry(StringTable5.Lookup(-843785872), StringTable5.Lookup(-843785984), false),
        new SymbolEntry(StringTable5.Lookup(-843785961), StringTable5.Lookup(-844682290), false),
        new SymbolEntry(StringTable5.Lookup(-843785956), StringTable5.Lookup(-843785937), false),
        new SymbolEntry(StringTable5.Lookup(-843785930), StringTable5.Lookup(-844682457), false),
        new SymbolEntry(StringTable5.Lookup(-843785927), StringTable5.Lookup(-844682457), false),
        new SymbolEntry(StringTable5.Lookup(-843785779), StringTable5.Lookup(-843785761), false),
        new SymbolEntry(StringTable5.Lookup(-843785754), StringTable5.Lookup(-843785752), false),
        new SymbolEntry(StringTable5.Lookup(-843785729), StringTable5.Lookup(-844318145), false),
        new SymbolEntry(StringTable5.Lookup(-843785856), StringTable5.Lookup(-843785831), false),
        new SymbolEntry(StringTable5.Lookup(-843785824), StringTable5.Lookup(-843785803), false),
        new SymbolEntry(StringTable5.Lookup(-843785796), StringTable5.Lookup(-843785649), false),
        new SymbolEntry(StringTable5.Lookup(-843785642), StringTable5.Lookup(-843785630), false),
        new SymbolEntry(StringTable5.Lookup(-843785623), StringTable5.Lookup(-843785724), false),
        new SymbolEntry(StringTable5.Lookup(-843785717), StringTable5.Lookup(-843785697), false),
        new SymbolEntry(StringTable5.Lookup(-843785690), StringTable5.Lookup(-844682571), false),
        new SymbolEntry(StringTable5.Lookup(-843785685), StringTable5.Lookup(-843785665), false),
        new SymbolEntry(StringTable5.Lookup(-843785530), StringTable5.Lookup(-844680260), false),
        new SymbolEntry(StringTable5.Lookup(-843785528), StringTable5.Lookup(-843785511), false),
        new SymbolEntry(StringTable5.Lookup(-843785504), StringTable5.Lookup(-843785485), false),
        new SymbolEntry(StringTable5.Lookup(-843785478), StringTable5.Lookup(-843785587), false),
        new SymbolEntry(StringTable5.Lookup(-843785580), StringTable5.Lookup(-844680310), false),
        new SymbolEntry(StringTable5.Lookup(-843785562), StringTable5.Lookup(-844680286), false),
        new SymbolEntry(StringTable5.Lookup(-843785545), StringTable5.Lookup(-843785539), false),
        new SymbolEntry(StringTable5.Lookup(-843785404), StringTable5.Lookup(-843785398), false),
        new SymbolEntry(StringTable5.Lookup(-843785391), StringTable5.Lookup(-843785373), false),
        new SymbolEntry(StringTable5.Lookup(-843785366), StringTable5.Lookup(-843785346), false),
        new SymbolEntry(StringTable5.Lookup(-843785467), StringTable5.Lookup(-844679951), false),
        new SymbolEntry(StringTable5.Lookup(-843785451), StringTable5.Lookup(-844680142), false),
        new SymbolEntry(StringTable5.Lookup(-843785433), StringTable5.Lookup(-843785419), false),
        new SymbolEntry(StringTable5.Lookup(-843785412), StringTable5.Lookup(-843785268), false),
        new SymbolEntry(StringTable5.Lookup(-843785261), StringTable5.Lookup(-844682710), false),
        new SymbolEntry(StringTable5.Lookup(-843785255), StringTable5.Lookup(-843785236), false),
        new SymbolEntry(StringTable5.Lookup(-843785229), StringTable5.Lookup(-843785224), false),
        new SymbolEntry(StringTable5.Lookup(-843785329), StringTable5.Lookup(-843785326), false),
        new SymbolEntry(StringTable5.Lookup(-843785319), StringTable5.Lookup(-843785297), false),
        new SymbolEntry(StringTable5.Lookup(-843785290), StringTable5.Lookup(-843785288), false),
        new SymbolEntry(StringTable5.Lookup(-843783089), StringTable5.Lookup(-843783085), false),
        new SymbolEntry(StringTable5.Lookup(-843783078), StringTable5.Lookup(-843783064), false),
        new SymbolEntry(StringTable5.Lookup(-843783041), StringTable5.Lookup(-843783153), false),
        new SymbolEntry(StringTable5.Lookup(-843783146), StringTable5.Lookup(-844680053), false),
        new SymbolEntry(StringTable5.Lookup(-843783130), StringTable5.Lookup(-844679987), false),
        new SymbolEntry(StringTable5.Lookup(-843783128), StringTable5.Lookup(-844682529), false),
        new SymbolEntry(StringTable5.Lookup(-843783108), StringTable5.Lookup(-844682529), false),
        new SymbolEntry(StringTable5.Lookup(-843782974), StringTable5.Lookup(-843782955), false),
        new SymbolEntry(StringTable5.Lookup(-843782948), StringTable5.Lookup(-843782932), false),
        new SymbolEntry(StringTable5.Lookup(-843782925), StringTable5.Lookup(-843783034), false),
        new SymbolEntry(StringTable5.Lookup(-843783027), StringTable5.Lookup(-844682557), false),
        new SymbolEntry(StringTable5.Lookup(-843783024), StringTable5.Lookup(-844680065), false),
        new SymbolEntry(StringTable5.Lookup(-843783005), StringTable5.Lookup(-843782986), false),
        new SymbolEntry(StringTable5.Lookup(-843782979), StringTable5.Lookup(-843782848), false),
        new SymbolEntry(StringTable5.Lookup(-843782825), StringTable5.Lookup(-844682329), false),
        new SymbolEntry(StringTable5.Lookup(-843782820), StringTable5.Lookup(-844680118), false),
        new SymbolEntry(StringTable5.Lookup(-843782802), StringTable5.Lookup(-844682319), false),
        new SymbolEntry(StringTable5.Lookup(-843782798), StringTable5.Lookup(-843782906), false),
        new SymbolEntry(StringTable5.Lookup(-843782899), StringTable5.Lookup(-843782881), false),
        new SymbolEntry(StringTable5.Lookup(-843782874), StringTable5.Lookup(-844682408), false),
        new SymbolEntry(StringTable5.Lookup(-843782872), StringTable5.Lookup(-843782854), false),
        new SymbolEntry(StringTable5.Lookup(-843782719), StringTable5.Lookup(-844679850), false),
        new SymbolEntry(StringTable5.Lookup(-843782699), StringTable5.Lookup(-843782696), false),
        new SymbolEntry(StringTable5.Lookup(-843782673), StringTable5.Lookup(-844680090), false),
        new SymbolEntry(StringTable5.Lookup(-843782667), StringTable5.Lookup(-844680090), false),
        new SymbolEntry(StringTable5.Lookup(-843782662), StringTable5.Lookup(-844677980), false),
        new SymbolEntry(StringTable5.Lookup(-843782775), StringTable5.Lookup(-844677980), false),
        new SymbolEntry(StringTable5.Lookup(-843782755), StringTable5.Lookup(-844677816), false),
        new SymbolEntry(StringTable5.Lookup(-843782741), StringTable5.Lookup(-844677816), false),
        new SymbolEntry(StringTable5.Lookup(-843782735), StringTable5.Lookup(-844677764), false),
        new SymbolEntry(StringTable5.Lookup(-843782581), StringTable5.Lookup(-843605856), false),
        new SymbolEntry(StringTable5.Lookup(-843782566), StringTable5.Lookup(-843605688), false),
        new SymbolEntry(StringTable5.Lookup(-843782552), StringTable5.Lookup(-843605648), false),
        new SymbolEntry(StringTable5.Lookup(-843782654), StringTable5.Lookup(-843782636), false),
        new SymbolEntry(StringTable5.Lookup(-843782629), StringTable5.Lookup(-843782602), false),
        new SymbolEntry(StringTable5.Lookup(-843782595), StringTable5.Lookup(-843782456), false),
        new SymbolEntry(StringTable5.Lookup(-843782433), StringTable5.Lookup(-843782424), false),
        new SymbolEntry(StringTable5.Lookup(-843782401), StringTable5.Lookup(-843782519), false),
        new SymbolEntry(StringTable5.Lookup(-843782512), StringTable5.Lookup(-843782486), false),
        new SymbolEntry(StringTable5.Lookup(-843782479), StringTable5.Lookup(-843782327), false),
        new SymbolEntry(StringTable5.Lookup(-843782320), StringTable5.Lookup(-843782293), false),
        new SymbolEntry(StringTable5.Lookup(-843782286), StringTable5.Lookup(-843782388), false),
        new SymbolEntry(StringTable5.Lookup(-843782381), StringTable5.Lookup(-843782359), false),
        new SymbolEntry(StringTable5.Lookup(-843782352), StringTable5.Lookup(-843782197), false),
        new SymbolEntry(StringTable5.Lookup(-843782190), StringTable5.Lookup(-843782164), false),
        new SymbolEntry(StringTable5.Lookup(-843782157), StringTable5.Lookup(-843782263), false),
        new SymbolEntry(StringTable5.Lookup(-843782256), StringTable5.Lookup(-843782226), false),
        new SymbolEntry(StringTable5.Lookup(-843782219), StringTable5.Lookup(-844677954), false),
        new SymbolEntry(StringTable5.Lookup(-843784122), StringTable5.Lookup(-844677790), false),
        new SymbolEntry(StringTable5.Lookup(-843784107), StringTable5.Lookup(-843819001), false),
        new SymbolEntry(StringTable5.Lookup(-843784094), StringTable5.Lookup(-843605828), false),
        new SymbolEntry(StringTable5.Lookup(-843784077), StringTable5.Lookup(-843605660), false),
        new SymbolEntry(StringTable5.Lookup(-843784190), StringTable5.Lookup(-843784161), false),
        new SymbolEntry(StringTable5.Lookup(-843784154), StringTable5.Lookup(-843784137), false),
        new SymbolEntry(StringTable5.Lookup(-843784130), StringTable5.Lookup(-843783985), false),
        new SymbolEntry(StringTable5.Lookup(-843783978), StringTable5.Lookup(-843783961), false),
        new SymbolEntry(StringTable5.Lookup(-843783954), StringTable5.Lookup(-843783937), false),
        new SymbolEntry(StringTable5.Lookup(-843784058), StringTable5.Lookup(-843784041), false),
        new SymbolEntry(StringTable5.Lookup(-843784034), StringTable5.Lookup(-843822436), true),
        new SymbolEntry(StringTable5.Lookup(-843784028), StringTable5.Lookup(-844681218), true),
        new SymbolEntry(StringTable5.Lookup(-843784022), StringTable5.Lookup(-843819698), true),
        new SymbolEntry(StringTable5.Lookup(-843784015), StringTable5.Lookup(-844680804), true),
        new SymbolEntry(StringTable5.Lookup(-843783865), StringTable5.Lookup(-844682995), true),
        new SymbolEntry(StringTable5.Lookup(-843783858), StringTable5.Lookup(-844681356), true),
        new SymbolEntry(StringTable5.Lookup(-843783852), StringTable5.Lookup(-844683029), true),
        new SymbolEntry(StringTable5.Lookup(-843783846), StringTable5.Lookup(-844681919), true),
        new SymbolEntry(StringTable5.Lookup(-843783840), StringTable5.Lookup(-843815680), true),
        new SymbolEntry(StringTable5.Lookup(-843783817), StringTable5.Lookup(-844680829), true),
        new SymbolEntry(StringTable5.Lookup(-843783811), StringTable5.Lookup(-844681520), true),
        new SymbolEntry(StringTable5.Lookup(-843783932), StringTable5.Lookup(-844203720), true),
        new SymbolEntry(StringTable5.Lookup(-843783926), StringTable5.Lookup(-843822436), true),
        new SymbolEntry(StringTable5.Lookup(-843783920), StringTable5.Lookup(-843822292), true),
        new SymbolEntry(StringTable5.Lookup(-843783898), StringTable5.Lookup(-843783892), true),
        new SymbolEntry(StringTable5.Lookup(-843783885), StringTable5.Lookup(-844681893), true),
        new SymbolEntry(StringTable5.Lookup(-843783879), StringTable5.Lookup(-843818573), true),
        new SymbolEntry(StringTable5.Lookup(-843783729), StringTable5.Lookup(-844340197), true),
        new SymbolEntry(StringTable5.Lookup(-843783723), StringTable5.Lookup(-843783717), true),
        new SymbolEntry(StringTable5.Lookup(-843783710), StringTable5.Lookup(-844681336), true),
        new SymbolEntry(StringTable5.Lookup(-843783704), StringTable5.Lookup(-844684729), false),
        new SymbolEntry(StringTable5.Lookup(-843783686), StringTable5.Lookup(-844684601), false),
        new SymbolEntry(StringTable5.Lookup(-843783799), StringTable5.Lookup(-844684339), false),
        new SymbolEntry(StringTable5.Lookup(-843783792), StringTable5.Lookup(-844684784), false),
        new SymbolEntry(StringTable5.Lookup(-844227491), StringTable5.Lookup(-844751169), false),
        new SymbolEntry(StringTable5.Lookup(-843783769), StringTable5.Lookup(-844751033), false),
        new SymbolEntry(StringTable5.Lookup(-844227484), StringTable5.Lookup(-844751017), false),
        new SymbolEntry(StringTable5.Lookup(-843783762), StringTable5.Lookup(-844751289), false),
        new SymbolEntry(StringTable5.Lookup(-843783755), StringTable5.Lookup(-844679403), false),
        new SymbolEntry(StringTable5.Lookup(-843783752), StringTable5.Lookup(-844679377), false),
        new SymbolEntry(StringTable5.Lookup(-843783604), StringTable5.Lookup(-844679368), false),
        new SymbolEntry(StringTable5.Lookup(-843783585), StringTable5.Lookup(-844679215), false),
        new SymbolEntry(StringTable5.Lookup(-843783582), StringTable5.Lookup(-843783565), false),
        new SymbolEntry(StringTable5.Lookup(-843783558), StringTable5.Lookup(-844679192), false),
        new SymbolEntry(StringTable5.Lookup(-843783672), StringTable5.Lookup(-844679294), false),
        new SymbolEntry(StringTable5.Lookup(-843783652), StringTable5.Lookup(-844679267), false),
        new SymbolEntry(StringTable5.Lookup(-843783647), StringTable5.Lookup(-844679242), false),
        new SymbolEntry(StringTable5.Lookup(-843783628), StringTable5.Lookup(-844680762), false),
        new SymbolEntry(StringTable5.Lookup(-843783484), StringTable5.Lookup(-844681152), false),
        new SymbolEntry(StringTable5.Lookup(-843783480), StringTable5.Lookup(-844681127), false),
        new SymbolEntry(StringTable5.Lookup(-843783461), StringTable5.Lookup(-844681103), false),
        new SymbolEntry(StringTable5.Lookup(-843783443), StringTable5.Lookup(-844681203), false),
        new SymbolEntry(StringTable5.Lookup(-843783437), StringTable5.Lookup(-844681191), false),
        new SymbolEntry(StringTable5.Lookup(-843783865), StringTable5.Lookup(-844681012), false),
        new SymbolEntry(StringTable5.Lookup(-843783431), StringTable5.Lookup(-844681163), false),
        new SymbolEntry(StringTable5.Lookup(-843783537), StringTable5.Lookup(-844681000), false),
        new SymbolEntry(StringTable5.Lookup(-843783531), StringTable5.Lookup(-844680726), false),
        new SymbolEntry(StringTable5.Lookup(-843783528), StringTable5.Lookup(-844680973), false),
        new SymbolEntry(StringTable5.Lookup(-843783507), StringTable5.Lookup(-843783489), false),
        new SymbolEntry(StringTable5.Lookup(-843783354), StringTable5.Lookup(-844681052), false),
        new SymbolEntry(StringTable5.Lookup(-843783351), StringTable5.Lookup(-844681077), false),
        new SymbolEntry(StringTable5.Lookup(-843783335), StringTable5.Lookup(-844681025), false),
        new SymbolEntry(StringTable5.Lookup(-843783314), StringTable5.Lookup(-844680874), false),
        new SymbolEntry(StringTable5.Lookup(-843783297), StringTable5.Lookup(-843815112), false),
        new SymbolEntry(StringTable5.Lookup(-843783420), StringTable5.Lookup(-844680863), false),
        new SymbolEntry(StringTable5.Lookup(-843783402), StringTable5.Lookup(-844680836), false),
        new SymbolEntry(StringTable5.Lookup(-843783397), StringTable5.Lookup(-844680937), false),
        new SymbolEntry(StringTable5.Lookup(-843783392), StringTable5.Lookup(-844680928), false),
        new SymbolEntry(StringTable5.Lookup(-843783373), StringTable5.Lookup(-844679892), false),
        new SymbolEntry(StringTable5.Lookup(-843783226), StringTable5.Lookup(-844679739), false),
        new SymbolEntry(StringTable5.Lookup(-843783223), StringTable5.Lookup(-844679782), false),
        new SymbolEntry(StringTable5.Lookup(-843783204), StringTable5.Lookup(-844679579), false),
        new SymbolEntry(StringTable5.Lookup(-843783186), StringTable5.Lookup(-844679655), false),
        new SymbolEntry(StringTable5.Lookup(-843783180), StringTable5.Lookup(-844679476), false),
        new SymbolEntry(StringTable5.Lookup(-843783174), StringTable5.Lookup(-844679440), false),
        new SymbolEntry(StringTable5.Lookup(-843783283), StringTable5.Lookup(-844679518), false),
        new SymbolEntry(StringTable5.Lookup(-843783266), StringTable5.Lookup(-844679491), false),
        new SymbolEntry(StringTable5.Lookup(-843783261), StringTable5.Lookup(-844679325), false),
        new SymbolEntry(StringTable5.Lookup(-843783256), StringTable5.Lookup(-844679300), false),
        new SymbolEntry(StringTable5.Lookup(-843783237), StringTable5.Lookup(-843781036), true),
        new SymbolEntry(StringTable5.Lookup(-843781029), StringTable5.Lookup(-844756039), true),
        new SymbolEntry(StringTable5.Lookup(-843781013), StringTable5.Lookup(-845065423), true),
        new SymbolEntry(StringTable5.Lookup(-843781115), StringTable5.Lookup(-844684590), true),
        new SymbolEntry(StringTable5.Lookup(-843781090), StringTable5.Lookup(-844682571), true),
        new SymbolEntry(StringTable5.Lookup(-843781070), StringTable5.Lookup(-844684378), true),
        new SymbolEntry(StringTable5.Lookup(-843780918), StringTable5.Lookup(-843785984), true),
        new SymbolEntry(StringTable5.Lookup(-843780891), StringTable5.Lookup(-844684339), true),
        new SymbolEntry(StringTable5.Lookup(-843780880), StringTable5.Lookup(-844871914), true),
        new SymbolEntry(StringTable5.Lookup(-843780991), StringTable5.Lookup(-844757322), true),
        new SymbolEntry(StringTable5.Lookup(-843780953), StringTable5.Lookup(-844751017), true),
        new SymbolEntry(StringTable5.Lookup(-843780942), StringTable5.Lookup(-844682220), true),
        new SymbolEntry(StringTable5.Lookup(-843780790), StringTable5.Lookup(-844751289), true),
        new SymbolEntry(StringTable5.Lookup(-843789734), StringTable5.Lookup(-844680256), true),
        new SymbolEntry(StringTable5.Lookup(-843780764), StringTable5.Lookup(-844680260), true),
        new SymbolEntry(StringTable5.Lookup(-843789899), StringTable5.Lookup(-844680231), true),
        new SymbolEntry(StringTable5.Lookup(-843780750), StringTable5.Lookup(-844684601), true),
        new SymbolEntry(StringTable5.Lookup(-843789926), StringTable5.Lookup(-844680443), true),
        new SymbolEntry(StringTable5.Lookup(-843780851), StringTable5.Lookup(-844680286), true),
        new SymbolEntry(StringTable5.Lookup(-843780840), StringTable5.Lookup(-844680310), true),
        new SymbolEntry(StringTable5.Lookup(-843789952), StringTable5.Lookup(-844680418), true),
        new SymbolEntry(StringTable5.Lookup(-843780810), StringTable5.Lookup(-844684648), true),
        new SymbolEntry(StringTable5.Lookup(-843780672), StringTable5.Lookup(-844751169), true),
        new SymbolEntry(StringTable5.Lookup(-843780642), StringTable5.Lookup(-844684784), true),
        new SymbolEntry(StringTable5.Lookup(-843780629), StringTable5.Lookup(-844678060), true),
        new SymbolEntry(StringTable5.Lookup(-843780729), StringTable5.Lookup(-844684729), true),
        new SymbolEntry(StringTable5.Lookup(-843789802), StringTable5.Lookup(-844680340), true),
        new SymbolEntry(StringTable5.Lookup(-843780717), StringTable5.Lookup(-844678006), true),
        new SymbolEntry(StringTable5.Lookup(-843780690), StringTable5.Lookup(-844751033), true),
        new SymbolEntry(StringTable5.Lookup(-843789710), StringTable5.Lookup(-844680365), true),
        new SymbolEntry(StringTable5.Lookup(-843780680), StringTable5.Lookup(-843780528), true),
        new SymbolEntry(StringTable5.Lookup(-843780505), StringTable5.Lookup(-844684910), true),
        new SymbolEntry(StringTable5.Lookup(-843780495), StringTable5.Lookup(-844753855), true),
        new SymbolEntry(StringTable5.Lookup(-843780594), StringTable5.Lookup(-844684564), true),
        new SymbolEntry(StringTable5.Lookup(-843780583), StringTable5.Lookup(-844684368), true),
        new SymbolEntry(StringTable5.Lookup(-843780557), StringTable5.Lookup(-844678090), true),
        new SymbolEntry(StringTable5.Lookup(-843780402), StringTable5.Lookup(-844677938), true),
        new SymbolEntry(StringTable5.Lookup(-843780392), StringTable5.Lookup(-844680393), true),
        new SymbolEntry(StringTable5.Lookup(-843780366), StringTable5.Lookup(-844680206), true),
        new SymbolEntry(StringTable5.Lookup(-843780466), StringTable5.Lookup(-844745277), true),
        new SymbolEntry(StringTable5.Lookup(-843780454), StringTable5.Lookup(-844756051), false),
        new SymbolEntry(StringTable5.Lookup(-843780435), StringTable5.Lookup(-844757322), false),
        new SymbolEntry(StringTable5.Lookup(-843780432), StringTable5.Lookup(-844684314), false),
        new SymbolEntry(StringTable5.Lookup(-843780285), StringTable5.Lookup(-843780262), false),
        new SymbolEntry(StringTable5.Lookup(-843780255), StringTable5.Lookup(-843780236), false),
        new SymbolEntry(StringTable5.Lookup(-843780229), StringTable5.Lookup(-843780338), false),
        new SymbolEntry(StringTable5.Lookup(-843780331), StringTable5.Lookup(-844336360), false),
        new SymbolEntry(StringTable5.Lookup(-843780328), StringTable5.Lookup(-844678139), false),
        new SymbolEntry(StringTable5.Lookup(-843780309), StringTable5.Lookup(-844682821), false),
        new SymbolEntry(StringTable5.Lookup(-843780291), StringTable5.Lookup(-844682383), false),
        new SymbolEntry(StringTable5.Lookup(-843780160), StringTable5.Lookup(-843780139), false),
        new SymbolEntry(StringTable5.Lookup(-843780132), StringTable5.Lookup(-843780128), false),
        new SymbolEntry(StringTable5.Lookup(-843780105), StringTable5.Lookup(-844682745), false),
        new SymbolEntry(StringTable5.Lookup(-843780217), StringTable5.Lookup(-844682642), false),
        new SymbolEntry(StringTable5.Lookup(-843780215), StringTable5.Lookup(-843780198), false),
        new SymbolEntry(StringTable5.Lookup(-843780191), StringTable5.Lookup(-843818445), false),
        new SymbolEntry(StringTable5.Lookup(-843780172), StringTable5.Lookup(-844682736), false),
        new SymbolEntry(StringTable5.Lookup(-843782073), StringTable5.Lookup(-844684552), false),
        new SymbolEntry(StringTable5.Lookup(-843782068), StringTable5.Lookup(-843782049), false),
        new SymbolEntry(StringTable5.Lookup(-843782042), StringTable5.Lookup(-844682418), false),
        new SymbolEntry(StringTable5.Lookup(-843782038), StringTable5.Lookup(-843782018), false),
        new SymbolEntry(StringTable5.Lookup(-843782139), StringTable5.Lookup(-843786079), false),
        new SymbolEntry(StringTable5.Lookup(-843782123), StringTable5.Lookup(-843816969), false),
        new SymbolEntry(StringTable5.Lookup(-843782118), StringTable5.Lookup(-843782097), false),
        new SymbolEntry(StringTable5.Lookup(-843782090), StringTable5.Lookup(-843781945), false),
        new SymbolEntry(StringTable5.Lookup(-843781938), StringTable5.Lookup(-844677679), false),
        new SymbolEntry(StringTable5.Lookup(-843781922), StringTable5.Lookup(-843605981), false),
        new SymbolEntry(StringTable5.Lookup(-843781916), StringTable5.Lookup(-844679850), false),
        new SymbolEntry(StringTable5.Lookup(-843781911), StringTable5.Lookup(-843781892), false),
        new SymbolEntry(StringTable5.Lookup(-843782013), StringTable5.Lookup(-843782000), false),
        new SymbolEntry(StringTable5.Lookup(-843781977), StringTable5.Lookup(-843605974), false),
        new SymbolEntry(StringTable5.Lookup(-843781971), StringTable5.Lookup(-843781956), false),
        new SymbolEntry(StringTable5.Lookup(-843781821), StringTable5.Lookup(-843606007), false),
        new SymbolEntry(StringTable5.Lookup(-843781815), StringTable5.Lookup(-844682484), false),
        new SymbolEntry(StringTable5.Lookup(-843781796), StringTable5.Lookup(-844677832), false),
        new SymbolEntry(StringTable5.Lookup(-843781781), StringTable5.Lookup(-843781776), false),
        new SymbolEntry(StringTable5.Lookup(-843781881), StringTable5.Lookup(-843781879), false),
        new SymbolEntry(StringTable5.Lookup(-843781872), StringTable5.Lookup(-843785987), false),
        new SymbolEntry(StringTable5.Lookup(-843781855), StringTable5.Lookup(-843781837), false),
        new SymbolEntry(StringTable5.Lookup(-843781830), StringTable5.Lookup(-844680004), false),
        new SymbolEntry(StringTable5.Lookup(-843781687), StringTable5.Lookup(-843785587), false),
        new SymbolEntry(StringTable5.Lookup(-843781669), StringTable5.Lookup(-843786043), false),
        new SymbolEntry(StringTable5.Lookup(-843781653), StringTable5.Lookup(-844680028), false),
        new SymbolEntry(StringTable5.Lookup(-843781637), StringTable5.Lookup(-843781747), false),
        new SymbolEntry(StringTable5.Lookup(-843781740), StringTable5.Lookup(-843785485), false),
        new SymbolEntry(StringTable5.Lookup(-843781724), StringTable5.Lookup(-843781708), false),
        new SymbolEntry(StringTable5.Lookup(-843786251), StringTable5.Lookup(-843605381), false),
        new SymbolEntry(StringTable5.Lookup(-843786248), StringTable5.Lookup(-843605482), false),
        new SymbolEntry(StringTable5.Lookup(-843786357), StringTable5.Lookup(-843605472), false),
        new SymbolEntry(StringTable5.Lookup(-843786339), StringTable5.Lookup(-843605446), false),
        new SymbolEntry(StringTable5.Lookup(-843786321), StringTable5.Lookup(-843818931), false),
        new SymbolEntry(StringTable5.Lookup(-843786319), StringTable5.Lookup(-843818924), false),
        new SymbolEntry(StringTable5.Lookup(-843786376), StringTable5.Lookup(-843781701), false),
        new SymbolEntry(StringTable5.Lookup(-843786474), StringTable5.Lookup(-843781566), false),
        new SymbolEntry(StringTable5.Lookup(-843786460), StringTable5.Lookup(-843781559), false),
        new SymbolEntry(StringTable5.Lookup(-843786442), StringTable5.Lookup(-843781552), false),
        new SymbolEntry(StringTable5.Lookup(-843786440), StringTable5.Lookup(-844871914), false),
        new SymbolEntry(StringTable5.Lookup(-843786281), StringTable5.Lookup(-843782932), false),
        new SymbolEntry(StringTable5.Lookup(-843786266), StringTable5.Lookup(-844871914), false),
        new SymbolEntry(StringTable5.Lookup(-843781529), StringTable5.Lookup(-843781525), false),
        new SymbolEntry(StringTable5.Lookup(-843781518), StringTable5.Lookup(-844680181), false),
        new SymbolEntry(StringTable5.Lookup(-843781630), StringTable5.Lookup(-843781601), false),
        new SymbolEntry(StringTable5.Lookup(-843781594), StringTable5.Lookup(-843781577), false),
        new SymbolEntry(StringTable5.Lookup(-843781570), StringTable5.Lookup(-843781428), false),
        new SymbolEntry(StringTable5.Lookup(-843781421), StringTable5.Lookup(-843781405), false),
        new SymbolEntry(StringTable5.Lookup(-843781398), StringTable5.Lookup(-843781381), false),
        new SymbolEntry(StringTable5.Lookup(-843781502), StringTable5.Lookup(-843781481), false),
        new SymbolEntry(StringTable5.Lookup(-843781474), StringTable5.Lookup(-843781457), false),
        new SymbolEntry(StringTable5.Lookup(-843781450), StringTable5.Lookup(-843781307), false),
        new SymbolEntry(StringTable5.Lookup(-843781300), StringTable5.Lookup(-843781286), false),
        new SymbolEntry(StringTable5.Lookup(-843781279), StringTable5.Lookup(-843781263), false),
        new SymbolEntry(StringTable5.Lookup(-843781256), StringTable5.Lookup(-843781356), false),
        new SymbolEntry(StringTable5.Lookup(-843781349), StringTable5.Lookup(-843781322), false),
        new SymbolEntry(StringTable5.Lookup(-843781315), StringTable5.Lookup(-843781170), false),
        new SymbolEntry(StringTable5.Lookup(-843781163), StringTable5.Lookup(-843781148), false),
        new SymbolEntry(StringTable5.Lookup(-843781141), StringTable5.Lookup(-843781126), false),
        new SymbolEntry(StringTable5.Lookup(-843781247), StringTable5.Lookup(-843781229), false),
        new SymbolEntry(StringTable5.Lookup(-843785412), StringTable5.Lookup(-843785268), false),
        new SymbolEntry(StringTable5.Lookup(-843781222), StringTable5.Lookup(-843785373), false),
        new SymbolEntry(StringTable5.Lookup(-843781193), StringTable5.Lookup(-843779004), false),
        new SymbolEntry(StringTable5.Lookup(-843778997), StringTable5.Lookup(-843778980), false),
        new SymbolEntry(StringTable5.Lookup(-843778973), StringTable5.Lookup(-843778959), false),
        new SymbolEntry(StringTable5.Lookup(-843778952), StringTable5.Lookup(-843786051), false),
        new SymbolEntry(StringTable5.Lookup(-843779055), StringTable5.Lookup(-843785897), false),
        new SymbolEntry(StringTable5.Lookup(-843779029), StringTable5.Lookup(-843782854), false),
        new SymbolEntry(StringTable5.Lookup(-843779010), StringTable5.Lookup(-843778880), false),
        new SymbolEntry(StringTable5.Lookup(-843778857), StringTable5.Lookup(-843785326), false),
        new SymbolEntry(StringTable5.Lookup(-843778843), StringTable5.Lookup(-843783034), false),
        new SymbolEntry(StringTable5.Lookup(-843778829), StringTable5.Lookup(-843778939), false),
        new SymbolEntry(StringTable5.Lookup(-843778932), StringTable5.Lookup(-843778914), false),
        new SymbolEntry(StringTable5.Lookup(-843778907), StringTable5.Lookup(-843778903), false),
        new SymbolEntry(StringTable5.Lookup(-843778896), StringTable5.Lookup(-843778752), false),
        new SymbolEntry(StringTable5.Lookup(-843778729), StringTable5.Lookup(-843778715), false),
        new SymbolEntry(StringTable5.Lookup(-843778708), StringTable5.Lookup(-843778690), false),
        new SymbolEntry(StringTable5.Lookup(-843778811), StringTable5.Lookup(-843778796), false),
        new SymbolEntry(StringTable5.Lookup(-843778789), StringTable5.Lookup(-843778771), false),
        new SymbolEntry(StringTable5.Lookup(-843778764), StringTable5.Lookup(-843778759), false),
        new SymbolEntry(StringTable5.Lookup(-843778624), StringTable5.Lookup(-843778607), false),
        new SymbolEntry(StringTable5.Lookup(-843778600), StringTable5.Lookup(-843778569), false),
        new SymbolEntry(StringTable5.Lookup(-843778562), StringTable5.Lookup(-843778676), false),
        new SymbolEntry(StringTable5.Lookup(-843778669), StringTable5.Lookup(-843778651), false),
        new SymbolEntry(StringTable5.Lookup(-843778644), StringTable5.Lookup(-843778626), false),
        new SymbolEntry(StringTable5.Lookup(-843778491), StringTable5.Lookup(-843778476), false),
        new SymbolEntry(StringTable5.Lookup(-843778469), StringTable5.Lookup(-844682329), false),
        new SymbolEntry(StringTable5.Lookup(-843778453), StringTable5.Lookup(-844680118), false),
        new SymbolEntry(StringTable5.Lookup(-843778440), StringTable5.Lookup(-843778537), false),
        new SymbolEntry(StringTable5.Lookup(-843778530), StringTable5.Lookup(-843778528), false),
        new SymbolEntry(StringTable5.Lookup(-843783041), StringTable5.Lookup(-843783153), false),
        new SymbolEntry(StringTable5.Lookup(-843778505), StringTable5.Lookup(-843785288), false),
        new SymbolEntry(StringTable5.Lookup(-843778364), StringTable5.Lookup(-843778351), false),
        new SymbolEntry(StringTable5.Lookup(-843778344), StringTable5.Lookup(-843778327), false),
        new SymbolEntry(StringTable5.Lookup(-843778320), StringTable5.Lookup(-843778418), false),
        new SymbolEntry(StringTable5.Lookup(-843778411), StringTable5.Lookup(-843785803), false),
        new SymbolEntry(StringTable5.Lookup(-843778387), StringTable5.Lookup(-843785649), false),
        new SymbolEntry(StringTable5.Lookup(-843778234), StringTable5.Lookup(-843778231), false),
        new SymbolEntry(StringTable5.Lookup(-843778224), StringTable5.Lookup(-843785224), false),
        new SymbolEntry(StringTable5.Lookup(-843778208), StringTable5.Lookup(-843782932), false),
        new SymbolEntry(StringTable5.Lookup(-843778181), StringTable5.Lookup(-843778292), false),
        new SymbolEntry(StringTable5.Lookup(-843778285), StringTable5.Lookup(-843778270), false),
        new SymbolEntry(StringTable5.Lookup(-843778263), StringTable5.Lookup(-844682408), false),
        new SymbolEntry(StringTable5.Lookup(-843778248), StringTable5.Lookup(-843778081), false),
        new SymbolEntry(StringTable5.Lookup(-843778074), StringTable5.Lookup(-844682356), false),
        new SymbolEntry(StringTable5.Lookup(-843778059), StringTable5.Lookup(-843778174), false),
        new SymbolEntry(StringTable5.Lookup(-843778167), StringTable5.Lookup(-843778129), false),
        new SymbolEntry(StringTable5.Lookup(-843778122), StringTable5.Lookup(-843780025), false),
        new SymbolEntry(StringTable5.Lookup(-843780018), StringTable5.Lookup(-843781577), false),
        new SymbolEntry(StringTable5.Lookup(-843780016), StringTable5.Lookup(-844318145), false),
        new SymbolEntry(StringTable5.Lookup(-843780016), StringTable5.Lookup(-843779999), false),
        new SymbolEntry(StringTable5.Lookup(-843779992), StringTable5.Lookup(-843816647), false),
        new SymbolEntry(StringTable5.Lookup(-843779971), StringTable5.Lookup(-843816512), false),
        new SymbolEntry(StringTable5.Lookup(-843780094), StringTable5.Lookup(-843816883), false),
        new SymbolEntry(StringTable5.Lookup(-843780076), StringTable5.Lookup(-844682408), false),
        new SymbolEntry(StringTable5.Lookup(-843780062), StringTable5.Lookup(-843778690), false),
        new SymbolEntry(StringTable5.Lookup(-844770694), StringTable5.Lookup(-843818445), false),
        new SymbolEntry(StringTable5.Lookup(-843780044), StringTable5.Lookup(-844736133), false)
    };

    /// <summary>
    /// Graphics factory obtained once per instance through AppContext2. Because this is a field
    /// initializer, it runs before the BaseRenderer constructor body. The factory is therefore
    /// already set if the base constructor calls back into overridden members.
    /// </summary>
    private readonly IGraphicsFactory graphicsFactory = AppContext2.fzhg().__n0ad9d08ad6cacfc947e8ed34();

    /// <summary>
    /// Only forwards the formula parser to BaseRenderer. The lookup table is static, so the only
    /// per-instance state built here is the graphics factory.
    /// </summary>
    public MathCommandParser(FormulaParser parser) : base(parser) {
    }

    /// <summary>
    /// Reports true for every input with no inspection at all. The narrower per-token test is the
    /// exact-match method further down.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override bool AcceptsAllInput() {
        return true;
    }

    /// <summary>
    /// Returns the first table entry whose command matches the trimmed input, or null when none
    /// does. With exactMatch, the whole trimmed text must equal the command, compared ordinally.
    /// Without it, the text only has to begin with the command, and String.StartsWith(string)
    /// compares using the current culture, so the two modes can disagree on edge characters.
    /// Example: with "ab" listed before "abc", a prefix search for "abcx" returns the "ab" row,
    /// while an exact search for "abc" returns the "abc" row. A null str throws on Trim.
    /// </summary>
    public static SymbolEntry FindEntry(string str, bool exactMatch) {
        // Trimming means leading or trailing whitespace never blocks a match: " x " and "x" find
        // the same entry.
        string text = str.Trim();
        // Stays null if the loop ends without a hit, and that null is the not-found result.
        SymbolEntry result = null;
        foreach (SymbolEntry entry in Entries) {
            if (exactMatch) {
                // Exact mode skips every row whose command differs and stops at the first equal
                // one. For duplicated commands, the later rows are therefore unreachable.
                if (!text.Equals(entry.GetCommand()))
                    continue;
                result = entry;
                // Leaving the loop here keeps the first hit instead of letting a later equal row
                // overwrite it.
                break;
            } else {
                // In prefix mode the input may carry extra characters after the command. The
                // earliest command it begins with wins, even if a longer command later in the
                // table would also match.
                if (text.StartsWith(entry.GetCommand())) {
                    result = entry;
                    break;
                }
            }
        }

        // One exit point for both modes: either the first matching row or null.
        return result;
    }

    /// <summary>
    /// Reverse lookup from an output string to an entry: the first hit in table order, or null when
    /// there is none. Many rows share the same output key, so this returns the earliest of them,
    /// and later commands with the same text cannot be reached this way. A null argument throws,
    /// because Equals is called on it.
    /// </summary>
    public static SymbolEntry FindEntryByName(string unicode) {
        foreach (SymbolEntry entry in Entries) {
            // Ordinal, case-sensitive equality against the stored output. No trimming is applied
            // here, unlike FindEntry.
            if (unicode.Equals(entry.GetOutput()))
                return entry;
        }

        // Reached only when no row's output equals the argument.
        return null;
    }

    /// <summary>
    /// True exactly when the trimmed text equals some command in Entries. It uses the same exact
    /// search that Parse later applies to its extracted token.
    /// </summary>
    public override bool __n040ee2aa56130e86defe6741(string text) {
        // A null from the exact search means the text is not one of this table's commands.
        return FindEntry(text, true) != null;
    }

    /// <summary>
    /// Lays out the command found at position start and returns its glyphs. It depends on the
    /// extracted token being an exact table command; a null from FindEntry would throw at
    /// GetCommand. It has two side effects. The context x coordinate moves to the right edge of the
    /// new glyphs, and einj receives the index of the last character consumed.
    /// </summary>
    public override List<CommandResult> Parse(string text, FontSpec2 state, FormulaParser.PenPosition context, int start) {
        // The search works on the rest of the input from start onward. start must lie within 0 to
        // text.Length, or Substring throws.
        string text2 = text.Substring(start);
        // TextScanner.blbq reduces the remainder to the string that is then looked up exactly.
        string text3 = TextScanner.blbq(text2);
        // Exact lookup, not prefix lookup, so the token must equal a command in full.
        SymbolEntry entry = FindEntry(text3, true);
        // Moves start to the last character of the command, not one past it. Example: a command of
        // length 4 at start 10 covers indexes 10 to 13, and start becomes 13. The offset comes
        // from the command length alone, not from the length of the remainder.
        start += entry.GetCommand().Length - 1;
        // The three-piece layout is chosen only when the inherited eink flag is set and the token
        // equals one of these nine strings. Each of the nine is the command of a row in Entries.
        // In every other case a single glyph is laid out.
        bool checkbox = eink && (text3 == StringTable5.Lookup(-843784319) || text3 == StringTable5.Lookup(-843784298) || text3 == StringTable5.Lookup(-843784293) || text3 == StringTable5.Lookup(-843784287) || text3 == StringTable5.Lookup(-843782667) || text3 == StringTable5.Lookup(-843782673) || text3 == StringTable5.Lookup(-843782820) || text3 == StringTable5.Lookup(-843786218) || text3 == StringTable5.Lookup(-843786214));
        // Glyphs are placed starting at the context's current pen coordinates ardi and ardj.
        List<CommandResult> list = this.CreateElements(entry, context.ardi, context.ardj, state, checkbox);
        // Moves the pen x to the rightward extent measured over the new glyphs, so the next
        // element starts after them. The y coordinate is left unchanged, so any downward shift
        // made in CreateElements does not carry over.
        context.ardi = TextUtils.MeasureExtent(list, TextUtils.Direction2.Right);
        // Publishes the consumed position through the inherited einj field, using the index
        // computed above.
        einj = start;
        // The returned list is the same one whose extent was just measured.
        return list;
    }

    /// <summary>
    /// Builds the glyph list for one entry at (x, y) and returns it as the children of a single
    /// group. Every piece uses the same current style, font name, mode, size value from state and
    /// left alignment. Only the text and x position differ between pieces.
    /// </summary>
    private List<CommandResult> CreateElements(SymbolEntry t, float x, float y, FontSpec2 state, bool checkbox) {
        // Only the row with this command key gets a downward shift. The shift is one quarter of
        // the state value that is also passed to the layouts as their size. For a value of 16, y
        // grows by 4; for 12, by 3.
        if (StringTable5.Lookup(-843784265).Equals(t.GetCommand())) {
            // Needed to take it a bit down, otherwise placement will look off for these particular elements
            y = (y + (state.__n9f38effce59a74136c93efcb() / 4f));
        }
        // One variable is reused for each piece in turn; each piece is added to the list before
        // the variable is overwritten.
        GlyphBox glyph = null;
        List<CommandResult> list = new List<CommandResult>();
        // The three-piece case places the same table string before and after the entry's own
        // output, each at the running x position.
        if (checkbox) {
            // The opening piece uses the same table key that serves as the output of the second
            // row of Entries.
            glyph = this.graphicsFactory.CreateTextLayout(StringTable5.Lookup(-844756260), eini.GetCurrentStyle(), x, y, eini.Name(), DefaultMode.bsnh, state.__n9f38effce59a74136c93efcb(), Alignment4.Left);
            list.Add(glyph);
            // The running x moves by the width of the piece just placed, so the pieces sit side by
            // side without overlap. Example: starting at x 5, a first piece of width 3 puts the
            // middle piece at 8.
            x = x + TextUtils.GetWidth(glyph);
            glyph = this.graphicsFactory.CreateTextLayout(t.GetOutput(), eini.GetCurrentStyle(), x, y, eini.Name(), DefaultMode.bsnh, state.__n9f38effce59a74136c93efcb(), Alignment4.Left);
            // Only the middle piece gets this extra call. Its argument comes from
            // CharacterClassifier.bkaj applied to two of that glyph's own values; the outer pieces
            // are left as created.
            glyph.ffye(CharacterClassifier.bkaj(glyph.ffxl(), glyph.ffxg()));
            list.Add(glyph);
            // Same advance again, so the closing piece starts at the right edge of the middle one.
            // Example: continuing from 8 with a middle width of 6, it starts at 14.
            x = x + TextUtils.GetWidth(glyph);
            glyph = this.graphicsFactory.CreateTextLayout(StringTable5.Lookup(-844756260), eini.GetCurrentStyle(), x, y, eini.Name(), DefaultMode.bsnh, state.__n9f38effce59a74136c93efcb(), Alignment4.Left);
            // After this, the list holds exactly three glyphs in left-to-right order.
            list.Add(glyph);
        } else {
            // Single-piece case: only the entry's output at the given position, with y lowered
            // earlier for the one special command.
            glyph = this.graphicsFactory.CreateTextLayout(t.GetOutput(), eini.GetCurrentStyle(), x, y, eini.Name(), DefaultMode.bsnh, state.__n9f38effce59a74136c93efcb(), Alignment4.Left);
            list.Add(glyph);
        }

        // The pieces are combined into one group through ElementFactory7, and the method returns
        // what TextUtils.GetChildList yields for that group. Parse measures this returned list to
        // move the pen.
        return TextUtils.GetChildList(ElementFactory7.CreateGroup(list.ToArray()));
    }
}
