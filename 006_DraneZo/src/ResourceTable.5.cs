/// <summary>
/// Fixed table of text pairs, filled once when constructed. The class is sealed, so no subclass can
/// add entries of its own after the base type is set up.
/// </summary>
internal sealed class ResourceTable : ResourceBase
{
    /// <summary>
    /// All work happens here. There are 229 AddEntry calls, and each one decodes two texts first.
    /// If any Decode or AddEntry call throws, the exception leaves the constructor and no instance
    /// is produced. Entries added before the failure belong to that discarded object.
    /// </summary>
    public ResourceTable()
    {
        // C# evaluates arguments from left to right. So for each call the first text is decoded,
        // then the second, and only then does AddEntry run. The first argument is the key and the
        // second is the value. Swapping the two numbers on a line swaps which decoded text is used
        // as the key.
        AddEntry(StringDecoder.Decode(-1297731775), StringDecoder.Decode(-1297755100));
        AddEntry(StringDecoder.Decode(-1297731761), StringDecoder.Decode(-1297640528));
        // The first argument -1297827301 begins here and recurs on many later lines, each time
        // with a different second argument. The same first text therefore reaches AddEntry many
        // times. How repeats are kept, replaced or rejected is decided in ResourceBase, not here.
        // Those lines should keep their relative order, because any order-sensitive handling of
        // repeats in the base type sees them in this sequence.
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633796));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633847));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633825));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633873));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633864));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633916));
        // A distinct first argument appears again here. Distinct and repeated keys are interleaved
        // through the whole list, so the two kinds cannot be grouped without changing the call
        // order.
        AddEntry(StringDecoder.Decode(-1297731755), StringDecoder.Decode(-1297754897));
        AddEntry(StringDecoder.Decode(-1297731805), StringDecoder.Decode(-1297639579));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633903));
        AddEntry(StringDecoder.Decode(-1297780695), StringDecoder.Decode(-1297744552));
        AddEntry(StringDecoder.Decode(-1297731799), StringDecoder.Decode(-1297639571));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633952));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633939));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633981));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633965));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634112));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297618832));
        AddEntry(StringDecoder.Decode(-1297731785), StringDecoder.Decode(-1297639563));
        AddEntry(StringDecoder.Decode(-1297731779), StringDecoder.Decode(-1297639555));
        AddEntry(StringDecoder.Decode(-1297731829), StringDecoder.Decode(-1297639611));
        AddEntry(StringDecoder.Decode(-1297731823), StringDecoder.Decode(-1297753282));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633956));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634007));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633985));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634033));
        AddEntry(StringDecoder.Decode(-1297784252), StringDecoder.Decode(-1297639603));
        AddEntry(StringDecoder.Decode(-1297731809), StringDecoder.Decode(-1297639595));
        AddEntry(StringDecoder.Decode(-1297733403), StringDecoder.Decode(-1297639587));
        AddEntry(StringDecoder.Decode(-1297733389), StringDecoder.Decode(-1297640561));
        AddEntry(StringDecoder.Decode(-1297733383), StringDecoder.Decode(-1297639643));
        AddEntry(StringDecoder.Decode(-1297777515), StringDecoder.Decode(-1297639635));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634024));
        AddEntry(StringDecoder.Decode(-1297733433), StringDecoder.Decode(-1297639627));
        AddEntry(StringDecoder.Decode(-1297777701), StringDecoder.Decode(-1297640603));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633563));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633546));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633596));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633580));
        AddEntry(StringDecoder.Decode(-1297733427), StringDecoder.Decode(-1297640552));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633631));
        AddEntry(StringDecoder.Decode(-1297777550), StringDecoder.Decode(-1297754905));
        AddEntry(StringDecoder.Decode(-1297733413), StringDecoder.Decode(-1297639619));
        AddEntry(StringDecoder.Decode(-1297733471), StringDecoder.Decode(-1297799471));
        AddEntry(StringDecoder.Decode(-1297733457), StringDecoder.Decode(-1297639675));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633614));
        AddEntry(StringDecoder.Decode(-1297777595), StringDecoder.Decode(-1297639667));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634135));
        AddEntry(StringDecoder.Decode(-1297733451), StringDecoder.Decode(-1297639659));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633601));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633656));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633634));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633682));
        AddEntry(StringDecoder.Decode(-1297733501), StringDecoder.Decode(-1297639651));
        AddEntry(StringDecoder.Decode(-1297733495), StringDecoder.Decode(-1297641243));
        AddEntry(StringDecoder.Decode(-1297733481), StringDecoder.Decode(-1297641235));
        AddEntry(StringDecoder.Decode(-1297733475), StringDecoder.Decode(-1297641227));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633669));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633724));
        AddEntry(StringDecoder.Decode(-1297777632), StringDecoder.Decode(-1297641219));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633708));
        AddEntry(StringDecoder.Decode(-1297733525), StringDecoder.Decode(-1297641316));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633759));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633742));
        AddEntry(StringDecoder.Decode(-1297733519), StringDecoder.Decode(-1297640835));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633792));
        AddEntry(StringDecoder.Decode(-1297733505), StringDecoder.Decode(-1297812627));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633776));
        AddEntry(StringDecoder.Decode(-1297733563), StringDecoder.Decode(-1297639715));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633763));
        AddEntry(StringDecoder.Decode(-1297777661), StringDecoder.Decode(-1297641282));
        AddEntry(StringDecoder.Decode(-1297733549), StringDecoder.Decode(-1297641411));
        AddEntry(StringDecoder.Decode(-1297784212), StringDecoder.Decode(-1297639837));
        AddEntry(StringDecoder.Decode(-1297777461), StringDecoder.Decode(-1297639524));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633303));
        AddEntry(StringDecoder.Decode(-1297733543), StringDecoder.Decode(-1297770745));
        AddEntry(StringDecoder.Decode(-1297733593), StringDecoder.Decode(-1297641253));
        AddEntry(StringDecoder.Decode(-1297777369), StringDecoder.Decode(-1297805894));
        AddEntry(StringDecoder.Decode(-1297733587), StringDecoder.Decode(-1297641380));
        AddEntry(StringDecoder.Decode(-1297778868), StringDecoder.Decode(-1297641428));
        AddEntry(StringDecoder.Decode(-1297733573), StringDecoder.Decode(-1297641275));
        AddEntry(StringDecoder.Decode(-1297733631), StringDecoder.Decode(-1297641301));
        AddEntry(StringDecoder.Decode(-1297733617), StringDecoder.Decode(-1297640905));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634153));
        AddEntry(StringDecoder.Decode(-1297733611), StringDecoder.Decode(-1297640733));
        AddEntry(StringDecoder.Decode(-1297733149), StringDecoder.Decode(-1297800643));
        AddEntry(StringDecoder.Decode(-1297733143), StringDecoder.Decode(-1297640485));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633286));
        AddEntry(StringDecoder.Decode(-1297733129), StringDecoder.Decode(-1297640471));
        AddEntry(StringDecoder.Decode(-1297778519), StringDecoder.Decode(-1297640989));
        AddEntry(StringDecoder.Decode(-1297733123), StringDecoder.Decode(-1297640887));
        AddEntry(StringDecoder.Decode(-1297783960), StringDecoder.Decode(-1297639476));
        AddEntry(StringDecoder.Decode(-1297733173), StringDecoder.Decode(-1297639815));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633812));
        AddEntry(StringDecoder.Decode(-1297778536), StringDecoder.Decode(-1297641053));
        AddEntry(StringDecoder.Decode(-1297838140), StringDecoder.Decode(-1297641372));
        AddEntry(StringDecoder.Decode(-1297777127), StringDecoder.Decode(-1297641123));
        AddEntry(StringDecoder.Decode(-1297733167), StringDecoder.Decode(-1297641170));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634201));
        AddEntry(StringDecoder.Decode(-1297733153), StringDecoder.Decode(-1297640941));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634166));
        AddEntry(StringDecoder.Decode(-1297784160), StringDecoder.Decode(-1297639738));
        AddEntry(StringDecoder.Decode(-1297733211), StringDecoder.Decode(-1297640957));
        AddEntry(StringDecoder.Decode(-1297733197), StringDecoder.Decode(-1297640639));
        AddEntry(StringDecoder.Decode(-1297733191), StringDecoder.Decode(-1297641364));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633339));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633322));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633372));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633356));
        AddEntry(StringDecoder.Decode(-1297783917), StringDecoder.Decode(-1297639435));
        AddEntry(StringDecoder.Decode(-1297733241), StringDecoder.Decode(-1297640771));
        AddEntry(StringDecoder.Decode(-1297778407), StringDecoder.Decode(-1297640537));
        AddEntry(StringDecoder.Decode(-1297733235), StringDecoder.Decode(-1297641136));
        AddEntry(StringDecoder.Decode(-1297733221), StringDecoder.Decode(-1297639497));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634301));
        AddEntry(StringDecoder.Decode(-1297733279), StringDecoder.Decode(-1297640171));
        AddEntry(StringDecoder.Decode(-1297733265), StringDecoder.Decode(-1297641454));
        AddEntry(StringDecoder.Decode(-1297733259), StringDecoder.Decode(-1297641356));
        AddEntry(StringDecoder.Decode(-1297733309), StringDecoder.Decode(-1297770537));
        AddEntry(StringDecoder.Decode(-1297733303), StringDecoder.Decode(-1297639916));
        AddEntry(StringDecoder.Decode(-1297733289), StringDecoder.Decode(-1297770568));
        AddEntry(StringDecoder.Decode(-1297778559), StringDecoder.Decode(-1297641002));
        AddEntry(StringDecoder.Decode(-1297783816), StringDecoder.Decode(-1297639927));
        AddEntry(StringDecoder.Decode(-1297733283), StringDecoder.Decode(-1297640967));
        AddEntry(StringDecoder.Decode(-1297733333), StringDecoder.Decode(-1297774970));
        AddEntry(StringDecoder.Decode(-1297733327), StringDecoder.Decode(-1297640649));
        AddEntry(StringDecoder.Decode(-1297733313), StringDecoder.Decode(-1297640847));
        AddEntry(StringDecoder.Decode(-1297783971), StringDecoder.Decode(-1297639549));
        AddEntry(StringDecoder.Decode(-1297733371), StringDecoder.Decode(-1297641065));
        AddEntry(StringDecoder.Decode(-1297733357), StringDecoder.Decode(-1297640792));
        AddEntry(StringDecoder.Decode(-1297778566), StringDecoder.Decode(-1297641109));
        AddEntry(StringDecoder.Decode(-1297733351), StringDecoder.Decode(-1297641089));
        AddEntry(StringDecoder.Decode(-1297732889), StringDecoder.Decode(-1297745923));
        AddEntry(StringDecoder.Decode(-1297732883), StringDecoder.Decode(-1297640453));
        AddEntry(StringDecoder.Decode(-1297732869), StringDecoder.Decode(-1297806477));
        AddEntry(StringDecoder.Decode(-1297732927), StringDecoder.Decode(-1297808159));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633407));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633390));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633440));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633424));
        AddEntry(StringDecoder.Decode(-1297777193), StringDecoder.Decode(-1297641348));
        AddEntry(StringDecoder.Decode(-1297732913), StringDecoder.Decode(-1297771472));
        AddEntry(StringDecoder.Decode(-1297732907), StringDecoder.Decode(-1297800651));
        AddEntry(StringDecoder.Decode(-1297783990), StringDecoder.Decode(-1297639512));
        // The repeated first argument is paired here with a second argument that is not next to
        // the numbers paired with it nearby. The numbers carry no ordering that the code relies
        // on. Each line stands alone, and the second argument must stay with its first argument on
        // the same call.
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297640678));
        AddEntry(StringDecoder.Decode(-1297732957), StringDecoder.Decode(-1297640624));
        AddEntry(StringDecoder.Decode(-1297732951), StringDecoder.Decode(-1297770737));
        AddEntry(StringDecoder.Decode(-1297732937), StringDecoder.Decode(-1297640918));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634249));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634069));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634295));
        AddEntry(StringDecoder.Decode(-1297777239), StringDecoder.Decode(-1297770724));
        AddEntry(StringDecoder.Decode(-1297732931), StringDecoder.Decode(-1297639487));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633411));
        AddEntry(StringDecoder.Decode(-1297732981), StringDecoder.Decode(-1297639695));
        AddEntry(StringDecoder.Decode(-1297732975), StringDecoder.Decode(-1297744325));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633458));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633445));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633495));
        AddEntry(StringDecoder.Decode(-1297777886), StringDecoder.Decode(-1297640658));
        AddEntry(StringDecoder.Decode(-1297778429), StringDecoder.Decode(-1297640498));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633479));
        AddEntry(StringDecoder.Decode(-1297732961), StringDecoder.Decode(-1297639895));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634098));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634123));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297640700));
        AddEntry(StringDecoder.Decode(-1297733019), StringDecoder.Decode(-1297640519));
        AddEntry(StringDecoder.Decode(-1297733005), StringDecoder.Decode(-1297640590));
        AddEntry(StringDecoder.Decode(-1297732999), StringDecoder.Decode(-1297640611));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633526));
        AddEntry(StringDecoder.Decode(-1297733049), StringDecoder.Decode(-1297745822));
        AddEntry(StringDecoder.Decode(-1297778663), StringDecoder.Decode(-1297641197));
        AddEntry(StringDecoder.Decode(-1297784169), StringDecoder.Decode(-1297639806));
        AddEntry(StringDecoder.Decode(-1297784539), StringDecoder.Decode(-1297639790));
        AddEntry(StringDecoder.Decode(-1297733043), StringDecoder.Decode(-1297639725));
        AddEntry(StringDecoder.Decode(-1297784228), StringDecoder.Decode(-1297639867));
        AddEntry(StringDecoder.Decode(-1297733029), StringDecoder.Decode(-1297641154));
        AddEntry(StringDecoder.Decode(-1297780136), StringDecoder.Decode(-1297640820));
        AddEntry(StringDecoder.Decode(-1297733087), StringDecoder.Decode(-1297639822));
        // This is another pairing for the repeated first argument. Every second argument passed
        // with it so far is a different number, so no two of these calls are identical.
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297621604));
        AddEntry(StringDecoder.Decode(-1297733073), StringDecoder.Decode(-1297641404));
        AddEntry(StringDecoder.Decode(-1297733067), StringDecoder.Decode(-1297639539));
        AddEntry(StringDecoder.Decode(-1297733117), StringDecoder.Decode(-1297640862));
        AddEntry(StringDecoder.Decode(-1297733111), StringDecoder.Decode(-1297639706));
        AddEntry(StringDecoder.Decode(-1297733097), StringDecoder.Decode(-1297640767));
        AddEntry(StringDecoder.Decode(-1297733091), StringDecoder.Decode(-1297641088));
        AddEntry(StringDecoder.Decode(-1297732629), StringDecoder.Decode(-1297640748));
        AddEntry(StringDecoder.Decode(-1297777176), StringDecoder.Decode(-1297641332));
        AddEntry(StringDecoder.Decode(-1297732623), StringDecoder.Decode(-1297639763));
        AddEntry(StringDecoder.Decode(-1297792736), StringDecoder.Decode(-1297640724));
        AddEntry(StringDecoder.Decode(-1297732609), StringDecoder.Decode(-1297641038));
        AddEntry(StringDecoder.Decode(-1297777266), StringDecoder.Decode(-1297744347));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634266));
        AddEntry(StringDecoder.Decode(-1297778386), StringDecoder.Decode(-1297640478));
        AddEntry(StringDecoder.Decode(-1297732667), StringDecoder.Decode(-1297641396));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297633513));
        AddEntry(StringDecoder.Decode(-1297732653), StringDecoder.Decode(-1297745795));
        AddEntry(StringDecoder.Decode(-1297732647), StringDecoder.Decode(-1297639464));
        AddEntry(StringDecoder.Decode(-1297732697), StringDecoder.Decode(-1297639447));
        AddEntry(StringDecoder.Decode(-1297732691), StringDecoder.Decode(-1297639453));
        AddEntry(StringDecoder.Decode(-1297732677), StringDecoder.Decode(-1297639850));
        AddEntry(StringDecoder.Decode(-1297784083), StringDecoder.Decode(-1297746886));
        AddEntry(StringDecoder.Decode(-1297732735), StringDecoder.Decode(-1297640978));
        AddEntry(StringDecoder.Decode(-1297732721), StringDecoder.Decode(-1297747353));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634192));
        AddEntry(StringDecoder.Decode(-1297732715), StringDecoder.Decode(-1297639875));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634180));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634280));
        AddEntry(StringDecoder.Decode(-1297778309), StringDecoder.Decode(-1297640866));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634064));
        AddEntry(StringDecoder.Decode(-1297732765), StringDecoder.Decode(-1297639881));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297634224));
        AddEntry(StringDecoder.Decode(-1297732759), StringDecoder.Decode(-1297808345));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297635104));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297635091));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297635133));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297635117));
        AddEntry(StringDecoder.Decode(-1297732745), StringDecoder.Decode(-1297806494));
        AddEntry(StringDecoder.Decode(-1297777290), StringDecoder.Decode(-1297744355));
        AddEntry(StringDecoder.Decode(-1297732739), StringDecoder.Decode(-1297746450));
        AddEntry(StringDecoder.Decode(-1297777329), StringDecoder.Decode(-1297746038));
        AddEntry(StringDecoder.Decode(-1297732789), StringDecoder.Decode(-1297746017));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297635108));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297635159));
        AddEntry(StringDecoder.Decode(-1297732783), StringDecoder.Decode(-1297641016));
        AddEntry(StringDecoder.Decode(-1297732769), StringDecoder.Decode(-1297641388));
        AddEntry(StringDecoder.Decode(-1297827301), StringDecoder.Decode(-1297635143));
        // This is the last registration. New pairs appended after this line leave the order of all
        // earlier calls unchanged. That matters if ResourceBase depends on insertion order or on
        // which of several equal keys arrives first or last. Each new pair adds two Decode calls
        // to construction.
        AddEntry(StringDecoder.Decode(-1297783839), StringDecoder.Decode(-1297639902));
    }
}
