/// <summary>
/// Holds the properties of one font, fills them from a dyf record, and exposes them as a title
/// attribute and a list of named child entries. LoadFromRecord copies the name, panose bytes,
/// charset, family, pitch, a six-part signature and the title. When a resolver and a matching
/// storage are supplied, it also reads embedded data and stores the two strings the resolver
/// returns. The Build methods read whatever state is set when they are called, so calling them
/// before LoadFromRecord yields null values for most entries.
/// </summary>
internal sealed class FontEntry : ElementBase5 {
    private string name;
    private byte[] panose;
    private lkm charset;
    private otn family = new otn();
    private kaa notTrueType;
    private mqi pitch = new mqi();
    private blz signature;
    private string title;
    private ssf embedding;
    public FontEntry() {
    }
    public string GetTitle() {
        return title;
    }
    public void SetTitle(string value) {
        title = value;
    }
    public string GetName() {
        return name;
    }
    public void SetName(string value) {
        name = value;
    }
    internal void LoadFromRecord(dyf record, aaem resolver, nos storage) {
        // An empty or null name in the record leaves the current name unchanged, and on a fresh
        // instance that name is null.
        if (record.bafr() != null && record.bafr().Length > 0) {
            name = record.bafr();
        }
        panose = record.bafm().fwku();
        charset = new lkm(record.bafk());
        // Family kinds that are not listed fall to the default case and leave the family object as
        // constructed.
        switch (record.bafh().cayy()) {
        default:
            break;
        case ibx.ibz.Decorative:
            family.dsya(otn.WfontFamilyType.Decorative);
            break;
        case ibx.ibz.Modern:
            family.dsya(otn.WfontFamilyType.Modern);
            break;
        case ibx.ibz.Roman:
            family.dsya(otn.WfontFamilyType.Roman);
            break;
        case ibx.ibz.Swiss:
            family.dsya(otn.WfontFamilyType.Swiss);
            break;
        case ibx.ibz.Script:
            family.dsya(otn.WfontFamilyType.Script);
            break;
        case ibx.ibz.DontCare:
            family.dsya(otn.WfontFamilyType.Auto);
            break;
        }
        // The flag is stored inverted: when cayw() returns true, the kaa is built from false.
        notTrueType = new kaa(!record.bafh().cayw());
        switch (record.bafh().cayu()) {
        default:
            break;
        case ibx.iby.Default:
            pitch.dfco(mqi.WpitchEltType.Default);
            break;
        case ibx.iby.Fixed:
            pitch.dfco(mqi.WpitchEltType.Fixed);
            break;
        case ibx.iby.Variable:
            pitch.dfco(mqi.WpitchEltType.Variable);
            break;
        }
        // The six signature parts read at offsets 0, 4, 8, 12, 16 and 20, so bafn() must supply at
        // least 24 bytes in all.
        signature = new blz();
        // BitConverter.ToUInt32 needs at least four bytes from each offset, reads them in machine
        // byte order, and throws on a shorter array.
        signature.anpv(new heo(System.BitConverter.ToUInt32(record.bafn(), 0)));
        signature.anpx(new heo(System.BitConverter.ToUInt32(record.bafn(), 4)));
        signature.anpz(new heo(System.BitConverter.ToUInt32(record.bafn(), 8)));
        signature.anqb(new heo(System.BitConverter.ToUInt32(record.bafn(), 12)));
        signature.anqd(new heo(System.BitConverter.ToUInt32(record.bafn(), 16)));
        signature.anqf(new heo(System.BitConverter.ToUInt32(record.bafn(), 20)));
        title = record.bafp();
        // Titles longer than 31 characters keep only their first 31, so a 40-character title keeps
        // characters 0 to 30. This runs before the resolver call below, so the resolver sees the
        // shortened title. bafp() must not return null, because its Length is read.
        if (title.Length > 31) {
            title = title.Substring(0, 31);
        }
        // Embedded data is read only when four things hold: both resolver and storage are given,
        // storage.dkyx() is exactly 4294967295, and its dkyo stream exists. Otherwise embedding
        // stays null.
        if (resolver != null && storage != null && storage.dkyx() == 4294967295L && storage.dkyo != null) {
            embedding = new ssf();
            // The stream is rewound because the two header values are read from its start,
            // whatever position earlier readers left it at.
            storage.dkyo.Position = 0L;
            System.IO.BinaryReader reader = new System.IO.BinaryReader(storage.dkyo);
            uint total = reader.ReadUInt32();
            uint length = reader.ReadUInt32();
            // The payload is the last length bytes that end at offset total. With total 100 and
            // length 40, reading starts at byte 60 and takes 40 bytes. The BinaryReader is not
            // disposed, so the storage stream stays open.
            reader.BaseStream.Position = (long)(total - length);
            byte[] data = reader.ReadBytes((int)length);
            resolver.gprl(title, data, out string first, out string second);
            embedding.epka(first);
            embedding.epjy(second);
        }
    }
    /// <summary>
    /// Returns a single attribute that pairs a string-table key with the stored, possibly
    /// truncated, title.
    /// </summary>
    public TextAttribute[] BuildTitleEntries() {
        TextAttribute[] entries = new TextAttribute[1];
        entries[0] = new TextAttribute(StringTable.bjbg(391521014), title);
        return entries;
    }
    /// <summary>
    /// Entries are added in a fixed order, and only the panose entry is dropped when its value is
    /// null. All the other entries appear even when their fields are null, such as embedding when
    /// no embedded data was read.
    /// </summary>
    public ChildNode[] BuildFontEntries() {
        System.Collections.Generic.List<ChildNode> entries = new System.Collections.Generic.List<ChildNode>();
        entries.Add(new ChildNode(StringTable.bjbg(391542792), name));
        if (panose != null) {
            entries.Add(new ChildNode(StringTable.bjbg(391542810), (ElementBase5)new cyz(panose)));
        }
        entries.Add(new ChildNode(StringTable.bjbg(391533435), (ElementBase5)charset));
        entries.Add(new ChildNode(StringTable.bjbg(391520357), (ElementBase5)family));
        entries.Add(new ChildNode(StringTable.bjbg(391542804), (ElementBase5)notTrueType));
        entries.Add(new ChildNode(StringTable.bjbg(391542842), (ElementBase5)pitch));
        entries.Add(new ChildNode(StringTable.bjbg(391542838), (ElementBase5)signature));
        entries.Add(new ChildNode(StringTable.bjbg(391542860), (ElementBase5)embedding));
        return entries.ToArray();
    }
}
