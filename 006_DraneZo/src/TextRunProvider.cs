/*
 * Turns text that begins with one of a fixed list of patterns into a single text run. CanHandle
 * and the run builder both use MatchPrefix to find the pattern. The builder takes the text after
 * usedCharacters, normalizes it, and has the factory from FontFactory2 build one left-to-right run
 * from the match. It then adds LayoutHelper.dofa of the result to the state's gsya and stores the
 * new consumed count in dnon.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class TextRunProvider : TextRunBase {
    /// <summary>
    /// Entries are checked in order and the first match wins, so an entry that begins with another
    /// entry must be listed before it.
    /// </summary>
    private static readonly string[] prefixes = new string[]
            {
            (StringTable.bcuv(517167593)),
            (StringTable.bcuv(517167614)),
            (StringTable.bcuv(517167554)),
            (StringTable.bcuv(517167575)),
            (StringTable.bcuv(517167579)),
            (StringTable.bcuv(517167136)),
            (StringTable.bcuv(517167157)),
            (StringTable.bcuv(517167162)),
            (StringTable.bcuv(517167119)),
            (StringTable.bcuv(517167124)),
            (StringTable.bcuv(517167129)),
            (StringTable.bcuv(517167214)),
            (StringTable.bcuv(517167219)),
            (StringTable.bcuv(517167224)),
            (StringTable.bcuv(517167181)),
            (StringTable.bcuv(517167199)),
            (StringTable.bcuv(517167265)),
            (StringTable.bcuv(517167287)),
            (StringTable.bcuv(517167293)),
            (StringTable.bcuv(517167234)),
            (StringTable.bcuv(517167255)),
            (StringTable.bcuv(517167260)),
            (StringTable.bcuv(517167330)),
            (StringTable.bcuv(517167351)),
            (StringTable.bcuv(517167355)),
            (StringTable.bcuv(517167296)),
            (StringTable.bcuv(517167317)),
            (StringTable.bcuv(517167321)),
            (StringTable.bcuv(517166894)),
            (StringTable.bcuv(517166896)),
            (StringTable.bcuv(517166850))
            };

    private TextFactory factory;
    public TextRunProvider(TextContext settings)
        : base(settings) {
        this.InitializeFactory();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsSearchable() {
        return true;
    }

    /// <summary>
    /// Tests the piece exactly as given, while the run builder tests the text after
    /// TextNormalizer.bqup.
    /// </summary>
    public override bool CanHandle(string piece) {
        return MatchPrefix(piece) != null;
    }

    public override List<TextRun> __naba3aa8f338f47d846dc55d3(string remainingText, TextStyleSource fontMetrics, TextContext.TextRunState context, int usedCharacters) {
        // usedCharacters must not exceed the text length, or Substring throws. If MatchPrefix
        // returns null, the code fails at prefix.Length, so the builder depends on a match being
        // present.
        string remaining = remainingText.Substring(usedCharacters);
        string normalized = TextNormalizer.bqup(remaining);
        string prefix = MatchPrefix(normalized);
        List<TextRun> lines = new List<TextRun>();

        TextRun nextTextLine = factory.__nc6e8e1fbee57cecf64a7d361(prefix, FontProvider.gsws(),
                context.gsya, context.gsyb, FontProvider.gswt(),
                FontStyle.Regular,
                fontMetrics.__n22471ff3638f03c08e2d7830(),
                LayoutMode.LTR);

        lines.Add(nextTextLine);

        context.gsya += LayoutHelper.dofa(lines);

        // The count grows by the length of the returned text, which is one less than the matched
        // pattern. For example, with usedCharacters 3 and a four-character pattern, the run holds
        // three characters and dnon becomes 6.
        usedCharacters = usedCharacters + prefix.Length;
        dnon = usedCharacters;

        return lines;
    }

    private void InitializeFactory() {
        factory = FontFactory2.fhpn().__nc01a2c4da8232b2b3070748b();
    }

    private static string MatchPrefix(string value) {
        foreach (string pattern in prefixes) {
            if (value.StartsWith(pattern))
                return pattern.Substring(1);
        }

        return null;
    }
}
