/// <summary>
/// Four sealed subclasses each fill in a few overrides of their base types. EntryRegistryBase keeps
/// one static Registry&lt;CssValue&gt;. Its static constructor seeds that registry with a single
/// entry whose value is uag.KnownValues.ezno, the same value Source returns, while Name, Kind and
/// the boolean override return constants. RangeRule compares a number from its own emxo() against
/// one read from the settings' stroke. BlockWriter forwards each block to fcan, counts writes, and
/// calls fcax when a full run of blockSize writes ends while blockSize is below maxBlockSize.
/// CodeTable builds a mapping table in its constructor from string pairs, then gives each code from
/// 32 to 255 not yet in elgg a fallback text.
/// </summary>
internal sealed class EntryRegistryBase : iob
{
    /// <summary>
    /// The field is static, so every instance of this class shares one registry. Registry() hands
    /// out this same object, so an entry added through any instance is seen by all of them.
    /// </summary>
    private static readonly Registry<CssValue> entries;

    /// <summary>
    /// The runtime runs a static constructor once, before the first use of the type, so the seed
    /// entry is in place before Registry() or Source() can be called.
    /// </summary>
    static EntryRegistryBase()
    {
        entries = new Registry<CssValue>();
        // The registry gets one pair: a text from StringTable and the same CssValue that Source
        // returns. Registry() and Source() therefore start out holding that one value.
        entries.eloa(StringTable.bbaj(1815065294), uag.KnownValues.ezno);
    }

    /// <summary>
    /// SpecialName only marks the member's name as special to tools that read metadata; it has no
    /// effect on what the method returns.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        // The name comes from StringTable on every call and is not cached here, so repeated calls
        // go through bbaj each time.
        return StringTable.bbaj(1814755619);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override NameToken Kind()
    {
        // The integer is cast straight to NameToken. C# allows this cast for any int, whether or
        // not NameToken declares a member with that value.
        return (NameToken)313;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool __nccef4778623b31daaa0b4d85()
    {
        // This override returns false for every instance; nothing in this class can change that.
        return false;
    }

    public override CssValue Source()
    {
        // Returns the same value that the static constructor placed in the registry, so a caller
        // can use Source() to look up its own entry.
        return uag.KnownValues.ezno;
    }

    public override Registry<CssValue> Registry()
    {
        // Returns the shared static registry itself, not a new one per call. Anything a caller
        // adds to it stays for the life of the type.
        return entries;
    }
}

/// <summary>
/// A rule with a single check. The override holds when the value from emxo() is no greater than a
/// number taken from the settings' stroke.
/// </summary>
internal sealed class RangeRule : bvr
{
    public override bool __nefef64f6b4451ed8b72f2c61(ISettingsBaseExport settings)
    {
        // The right side is converted to double before comparing, and <= lets equal values pass.
        // For example, 2.5 against 3 gives true, 3 against 3 gives true, and 3.5 against 3 gives
        // false. A null settings argument throws NullReferenceException at GetStroke().
        return emxo().eivv() <= (double)settings.GetStroke().ajcu().eagm(lyf.dehb);
    }
}

internal sealed class BlockWriter : uhj
{
    /// <summary>
    /// Each call forwards one block and advances filledCount. When the count reaches blockSize, a
    /// run is complete: fcax runs if blockSize is still below maxBlockSize, and the count then
    /// starts again from zero.
    /// </summary>
    public override void WriteBlock(byte[] data)
    {
        // The data is forwarded before the count changes. If this call throws, filledCount is not
        // advanced for that block.
        fcan.__nd7f2698795f0599bca5a692c(data);
        filledCount++;

        // The test is equality, so the end-of-run step happens only on the exact write that brings
        // filledCount to blockSize. With blockSize 4, the fourth write triggers it and the fifth
        // write starts a new run at 1.
        if (filledCount == blockSize)
        {
            // fcax runs only while blockSize is strictly less than maxBlockSize. Once the two are
            // equal, a full run just resets the counter.
            if (blockSize < maxBlockSize)
            {
                fcax();
            }

            // The reset comes after fcax returns and happens whether or not fcax ran, so the next
            // write always counts from 1.
            filledCount = 0;
        }
    }
}

/// <summary>
/// A lookup table filled entirely in the constructor: a fixed list of string pairs first, then a
/// fallback text for any code in 32..255 that is still missing.
/// </summary>
internal sealed class CodeTable : iog
{
    /// <summary>
    /// The order matters. The explicit pairs go in before the loop, so the loop only fills the gaps
    /// they leave and never overrides them.
    /// </summary>
    public CodeTable()
    {
        // Each call pairs a key text with a value text, both fetched from StringTable. How
        // AddMapping treats a key that was already added is decided inside AddMapping, not in this
        // constructor.
        AddMapping(StringTable.bbaj(1814845821), StringTable.bbaj(1815062432));
        AddMapping(StringTable.bbaj(1814845443), StringTable.bbaj(1814945845));
        AddMapping(StringTable.bbaj(1814845235), StringTable.bbaj(1814945401));
        AddMapping(StringTable.bbaj(1814845549), StringTable.bbaj(1814945354));
        AddMapping(StringTable.bbaj(1815022335), StringTable.bbaj(1814945368));
        AddMapping(StringTable.bbaj(1815022105), StringTable.bbaj(1814945320));
        AddMapping(StringTable.bbaj(1814845355), StringTable.bbaj(1814945341));
        AddMapping(StringTable.bbaj(1814845681), StringTable.bbaj(1814945281));
        AddMapping(StringTable.bbaj(1814845769), StringTable.bbaj(1815062379));
        AddMapping(StringTable.bbaj(1814845791), StringTable.bbaj(1814947054));
        AddMapping(StringTable.bbaj(1814845657), StringTable.bbaj(1814945298));
        AddMapping(StringTable.bbaj(1815020461), StringTable.bbaj(1815056092));
        AddMapping(StringTable.bbaj(1814845733), StringTable.bbaj(1814947062));
        AddMapping(StringTable.bbaj(1814475733), StringTable.bbaj(1814945509));
        AddMapping(StringTable.bbaj(1815022250), StringTable.bbaj(1814945526));
        AddMapping(StringTable.bbaj(1814845675), StringTable.bbaj(1814945476));
        AddMapping(StringTable.bbaj(1814845651), StringTable.bbaj(1814945492));
        AddMapping(StringTable.bbaj(1815022237), StringTable.bbaj(1814945605));
        AddMapping(StringTable.bbaj(1814475443), StringTable.bbaj(1814927200));
        AddMapping(StringTable.bbaj(1814845739), StringTable.bbaj(1814947070));
        AddMapping(StringTable.bbaj(1814845745), StringTable.bbaj(1814947014));
        AddMapping(StringTable.bbaj(1814845703), StringTable.bbaj(1814947022));
        AddMapping(StringTable.bbaj(1814845709), StringTable.bbaj(1815062714));
        AddMapping(StringTable.bbaj(1814845409), StringTable.bbaj(1814945497));
        AddMapping(StringTable.bbaj(1815022215), StringTable.bbaj(1814945450));
        AddMapping(StringTable.bbaj(1814845669), StringTable.bbaj(1814945464));
        AddMapping(StringTable.bbaj(1814475449), StringTable.bbaj(1814945416));
        AddMapping(StringTable.bbaj(1815024064), StringTable.bbaj(1814947030));
        AddMapping(StringTable.bbaj(1814845715), StringTable.bbaj(1814947038));
        AddMapping(StringTable.bbaj(1814845721), StringTable.bbaj(1814946982));
        // This key expression comes up again in many later calls, each time with a different value
        // text. Whichever entry AddMapping keeps for it decides what that key finally maps to.
        AddMapping(StringTable.bbaj(1815005599), StringTable.bbaj(1814945800));
        AddMapping(StringTable.bbaj(1814845941), StringTable.bbaj(1814946990));
        AddMapping(StringTable.bbaj(1815023377), StringTable.bbaj(1814946998));
        AddMapping(StringTable.bbaj(1814475287), StringTable.bbaj(1814945437));
        AddMapping(StringTable.bbaj(1814845947), StringTable.bbaj(1814947006));
        AddMapping(StringTable.bbaj(1815022673), StringTable.bbaj(1814946030));
        AddMapping(StringTable.bbaj(1814475015), StringTable.bbaj(1814945134));
        AddMapping(StringTable.bbaj(1815021901), StringTable.bbaj(1814945139));
        AddMapping(StringTable.bbaj(1814475323), StringTable.bbaj(1814945089));
        AddMapping(StringTable.bbaj(1814475057), StringTable.bbaj(1814945105));
        AddMapping(StringTable.bbaj(1814475353), StringTable.bbaj(1814945821));
        AddMapping(StringTable.bbaj(1814475021), StringTable.bbaj(1814945058));
        AddMapping(StringTable.bbaj(1815023606), StringTable.bbaj(1815062371));
        AddMapping(StringTable.bbaj(1814845911), StringTable.bbaj(1814946950));
        AddMapping(StringTable.bbaj(1814845917), StringTable.bbaj(1815041365));
        AddMapping(StringTable.bbaj(1814845859), StringTable.bbaj(1814946958));
        AddMapping(StringTable.bbaj(1815022706), StringTable.bbaj(1814945079));
        AddMapping(StringTable.bbaj(1815023553), StringTable.bbaj(1814946966));
        AddMapping(StringTable.bbaj(1815022000), StringTable.bbaj(1814945578));
        AddMapping(StringTable.bbaj(1814845865), StringTable.bbaj(1814946974));
        AddMapping(StringTable.bbaj(1815021840), StringTable.bbaj(1814945080));
        AddMapping(StringTable.bbaj(1814475467), StringTable.bbaj(1814945037));
        AddMapping(StringTable.bbaj(1815022030), StringTable.bbaj(1814945051));
        AddMapping(StringTable.bbaj(1814475133), StringTable.bbaj(1814945259));
        AddMapping(StringTable.bbaj(1814845887), StringTable.bbaj(1814946662));
        AddMapping(StringTable.bbaj(1814845829), StringTable.bbaj(1814946670));
        AddMapping(StringTable.bbaj(1814845835), StringTable.bbaj(1814946678));
        AddMapping(StringTable.bbaj(1814845841), StringTable.bbaj(1814946686));
        AddMapping(StringTable.bbaj(1814475265), StringTable.bbaj(1814945276));
        AddMapping(StringTable.bbaj(1814475341), StringTable.bbaj(1814945217));
        AddMapping(StringTable.bbaj(1815023524), StringTable.bbaj(1814946630));
        AddMapping(StringTable.bbaj(1814475739), StringTable.bbaj(1814945233));
        AddMapping(StringTable.bbaj(1814845543), StringTable.bbaj(1814946585));
        AddMapping(StringTable.bbaj(1814845763), StringTable.bbaj(1814945186));
        AddMapping(StringTable.bbaj(1814475473), StringTable.bbaj(1814945207));
        AddMapping(StringTable.bbaj(1814845015), StringTable.bbaj(1814946246));
        AddMapping(StringTable.bbaj(1815021679), StringTable.bbaj(1814945157));
        AddMapping(StringTable.bbaj(1814475461), StringTable.bbaj(1814986985));
        AddMapping(StringTable.bbaj(1815021961), StringTable.bbaj(1814945173));
        AddMapping(StringTable.bbaj(1814845561), StringTable.bbaj(1814947110));
        AddMapping(StringTable.bbaj(1814475497), StringTable.bbaj(1814944870));
        AddMapping(StringTable.bbaj(1815023495), StringTable.bbaj(1814946619));
        AddMapping(StringTable.bbaj(1814845519), StringTable.bbaj(1814946694));
        AddMapping(StringTable.bbaj(1815024104), StringTable.bbaj(1814947300));
        AddMapping(StringTable.bbaj(1815023439), StringTable.bbaj(1814946841));
        AddMapping(StringTable.bbaj(1814845337), StringTable.bbaj(1814944874));
        AddMapping(StringTable.bbaj(1814845525), StringTable.bbaj(1815078019));
        AddMapping(StringTable.bbaj(1814845531), StringTable.bbaj(1814946652));
        AddMapping(StringTable.bbaj(1815023267), StringTable.bbaj(1815051838));
        AddMapping(StringTable.bbaj(1814845473), StringTable.bbaj(1814946777));
        AddMapping(StringTable.bbaj(1815020744), StringTable.bbaj(1814946729));
        AddMapping(StringTable.bbaj(1814845495), StringTable.bbaj(1814946638));
        AddMapping(StringTable.bbaj(1814845501), StringTable.bbaj(1814946604));
        // The key expression here repeats an earlier one, so this call and the other calls with
        // the same key compete for one slot, depending on AddMapping.
        AddMapping(StringTable.bbaj(1815005599), StringTable.bbaj(1814946224));
        AddMapping(StringTable.bbaj(1815022341), StringTable.bbaj(1814945552));
        // The value text in this pair is the same one the loop at the end uses as its fallback.
        AddMapping(StringTable.bbaj(1814475657), StringTable.bbaj(1814946148));
        AddMapping(StringTable.bbaj(1814845471), StringTable.bbaj(1815040441));
        AddMapping(StringTable.bbaj(1815005599), StringTable.bbaj(1814945884));
        AddMapping(StringTable.bbaj(1814475437), StringTable.bbaj(1814944895));
        AddMapping(StringTable.bbaj(1815032484), StringTable.bbaj(1814945898));
        AddMapping(StringTable.bbaj(1815022381), StringTable.bbaj(1814946404));
        AddMapping(StringTable.bbaj(1814475757), StringTable.bbaj(1814946250));
        AddMapping(StringTable.bbaj(1815023852), StringTable.bbaj(1814946889));
        AddMapping(StringTable.bbaj(1814845639), StringTable.bbaj(1814947322));
        AddMapping(StringTable.bbaj(1814845171), StringTable.bbaj(1814945385));
        AddMapping(StringTable.bbaj(1814845265), StringTable.bbaj(1814946340));
        AddMapping(StringTable.bbaj(1815018560), StringTable.bbaj(1814946785));
        AddMapping(StringTable.bbaj(1814475127), StringTable.bbaj(1814946470));
        AddMapping(StringTable.bbaj(1814475537), StringTable.bbaj(1814946475));
        AddMapping(StringTable.bbaj(1815022467), StringTable.bbaj(1814945760));
        AddMapping(StringTable.bbaj(1815022364), StringTable.bbaj(1814946196));
        AddMapping(StringTable.bbaj(1814475293), StringTable.bbaj(1814945551));
        AddMapping(StringTable.bbaj(1815023908), StringTable.bbaj(1814947139));
        AddMapping(StringTable.bbaj(1815005599), StringTable.bbaj(1814946180));
        AddMapping(StringTable.bbaj(1815005599), StringTable.bbaj(1814945986));
        AddMapping(StringTable.bbaj(1814845621), StringTable.bbaj(1814946793));
        AddMapping(StringTable.bbaj(1814845889), StringTable.bbaj(1814944846));
        AddMapping(StringTable.bbaj(1815021663), StringTable.bbaj(1814944851));
        AddMapping(StringTable.bbaj(1814845039), StringTable.bbaj(1814944801));
        AddMapping(StringTable.bbaj(1814845935), StringTable.bbaj(1814944817));
        AddMapping(StringTable.bbaj(1815023639), StringTable.bbaj(1814946942));
        AddMapping(StringTable.bbaj(1814475105), StringTable.bbaj(1814946054));
        AddMapping(StringTable.bbaj(1814475365), StringTable.bbaj(1814945824));
        AddMapping(StringTable.bbaj(1815022789), StringTable.bbaj(1814946517));
        AddMapping(StringTable.bbaj(1814845591), StringTable.bbaj(1814946864));
        AddMapping(StringTable.bbaj(1815021583), StringTable.bbaj(1814945668));
        AddMapping(StringTable.bbaj(1814845597), StringTable.bbaj(1814947486));
        AddMapping(StringTable.bbaj(1814845283), StringTable.bbaj(1814946711));
        AddMapping(StringTable.bbaj(1814845289), StringTable.bbaj(1814946801));
        AddMapping(StringTable.bbaj(1815005599), StringTable.bbaj(1815077971));
        AddMapping(StringTable.bbaj(1814845253), StringTable.bbaj(1814947217));
        AddMapping(StringTable.bbaj(1815005599), StringTable.bbaj(1815077948));
        AddMapping(StringTable.bbaj(1815023020), StringTable.bbaj(1814946387));
        AddMapping(StringTable.bbaj(1815023740), StringTable.bbaj(1814947210));
        AddMapping(StringTable.bbaj(1815005599), StringTable.bbaj(1814946426));
        AddMapping(StringTable.bbaj(1814845223), StringTable.bbaj(1815082242));
        AddMapping(StringTable.bbaj(1814475519), StringTable.bbaj(1814945968));
        AddMapping(StringTable.bbaj(1815023212), StringTable.bbaj(1814946290));
        AddMapping(StringTable.bbaj(1815023833), StringTable.bbaj(1814946820));
        AddMapping(StringTable.bbaj(1814845241), StringTable.bbaj(1814946320));
        AddMapping(StringTable.bbaj(1814845199), StringTable.bbaj(1814946093));
        AddMapping(StringTable.bbaj(1814475763), StringTable.bbaj(1814946540));
        AddMapping(StringTable.bbaj(1815022773), StringTable.bbaj(1814946552));
        AddMapping(StringTable.bbaj(1814845211), StringTable.bbaj(1815053433));
        AddMapping(StringTable.bbaj(1815005599), StringTable.bbaj(1814945916));
        // This value expression appears again in the last explicit pair, so two different keys end
        // up mapped to the same text.
        AddMapping(StringTable.bbaj(1814845431), StringTable.bbaj(1815050487));
        AddMapping(StringTable.bbaj(1814845437), StringTable.bbaj(1815050085));
        AddMapping(StringTable.bbaj(1814475413), StringTable.bbaj(1814944770));
        AddMapping(StringTable.bbaj(1815021609), StringTable.bbaj(1814944791));
        AddMapping(StringTable.bbaj(1814475419), StringTable.bbaj(1814944997));
        AddMapping(StringTable.bbaj(1814475407), StringTable.bbaj(1814945013));
        AddMapping(StringTable.bbaj(1815023187), StringTable.bbaj(1814946809));
        AddMapping(StringTable.bbaj(1814845379), StringTable.bbaj(1815078836));
        AddMapping(StringTable.bbaj(1814845385), StringTable.bbaj(1815040433));
        AddMapping(StringTable.bbaj(1815023822), StringTable.bbaj(1814946861));
        AddMapping(StringTable.bbaj(1815022590), StringTable.bbaj(1814945951));
        AddMapping(StringTable.bbaj(1815005599), StringTable.bbaj(1814946005));
        AddMapping(StringTable.bbaj(1814845349), StringTable.bbaj(1815078027));
        AddMapping(StringTable.bbaj(1814845259), StringTable.bbaj(1814946223));
        AddMapping(StringTable.bbaj(1815005599), StringTable.bbaj(1814945712));
        AddMapping(StringTable.bbaj(1814475051), StringTable.bbaj(1814945644));
        AddMapping(StringTable.bbaj(1814475431), StringTable.bbaj(1814945674));
        AddMapping(StringTable.bbaj(1815023149), StringTable.bbaj(1815078040));
        AddMapping(StringTable.bbaj(1814845361), StringTable.bbaj(1814946882));
        AddMapping(StringTable.bbaj(1814845555), StringTable.bbaj(1814944966));
        AddMapping(StringTable.bbaj(1814845319), StringTable.bbaj(1814947186));
        AddMapping(StringTable.bbaj(1814845325), StringTable.bbaj(1815055807));
        AddMapping(StringTable.bbaj(1814475769), StringTable.bbaj(1814944971));
        AddMapping(StringTable.bbaj(1815021813), StringTable.bbaj(1814944988));
        AddMapping(StringTable.bbaj(1814475491), StringTable.bbaj(1814944938));
        AddMapping(StringTable.bbaj(1815022416), StringTable.bbaj(1814945963));
        AddMapping(StringTable.bbaj(1815005599), StringTable.bbaj(1814945867));
        AddMapping(StringTable.bbaj(1814475371), StringTable.bbaj(1814944954));
        AddMapping(StringTable.bbaj(1814845331), StringTable.bbaj(1814947242));
        AddMapping(StringTable.bbaj(1815019996), StringTable.bbaj(1814945611));
        AddMapping(StringTable.bbaj(1814845627), StringTable.bbaj(1814945598));
        AddMapping(StringTable.bbaj(1814844939), StringTable.bbaj(1814945921));
        AddMapping(StringTable.bbaj(1814844945), StringTable.bbaj(1814945850));
        AddMapping(StringTable.bbaj(1814845159), StringTable.bbaj(1814946039));
        AddMapping(StringTable.bbaj(1814845407), StringTable.bbaj(1814945958));
        AddMapping(StringTable.bbaj(1814845615), StringTable.bbaj(1814944911));
        AddMapping(StringTable.bbaj(1814845051), StringTable.bbaj(1815055334));
        AddMapping(StringTable.bbaj(1815022493), StringTable.bbaj(1814946452));
        AddMapping(StringTable.bbaj(1815023891), StringTable.bbaj(1814947079));
        AddMapping(StringTable.bbaj(1815024289), StringTable.bbaj(1814947095));
        AddMapping(StringTable.bbaj(1814844993), StringTable.bbaj(1814947156));
        AddMapping(StringTable.bbaj(1815024088), StringTable.bbaj(1814947278));
        AddMapping(StringTable.bbaj(1814845449), StringTable.bbaj(1814946491));
        AddMapping(StringTable.bbaj(1814475751), StringTable.bbaj(1814946057));
        AddMapping(StringTable.bbaj(1814845021), StringTable.bbaj(1814947319));
        AddMapping(StringTable.bbaj(1814845569), StringTable.bbaj(1814932372));
        AddMapping(StringTable.bbaj(1814844963), StringTable.bbaj(1814946753));
        AddMapping(StringTable.bbaj(1814844969), StringTable.bbaj(1814946838));
        AddMapping(StringTable.bbaj(1814844991), StringTable.bbaj(1814946279));
        AddMapping(StringTable.bbaj(1814844933), StringTable.bbaj(1814947171));
        AddMapping(StringTable.bbaj(1815024013), StringTable.bbaj(1814946114));
        AddMapping(StringTable.bbaj(1814475679), StringTable.bbaj(1814946309));
        AddMapping(StringTable.bbaj(1814475651), StringTable.bbaj(1814946129));
        AddMapping(StringTable.bbaj(1814475703), StringTable.bbaj(1814946569));
        AddMapping(StringTable.bbaj(1815022823), StringTable.bbaj(1814947126));
        AddMapping(StringTable.bbaj(1814475317), StringTable.bbaj(1814946153));
        AddMapping(StringTable.bbaj(1814845165), StringTable.bbaj(1814946359));
        AddMapping(StringTable.bbaj(1815023114), StringTable.bbaj(1815055777));
        AddMapping(StringTable.bbaj(1814845311), StringTable.bbaj(1814945699));
        AddMapping(StringTable.bbaj(1815005599), StringTable.bbaj(1814945895));
        AddMapping(StringTable.bbaj(1814845177), StringTable.bbaj(1814946761));
        AddMapping(StringTable.bbaj(1815022813), StringTable.bbaj(1814944912));
        AddMapping(StringTable.bbaj(1814845135), StringTable.bbaj(1815055353));
        AddMapping(StringTable.bbaj(1814845141), StringTable.bbaj(1814946909));
        AddMapping(StringTable.bbaj(1814845147), StringTable.bbaj(1814946922));
        AddMapping(StringTable.bbaj(1814845089), StringTable.bbaj(1814946916));
        AddMapping(StringTable.bbaj(1814845111), StringTable.bbaj(1814947283));
        AddMapping(StringTable.bbaj(1814845117), StringTable.bbaj(1814946411));
        AddMapping(StringTable.bbaj(1814845059), StringTable.bbaj(1815052771));
        AddMapping(StringTable.bbaj(1815021717), StringTable.bbaj(1814945781));
        AddMapping(StringTable.bbaj(1814845065), StringTable.bbaj(1814947206));
        AddMapping(StringTable.bbaj(1815022174), StringTable.bbaj(1814945785));
        AddMapping(StringTable.bbaj(1814845645), StringTable.bbaj(1814945693));
        AddMapping(StringTable.bbaj(1814475377), StringTable.bbaj(1814946267));
        AddMapping(StringTable.bbaj(1815022730), StringTable.bbaj(1814945653));
        AddMapping(StringTable.bbaj(1814845087), StringTable.bbaj(1814947248));
        AddMapping(StringTable.bbaj(1815023005), StringTable.bbaj(1814945749));
        AddMapping(StringTable.bbaj(1814844773), StringTable.bbaj(1815050147));
        AddMapping(StringTable.bbaj(1815021734), StringTable.bbaj(1814944613));
        AddMapping(StringTable.bbaj(1814845229), StringTable.bbaj(1814944630));
        AddMapping(StringTable.bbaj(1814475081), StringTable.bbaj(1814944580));
        AddMapping(StringTable.bbaj(1814845045), StringTable.bbaj(1814944596));
        AddMapping(StringTable.bbaj(1814844779), StringTable.bbaj(1815050470));
        AddMapping(StringTable.bbaj(1815023346), StringTable.bbaj(1815055769));
        AddMapping(StringTable.bbaj(1814844785), StringTable.bbaj(1815053930));
        AddMapping(StringTable.bbaj(1815023307), StringTable.bbaj(1815053326));
        AddMapping(StringTable.bbaj(1814844743), StringTable.bbaj(1815053339));
        AddMapping(StringTable.bbaj(1814475045), StringTable.bbaj(1814944601));
        AddMapping(StringTable.bbaj(1814475075), StringTable.bbaj(1814944554));
        AddMapping(StringTable.bbaj(1814844749), StringTable.bbaj(1814946381));
        AddMapping(StringTable.bbaj(1814844755), StringTable.bbaj(1814946769));
        AddMapping(StringTable.bbaj(1814475335), StringTable.bbaj(1814944570));
        AddMapping(StringTable.bbaj(1815023717), StringTable.bbaj(1814947239));
        // This pair and the next use the same value expression with different keys, so both keys
        // map to one text.
        AddMapping(StringTable.bbaj(1814475103), StringTable.bbaj(1815054270));
        AddMapping(StringTable.bbaj(1815023977), StringTable.bbaj(1815054270));
        // This is the last explicit pair. Its value repeats one used earlier, and it must stay
        // before the loop so that whatever it puts into elgg is not replaced by the fallback.
        AddMapping(StringTable.bbaj(1814845205), StringTable.bbaj(1815050487));

        // The loop covers codes 32 through 255 inclusive, 224 codes in all. Codes below 32 and at
        // or above 256 get nothing from it, so they are present only if the pairs above added
        // them.
        for (int i = 32; i < 256; i++)
        {
            // A code already in elgg keeps its entry, whichever earlier call put it there. For
            // example, if elgg holds 65 but not 66, then 65 is left alone and 66 gets the
            // fallback.
            if (!elgg.ContainsKey(i))
            {
                // This uses the int overload of AddMapping, so gaps are filled by code number
                // rather than by key text. Every code filled here gets the same fallback text.
                AddMapping(i, StringTable.bbaj(1814946148));
            }
        }
    }
}
