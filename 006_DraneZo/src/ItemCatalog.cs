/// <summary>
/// Sets four inherited numeric fields and then fills the inherited Entries collection with a fixed
/// table of ShapeElement2 records, each keyed by a string from StringDecoder2.GetString. Each
/// record gets a decoded name, a float, and a third string. The third string is empty for the first
/// four records and decoded for all the rest. All text comes from integer identifiers passed to the
/// decoder, so the visible content of the table lives in the decoder and not in this file. The
/// class has no members besides this constructor, so Entries and the four fields are read only
/// through TextStyleRegistry.
/// </summary>
internal sealed class ItemCatalog : TextStyleRegistry
{
    /// <summary>
    /// This body runs after TextStyleRegistry's constructor and the field initializers have
    /// finished, so Entries must already be non-null before the first Add below. The class is
    /// sealed, so no subclass can run code before this table is built.
    /// </summary>
    public ItemCatalog()
    {
        // aols and aolt are set before any record is added. No Add call below is passed either
        // field, so moving these two assignments after the table would not change any argument a
        // record receives.
        aols = 1139f;
        // aolt is 2048. Several later records also pass 2048 as their float, but each passes it as
        // its own literal and never reads this field.
        aolt = 2048f;
        // RightOffset and BottomOffset are plain assignments with no relation to Entries.
        // BottomOffset is the only negative number in this constructor, because every float handed
        // to ShapeElement2 below is zero or positive.
        RightOffset = 1638f;
        BottomOffset = -410f;
        // The key and the first constructor argument use the same identifier, so the key and the
        // stored name match as long as GetString returns the same text for the same number.
        // GetString therefore runs twice per record, once for each.
        Entries.Add(StringDecoder2.GetString(1580706615), new ShapeElement2(StringDecoder2.GetString(1580706615), 569f, string.Empty));
        // The first four records pass string.Empty as the third argument and all share the float
        // 569. Every record after them decodes a third string instead.
        Entries.Add(StringDecoder2.GetString(1580467823), new ShapeElement2(StringDecoder2.GetString(1580467823), 569f, string.Empty));
        Entries.Add(StringDecoder2.GetString(1580827968), new ShapeElement2(StringDecoder2.GetString(1580827968), 569f, string.Empty));
        Entries.Add(StringDecoder2.GetString(1580827991), new ShapeElement2(StringDecoder2.GetString(1580827991), 569f, string.Empty));
        // This is the first record with a decoded third argument. Its float is still 569, the same
        // as the four records above.
        Entries.Add(StringDecoder2.GetString(1580377366), new ShapeElement2(StringDecoder2.GetString(1580377366), 569f, StringDecoder2.GetString(1580828010)));
        // This is the only record whose key identifier differs from the identifier passed as its
        // name, so its key and its stored name can be different strings. Code that finds a record
        // by key and then reads its name must not assume the two are equal. Its float of 727
        // appears nowhere else in the table.
        Entries.Add(StringDecoder2.GetString(1580827937), new ShapeElement2(StringDecoder2.GetString(1580827956), 727f, StringDecoder2.GetString(1580828104)));
        // This is the first record that passes 0 as its float. Zero goes through the same
        // constructor call as any other value, and nothing here branches on it.
        Entries.Add(StringDecoder2.GetString(1580711850), new ShapeElement2(StringDecoder2.GetString(1580711850), 0f, StringDecoder2.GetString(1580828056)));
        Entries.Add(StringDecoder2.GetString(1580711834), new ShapeElement2(StringDecoder2.GetString(1580711834), 0f, StringDecoder2.GetString(1580827859)));
        Entries.Add(StringDecoder2.GetString(1580711229), new ShapeElement2(StringDecoder2.GetString(1580711229), 1821f, StringDecoder2.GetString(1580828358)));
        // 1366 first appears here. It becomes one of the most repeated floats further down, and it
        // is always written as a literal.
        Entries.Add(StringDecoder2.GetString(1580826708), new ShapeElement2(StringDecoder2.GetString(1580826708), 1366f, StringDecoder2.GetString(1580826731)));
        Entries.Add(StringDecoder2.GetString(1580704890), new ShapeElement2(StringDecoder2.GetString(1580704890), 391f, StringDecoder2.GetString(1580827253)));
        Entries.Add(StringDecoder2.GetString(1580704169), new ShapeElement2(StringDecoder2.GetString(1580704169), 682f, StringDecoder2.GetString(1580827182)));
        Entries.Add(StringDecoder2.GetString(1580704161), new ShapeElement2(StringDecoder2.GetString(1580704161), 682f, StringDecoder2.GetString(1580827318)));
        // 797 is used only by this record. Changing it affects no other entry.
        Entries.Add(StringDecoder2.GetString(1580707054), new ShapeElement2(StringDecoder2.GetString(1580707054), 797f, StringDecoder2.GetString(1580830169)));
        Entries.Add(StringDecoder2.GetString(1580665414), new ShapeElement2(StringDecoder2.GetString(1580665414), 1196f, StringDecoder2.GetString(1580829734)));
        Entries.Add(StringDecoder2.GetString(1580709144), new ShapeElement2(StringDecoder2.GetString(1580709144), 569f, StringDecoder2.GetString(1580829948)));
        // A much later record reuses this third-argument identifier with the same float of 682, so
        // the two records differ only in key and name. Editing one of them does not update the
        // other.
        Entries.Add(StringDecoder2.GetString(1580698598), new ShapeElement2(StringDecoder2.GetString(1580698598), 682f, StringDecoder2.GetString(1580830532)));
        Entries.Add(StringDecoder2.GetString(1580704052), new ShapeElement2(StringDecoder2.GetString(1580704052), 569f, StringDecoder2.GetString(1580830567)));
        Entries.Add(StringDecoder2.GetString(1580711127), new ShapeElement2(StringDecoder2.GetString(1580711127), 569f, StringDecoder2.GetString(1580830471)));
        // Ten records in a row pass 0 as their float, starting here and ending just before the 569
        // record that follows them.
        Entries.Add(StringDecoder2.GetString(1580706923), new ShapeElement2(StringDecoder2.GetString(1580706923), 0f, StringDecoder2.GetString(1580830520)));
        Entries.Add(StringDecoder2.GetString(1580726572), new ShapeElement2(StringDecoder2.GetString(1580726572), 0f, StringDecoder2.GetString(1580830422)));
        Entries.Add(StringDecoder2.GetString(1580708995), new ShapeElement2(StringDecoder2.GetString(1580708995), 0f, StringDecoder2.GetString(1580830388)));
        Entries.Add(StringDecoder2.GetString(1580717390), new ShapeElement2(StringDecoder2.GetString(1580717390), 0f, StringDecoder2.GetString(1580828765)));
        Entries.Add(StringDecoder2.GetString(1580679194), new ShapeElement2(StringDecoder2.GetString(1580679194), 0f, StringDecoder2.GetString(1580829652)));
        Entries.Add(StringDecoder2.GetString(1581218789), new ShapeElement2(StringDecoder2.GetString(1581218789), 0f, StringDecoder2.GetString(1580829602)));
        Entries.Add(StringDecoder2.GetString(1580680082), new ShapeElement2(StringDecoder2.GetString(1580680082), 0f, StringDecoder2.GetString(1580832077)));
        Entries.Add(StringDecoder2.GetString(1581071419), new ShapeElement2(StringDecoder2.GetString(1581071419), 0f, StringDecoder2.GetString(1580831966)));
        Entries.Add(StringDecoder2.GetString(1580657254), new ShapeElement2(StringDecoder2.GetString(1580657254), 0f, StringDecoder2.GetString(1580832606)));
        Entries.Add(StringDecoder2.GetString(1581198198), new ShapeElement2(StringDecoder2.GetString(1581198198), 0f, StringDecoder2.GetString(1580832420)));
        Entries.Add(StringDecoder2.GetString(1580706436), new ShapeElement2(StringDecoder2.GetString(1580706436), 569f, StringDecoder2.GetString(1580830927)));
        // This record and the next share both the third-argument identifier and the float 569, so
        // only their keys and names tell them apart.
        Entries.Add(StringDecoder2.GetString(1580697006), new ShapeElement2(StringDecoder2.GetString(1580697006), 569f, StringDecoder2.GetString(1580830960)));
        Entries.Add(StringDecoder2.GetString(1580831613), new ShapeElement2(StringDecoder2.GetString(1580831613), 569f, StringDecoder2.GetString(1580830960)));
        // Three records in a row pass 1196 as their float.
        Entries.Add(StringDecoder2.GetString(1580831603), new ShapeElement2(StringDecoder2.GetString(1580831603), 1196f, StringDecoder2.GetString(1580831494)));
        Entries.Add(StringDecoder2.GetString(1580636868), new ShapeElement2(StringDecoder2.GetString(1580636868), 1196f, StringDecoder2.GetString(1580831689)));
        Entries.Add(StringDecoder2.GetString(1580831628), new ShapeElement2(StringDecoder2.GetString(1580831628), 1196f, StringDecoder2.GetString(1580831619)));
        // This single 0 record sits between the run of 1196 records and the larger values that
        // follow it.
        Entries.Add(StringDecoder2.GetString(1580711568), new ShapeElement2(StringDecoder2.GetString(1580711568), 0f, StringDecoder2.GetString(1580831304)));
        // At 2079, this is the largest float in the table. Every other record passes at most 2048.
        Entries.Add(StringDecoder2.GetString(1580708018), new ShapeElement2(StringDecoder2.GetString(1580708018), 2079f, StringDecoder2.GetString(1580834159)));
        Entries.Add(StringDecoder2.GetString(1580727373), new ShapeElement2(StringDecoder2.GetString(1580727373), 1366f, StringDecoder2.GetString(1580834326)));
        Entries.Add(StringDecoder2.GetString(1580727562), new ShapeElement2(StringDecoder2.GetString(1580727562), 1366f, StringDecoder2.GetString(1580834455)));
        // From here to the end of this block, the floats mostly fall between 1024 and 1933. The
        // exceptions are one record with 569 and one with 0, which sit inside the run.
        Entries.Add(StringDecoder2.GetString(1580565778), new ShapeElement2(StringDecoder2.GetString(1580565778), 1479f, StringDecoder2.GetString(1580832799)));
        Entries.Add(StringDecoder2.GetString(1580717241), new ShapeElement2(StringDecoder2.GetString(1580717241), 1479f, StringDecoder2.GetString(1580833587)));
        Entries.Add(StringDecoder2.GetString(1580565802), new ShapeElement2(StringDecoder2.GetString(1580565802), 1366f, StringDecoder2.GetString(1580833497)));
        Entries.Add(StringDecoder2.GetString(1580565794), new ShapeElement2(StringDecoder2.GetString(1580565794), 1251f, StringDecoder2.GetString(1580833424)));
        Entries.Add(StringDecoder2.GetString(1580565818), new ShapeElement2(StringDecoder2.GetString(1580565818), 1593f, StringDecoder2.GetString(1580852566)));
        Entries.Add(StringDecoder2.GetString(1580565810), new ShapeElement2(StringDecoder2.GetString(1580565810), 1479f, StringDecoder2.GetString(1580852428)));
        // This 569 record breaks the run of larger floats around it. The surrounding records do
        // not depend on their order, since each Add call stands alone.
        Entries.Add(StringDecoder2.GetString(1580727643), new ShapeElement2(StringDecoder2.GetString(1580727643), 569f, StringDecoder2.GetString(1580852362)));
        Entries.Add(StringDecoder2.GetString(1580565962), new ShapeElement2(StringDecoder2.GetString(1580565962), 1024f, StringDecoder2.GetString(1580852388)));
        Entries.Add(StringDecoder2.GetString(1580565954), new ShapeElement2(StringDecoder2.GetString(1580565954), 1366f, StringDecoder2.GetString(1580853190)));
        // This 0 record also sits inside the block of large floats. Zero here is a literal like
        // every other float.
        Entries.Add(StringDecoder2.GetString(1580565978), new ShapeElement2(StringDecoder2.GetString(1580565978), 0f, StringDecoder2.GetString(1580853157)));
        // 1706 is used here and once more later. It is a different number from 1708, which three
        // consecutive records use further down.
        Entries.Add(StringDecoder2.GetString(1580565970), new ShapeElement2(StringDecoder2.GetString(1580565970), 1706f, StringDecoder2.GetString(1580852830)));
        Entries.Add(StringDecoder2.GetString(1580565994), new ShapeElement2(StringDecoder2.GetString(1580565994), 1479f, StringDecoder2.GetString(1580852958)));
        Entries.Add(StringDecoder2.GetString(1580565986), new ShapeElement2(StringDecoder2.GetString(1580565986), 1593f, StringDecoder2.GetString(1580852880)));
        Entries.Add(StringDecoder2.GetString(1580727666), new ShapeElement2(StringDecoder2.GetString(1580727666), 1366f, StringDecoder2.GetString(1580851273)));
        Entries.Add(StringDecoder2.GetString(1580566010), new ShapeElement2(StringDecoder2.GetString(1580566010), 1593f, StringDecoder2.GetString(1580851354)));
        Entries.Add(StringDecoder2.GetString(1580666656), new ShapeElement2(StringDecoder2.GetString(1580666656), 1479f, StringDecoder2.GetString(1580851728)));
        Entries.Add(StringDecoder2.GetString(1580566002), new ShapeElement2(StringDecoder2.GetString(1580566002), 1366f, StringDecoder2.GetString(1580854581)));
        Entries.Add(StringDecoder2.GetString(1580565898), new ShapeElement2(StringDecoder2.GetString(1580565898), 1251f, StringDecoder2.GetString(1580855057)));
        Entries.Add(StringDecoder2.GetString(1580565890), new ShapeElement2(StringDecoder2.GetString(1580565890), 1479f, StringDecoder2.GetString(1580855257)));
        Entries.Add(StringDecoder2.GetString(1580565914), new ShapeElement2(StringDecoder2.GetString(1580565914), 1366f, StringDecoder2.GetString(1580854788)));
        // 1933 appears here and once more near the end of the table.
        Entries.Add(StringDecoder2.GetString(1580565906), new ShapeElement2(StringDecoder2.GetString(1580565906), 1933f, StringDecoder2.GetString(1580855020)));
        Entries.Add(StringDecoder2.GetString(1580565930), new ShapeElement2(StringDecoder2.GetString(1580565930), 1366f, StringDecoder2.GetString(1580853541)));
        Entries.Add(StringDecoder2.GetString(1580565922), new ShapeElement2(StringDecoder2.GetString(1580565922), 1366f, StringDecoder2.GetString(1580853313)));
        Entries.Add(StringDecoder2.GetString(1580565946), new ShapeElement2(StringDecoder2.GetString(1580565946), 1251f, StringDecoder2.GetString(1580853281)));
        // Three records in a row pass 569. They are followed by 961, a value that no other record
        // uses.
        Entries.Add(StringDecoder2.GetString(1580709942), new ShapeElement2(StringDecoder2.GetString(1580709942), 569f, StringDecoder2.GetString(1580853383)));
        Entries.Add(StringDecoder2.GetString(1580711810), new ShapeElement2(StringDecoder2.GetString(1580711810), 569f, StringDecoder2.GetString(1580854095)));
        Entries.Add(StringDecoder2.GetString(1580709332), new ShapeElement2(StringDecoder2.GetString(1580709332), 569f, StringDecoder2.GetString(1580854121)));
        Entries.Add(StringDecoder2.GetString(1580711866), new ShapeElement2(StringDecoder2.GetString(1580711866), 961f, StringDecoder2.GetString(1580854036)));
        // Records with 0 are scattered through this part of the table rather than grouped. A new
        // record can be added anywhere, because no call reads a value from an earlier record.
        Entries.Add(StringDecoder2.GetString(1580711826), new ShapeElement2(StringDecoder2.GetString(1580711826), 0f, StringDecoder2.GetString(1580854231)));
        Entries.Add(StringDecoder2.GetString(1580711858), new ShapeElement2(StringDecoder2.GetString(1580711858), 682f, StringDecoder2.GetString(1580854258)));
        Entries.Add(StringDecoder2.GetString(1580565531), new ShapeElement2(StringDecoder2.GetString(1580565531), 0f, StringDecoder2.GetString(1580854188)));
        Entries.Add(StringDecoder2.GetString(1580711592), new ShapeElement2(StringDecoder2.GetString(1580711592), 0f, StringDecoder2.GetString(1580856713)));
        // 1024 recurs often from here on. It is always written as a literal.
        Entries.Add(StringDecoder2.GetString(1580665465), new ShapeElement2(StringDecoder2.GetString(1580665465), 1024f, StringDecoder2.GetString(1580856451)));
        Entries.Add(StringDecoder2.GetString(1580565523), new ShapeElement2(StringDecoder2.GetString(1580565523), 0f, StringDecoder2.GetString(1580857237)));
        Entries.Add(StringDecoder2.GetString(1580565547), new ShapeElement2(StringDecoder2.GetString(1580565547), 0f, StringDecoder2.GetString(1580857003)));
        Entries.Add(StringDecoder2.GetString(1580565539), new ShapeElement2(StringDecoder2.GetString(1580565539), 569f, StringDecoder2.GetString(1580855743)));
        Entries.Add(StringDecoder2.GetString(1580707625), new ShapeElement2(StringDecoder2.GetString(1580707625), 0f, StringDecoder2.GetString(1580855509)));
        Entries.Add(StringDecoder2.GetString(1580719636), new ShapeElement2(StringDecoder2.GetString(1580719636), 0f, StringDecoder2.GetString(1580855889)));
        // 455 is used here, on the next record, two records later, and again by three consecutive
        // records near the end. It is always a literal.
        Entries.Add(StringDecoder2.GetString(1580674416), new ShapeElement2(StringDecoder2.GetString(1580674416), 455f, StringDecoder2.GetString(1580855938)));
        Entries.Add(StringDecoder2.GetString(1580565563), new ShapeElement2(StringDecoder2.GetString(1580565563), 455f, StringDecoder2.GetString(1580858688)));
        Entries.Add(StringDecoder2.GetString(1580711327), new ShapeElement2(StringDecoder2.GetString(1580711327), 1024f, StringDecoder2.GetString(1580858856)));
        Entries.Add(StringDecoder2.GetString(1580665441), new ShapeElement2(StringDecoder2.GetString(1580665441), 455f, StringDecoder2.GetString(1580858447)));
        Entries.Add(StringDecoder2.GetString(1580711584), new ShapeElement2(StringDecoder2.GetString(1580711584), 1706f, StringDecoder2.GetString(1580858473)));
        // Four records in a row pass 0 here.
        Entries.Add(StringDecoder2.GetString(1580711603), new ShapeElement2(StringDecoder2.GetString(1580711603), 0f, StringDecoder2.GetString(1580859151)));
        Entries.Add(StringDecoder2.GetString(1580717662), new ShapeElement2(StringDecoder2.GetString(1580717662), 0f, StringDecoder2.GetString(1580859313)));
        Entries.Add(StringDecoder2.GetString(1580716535), new ShapeElement2(StringDecoder2.GetString(1580716535), 0f, StringDecoder2.GetString(1580857676)));
        Entries.Add(StringDecoder2.GetString(1580565555), new ShapeElement2(StringDecoder2.GetString(1580565555), 0f, StringDecoder2.GetString(1580857451)));
        Entries.Add(StringDecoder2.GetString(1580717644), new ShapeElement2(StringDecoder2.GetString(1580717644), 682f, StringDecoder2.GetString(1580858233)));
        Entries.Add(StringDecoder2.GetString(1580565707), new ShapeElement2(StringDecoder2.GetString(1580565707), 1024f, StringDecoder2.GetString(1580858248)));
        // Many of the records around here alternate between 569, 0, 1024 and 1479, with no pattern
        // that the code relies on.
        Entries.Add(StringDecoder2.GetString(1580719090), new ShapeElement2(StringDecoder2.GetString(1580719090), 569f, StringDecoder2.GetString(1580844488)));
        Entries.Add(StringDecoder2.GetString(1580674482), new ShapeElement2(StringDecoder2.GetString(1580674482), 0f, StringDecoder2.GetString(1580844134)));
        Entries.Add(StringDecoder2.GetString(1580717684), new ShapeElement2(StringDecoder2.GetString(1580717684), 1024f, StringDecoder2.GetString(1580844221)));
        Entries.Add(StringDecoder2.GetString(1580719115), new ShapeElement2(StringDecoder2.GetString(1580719115), 1479f, StringDecoder2.GetString(1580844811)));
        Entries.Add(StringDecoder2.GetString(1580719855), new ShapeElement2(StringDecoder2.GetString(1580719855), 1024f, StringDecoder2.GetString(1580844955)));
        Entries.Add(StringDecoder2.GetString(1580719866), new ShapeElement2(StringDecoder2.GetString(1580719866), 1024f, StringDecoder2.GetString(1580844567)));
        Entries.Add(StringDecoder2.GetString(1580565699), new ShapeElement2(StringDecoder2.GetString(1580565699), 1024f, StringDecoder2.GetString(1580843361)));
        // This record passes 684, not the 682 used by most nearby records. The number reaches
        // ShapeElement2 exactly as written, and nothing here rounds it.
        Entries.Add(StringDecoder2.GetString(1580711842), new ShapeElement2(StringDecoder2.GetString(1580711842), 684f, StringDecoder2.GetString(1580843480)));
        // 532 is used here and once more a few records later.
        Entries.Add(StringDecoder2.GetString(1580589739), new ShapeElement2(StringDecoder2.GetString(1580589739), 532f, StringDecoder2.GetString(1580843185)));
        Entries.Add(StringDecoder2.GetString(1580711058), new ShapeElement2(StringDecoder2.GetString(1580711058), 684f, StringDecoder2.GetString(1580843884)));
        Entries.Add(StringDecoder2.GetString(1580267961), new ShapeElement2(StringDecoder2.GetString(1580267961), 1196f, StringDecoder2.GetString(1580843712)));
        // From this point the key identifiers and third-argument identifiers of each record are
        // close together numerically. The code does not depend on that, because each identifier is
        // simply passed to GetString.
        Entries.Add(StringDecoder2.GetString(1580846354), new ShapeElement2(StringDecoder2.GetString(1580846354), 682f, StringDecoder2.GetString(1580846369)));
        // Four records in a row pass 0 as their float.
        Entries.Add(StringDecoder2.GetString(1580846581), new ShapeElement2(StringDecoder2.GetString(1580846581), 0f, StringDecoder2.GetString(1580846472)));
        Entries.Add(StringDecoder2.GetString(1580846850), new ShapeElement2(StringDecoder2.GetString(1580846850), 0f, StringDecoder2.GetString(1580846865)));
        Entries.Add(StringDecoder2.GetString(1580845436), new ShapeElement2(StringDecoder2.GetString(1580845436), 0f, StringDecoder2.GetString(1580845427)));
        Entries.Add(StringDecoder2.GetString(1580845101), new ShapeElement2(StringDecoder2.GetString(1580845101), 0f, StringDecoder2.GetString(1580845088)));
        Entries.Add(StringDecoder2.GetString(1580845892), new ShapeElement2(StringDecoder2.GetString(1580845892), 532f, StringDecoder2.GetString(1580845915)));
        Entries.Add(StringDecoder2.GetString(1580845854), new ShapeElement2(StringDecoder2.GetString(1580845854), 0f, StringDecoder2.GetString(1580845869)));
        Entries.Add(StringDecoder2.GetString(1580848574), new ShapeElement2(StringDecoder2.GetString(1580848574), 682f, StringDecoder2.GetString(1580848205)));
        // 1509 is used here and once more a few records later.
        Entries.Add(StringDecoder2.GetString(1580848243), new ShapeElement2(StringDecoder2.GetString(1580848243), 1509f, StringDecoder2.GetString(1580848134)));
        Entries.Add(StringDecoder2.GetString(1580848761), new ShapeElement2(StringDecoder2.GetString(1580848761), 758f, StringDecoder2.GetString(1580848652)));
        Entries.Add(StringDecoder2.GetString(1580847490), new ShapeElement2(StringDecoder2.GetString(1580847490), 0f, StringDecoder2.GetString(1580847505)));
        Entries.Add(StringDecoder2.GetString(1580847216), new ShapeElement2(StringDecoder2.GetString(1580847216), 1196f, StringDecoder2.GetString(1580847111)));
        // This record reuses the third-argument identifier and the 682 float of an earlier record,
        // so both store the same decoded third string.
        Entries.Add(StringDecoder2.GetString(1580847160), new ShapeElement2(StringDecoder2.GetString(1580847160), 682f, StringDecoder2.GetString(1580830532)));
        Entries.Add(StringDecoder2.GetString(1580847311), new ShapeElement2(StringDecoder2.GetString(1580847311), 1509f, StringDecoder2.GetString(1580847298)));
        // 1131, 819, 1124 and 1180 appear within the next few records. Only 1124 is used
        // elsewhere, near the end.
        Entries.Add(StringDecoder2.GetString(1580847666), new ShapeElement2(StringDecoder2.GetString(1580847666), 1131f, StringDecoder2.GetString(1580847809)));
        Entries.Add(StringDecoder2.GetString(1580847868), new ShapeElement2(StringDecoder2.GetString(1580847868), 819f, StringDecoder2.GetString(1580847859)));
        Entries.Add(StringDecoder2.GetString(1580850656), new ShapeElement2(StringDecoder2.GetString(1580850656), 1124f, StringDecoder2.GetString(1580850679)));
        Entries.Add(StringDecoder2.GetString(1580850266), new ShapeElement2(StringDecoder2.GetString(1580850266), 682f, StringDecoder2.GetString(1580850281)));
        Entries.Add(StringDecoder2.GetString(1580851034), new ShapeElement2(StringDecoder2.GetString(1580851034), 682f, StringDecoder2.GetString(1580851049)));
        Entries.Add(StringDecoder2.GetString(1580850880), new ShapeElement2(StringDecoder2.GetString(1580850880), 682f, StringDecoder2.GetString(1580850903)));
        Entries.Add(StringDecoder2.GetString(1580850827), new ShapeElement2(StringDecoder2.GetString(1580850827), 1180f, StringDecoder2.GetString(1580850846)));
        // 1100 and 748 each appear only once, on this record and four records later.
        Entries.Add(StringDecoder2.GetString(1580849621), new ShapeElement2(StringDecoder2.GetString(1580849621), 1100f, StringDecoder2.GetString(1580849640)));
        Entries.Add(StringDecoder2.GetString(1580849258), new ShapeElement2(StringDecoder2.GetString(1580849258), 682f, StringDecoder2.GetString(1580849273)));
        Entries.Add(StringDecoder2.GetString(1580849179), new ShapeElement2(StringDecoder2.GetString(1580849179), 682f, StringDecoder2.GetString(1580849198)));
        Entries.Add(StringDecoder2.GetString(1580850011), new ShapeElement2(StringDecoder2.GetString(1580850011), 682f, StringDecoder2.GetString(1580850030)));
        Entries.Add(StringDecoder2.GetString(1580849983), new ShapeElement2(StringDecoder2.GetString(1580849983), 748f, StringDecoder2.GetString(1580849970)));
        Entries.Add(StringDecoder2.GetString(1580849705), new ShapeElement2(StringDecoder2.GetString(1580849705), 0f, StringDecoder2.GetString(1580849724)));
        // Three records in a row pass 1708.
        Entries.Add(StringDecoder2.GetString(1580849815), new ShapeElement2(StringDecoder2.GetString(1580849815), 1708f, StringDecoder2.GetString(1580849834)));
        Entries.Add(StringDecoder2.GetString(1580803581), new ShapeElement2(StringDecoder2.GetString(1580803581), 1708f, StringDecoder2.GetString(1580803568)));
        Entries.Add(StringDecoder2.GetString(1580803950), new ShapeElement2(StringDecoder2.GetString(1580803950), 1708f, StringDecoder2.GetString(1580803965)));
        Entries.Add(StringDecoder2.GetString(1580802379), new ShapeElement2(StringDecoder2.GetString(1580802379), 1251f, StringDecoder2.GetString(1580802398)));
        // Here begins a run of records that pass 1366. The run is interrupted only by one 2048 and
        // one 1479 before it ends.
        Entries.Add(StringDecoder2.GetString(1580802059), new ShapeElement2(StringDecoder2.GetString(1580802059), 1366f, StringDecoder2.GetString(1580802078)));
        Entries.Add(StringDecoder2.GetString(1580802211), new ShapeElement2(StringDecoder2.GetString(1580802211), 1366f, StringDecoder2.GetString(1580802230)));
        Entries.Add(StringDecoder2.GetString(1580803026), new ShapeElement2(StringDecoder2.GetString(1580803026), 1366f, StringDecoder2.GetString(1580803041)));
        Entries.Add(StringDecoder2.GetString(1580802602), new ShapeElement2(StringDecoder2.GetString(1580802602), 1366f, StringDecoder2.GetString(1580802617)));
        Entries.Add(StringDecoder2.GetString(1580805607), new ShapeElement2(StringDecoder2.GetString(1580805607), 1366f, StringDecoder2.GetString(1580805626)));
        Entries.Add(StringDecoder2.GetString(1580805155), new ShapeElement2(StringDecoder2.GetString(1580805155), 1366f, StringDecoder2.GetString(1580805174)));
        // The float 2048 is the same number as aolt, but it is a separate literal. Changing aolt
        // at the top does not change what this record receives, and the same holds for every other
        // 2048 record below.
        Entries.Add(StringDecoder2.GetString(1580806024), new ShapeElement2(StringDecoder2.GetString(1580806024), 2048f, StringDecoder2.GetString(1580806047)));
        Entries.Add(StringDecoder2.GetString(1580805639), new ShapeElement2(StringDecoder2.GetString(1580805639), 1479f, StringDecoder2.GetString(1580805658)));
        Entries.Add(StringDecoder2.GetString(1580804194), new ShapeElement2(StringDecoder2.GetString(1580804194), 1366f, StringDecoder2.GetString(1580804209)));
        Entries.Add(StringDecoder2.GetString(1580804332), new ShapeElement2(StringDecoder2.GetString(1580804332), 1366f, StringDecoder2.GetString(1580804323)));
        Entries.Add(StringDecoder2.GetString(1580804945), new ShapeElement2(StringDecoder2.GetString(1580804945), 1366f, StringDecoder2.GetString(1580804964)));
        Entries.Add(StringDecoder2.GetString(1580805091), new ShapeElement2(StringDecoder2.GetString(1580805091), 1366f, StringDecoder2.GetString(1580805110)));
        // Four records in a row pass 569.
        Entries.Add(StringDecoder2.GetString(1580804721), new ShapeElement2(StringDecoder2.GetString(1580804721), 569f, StringDecoder2.GetString(1580804612)));
        Entries.Add(StringDecoder2.GetString(1580804811), new ShapeElement2(StringDecoder2.GetString(1580804811), 569f, StringDecoder2.GetString(1580804830)));
        Entries.Add(StringDecoder2.GetString(1580804759), new ShapeElement2(StringDecoder2.GetString(1580804759), 569f, StringDecoder2.GetString(1580804778)));
        Entries.Add(StringDecoder2.GetString(1580807432), new ShapeElement2(StringDecoder2.GetString(1580807432), 569f, StringDecoder2.GetString(1580807455)));
        // From here to the next block, every record passes either 1479 or 1593, except one record
        // with 1196.
        Entries.Add(StringDecoder2.GetString(1580807655), new ShapeElement2(StringDecoder2.GetString(1580807655), 1479f, StringDecoder2.GetString(1580807674)));
        Entries.Add(StringDecoder2.GetString(1580807313), new ShapeElement2(StringDecoder2.GetString(1580807313), 1479f, StringDecoder2.GetString(1580807332)));
        Entries.Add(StringDecoder2.GetString(1580808103), new ShapeElement2(StringDecoder2.GetString(1580808103), 1593f, StringDecoder2.GetString(1580808122)));
        Entries.Add(StringDecoder2.GetString(1580806519), new ShapeElement2(StringDecoder2.GetString(1580806519), 1593f, StringDecoder2.GetString(1580806410)));
        Entries.Add(StringDecoder2.GetString(1580806366), new ShapeElement2(StringDecoder2.GetString(1580806366), 1593f, StringDecoder2.GetString(1580806381)));
        Entries.Add(StringDecoder2.GetString(1580806734), new ShapeElement2(StringDecoder2.GetString(1580806734), 1593f, StringDecoder2.GetString(1580806749)));
        Entries.Add(StringDecoder2.GetString(1580809632), new ShapeElement2(StringDecoder2.GetString(1580809632), 1593f, StringDecoder2.GetString(1580809655)));
        // This 1196 record is the only break in the run of 1479 and 1593 records around it.
        Entries.Add(StringDecoder2.GetString(1580810004), new ShapeElement2(StringDecoder2.GetString(1580810004), 1196f, StringDecoder2.GetString(1580810027)));
        Entries.Add(StringDecoder2.GetString(1580810132), new ShapeElement2(StringDecoder2.GetString(1580810132), 1593f, StringDecoder2.GetString(1580810155)));
        Entries.Add(StringDecoder2.GetString(1580808657), new ShapeElement2(StringDecoder2.GetString(1580808657), 1479f, StringDecoder2.GetString(1580808676)));
        Entries.Add(StringDecoder2.GetString(1580808247), new ShapeElement2(StringDecoder2.GetString(1580808247), 1479f, StringDecoder2.GetString(1580808394)));
        Entries.Add(StringDecoder2.GetString(1580809004), new ShapeElement2(StringDecoder2.GetString(1580809004), 1479f, StringDecoder2.GetString(1580808995)));
        Entries.Add(StringDecoder2.GetString(1580808722), new ShapeElement2(StringDecoder2.GetString(1580808722), 1479f, StringDecoder2.GetString(1580808737)));
        // Two 1366 records and one 1251 record come before a run of 0 records.
        Entries.Add(StringDecoder2.GetString(1580795156), new ShapeElement2(StringDecoder2.GetString(1580795156), 1366f, StringDecoder2.GetString(1580795179)));
        Entries.Add(StringDecoder2.GetString(1580795302), new ShapeElement2(StringDecoder2.GetString(1580795302), 1366f, StringDecoder2.GetString(1580795317)));
        Entries.Add(StringDecoder2.GetString(1580795013), new ShapeElement2(StringDecoder2.GetString(1580795013), 1251f, StringDecoder2.GetString(1580795032)));
        // Six records in a row pass 0 as their float.
        Entries.Add(StringDecoder2.GetString(1580795607), new ShapeElement2(StringDecoder2.GetString(1580795607), 0f, StringDecoder2.GetString(1580795626)));
        Entries.Add(StringDecoder2.GetString(1580794090), new ShapeElement2(StringDecoder2.GetString(1580794090), 0f, StringDecoder2.GetString(1580794105)));
        Entries.Add(StringDecoder2.GetString(1580794608), new ShapeElement2(StringDecoder2.GetString(1580794608), 0f, StringDecoder2.GetString(1580794503)));
        Entries.Add(StringDecoder2.GetString(1580797095), new ShapeElement2(StringDecoder2.GetString(1580797095), 0f, StringDecoder2.GetString(1580797114)));
        Entries.Add(StringDecoder2.GetString(1580796380), new ShapeElement2(StringDecoder2.GetString(1580796380), 0f, StringDecoder2.GetString(1580796371)));
        Entries.Add(StringDecoder2.GetString(1580796919), new ShapeElement2(StringDecoder2.GetString(1580796919), 0f, StringDecoder2.GetString(1580796810)));
        // 1821 is used here and once more near the top of the table.
        Entries.Add(StringDecoder2.GetString(1580799032), new ShapeElement2(StringDecoder2.GetString(1580799032), 1821f, StringDecoder2.GetString(1580799183)));
        Entries.Add(StringDecoder2.GetString(1580798311), new ShapeElement2(StringDecoder2.GetString(1580798311), 1024f, StringDecoder2.GetString(1580798330)));
        // Four records in a row pass 0, followed by four records that pass 569.
        Entries.Add(StringDecoder2.GetString(1580798112), new ShapeElement2(StringDecoder2.GetString(1580798112), 0f, StringDecoder2.GetString(1580798135)));
        Entries.Add(StringDecoder2.GetString(1580798575), new ShapeElement2(StringDecoder2.GetString(1580798575), 0f, StringDecoder2.GetString(1580798562)));
        Entries.Add(StringDecoder2.GetString(1580801325), new ShapeElement2(StringDecoder2.GetString(1580801325), 0f, StringDecoder2.GetString(1580801312)));
        Entries.Add(StringDecoder2.GetString(1580801272), new ShapeElement2(StringDecoder2.GetString(1580801272), 0f, StringDecoder2.GetString(1580801167)));
        Entries.Add(StringDecoder2.GetString(1580801611), new ShapeElement2(StringDecoder2.GetString(1580801611), 569f, StringDecoder2.GetString(1580801630)));
        Entries.Add(StringDecoder2.GetString(1580801565), new ShapeElement2(StringDecoder2.GetString(1580801565), 569f, StringDecoder2.GetString(1580801552)));
        Entries.Add(StringDecoder2.GetString(1580801769), new ShapeElement2(StringDecoder2.GetString(1580801769), 569f, StringDecoder2.GetString(1580801788)));
        Entries.Add(StringDecoder2.GetString(1580800322), new ShapeElement2(StringDecoder2.GetString(1580800322), 569f, StringDecoder2.GetString(1580800337)));
        // Seven records in a row pass 0. This is the longest run of zeros after the first one.
        Entries.Add(StringDecoder2.GetString(1580800313), new ShapeElement2(StringDecoder2.GetString(1580800313), 0f, StringDecoder2.GetString(1580800460)));
        Entries.Add(StringDecoder2.GetString(1580800177), new ShapeElement2(StringDecoder2.GetString(1580800177), 0f, StringDecoder2.GetString(1580800836)));
        Entries.Add(StringDecoder2.GetString(1580800567), new ShapeElement2(StringDecoder2.GetString(1580800567), 0f, StringDecoder2.GetString(1580800714)));
        Entries.Add(StringDecoder2.GetString(1580819941), new ShapeElement2(StringDecoder2.GetString(1580819941), 0f, StringDecoder2.GetString(1580819960)));
        Entries.Add(StringDecoder2.GetString(1580819602), new ShapeElement2(StringDecoder2.GetString(1580819602), 0f, StringDecoder2.GetString(1580819617)));
        Entries.Add(StringDecoder2.GetString(1580820064), new ShapeElement2(StringDecoder2.GetString(1580820064), 0f, StringDecoder2.GetString(1580820087)));
        Entries.Add(StringDecoder2.GetString(1580818872), new ShapeElement2(StringDecoder2.GetString(1580818872), 0f, StringDecoder2.GetString(1580818511)));
        // 1124 and 1251 appear here between two runs of 0 records.
        Entries.Add(StringDecoder2.GetString(1580819314), new ShapeElement2(StringDecoder2.GetString(1580819314), 1124f, StringDecoder2.GetString(1580819201)));
        Entries.Add(StringDecoder2.GetString(1580819438), new ShapeElement2(StringDecoder2.GetString(1580819438), 1251f, StringDecoder2.GetString(1580819453)));
        // Four more records in a row pass 0.
        Entries.Add(StringDecoder2.GetString(1580821861), new ShapeElement2(StringDecoder2.GetString(1580821861), 0f, StringDecoder2.GetString(1580821880)));
        Entries.Add(StringDecoder2.GetString(1580821595), new ShapeElement2(StringDecoder2.GetString(1580821595), 0f, StringDecoder2.GetString(1580821614)));
        Entries.Add(StringDecoder2.GetString(1580822336), new ShapeElement2(StringDecoder2.GetString(1580822336), 0f, StringDecoder2.GetString(1580822359)));
        Entries.Add(StringDecoder2.GetString(1580822097), new ShapeElement2(StringDecoder2.GetString(1580822097), 0f, StringDecoder2.GetString(1580822116)));
        // Records with 1024 alternate with 0 and 569 records here.
        Entries.Add(StringDecoder2.GetString(1580820843), new ShapeElement2(StringDecoder2.GetString(1580820843), 1024f, StringDecoder2.GetString(1580820862)));
        Entries.Add(StringDecoder2.GetString(1580820583), new ShapeElement2(StringDecoder2.GetString(1580820583), 0f, StringDecoder2.GetString(1580820602)));
        Entries.Add(StringDecoder2.GetString(1580821295), new ShapeElement2(StringDecoder2.GetString(1580821295), 1024f, StringDecoder2.GetString(1580821282)));
        Entries.Add(StringDecoder2.GetString(1580821047), new ShapeElement2(StringDecoder2.GetString(1580821047), 569f, StringDecoder2.GetString(1580821189)));
        // Another literal 2048. It is independent of aolt, like the other records with this value.
        Entries.Add(StringDecoder2.GetString(1580821223), new ShapeElement2(StringDecoder2.GetString(1580821223), 2048f, StringDecoder2.GetString(1580821237)));
        // This is the second and last record that passes 1933.
        Entries.Add(StringDecoder2.GetString(1580823974), new ShapeElement2(StringDecoder2.GetString(1580823974), 1933f, StringDecoder2.GetString(1580823988)));
        Entries.Add(StringDecoder2.GetString(1580824133), new ShapeElement2(StringDecoder2.GetString(1580824133), 1366f, StringDecoder2.GetString(1580824155)));
        // Three records in a row pass 682, followed by a single 0 record.
        Entries.Add(StringDecoder2.GetString(1580824291), new ShapeElement2(StringDecoder2.GetString(1580824291), 682f, StringDecoder2.GetString(1580824305)));
        Entries.Add(StringDecoder2.GetString(1580824243), new ShapeElement2(StringDecoder2.GetString(1580824243), 682f, StringDecoder2.GetString(1580822849)));
        Entries.Add(StringDecoder2.GetString(1580822928), new ShapeElement2(StringDecoder2.GetString(1580822928), 682f, StringDecoder2.GetString(1580822950)));
        Entries.Add(StringDecoder2.GetString(1580822763), new ShapeElement2(StringDecoder2.GetString(1580822763), 0f, StringDecoder2.GetString(1580822776)));
        // 2048 appears again as a literal, followed by three records in a row that pass 455.
        Entries.Add(StringDecoder2.GetString(1580822677), new ShapeElement2(StringDecoder2.GetString(1580822677), 2048f, StringDecoder2.GetString(1580822698)));
        Entries.Add(StringDecoder2.GetString(1580823364), new ShapeElement2(StringDecoder2.GetString(1580823364), 455f, StringDecoder2.GetString(1580823381)));
        Entries.Add(StringDecoder2.GetString(1580823348), new ShapeElement2(StringDecoder2.GetString(1580823348), 455f, StringDecoder2.GetString(1580823493)));
        Entries.Add(StringDecoder2.GetString(1580823466), new ShapeElement2(StringDecoder2.GetString(1580823466), 455f, StringDecoder2.GetString(1580823483)));
        // Three records in a row pass 682, followed by 717, a value no other record uses.
        Entries.Add(StringDecoder2.GetString(1580823064), new ShapeElement2(StringDecoder2.GetString(1580823064), 682f, StringDecoder2.GetString(1580823081)));
        Entries.Add(StringDecoder2.GetString(1580823201), new ShapeElement2(StringDecoder2.GetString(1580823201), 682f, StringDecoder2.GetString(1580823222)));
        Entries.Add(StringDecoder2.GetString(1580825908), new ShapeElement2(StringDecoder2.GetString(1580825908), 682f, StringDecoder2.GetString(1580826053)));
        Entries.Add(StringDecoder2.GetString(1580825673), new ShapeElement2(StringDecoder2.GetString(1580825673), 717f, StringDecoder2.GetString(1580825694)));
        // Another literal 2048 record, surrounded by 682 records.
        Entries.Add(StringDecoder2.GetString(1580825795), new ShapeElement2(StringDecoder2.GetString(1580825795), 2048f, StringDecoder2.GetString(1580825808)));
        Entries.Add(StringDecoder2.GetString(1580825789), new ShapeElement2(StringDecoder2.GetString(1580825789), 682f, StringDecoder2.GetString(1580825778)));
        Entries.Add(StringDecoder2.GetString(1580826495), new ShapeElement2(StringDecoder2.GetString(1580826495), 682f, StringDecoder2.GetString(1580826380)));
        Entries.Add(StringDecoder2.GetString(1580826417), new ShapeElement2(StringDecoder2.GetString(1580826417), 0f, StringDecoder2.GetString(1580826566)));
        // This is the last 2048 literal in the table. It is followed by 1060, a value no other
        // record uses.
        Entries.Add(StringDecoder2.GetString(1580826272), new ShapeElement2(StringDecoder2.GetString(1580826272), 2048f, StringDecoder2.GetString(1580826289)));
        Entries.Add(StringDecoder2.GetString(1580825029), new ShapeElement2(StringDecoder2.GetString(1580825029), 1060f, StringDecoder2.GetString(1580825050)));
        // Two records in a row pass 1024.
        Entries.Add(StringDecoder2.GetString(1580825073), new ShapeElement2(StringDecoder2.GetString(1580825073), 1024f, StringDecoder2.GetString(1580824966)));
        Entries.Add(StringDecoder2.GetString(1580824797), new ShapeElement2(StringDecoder2.GetString(1580824797), 1024f, StringDecoder2.GetString(1580824786)));
        // The last two records both pass 1593.
        Entries.Add(StringDecoder2.GetString(1580825349), new ShapeElement2(StringDecoder2.GetString(1580825349), 1593f, StringDecoder2.GetString(1580825370)));
        // This is the 220th and final Add call. If a new record reused a key identifier, the same
        // key would be added twice, and whether that throws or overwrites depends on the type of
        // Entries.
        Entries.Add(StringDecoder2.GetString(1580825122), new ShapeElement2(StringDecoder2.GetString(1580825122), 1593f, StringDecoder2.GetString(1580825139)));
    }
}
