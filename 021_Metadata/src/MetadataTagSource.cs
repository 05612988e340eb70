/*
 * Lists the property descriptors for one metadata tag set as a lazily run sequence of 192 entries.
 * The first 96 entries describe each tag by its numeric id, typed as RawTagType.Short. The second
 * 96 describe the same tags again under names looked up through StringTable.GetTagName, typed as
 * MetadataPropertyType.Integer. Each named entry reuses, in the same order, the interpreter class
 * given to its numeric counterpart, so both views of a tag turn a stored value into the same text.
 * Every entry is built with PropertyAccessLevels.Update. Nothing is cached: each enumeration
 * builds fresh descriptors and fresh interpreter objects.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;

/// <summary>
/// Being sealed and internal, the class cannot be subclassed and is visible only inside its own
/// assembly. It keeps no fields, so everything it reports comes from the iterator below, and
/// instances carry no state that could drift apart.
/// </summary>
internal sealed class MetadataTagSource : RawTagCollection {
    /// <summary>
    /// This is an iterator method, so no descriptor is built when it is called; each MoveNext runs
    /// the body only up to the next yield. A consumer that stops after the third item never
    /// constructs the interpreters for the rest. Enumerating twice runs the whole body twice and
    /// yields distinct objects, so code comparing descriptors by reference across two passes will
    /// not find matches. The order of the yields is the order consumers see, and the second half
    /// depends on matching the first half position for position.
    /// </summary>
    public override IEnumerator<PropertyDescriptor> GetEnumerator() {
        // CreateInterpretedTag is not declared in this class, so it comes from RawTagCollection.
        // Each call passes the numeric tag id, the raw storage type, the access level and a new
        // interpreter object that owns the value-to-text mapping for that one tag. Ids 257 through
        // 276 run without gaps over the next twenty calls. As a traced case, the first element a
        // foreach receives is this descriptor for id 257, and element 96 (zero-based) is its named
        // twin near the end of the file.
        yield return CreateInterpretedTag(257u, RawTagType.Short, PropertyAccessLevels.Update, new SmallIntNameTable());
        yield return CreateInterpretedTag(258u, RawTagType.Short, PropertyAccessLevels.Update, new ModeNameTable());
        yield return CreateInterpretedTag(259u, RawTagType.Short, PropertyAccessLevels.Update, new TagId259Interpreter());
        // Every raw entry passes the same RawTagType.Short and PropertyAccessLevels.Update. Only
        // the id and the interpreter vary from line to line, so a tag that needs a different
        // storage type or access level has to be written out with those arguments changed rather
        // than copied from a neighbour.
        yield return CreateInterpretedTag(260u, RawTagType.Short, PropertyAccessLevels.Update, new ModeNames());
        yield return CreateInterpretedTag(261u, RawTagType.Short, PropertyAccessLevels.Update, new ConstantTableB());
        yield return CreateInterpretedTag(262u, RawTagType.Short, PropertyAccessLevels.Update, new TagId262Interpreter());
        yield return CreateInterpretedTag(263u, RawTagType.Short, PropertyAccessLevels.Update, new KindNames());
        yield return CreateInterpretedTag(264u, RawTagType.Short, PropertyAccessLevels.Update, new TagId264Interpreter());
        yield return CreateInterpretedTag(265u, RawTagType.Short, PropertyAccessLevels.Update, new TypeNames());
        yield return CreateInterpretedTag(266u, RawTagType.Short, PropertyAccessLevels.Update, new StringTableF());
        yield return CreateInterpretedTag(267u, RawTagType.Short, PropertyAccessLevels.Update, new TagId267Interpreter());
        yield return CreateInterpretedTag(268u, RawTagType.Short, PropertyAccessLevels.Update, new StringTableC());
        yield return CreateInterpretedTag(269u, RawTagType.Short, PropertyAccessLevels.Update, new TwoStateLabels());
        yield return CreateInterpretedTag(270u, RawTagType.Short, PropertyAccessLevels.Update, new StateNameTable());
        yield return CreateInterpretedTag(271u, RawTagType.Short, PropertyAccessLevels.Update, new ErrorMessages());
        yield return CreateInterpretedTag(272u, RawTagType.Short, PropertyAccessLevels.Update, new TextTableFive());
        yield return CreateInterpretedTag(273u, RawTagType.Short, PropertyAccessLevels.Update, new TagId273Interpreter());
        yield return CreateInterpretedTag(274u, RawTagType.Short, PropertyAccessLevels.Update, new TagId274Interpreter());
        yield return CreateInterpretedTag(275u, RawTagType.Short, PropertyAccessLevels.Update, new DirectionMessages());
        // This closes the first block of ids at 276. The next call jumps to 513, so no descriptor
        // in this method carries an id between 277 and 512.
        yield return CreateInterpretedTag(276u, RawTagType.Short, PropertyAccessLevels.Update, new FlagsValueInterpreter());
        // Ids 513 through 516 form a block of four. Each interpreter class here is used once in
        // the raw half and once more in the named half, and never for a second numeric id.
        yield return CreateInterpretedTag(513u, RawTagType.Short, PropertyAccessLevels.Update, new SecondLabelMap());
        yield return CreateInterpretedTag(514u, RawTagType.Short, PropertyAccessLevels.Update, new TagId514Interpreter());
        yield return CreateInterpretedTag(515u, RawTagType.Short, PropertyAccessLevels.Update, new BinaryLabelTable());
        yield return CreateInterpretedTag(516u, RawTagType.Short, PropertyAccessLevels.Update, new StatusLabelTable());
        // Ids 772 through 774 form a block of three, and no descriptor here covers 771. A lookup
        // by id 771 against this collection would therefore find nothing, and the same holds for
        // every id this method never yields.
        yield return CreateInterpretedTag(772u, RawTagType.Short, PropertyAccessLevels.Update, new SecondLabelTable());
        yield return CreateInterpretedTag(773u, RawTagType.Short, PropertyAccessLevels.Update, new TextTableThree());
        yield return CreateInterpretedTag(774u, RawTagType.Short, PropertyAccessLevels.Update, new OrderNameTable());
        // Ids 1031 through 1035 form a block of five.
        yield return CreateInterpretedTag(1031u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1031Interpreter());
        yield return CreateInterpretedTag(1032u, RawTagType.Short, PropertyAccessLevels.Update, new ZeroOneNameTable());
        yield return CreateInterpretedTag(1033u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1033Interpreter());
        yield return CreateInterpretedTag(1034u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1034Interpreter());
        yield return CreateInterpretedTag(1035u, RawTagType.Short, PropertyAccessLevels.Update, new SecondaryLabels());
        // This starts the largest block, 1281 through 1310, with twenty-eight entries. Two values
        // inside that span, 1296 and 1304, are never yielded, so the block is not contiguous even
        // though most neighbours differ by one.
        yield return CreateInterpretedTag(1281u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1281Interpreter());
        yield return CreateInterpretedTag(1282u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1282Interpreter());
        yield return CreateInterpretedTag(1283u, RawTagType.Short, PropertyAccessLevels.Update, new StatusMessages2());
        yield return CreateInterpretedTag(1284u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1284Interpreter());
        yield return CreateInterpretedTag(1285u, RawTagType.Short, PropertyAccessLevels.Update, new ValueNameMap());
        yield return CreateInterpretedTag(1286u, RawTagType.Short, PropertyAccessLevels.Update, new TagNameTable2());
        yield return CreateInterpretedTag(1287u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1287Interpreter());
        yield return CreateInterpretedTag(1288u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1288Interpreter());
        yield return CreateInterpretedTag(1289u, RawTagType.Short, PropertyAccessLevels.Update, new SixCodeNameTable());
        yield return CreateInterpretedTag(1290u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1290Interpreter());
        yield return CreateInterpretedTag(1291u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1291Interpreter());
        yield return CreateInterpretedTag(1292u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1292Interpreter());
        yield return CreateInterpretedTag(1293u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1293Interpreter());
        yield return CreateInterpretedTag(1294u, RawTagType.Short, PropertyAccessLevels.Update, new StringTableE());
        yield return CreateInterpretedTag(1295u, RawTagType.Short, PropertyAccessLevels.Update, new StatusLabels());
        // Id 1309 is yielded here, between 1295 and 1297, and 1310 follows 1308 further down.
        // Output order therefore follows this listing rather than ascending id order, and a
        // consumer that needs sorted ids must sort them itself. Moving this line would also move
        // its named twin's partner, because the named half pairs with the raw half by position.
        yield return CreateInterpretedTag(1309u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1309Interpreter());
        yield return CreateInterpretedTag(1297u, RawTagType.Short, PropertyAccessLevels.Update, new LevelNames());
        yield return CreateInterpretedTag(1298u, RawTagType.Short, PropertyAccessLevels.Update, new LabelTableTwo());
        yield return CreateInterpretedTag(1299u, RawTagType.Short, PropertyAccessLevels.Update, new LabelNameTable());
        yield return CreateInterpretedTag(1300u, RawTagType.Short, PropertyAccessLevels.Update, new TwoCodeMessages());
        yield return CreateInterpretedTag(1301u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1301Interpreter());
        yield return CreateInterpretedTag(1302u, RawTagType.Short, PropertyAccessLevels.Update, new PairedNameTable());
        // After 1303 the next id is 1305, which matches the gap at 1304 within this block.
        yield return CreateInterpretedTag(1303u, RawTagType.Short, PropertyAccessLevels.Update, new IntKeyLabelMap());
        yield return CreateInterpretedTag(1305u, RawTagType.Short, PropertyAccessLevels.Update, new ResultMessages());
        yield return CreateInterpretedTag(1306u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1306Interpreter());
        yield return CreateInterpretedTag(1307u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1307Interpreter());
        yield return CreateInterpretedTag(1308u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1308Interpreter());
        // Id 1310 ends the block. Counting from 1281, the entries between this line and the start
        // of the block are the twenty-eight raw descriptors in this range, 1309 included.
        yield return CreateInterpretedTag(1310u, RawTagType.Short, PropertyAccessLevels.Update, new StatusCodeNames());
        // Ids 1551 through 1554 form a block of four.
        yield return CreateInterpretedTag(1551u, RawTagType.Short, PropertyAccessLevels.Update, new ModeNameMap2());
        yield return CreateInterpretedTag(1552u, RawTagType.Short, PropertyAccessLevels.Update, new StringTableSmall());
        yield return CreateInterpretedTag(1553u, RawTagType.Short, PropertyAccessLevels.Update, new ShortStatusTextLookup());
        yield return CreateInterpretedTag(1554u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1554Interpreter());
        // Ids 1793 through 1813 form the next block, twenty entries long. The value 1804 is
        // skipped, so 1805 follows 1803 directly.
        yield return CreateInterpretedTag(1793u, RawTagType.Short, PropertyAccessLevels.Update, new ValueRangeInterpreter());
        yield return CreateInterpretedTag(1794u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1794Interpreter());
        yield return CreateInterpretedTag(1795u, RawTagType.Short, PropertyAccessLevels.Update, new CodeLabelTable());
        yield return CreateInterpretedTag(1796u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1796Interpreter());
        yield return CreateInterpretedTag(1797u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1797Interpreter());
        yield return CreateInterpretedTag(1798u, RawTagType.Short, PropertyAccessLevels.Update, new ModeLabelTable());
        yield return CreateInterpretedTag(1799u, RawTagType.Short, PropertyAccessLevels.Update, new FlagNameMap());
        yield return CreateInterpretedTag(1800u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1800Interpreter());
        yield return CreateInterpretedTag(1801u, RawTagType.Short, PropertyAccessLevels.Update, new IndexedNameTable2());
        yield return CreateInterpretedTag(1802u, RawTagType.Short, PropertyAccessLevels.Update, new TwoValueTexts());
        yield return CreateInterpretedTag(1803u, RawTagType.Short, PropertyAccessLevels.Update, new CodeNameTable2());
        // This is the first entry after the skipped 1804.
        yield return CreateInterpretedTag(1805u, RawTagType.Short, PropertyAccessLevels.Update, new ConstantTableC());
        yield return CreateInterpretedTag(1806u, RawTagType.Short, PropertyAccessLevels.Update, new ToggleLabelTable());
        yield return CreateInterpretedTag(1807u, RawTagType.Short, PropertyAccessLevels.Update, new MessageTableB());
        yield return CreateInterpretedTag(1808u, RawTagType.Short, PropertyAccessLevels.Update, new TextTableSix());
        yield return CreateInterpretedTag(1809u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1809Interpreter());
        yield return CreateInterpretedTag(1810u, RawTagType.Short, PropertyAccessLevels.Update, new TagId1810Interpreter());
        yield return CreateInterpretedTag(1811u, RawTagType.Short, PropertyAccessLevels.Update, new BinaryFlagNames2());
        yield return CreateInterpretedTag(1812u, RawTagType.Short, PropertyAccessLevels.Update, new CodeLabelTable3());
        // This ends the 1793 block at 1813. The next block begins at 2059.
        yield return CreateInterpretedTag(1813u, RawTagType.Short, PropertyAccessLevels.Update, new ImageResourceFlagNames());
        // Ids 2059 through 2070 form the last numeric block, twelve entries with no gaps. Together
        // the eight blocks give 20 + 4 + 3 + 5 + 28 + 4 + 20 + 12 = 96 raw descriptors.
        yield return CreateInterpretedTag(2059u, RawTagType.Short, PropertyAccessLevels.Update, new TagId2059Interpreter());
        yield return CreateInterpretedTag(2060u, RawTagType.Short, PropertyAccessLevels.Update, new InvertedBinaryFlagNames());
        yield return CreateInterpretedTag(2061u, RawTagType.Short, PropertyAccessLevels.Update, new TagId2061Interpreter());
        yield return CreateInterpretedTag(2062u, RawTagType.Short, PropertyAccessLevels.Update, new StatusLabels3());
        yield return CreateInterpretedTag(2063u, RawTagType.Short, PropertyAccessLevels.Update, new PageTextTableOne());
        yield return CreateInterpretedTag(2064u, RawTagType.Short, PropertyAccessLevels.Update, new ModeTable());
        yield return CreateInterpretedTag(2065u, RawTagType.Short, PropertyAccessLevels.Update, new LabelTable2());
        yield return CreateInterpretedTag(2066u, RawTagType.Short, PropertyAccessLevels.Update, new WarningMessages());
        yield return CreateInterpretedTag(2067u, RawTagType.Short, PropertyAccessLevels.Update, new SmallCodeLabels());
        yield return CreateInterpretedTag(2068u, RawTagType.Short, PropertyAccessLevels.Update, new SecondLabelMap2());
        yield return CreateInterpretedTag(2069u, RawTagType.Short, PropertyAccessLevels.Update, new OptionLabels());
        // This is the last raw descriptor. Everything after it repeats the same ninety-six
        // interpreter classes in the same order, keyed by name instead of id.
        yield return CreateInterpretedTag(2070u, RawTagType.Short, PropertyAccessLevels.Update, new TagId2070Interpreter());
        // The named half starts here. Each entry builds a PropertyDescriptor directly instead of
        // calling CreateInterpretedTag. Its name comes from StringTable.GetTagName, given an
        // integer key, and its type is MetadataPropertyType.Integer. The key is an opaque argument
        // to GetTagName; it cannot be worked out from the tag id beside it. A new entry needs a
        // key that StringTable itself supplies. The interpreter is again a fresh instance, so this
        // descriptor and the raw id 257 descriptor share a class but never an object.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302226), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new SmallIntNameTable());
        // The keys passed to GetTagName do not rise in step with the tag ids. This key is lower
        // than the one above, while the partner ids go up from 257 to 258. Editing one side
        // therefore gives no safe way to infer the key for the other side.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302598), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ModeNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302639), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId259Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302683), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ModeNames());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302663), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ConstantTableB());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302705), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId262Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302692), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new KindNames());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302721), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId264Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302771), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TypeNames());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302805), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StringTableF());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302847), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId267Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302818), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StringTableC());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302858), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TwoStateLabels());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302902), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StateNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302934), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ErrorMessages());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302973), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TextTableFive());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302949), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId273Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302989), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId274Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303022), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new DirectionMessages());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303059), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new FlagsValueInterpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303091), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new SecondLabelMap());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303124), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId514Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303160), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new BinaryLabelTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303196), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StatusLabelTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303232), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new SecondLabelTable());
        // This pairs with id 773 by position. Its key lies outside the run of neighbouring keys,
        // another sign that keys must be taken as given rather than computed.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302415), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TextTableThree());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303213), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new OrderNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301215), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1031Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301188), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ZeroOneNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301220), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1033Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301249), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1034Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301290), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new SecondaryLabels());
        // This entry pairs with raw id 1281, the start of the large block. Index 136 - 104 = 32
        // here equals index 40 - 8 = 32 in the raw half. That offset of ninety-six holds for every
        // pair in the file.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510297398), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1281Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302533), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1282Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301363), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StatusMessages2());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301398), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1284Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301434), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ValueNameMap());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302558), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagNameTable2());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301414), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1287Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301454), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1288Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301489), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new SixCodeNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302526), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1290Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301529), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1291Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510297603), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1292Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301508), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1293Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510297440), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StringTableE());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301548), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StatusLabels());
        // This twin of raw id 1309 sits in the same slot as its partner, between the entries for
        // 1295 and 1297. Keeping it here preserves the positional pairing: element 47 of the
        // sequence is raw 1309, and element 143 is this named entry.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510297635), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1309Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301577), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new LevelNames());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301624), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new LabelTableTwo());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301653), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new LabelNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301686), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TwoCodeMessages());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301727), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1301Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301758), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new PairedNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301789), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new IntKeyLabelMap());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301795), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ResultMessages());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301827), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1306Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301860), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1307Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301893), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1308Interpreter());
        // This pairs with raw id 1310, the last entry of the large block. The next entry pairs
        // with 1551.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301932), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StatusCodeNames());
        // Named entries for the 1551 block follow, four in all, in the same order as the raw
        // block.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302357), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ModeNameMap2());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510301962), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StringTableSmall());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302000), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ShortStatusTextLookup());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302034), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1554Interpreter());
        // Named entries for the 1793 block start here, twenty in all, and follow the raw order
        // including the skipped 1804.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302075), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ValueRangeInterpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302055), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1794Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302092), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new CodeLabelTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302122), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1796Interpreter());
        // Like every entry in this half, this one relies on StringTable.GetTagName to return the
        // name. What that call does for a key it does not recognise is decided inside StringTable,
        // not in this method.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510304227), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1797Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302158), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ModeLabelTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302198), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new FlagNameMap());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300185), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1800Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300223), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new IndexedNameTable2());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300194), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TwoValueTexts());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300225), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new CodeNameTable2());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300309), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ConstantTableC());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300350), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ToggleLabelTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300328), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new MessageTableB());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300368), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TextTableSix());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300402), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1809Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300434), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId1810Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300476), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new BinaryFlagNames2());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300452), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new CodeLabelTable3());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300543), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ImageResourceFlagNames());
        // Named entries for the 2059 block start here, twelve in all, and this entry pairs with
        // raw id 2059.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510304104), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId2059Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300524), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new InvertedBinaryFlagNames());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300566), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId2061Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300608), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StatusLabels3());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300577), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new PageTextTableOne());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300615), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ModeTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300648), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new LabelTable2());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300682), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new WarningMessages());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300721), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new SmallCodeLabels());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300762), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new SecondLabelMap2());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300798), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new OptionLabels());
        // This is the final yield, twin of raw id 2070. When it returns, the iterator ends, and a
        // consumer that counted the sequence sees exactly 192 descriptors. Any tag added to one
        // half without adding its twin at the same position in the other would break the rule that
        // the two halves line up one for one.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510300775), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagId2070Interpreter());
    }
}
