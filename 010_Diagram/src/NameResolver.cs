/*
 * Hands out stable generated names for fonts, image contents and arbitrary strings, each qualified
 * by the site id, with caches so a repeated input gets the same name. Font names come from a GUID
 * built from a string hash of the font plus a numeric value, cached per font key, and each font's
 * character map is cached under that name. Image contents are interned, hashed together with their
 * crop settings and stored as ResolvedEntry objects with sequentially numbered names. Pending
 * resource references are only collected here and returned through GetPendingEntries.
 */
using System;
using System.Text;
using System.Collections;
internal abstract class NameResolver{

private int m_contentid=0;
private int m_currid = 0;

private readonly string siteId;
private readonly StringBuilder stringBuilder = new StringBuilder();

private readonly Hashtable contentCache = new Hashtable();
private readonly Hashtable bytesCache = new Hashtable();
private readonly EntryMap archive = new EntryMap();
private readonly Hashtable idProvider = new Hashtable();
private readonly Hashtable guidNameLookup = new Hashtable();
private RecordInfo errorReporter = new RecordInfo();
private ArrayList pendingEntries = new ArrayList();

protected NameResolver(string siteId) {
this.siteId = siteId;
}

internal virtual string ResolveName(FontFace context) {
string outName = BuildName(context,false);
return outName;
}

internal virtual ResolvedEntry ResolveEntry(byte[] bytes,ImageCrop meta) {
// InternBytes keys on the array's GetHashCode, which is reference-based for arrays, so only the
// same array instance reuses a converted copy.
bytes = InternBytes(bytes);
// The key combines the bytes with the crop settings, so one image with two different crops yields
// two entries.
int shaId = ImageCrop.ComputeHash(bytes,meta);
ResolvedEntry content = (ResolvedEntry)this.contentCache[shaId];
if (content == null) {

// Cropping happens only on a cache miss, and the entry's name and format info are derived from the
// cropped bytes.
if (meta != null && meta.HasCrop()) {
using(PixelImage file = meta.CropImage(bytes)) {
bytes = ImageBytes.ToBytes(file);
}
}

content = new ResolvedEntry(BuildContentName(bytes),ImageFormatDetector.GetImageInfo(bytes),bytes);
this.contentCache[shaId] = content;
}
return content;
}

[ConditionalWrite(true)]
internal virtual void Reset() {
}

/// <summary>
/// Returns an encoded name that will consistently map to the argument. The 
/// resource does not have to exist.
/// </summary>
internal string GetAlias(string name) {
string outName = (string) guidNameLookup[name];
if (outName != null) return outName;
// The counter advances only when a new name is made, so GetAlias("a"), GetAlias("b"),
// GetAlias("a") format 0, 1 and 0.
outName = string.Format(StringTable.GetString2(-231349819),m_currid++);
guidNameLookup[name] = outName;
return outName;
}

/// <summary>
/// Returns the name with only those characters kept that the character map of the font accepts.
/// </summary>
internal string FilterName(FontFace context,string name,bool handle_extn) {
CharMapper charset = GetCharMapper(context,handle_extn);
// The shared builder is cleared first so text from an earlier call is not carried over.
stringBuilder.Length = 0;
for(int i = 0; i < name.Length; i++) {
// A character is kept only when wef returns a non-negative value; if none pass, the result is an
// empty string.
if (charset.wef(name[i]) >= 0) {
stringBuilder.Append(name[i]);
}
}
return stringBuilder.ToString();
}

internal void AddEntry(bor entry,string name) {
pendingEntries.Add(new ResourceReference(entry,name));
}

private byte[] InternBytes(byte[] bytes) {
int keycode = bytes.GetHashCode();
byte[] target = (byte[]) bytesCache[keycode];
if (target == null) {
target = ImageBytes.ToBytes(bytes);
bytesCache[keycode] = target;
}
return target;
}

private CharMapper GetCharMapper(FontFace node,bool handle_extn) {
// Maps are cached under the font's generated name, so every call for one font shares one map.
string idName = BuildName(node,handle_extn);
CharMapper charset = (CharMapper) archive[idName];
if (charset == null) {
charset = new CharMapper(node,false);
archive[idName] = charset;
}
return charset;
}

private string BuildContentName(byte[] data) {
ImageFormat2 code = ImageFormatDetector.DetectFormat(data);
// Content ids start at 1 because NextContentId pre-increments.
string ilName = string.Format(StringTable.GetString2(-231349808),NextContentId(),ImageFormatDetector.GetMimeType(code));
return Qualify(ilName);
}

private string BuildName(FontFace node, bool handle_extn) {

// The cache is keyed on sfh() alone, so the first call for a font fixes its name and later calls
// return it whatever handle_extn is.
string outStr = idProvider[node.sfh()] as string;
if (outStr != null) return outStr;

// Only the first 8 of the 16 GUID bytes are filled from the hash and the sei() value; the rest
// stay zero.
byte[] ilb = new byte[16];
DataConversionHelper.WriteInt32ToBytes(create_int(node.sec()),ilb,0);
DataConversionHelper.WriteInt32ToBytes((int)node.sei(),ilb,4);

int firstdot;
string gstring;
Guid hasher = new Guid(ilb);
gstring = StringTable.GetString2(-231349853);
// With handle_extn, everything after the first dot of seg() replaces the default suffix, e.g.
// "a.b.c" gives "b.c"; with no dot the default stays.
if (handle_extn) {
firstdot = node.seg().IndexOf('.');
if(firstdot != -1) {
gstring = node.seg().Substring(firstdot+1);
}
}
string ibuffer = hasher.ToString(StringTable.GetString2(-231421462));
outStr = Qualify(string.Format(StringTable.GetString2(-231348330),ibuffer,gstring));

// Add cannot meet a duplicate here because the early return above already handled a known key.
idProvider.Add((object) node.sfh(),(object) outStr);

return outStr;
}

private string Qualify(string name) {
return PathUtility.JoinWithSeparator(this.siteId,name);
}

/// <summary>
/// Hashes a string in blocks of four characters into an integer.
/// </summary>
/// <param name="value">the string to hash</param>
/// <returns>value in integer form</returns>
private static int create_int(string value) {
// Two running values start from the same seed; an empty string skips the loop and returns the seed
// combination directly.
int s0 = 0x15051505;
int s1 = s0;
int i = 0;
for (int remaining = value.Length; remaining > 0; remaining -= 4) {
int byteA = value[i];

int byteB = 0;
if (remaining > 1) {
byteB = value[i+1];
}

int byteC = 0;
if (remaining > 2) {
byteC = value[i+2];
}

int byteD = 0;
if (remaining > 3) {
byteD = value[i+3];
}

// Each pair of chars is packed with the second char in the high 16 bits; e.g. "ab" gives high = 98
// * 65536 + 97 = 6422625.
int high = byteB;
high <<= 16;
high += byteA;
int low = byteD;
low <<= 16;
low += byteC;

s0 = ((s0 << 5) + s0 + (s0 >> 27)) ^ high;

// With two or fewer chars left, only s0 takes the block, so for "ab" s1 keeps its seed; with three
// left, s1 still mixes in the third char.
if (remaining <= 2) {
break;
}

s1 = ((s1 << 5) + s1 + (s1 >> 27)) ^ low;

i += 4;
}

// The sum and product wrap around in the default unchecked context rather than throwing.
return s0 + (s1*1566083941);
}

private int NextContentId() {
return ++m_contentid;
}

internal RecordInfo GetOptions(){
return errorReporter;
}

internal void SetOptions(RecordInfo receipt){
errorReporter = receipt;
}

internal EntryMap GetCharMaps() {
return archive;
}
internal ArrayList GetPendingEntries() {
return pendingEntries;
}
protected Hashtable GetCacheByHash() {
return contentCache;
}
}
