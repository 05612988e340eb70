/*
 * Maps integer codes to names, backed by a Dictionary. The hiding indexer returns null for a
 * missing code instead of throwing, and a set replaces any existing entry. LoadEntries fills the
 * map from pairs of strings taken from StringDecoder. The first string of each pair is read as an
 * octal number, and the second is stored under it. Nothing is loaded until LoadEntries is called,
 * and it adds to whatever entries are already present rather than clearing them.
 */
using System;
using System.Collections.Generic;

internal sealed class StringLookup : Dictionary<int, string> {
    /// <summary>
    /// The key is stored as given, and an existing entry for the same code is replaced silently
    /// rather than raising the duplicate-key error that Add would throw.
    /// </summary>
    public void AddEntry(int code, string name) {
        base[(Int32) (code)] = name;
    }

    /// <summary>
    /// Declared with new, so the null-on-missing behaviour applies only when the object is used
    /// through a StringLookup reference. Through a Dictionary&lt;int, string&gt; reference the base
    /// indexer runs and throws KeyNotFoundException for a missing code. A stored null value and a
    /// missing code look the same from here.
    /// </summary>
    public new string this[int code] {
        get {
            // ContainsKey followed by the base indexer does two lookups, which keeps the getter
            // free of exceptions for unknown codes.
            if (!ContainsKey(code)) {
                return null;
            }

            return base[(Int32) (code)];
        }

        // Same effect as AddEntry, so assignments and AddEntry calls can be mixed freely.
        set {
            base[(Int32) (code)] = value;
        }
    }

    /// <summary>
    /// Each call decodes two strings. The first time an id is requested it is read from the
    /// resource stream under StringDecoder's lock, and later requests are served from its cache.
    /// Entries are added in call order. If the same code appears twice, the later name wins. If a
    /// decode or octal parse throws, the entries added before the failing pair stay in the map.
    /// </summary>
    public void LoadEntries() {
        // The first argument of every pair is a code in octal text and the second is the name
        // stored under the parsed value.
        AddOctalEntry(StringDecoder.GetString(1905180675), StringDecoder.GetString(1905224925));
        AddOctalEntry(StringDecoder.GetString(1905180681), StringDecoder.GetString(1905226151));
        AddOctalEntry(StringDecoder.GetString(1905180695), StringDecoder.GetString(1905224933));
        AddOctalEntry(StringDecoder.GetString(1905180701), StringDecoder.GetString(1905224941));
        AddOctalEntry(StringDecoder.GetString(1905180715), StringDecoder.GetString(1905224949));
        AddOctalEntry(StringDecoder.GetString(1905180721), StringDecoder.GetString(1905224957));
        AddOctalEntry(StringDecoder.GetString(1905180735), StringDecoder.GetString(1905224965));
        AddOctalEntry(StringDecoder.GetString(1905180741), StringDecoder.GetString(1905224973));
        AddOctalEntry(StringDecoder.GetString(1905180755), StringDecoder.GetString(1905224981));
        AddOctalEntry(StringDecoder.GetString(1905180761), StringDecoder.GetString(1905224989));
        AddOctalEntry(StringDecoder.GetString(1905180775), StringDecoder.GetString(1905224997));
        AddOctalEntry(StringDecoder.GetString(1905180781), StringDecoder.GetString(1905225005));
        AddOctalEntry(StringDecoder.GetString(1905180795), StringDecoder.GetString(1905225013));
        AddOctalEntry(StringDecoder.GetString(1905180801), StringDecoder.GetString(1905226178));
        AddOctalEntry(StringDecoder.GetString(1905180815), StringDecoder.GetString(1905225021));
        AddOctalEntry(StringDecoder.GetString(1905180821), StringDecoder.GetString(1905225029));
        AddOctalEntry(StringDecoder.GetString(1905180835), StringDecoder.GetString(1905225037));
        AddOctalEntry(StringDecoder.GetString(1905180841), StringDecoder.GetString(1905226200));
        AddOctalEntry(StringDecoder.GetString(1905180855), StringDecoder.GetString(1905226191));
        AddOctalEntry(StringDecoder.GetString(1905180861), StringDecoder.GetString(1905225045));
        AddOctalEntry(StringDecoder.GetString(1905180875), StringDecoder.GetString(1905225053));
        AddOctalEntry(StringDecoder.GetString(1905180881), StringDecoder.GetString(1905225061));
        AddOctalEntry(StringDecoder.GetString(1905180895), StringDecoder.GetString(1905225069));
        AddOctalEntry(StringDecoder.GetString(1905180901), StringDecoder.GetString(1905225077));
        AddOctalEntry(StringDecoder.GetString(1905180915), StringDecoder.GetString(1905225085));
        AddOctalEntry(StringDecoder.GetString(1905180921), StringDecoder.GetString(1905225093));
        AddOctalEntry(StringDecoder.GetString(1905180935), StringDecoder.GetString(1905225101));
        AddOctalEntry(StringDecoder.GetString(1905180941), StringDecoder.GetString(1905225109));
        AddOctalEntry(StringDecoder.GetString(1905180955), StringDecoder.GetString(1905225117));
        AddOctalEntry(StringDecoder.GetString(1905180961), StringDecoder.GetString(1905225125));
        AddOctalEntry(StringDecoder.GetString(1905180975), StringDecoder.GetString(1905225237));
        // The pairs from here on follow the same pattern. Only the string ids change between
        // calls, and each pair is independent of the others apart from overwrites on duplicate
        // codes.
        AddOctalEntry(StringDecoder.GetString(1905180981), StringDecoder.GetString(1905225968));
        AddOctalEntry(StringDecoder.GetString(1905180995), StringDecoder.GetString(1905226228));
        AddOctalEntry(StringDecoder.GetString(1905181001), StringDecoder.GetString(1905224584));
        AddOctalEntry(StringDecoder.GetString(1905181015), StringDecoder.GetString(1905225190));
        AddOctalEntry(StringDecoder.GetString(1905181021), StringDecoder.GetString(1905225488));
        AddOctalEntry(StringDecoder.GetString(1905181035), StringDecoder.GetString(1905224654));
        AddOctalEntry(StringDecoder.GetString(1905181041), StringDecoder.GetString(1905224916));
        AddOctalEntry(StringDecoder.GetString(1905181055), StringDecoder.GetString(1905225245));
        AddOctalEntry(StringDecoder.GetString(1905181061), StringDecoder.GetString(1905225155));
        AddOctalEntry(StringDecoder.GetString(1905181075), StringDecoder.GetString(1905225461));
        AddOctalEntry(StringDecoder.GetString(1905181081), StringDecoder.GetString(1905225445));
        AddOctalEntry(StringDecoder.GetString(1905181095), StringDecoder.GetString(1905225475));
        AddOctalEntry(StringDecoder.GetString(1905181101), StringDecoder.GetString(1905225133));
        AddOctalEntry(StringDecoder.GetString(1905181115), StringDecoder.GetString(1905225171));
        AddOctalEntry(StringDecoder.GetString(1905181121), StringDecoder.GetString(1905226026));
        AddOctalEntry(StringDecoder.GetString(1905181135), StringDecoder.GetString(1905225814));
        AddOctalEntry(StringDecoder.GetString(1905181141), StringDecoder.GetString(1905225253));
        AddOctalEntry(StringDecoder.GetString(1905181155), StringDecoder.GetString(1905226126));
        AddOctalEntry(StringDecoder.GetString(1905181161), StringDecoder.GetString(1905226076));
        AddOctalEntry(StringDecoder.GetString(1905181175), StringDecoder.GetString(1905225526));
        AddOctalEntry(StringDecoder.GetString(1905181181), StringDecoder.GetString(1905225980));
        AddOctalEntry(StringDecoder.GetString(1905181195), StringDecoder.GetString(1905224836));
        AddOctalEntry(StringDecoder.GetString(1905181201), StringDecoder.GetString(1905224676));
        AddOctalEntry(StringDecoder.GetString(1905181215), StringDecoder.GetString(1905225600));
        AddOctalEntry(StringDecoder.GetString(1905181221), StringDecoder.GetString(1905225261));
        AddOctalEntry(StringDecoder.GetString(1905181235), StringDecoder.GetString(1905225744));
        AddOctalEntry(StringDecoder.GetString(1905181241), StringDecoder.GetString(1905225757));
        AddOctalEntry(StringDecoder.GetString(1905181255), StringDecoder.GetString(1905226054));
        AddOctalEntry(StringDecoder.GetString(1905181261), StringDecoder.GetString(1905224557));
        AddOctalEntry(StringDecoder.GetString(1905181275), StringDecoder.GetString(1905226038));
        AddOctalEntry(StringDecoder.GetString(1905181281), StringDecoder.GetString(1905226237));
        AddOctalEntry(StringDecoder.GetString(1905181295), StringDecoder.GetString(1905225269));
        AddOctalEntry(StringDecoder.GetString(1905181301), StringDecoder.GetString(1905224813));
        AddOctalEntry(StringDecoder.GetString(1905181315), StringDecoder.GetString(1905225904));
        AddOctalEntry(StringDecoder.GetString(1905181321), StringDecoder.GetString(1905226138));
        AddOctalEntry(StringDecoder.GetString(1905181335), StringDecoder.GetString(1905225735));
        AddOctalEntry(StringDecoder.GetString(1905181341), StringDecoder.GetString(1905224879));
        AddOctalEntry(StringDecoder.GetString(1905181355), StringDecoder.GetString(1905224512));
        AddOctalEntry(StringDecoder.GetString(1905181361), StringDecoder.GetString(1905225505));
        AddOctalEntry(StringDecoder.GetString(1905181375), StringDecoder.GetString(1905225277));
        AddOctalEntry(StringDecoder.GetString(1905181381), StringDecoder.GetString(1905225713));
        AddOctalEntry(StringDecoder.GetString(1905181395), StringDecoder.GetString(1905224780));
        AddOctalEntry(StringDecoder.GetString(1905181401), StringDecoder.GetString(1905225726));
        AddOctalEntry(StringDecoder.GetString(1905181415), StringDecoder.GetString(1905225573));
        AddOctalEntry(StringDecoder.GetString(1905181421), StringDecoder.GetString(1905224769));
        AddOctalEntry(StringDecoder.GetString(1905181435), StringDecoder.GetString(1905225548));
        AddOctalEntry(StringDecoder.GetString(1905181441), StringDecoder.GetString(1905225285));
        AddOctalEntry(StringDecoder.GetString(1905181455), StringDecoder.GetString(1905226291));
        AddOctalEntry(StringDecoder.GetString(1905181461), StringDecoder.GetString(1905225956));
        AddOctalEntry(StringDecoder.GetString(1905181475), StringDecoder.GetString(1905224891));
        // Calling LoadEntries again re-adds the same pairs. Since each set replaces by code, the
        // map ends up the same size unless other entries were added in between.
        AddOctalEntry(StringDecoder.GetString(1905181481), StringDecoder.GetString(1905225652));
        AddOctalEntry(StringDecoder.GetString(1905181495), StringDecoder.GetString(1905225887));
        AddOctalEntry(StringDecoder.GetString(1905181501), StringDecoder.GetString(1905225672));
        AddOctalEntry(StringDecoder.GetString(1905181515), StringDecoder.GetString(1905225692));
        AddOctalEntry(StringDecoder.GetString(1905181521), StringDecoder.GetString(1905225293));
        AddOctalEntry(StringDecoder.GetString(1905181535), StringDecoder.GetString(1905226094));
        AddOctalEntry(StringDecoder.GetString(1905181541), StringDecoder.GetString(1905224688));
        AddOctalEntry(StringDecoder.GetString(1905181555), StringDecoder.GetString(1905225301));
        AddOctalEntry(StringDecoder.GetString(1905181561), StringDecoder.GetString(1905225309));
        AddOctalEntry(StringDecoder.GetString(1905181575), StringDecoder.GetString(1905225317));
        AddOctalEntry(StringDecoder.GetString(1905181581), StringDecoder.GetString(1905225325));
        AddOctalEntry(StringDecoder.GetString(1905181595), StringDecoder.GetString(1905224864));
        AddOctalEntry(StringDecoder.GetString(1905181601), StringDecoder.GetString(1905226252));
        AddOctalEntry(StringDecoder.GetString(1905181615), StringDecoder.GetString(1905225333));
        AddOctalEntry(StringDecoder.GetString(1905181621), StringDecoder.GetString(1905226009));
        AddOctalEntry(StringDecoder.GetString(1905181635), StringDecoder.GetString(1905225341));
        AddOctalEntry(StringDecoder.GetString(1905181641), StringDecoder.GetString(1905224825));
        AddOctalEntry(StringDecoder.GetString(1905181655), StringDecoder.GetString(1905224540));
        AddOctalEntry(StringDecoder.GetString(1905181661), StringDecoder.GetString(1905225349));
        AddOctalEntry(StringDecoder.GetString(1905181675), StringDecoder.GetString(1905226282));
        AddOctalEntry(StringDecoder.GetString(1905181681), StringDecoder.GetString(1905226109));
        AddOctalEntry(StringDecoder.GetString(1905181695), StringDecoder.GetString(1905224737));
        AddOctalEntry(StringDecoder.GetString(1905181701), StringDecoder.GetString(1905226156));
        AddOctalEntry(StringDecoder.GetString(1905181715), StringDecoder.GetString(1905226209));
        AddOctalEntry(StringDecoder.GetString(1905181721), StringDecoder.GetString(1905226265));
        AddOctalEntry(StringDecoder.GetString(1905181735), StringDecoder.GetString(1905225357));
        AddOctalEntry(StringDecoder.GetString(1905181741), StringDecoder.GetString(1905225798));
        AddOctalEntry(StringDecoder.GetString(1905181755), StringDecoder.GetString(1905224617));
        AddOctalEntry(StringDecoder.GetString(1905181761), StringDecoder.GetString(1905224633));
        AddOctalEntry(StringDecoder.GetString(1905181775), StringDecoder.GetString(1905224574));
        AddOctalEntry(StringDecoder.GetString(1905181781), StringDecoder.GetString(1905224701));
        AddOctalEntry(StringDecoder.GetString(1905181795), StringDecoder.GetString(1905225773));
        AddOctalEntry(StringDecoder.GetString(1905181801), StringDecoder.GetString(1905225923));
        AddOctalEntry(StringDecoder.GetString(1905181815), StringDecoder.GetString(1905224665));
        AddOctalEntry(StringDecoder.GetString(1905181821), StringDecoder.GetString(1905225365));
        AddOctalEntry(StringDecoder.GetString(1905181835), StringDecoder.GetString(1905224901));
        AddOctalEntry(StringDecoder.GetString(1905181841), StringDecoder.GetString(1905225937));
        AddOctalEntry(StringDecoder.GetString(1905181855), StringDecoder.GetString(1905224525));
        AddOctalEntry(StringDecoder.GetString(1905181861), StringDecoder.GetString(1905225844));
        AddOctalEntry(StringDecoder.GetString(1905181875), StringDecoder.GetString(1905225633));
        AddOctalEntry(StringDecoder.GetString(1905181881), StringDecoder.GetString(1905225867));
        AddOctalEntry(StringDecoder.GetString(1905181895), StringDecoder.GetString(1905225221));
        AddOctalEntry(StringDecoder.GetString(1905181901), StringDecoder.GetString(1905224600));
        AddOctalEntry(StringDecoder.GetString(1905181915), StringDecoder.GetString(1905225827));
        AddOctalEntry(StringDecoder.GetString(1905181921), StringDecoder.GetString(1905225619));
        AddOctalEntry(StringDecoder.GetString(1905181935), StringDecoder.GetString(1905225373));
        AddOctalEntry(StringDecoder.GetString(1905181941), StringDecoder.GetString(1905226065));
        AddOctalEntry(StringDecoder.GetString(1905181955), StringDecoder.GetString(1905225381));
        AddOctalEntry(StringDecoder.GetString(1905181961), StringDecoder.GetString(1905225590));
        AddOctalEntry(StringDecoder.GetString(1905181975), StringDecoder.GetString(1905224848));
        AddOctalEntry(StringDecoder.GetString(1905181981), StringDecoder.GetString(1905224801));
        AddOctalEntry(StringDecoder.GetString(1905181995), StringDecoder.GetString(1905224795));
        AddOctalEntry(StringDecoder.GetString(1905182001), StringDecoder.GetString(1905224718));
        AddOctalEntry(StringDecoder.GetString(1905182015), StringDecoder.GetString(1905224500));
        AddOctalEntry(StringDecoder.GetString(1905182021), StringDecoder.GetString(1905225533));
        AddOctalEntry(StringDecoder.GetString(1905182035), StringDecoder.GetString(1905225389));
        AddOctalEntry(StringDecoder.GetString(1905182041), StringDecoder.GetString(1905224757));
        AddOctalEntry(StringDecoder.GetString(1905182055), StringDecoder.GetString(1905225997));
        AddOctalEntry(StringDecoder.GetString(1905182061), StringDecoder.GetString(1905224751));
        AddOctalEntry(StringDecoder.GetString(1905182075), StringDecoder.GetString(1905225397));
        AddOctalEntry(StringDecoder.GetString(1905182081), StringDecoder.GetString(1905225204));
        AddOctalEntry(StringDecoder.GetString(1905182095), StringDecoder.GetString(1905225405));
        AddOctalEntry(StringDecoder.GetString(1905182101), StringDecoder.GetString(1905225413));
        AddOctalEntry(StringDecoder.GetString(1905182115), StringDecoder.GetString(1905225421));
        AddOctalEntry(StringDecoder.GetString(1905182121), StringDecoder.GetString(1905225429));
        AddOctalEntry(StringDecoder.GetString(1905182135), StringDecoder.GetString(1905225567));
        AddOctalEntry(StringDecoder.GetString(1905182141), StringDecoder.GetString(1905225437));
        // After this last pair the map holds one entry per distinct parsed code, so its Count can
        // be smaller than the number of calls if codes repeat.
        AddOctalEntry(StringDecoder.GetString(1905182155), StringDecoder.GetString(1905224730));
    }

    /// <summary>
    /// Shares the replace-on-duplicate behaviour of AddEntry, so the map is filled without any
    /// ContainsKey check.
    /// </summary>
    protected void AddOctalEntry(string octalCode, string name) {
        // Base 8 parsing turns "101" into 65 and "40" into 32. A digit 8 or 9 or any other invalid
        // character throws FormatException. In this base the top bit is read as a sign, so
        // "37777777777" gives -1.
        System.Int32 code = System.Convert.ToInt32(octalCode, 8);
        base[(Int32) (code)] = name;
    }
}
