/*
 * Resolves glyph names for the current cell of a ScriptSession, and links names with character
 * codes 0–255, glyph indices and name indices. Name indices 0 through 390 come from a predefined
 * table that is filled once. Higher indices, up to 390 plus the string index count, are read as
 * ASCII slices of the engine's string index. Three IntRegistry caches (name to code, name to
 * glyph, name to name index) are built lazily under double-checked locks. Whenever a RegisterName
 * overload writes a new code, glyph and name assignment into the cell's encoding and charset
 * arrays, these caches are updated to match.
 */
using System;
using System.Text;
/// <summary>
/// The session is the only source of charset, encoding, glyph and string-index data, so every
/// lookup reflects whichever cell is current when it runs. The three IntRegistry fields start as
/// null and are filled on first use. codeLock guards the code map, namesLock guards the predefined
/// table, and indexLock is shared by the name-to-glyph map and the name-to-index map.
/// </summary>
internal sealed class NameTable7:IObjectTable,IResourceProvider2
{private ScriptSession session;private IntRegistry codeIndexMap;private IntRegistry longIndexMap;private IntRegistry allIndexMap;private string[] predefinedNames;private object namesLock=new object();private object indexLock=new object();private object codeLock=new object();internal NameTable7(ScriptSession session)
{this.session=session;}
/// <summary>
/// Accepts only LabelValue2 glyphs. Their text is turned into a code by
/// CharacterClassifier2.ParseCode. Because of the as-cast, a null glyph or any other GlyphInfo type
/// falls through and returns 0.
/// </summary>
public uint FindId(GlyphInfo glyph)
{LabelValue2 resourceName=glyph as LabelValue2;
if(resourceName!=null)
return CharacterClassifier2.GetInstance().ParseCode(resourceName.GetText());
return 0u;}
/// <summary>
/// Remapping is not offered by this table; the call always throws NotSupportedException.
/// </summary>
public void Remap(uint oldIndex,uint newIndex)
{throw new NotSupportedException();}
/// <summary>
/// CountDigits gives the number of text forms to try for the code, and FormatCode(code, i) builds
/// form i. For example, a count of 2 tries FormatCode(code, 0) and then FormatCode(code, 1). The
/// first form found as a key in the code map with a non-zero value is returned as a LabelValue2. A
/// stored value of 0 counts as absent here, so a name mapped only to code 0 is never returned. When
/// no form matches, the shared empty label is returned.
/// </summary>
public GlyphInfo GetGlyphForCode(uint code)
{
for(int count=CharacterClassifier2.GetInstance().CountDigits(code),i=0;i<count;i++)
{string text=CharacterClassifier2.GetInstance().FormatCode(code,i);
// GetCodeIndexMap builds the map only on the first call, so fetching it on every pass of the loop
// does not rebuild it.
IntRegistry map=GetCodeIndexMap();if(map.ContainsKey(text))
{if(map[text]!=0)
return new LabelValue2(text);}}
return LabelValue2.GetEmptyInstance();}
/// <summary>
/// index is unsigned, so the single upper-bound check against the NameToGlyph length covers the
/// whole range. Any index past the end yields SymbolKey(0) rather than an exception.
/// </summary>
public GlyphInfo Lookup(uint index)
{if(index<session.GetCurrentCell().GetCharset().GetNameToGlyph().Length)
return new SymbolKey(session.GetCurrentCell().GetCharset().GetNameToGlyph()[(int)index]);
return new SymbolKey(0u);}
public GlyphInfo Register(TableSpec spec,uint index)
{throw new NotSupportedException();}
/// <summary>
/// Double-checked lazy build of a name-to-code map. The first null test skips the lock once the map
/// exists. The second test stops a thread that waited on codeLock from building it again. The map
/// is filled in a local and assigned to the field only at the end, so the field is never set to a
/// map that is still being filled.
/// </summary>
public IntRegistry GetCodeIndexMap()
{if(codeIndexMap==null)
{lock(codeLock)
{if(codeIndexMap==null)
{IntRegistry map=new IntRegistry();
// Every code 0..255 is visited. When several codes share a name, only the first is kept, so the
// lowest code wins. For example, if codes 32 and 160 both resolve to the same name, the map holds
// 32.
for(int code=0;code<256;code++)
{int nameIndex=session.GetCurrentCell().GetEncoding().CodeToName[code];
string key=GetNameAt(nameIndex);if(!map.ContainsKey(key))
{map.Add(key,code);}}
codeIndexMap=map;}}}
return codeIndexMap;}
/// <summary>
/// Maps each name to the first glyph whose GlyphToName entry equals that name's index. Names with
/// no glyph get no entry. The scan costs one pass over GlyphToName for each name index. It uses the
/// same double-checked pattern as GetCodeIndexMap, but locks indexLock.
/// </summary>
public IntRegistry GetLongIndexMap()
{if(longIndexMap==null)
{lock(indexLock)
{if(longIndexMap==null)
{IntRegistry map=new IntRegistry();
// The bound is inclusive: indices 0..390 are the predefined names and 391..390+count are the
// string-index names, which gives 391+count names in total.
for(int index=0;index<=390+session.GetEngineRef().GetStringIndex().GetCount();index++)
{string key=GetNameAt(index);
// The inner loop stops at the first matching glyph, so a name index shared by several glyphs maps
// to the lowest one.
for(ushort glyph=0;glyph<session.GetCurrentCell().GetCharset().GetGlyphToName().Length;glyph++)
{if(session.GetCurrentCell().GetCharset().GetGlyphToName()[glyph]==index)
{map.Add(key,glyph);break;}}}
longIndexMap=map;}}}
return longIndexMap;}
/// <summary>
/// Maps every name, predefined and string-index, to its name index. The indexer assignment lets a
/// repeated name overwrite the earlier one, so the highest index wins. The code map keeps the first
/// code instead. This map shares indexLock with the name-to-glyph map.
/// </summary>
public IntRegistry GetAllIndexMap()
{if(allIndexMap==null)
{lock(indexLock)
{if(allIndexMap==null)
{IntRegistry map=new IntRegistry();
for(int index=0;index<=390+session.GetEngineRef().GetStringIndex().GetCount();index++)
{string key=GetNameAt(index);map[key]=index;}
allIndexMap=map;}}}
return allIndexMap;}
/// <summary>
/// Index 0..390 reads the predefined table. Index 391..390+count reads string-index entry
/// index-391, whose start and length select ASCII bytes from the shared data buffer. For example,
/// index 391 reads entry 0 and index 395 reads entry 4. Anything above that range throws
/// InvalidSeriesException with OutOfRange, passing the index and the highest valid index. A
/// negative index reaches the predefined array access and fails there.
/// </summary>
public string GetNameAt(int index)
{
int startIndex,length;string result;if(index>390)
{if(index>390+session.GetEngineRef().GetStringIndex().GetCount())
throw ExceptionHelper2.CreateException(typeof(InvalidSeriesException),ErrorInfo5.Create(ErrorCodes3.OutOfRange.GetCode(),ErrorCodes3.OutOfRange.GetMessage(),new object[]{index,390+session.GetEngineRef().GetStringIndex().GetCount()}));session.GetEngineRef().GetStringIndex().GetRange(index-390-1,out startIndex,out length);result=Encoding.ASCII.GetString(session.GetEngineRef().GetStringIndex().GetData(),startIndex,length);}else
{result=GetPredefinedNames()[index];}return result;}
/// <summary>
/// The glyph for the code is written into CodeToGlyph before any name work. The name comes from the
/// one-argument FormatCode, unlike GetGlyphForCode, which tries several forms.
/// </summary>
internal void RegisterName(uint glyphIndex,uint code)
{ValidateRange(glyphIndex,code);session.GetCurrentCell().GetEncoding().CodeToGlyph[(int)code]=(ushort)glyphIndex;string name=CharacterClassifier2.GetInstance().FormatCode(code);
UpdateName(name,(ushort)glyphIndex,code);}
/// <summary>
/// Same as the overload above, except that the caller supplies the name instead of deriving it from
/// the code. ValidateRange runs first, so a bad code or glyph leaves the encoding untouched.
/// </summary>
internal void RegisterName(uint glyphIndex,uint code,string name)
{ValidateRange(glyphIndex,code);
// The last overload also takes the name index from the caller, so the name is not looked up or
// allocated. It goes to the four-argument UpdateName.
session.GetCurrentCell().GetEncoding().CodeToGlyph[(int)code]=(ushort)glyphIndex;UpdateName(name,(ushort)glyphIndex,code);}internal void RegisterName(uint glyphIndex,uint code,string name,ushort nameIndex)
{ValidateRange(glyphIndex,code);session.GetCurrentCell().GetEncoding().CodeToGlyph[(int)code]=(ushort)glyphIndex;
// If the name is already known, its existing name index links the glyph and the code in
// NameToGlyph, GlyphToName and CodeToName, and the code and glyph maps are then Set. Otherwise
// PdfUtils.FindNameIndex supplies an index, the same three arrays are written, and the name is
// added to all three maps. Both paths end with session.BeginUpdate.
UpdateName(name,(ushort)glyphIndex,code,nameIndex);}private void UpdateName(string name,ushort glyphIndex,uint code)
{ushort nameIndex;
// Calling GetAllIndexMap here builds the map if needed, so the allIndexMap field read directly on
// the next line is never null.
if(GetAllIndexMap().ContainsKey(name))
{nameIndex=(ushort)allIndexMap[name];session.GetCurrentCell().GetCharset().GetNameToGlyph()[nameIndex]=glyphIndex;session.GetCurrentCell().GetCharset().GetGlyphToName()[glyphIndex]=nameIndex;session.GetCurrentCell().GetEncoding().CodeToName[(int)code]=nameIndex;GetCodeIndexMap().Set(name,(int)code);
GetLongIndexMap().Set(name,glyphIndex);
// For a name not yet known, the record level is set to Level.None before PdfUtils.FindNameIndex
// supplies the name index. The result is narrowed to ushort to fit the charset arrays.
session.BeginUpdate();return;}session.GetRecord().SetLevel(Level.None);nameIndex=(ushort)PdfUtils.FindNameIndex(session,name);session.GetCurrentCell().GetCharset().GetNameToGlyph()[nameIndex]=glyphIndex;session.GetCurrentCell().GetCharset().GetGlyphToName()[glyphIndex]=nameIndex;session.GetCurrentCell().GetEncoding().CodeToName[(int)code]=nameIndex;GetAllIndexMap().Add(name,nameIndex);
// Add is used on this path, where the known-name path uses Set, because the name was absent from
// the all-index map.
GetLongIndexMap().Add(name,glyphIndex);
GetCodeIndexMap().Add(name,(int)code);session.BeginUpdate();}
/// <summary>
/// The caller's nameIndex takes priority. A known name whose stored index differs is overwritten,
/// so later GetAllIndexMap lookups agree with the arrays written next.
/// </summary>
private void UpdateName(string name,ushort glyphIndex,uint code,ushort nameIndex)
{if(GetAllIndexMap().ContainsKey(name))
{if(allIndexMap[name]!=nameIndex)
allIndexMap[name]=nameIndex;
// The three array writes keep name-to-glyph, glyph-to-name and code-to-name consistent for this
// one assignment, before the code and glyph maps are Set to match.
session.GetCurrentCell().GetCharset().GetNameToGlyph()[nameIndex]=glyphIndex;session.GetCurrentCell().GetCharset().GetGlyphToName()[glyphIndex]=nameIndex;session.GetCurrentCell().GetEncoding().CodeToName[(int)code]=nameIndex;GetCodeIndexMap().Set(name,(int)code);
GetLongIndexMap().Set(name,glyphIndex);session.BeginUpdate();return;}
// For a name not yet known, this path adds entries to the three maps and then calls BeginUpdate,
// as the other paths do.
GetAllIndexMap().Add(name,nameIndex);
GetLongIndexMap().Add(name,glyphIndex);
GetCodeIndexMap().Add(name,(int)code);session.BeginUpdate();}
/// <summary>
/// The code must be 0..255, the size of the encoding arrays. A larger code throws TruncatedData
/// carrying the code. The glyph must be at least 1 and below the glyph data count, so glyph 0 is
/// always rejected. For example, with 10 glyphs, 1..9 pass. A failure throws UnsupportedLayout with
/// the bounds 1 and count-1.
/// </summary>
private void ValidateRange(uint glyphIndex,uint code)
{if(code>255u)
throw ExceptionHelper2.CreateException(typeof(InvalidSeriesException),ErrorInfo5.Create(ErrorCodes3.TruncatedData.GetCode(),ErrorCodes3.TruncatedData.GetMessage(),new object[]{code}));if(glyphIndex==0||glyphIndex>=session.GetCurrentCell().GetGlyphData().GetCount())
throw ExceptionHelper2.CreateException(typeof(InvalidSeriesException),ErrorInfo5.Create(ErrorCodes3.UnsupportedLayout.GetCode(),ErrorCodes3.UnsupportedLayout.GetMessage(),new object[]{1,session.GetCurrentCell().GetGlyphData().GetCount()-1}));}
 /// <summary>
 /// Lazily fills the 391-slot predefined table under namesLock, with the same double-checked shape
 /// as the index maps. The array is assigned to the field only after FillPredefinedNames returns,
 /// so the field is never set to a partly filled table.
 /// </summary>
 protected string[] GetPredefinedNames()
{if(predefinedNames==null){lock(namesLock){if(predefinedNames==null)
{string[] names=new string[391];
FillPredefinedNames(names);predefinedNames=names;}}}return predefinedNames;}
/// <summary>
/// Each slot from 0 through 390 gets the string that StringDecoder2.DecodeString returns for its
/// own integer argument. The slot number is the name index that GetNameAt returns it for.
/// </summary>
private void FillPredefinedNames(string[] names)
{names[0]=StringDecoder2.DecodeString(1580668227);
names[1]=StringDecoder2.DecodeString(1580719199);names[2]=StringDecoder2.DecodeString(1580579714);names[3]=StringDecoder2.DecodeString(1580579729);names[4]=StringDecoder2.DecodeString(1580579750);names[5]=StringDecoder2.DecodeString(1580579761);
names[6]=StringDecoder2.DecodeString(1580579396);names[7]=StringDecoder2.DecodeString(1580579418);names[8]=StringDecoder2.DecodeString(1580579434);names[9]=StringDecoder2.DecodeString(1580579445);
names[10]=StringDecoder2.DecodeString(1580579333);names[11]=StringDecoder2.DecodeString(1580579348);names[12]=StringDecoder2.DecodeString(1580579365);names[13]=StringDecoder2.DecodeString(1580579390);names[14]=StringDecoder2.DecodeString(1580671622);names[15]=StringDecoder2.DecodeString(1580579378);
names[16]=StringDecoder2.DecodeString(1580579521);names[17]=StringDecoder2.DecodeString(1580579541);names[18]=StringDecoder2.DecodeString(1580579566);names[19]=StringDecoder2.DecodeString(1580579552);names[20]=StringDecoder2.DecodeString(1580579578);names[21]=StringDecoder2.DecodeString(1580579470);
names[22]=StringDecoder2.DecodeString(1580579459);names[23]=StringDecoder2.DecodeString(1580579476);names[24]=StringDecoder2.DecodeString(1580579502);names[25]=StringDecoder2.DecodeString(1580579490);
names[26]=StringDecoder2.DecodeString(1580579510);names[27]=StringDecoder2.DecodeString(1580565835);names[28]=StringDecoder2.DecodeString(1580565855);names[29]=StringDecoder2.DecodeString(1580565871);names[30]=StringDecoder2.DecodeString(1580565856);names[31]=StringDecoder2.DecodeString(1580565876);
names[32]=StringDecoder2.DecodeString(1580565770);names[33]=StringDecoder2.DecodeString(1580565787);names[34]=StringDecoder2.DecodeString(1580727373);names[35]=StringDecoder2.DecodeString(1580727562);
names[36]=StringDecoder2.DecodeString(1580565778);names[37]=StringDecoder2.DecodeString(1580717241);names[38]=StringDecoder2.DecodeString(1580565802);names[39]=StringDecoder2.DecodeString(1580565794);names[40]=StringDecoder2.DecodeString(1580565818);names[41]=StringDecoder2.DecodeString(1580565810);
names[42]=StringDecoder2.DecodeString(1580727643);names[43]=StringDecoder2.DecodeString(1580565962);names[44]=StringDecoder2.DecodeString(1580565954);names[45]=StringDecoder2.DecodeString(1580565978);names[46]=StringDecoder2.DecodeString(1580565970);names[47]=StringDecoder2.DecodeString(1580565994);
names[48]=StringDecoder2.DecodeString(1580565986);names[49]=StringDecoder2.DecodeString(1580727666);names[50]=StringDecoder2.DecodeString(1580566010);names[51]=StringDecoder2.DecodeString(1580666656);
names[52]=StringDecoder2.DecodeString(1580566002);names[53]=StringDecoder2.DecodeString(1580565898);names[54]=StringDecoder2.DecodeString(1580565890);names[55]=StringDecoder2.DecodeString(1580565914);names[56]=StringDecoder2.DecodeString(1580565906);names[57]=StringDecoder2.DecodeString(1580565930);
names[58]=StringDecoder2.DecodeString(1580565922);names[59]=StringDecoder2.DecodeString(1580565946);names[60]=StringDecoder2.DecodeString(1580565938);names[61]=StringDecoder2.DecodeString(1580565596);
names[62]=StringDecoder2.DecodeString(1580565612);names[63]=StringDecoder2.DecodeString(1580565625);names[64]=StringDecoder2.DecodeString(1580671735);names[65]=StringDecoder2.DecodeString(1580565515);
names[66]=StringDecoder2.DecodeString(1580565531);names[67]=StringDecoder2.DecodeString(1580711592);names[68]=StringDecoder2.DecodeString(1580665465);names[69]=StringDecoder2.DecodeString(1580565523);
names[70]=StringDecoder2.DecodeString(1580565547);names[71]=StringDecoder2.DecodeString(1580565539);names[72]=StringDecoder2.DecodeString(1580707625);names[73]=StringDecoder2.DecodeString(1580719636);
names[74]=StringDecoder2.DecodeString(1580674416);names[75]=StringDecoder2.DecodeString(1580565563);names[76]=StringDecoder2.DecodeString(1580711327);names[77]=StringDecoder2.DecodeString(1580665441);
names[78]=StringDecoder2.DecodeString(1580711584);names[79]=StringDecoder2.DecodeString(1580711603);names[80]=StringDecoder2.DecodeString(1580717662);names[81]=StringDecoder2.DecodeString(1580716535);
names[82]=StringDecoder2.DecodeString(1580565555);names[83]=StringDecoder2.DecodeString(1580717644);names[84]=StringDecoder2.DecodeString(1580565707);names[85]=StringDecoder2.DecodeString(1580719090);
names[86]=StringDecoder2.DecodeString(1580674482);names[87]=StringDecoder2.DecodeString(1580717684);names[88]=StringDecoder2.DecodeString(1580719115);names[89]=StringDecoder2.DecodeString(1580719855);
names[90]=StringDecoder2.DecodeString(1580719866);names[91]=StringDecoder2.DecodeString(1580565699);names[92]=StringDecoder2.DecodeString(1580565723);names[93]=StringDecoder2.DecodeString(1580672223);
names[94]=StringDecoder2.DecodeString(1580565739);names[95]=StringDecoder2.DecodeString(1580565754);names[96]=StringDecoder2.DecodeString(1580565637);names[97]=StringDecoder2.DecodeString(1580565652);
names[98]=StringDecoder2.DecodeString(1580565673);names[99]=StringDecoder2.DecodeString(1580565694);names[100]=StringDecoder2.DecodeString(1580566351);names[101]=StringDecoder2.DecodeString(1580566337);
names[102]=StringDecoder2.DecodeString(1580716436);names[103]=StringDecoder2.DecodeString(1580566356);names[104]=StringDecoder2.DecodeString(1580566373);names[105]=StringDecoder2.DecodeString(1580566391);
names[106]=StringDecoder2.DecodeString(1580566272);names[107]=StringDecoder2.DecodeString(1580566316);names[108]=StringDecoder2.DecodeString(1580566328);names[109]=StringDecoder2.DecodeString(1580711544);
names[110]=StringDecoder2.DecodeString(1580711447);names[111]=StringDecoder2.DecodeString(1580566471);names[112]=StringDecoder2.DecodeString(1580566490);names[113]=StringDecoder2.DecodeString(1580566505);
names[114]=StringDecoder2.DecodeString(1580566521);names[115]=StringDecoder2.DecodeString(1580689217);names[116]=StringDecoder2.DecodeString(1580566404);names[117]=StringDecoder2.DecodeString(1580566427);
names[118]=StringDecoder2.DecodeString(1580566438);names[119]=StringDecoder2.DecodeString(1580566451);names[120]=StringDecoder2.DecodeString(1580566111);names[121]=StringDecoder2.DecodeString(1580566122);
names[122]=StringDecoder2.DecodeString(1580566139);names[123]=StringDecoder2.DecodeString(1580566021);names[124]=StringDecoder2.DecodeString(1580566038);names[125]=StringDecoder2.DecodeString(1580566058);
names[126]=StringDecoder2.DecodeString(1580566078);names[127]=StringDecoder2.DecodeString(1580566217);names[128]=StringDecoder2.DecodeString(1580566237);names[129]=StringDecoder2.DecodeString(1580566224);
names[130]=StringDecoder2.DecodeString(1580566244);names[131]=StringDecoder2.DecodeString(1580566260);names[132]=StringDecoder2.DecodeString(1580566149);names[133]=StringDecoder2.DecodeString(1580566174);
names[134]=StringDecoder2.DecodeString(1580566188);names[135]=StringDecoder2.DecodeString(1580566201);names[136]=StringDecoder2.DecodeString(1580564812);names[137]=StringDecoder2.DecodeString(1580564800);
names[138]=StringDecoder2.DecodeString(1580564823);names[139]=StringDecoder2.DecodeString(1580564846);names[140]=StringDecoder2.DecodeString(1580564856);names[141]=StringDecoder2.DecodeString(1580564751);
names[142]=StringDecoder2.DecodeString(1580564738);names[143]=StringDecoder2.DecodeString(1580564757);names[144]=StringDecoder2.DecodeString(1580605739);names[145]=StringDecoder2.DecodeString(1580564774);
names[146]=StringDecoder2.DecodeString(1580564791);names[147]=StringDecoder2.DecodeString(1580564938);names[148]=StringDecoder2.DecodeString(1580564953);names[149]=StringDecoder2.DecodeString(1580564944);
names[150]=StringDecoder2.DecodeString(1580564963);names[151]=StringDecoder2.DecodeString(1580564877);names[152]=StringDecoder2.DecodeString(1580564892);names[153]=StringDecoder2.DecodeString(1580564887);
names[154]=StringDecoder2.DecodeString(1580564903);names[155]=StringDecoder2.DecodeString(1580564921);names[156]=StringDecoder2.DecodeString(1580564559);names[157]=StringDecoder2.DecodeString(1580564574);
names[158]=StringDecoder2.DecodeString(1580564562);names[159]=StringDecoder2.DecodeString(1580564605);names[160]=StringDecoder2.DecodeString(1580564592);names[161]=StringDecoder2.DecodeString(1580564480);
names[162]=StringDecoder2.DecodeString(1580564503);names[163]=StringDecoder2.DecodeString(1580564523);names[164]=StringDecoder2.DecodeString(1580564535);names[165]=StringDecoder2.DecodeString(1580564673);
names[166]=StringDecoder2.DecodeString(1580564688);names[167]=StringDecoder2.DecodeString(1580564708);names[168]=StringDecoder2.DecodeString(1580564734);names[169]=StringDecoder2.DecodeString(1580564623);
names[170]=StringDecoder2.DecodeString(1580564635);names[171]=StringDecoder2.DecodeString(1580564651);names[172]=StringDecoder2.DecodeString(1580564670);names[173]=StringDecoder2.DecodeString(1580565320);
names[174]=StringDecoder2.DecodeString(1580565336);names[175]=StringDecoder2.DecodeString(1580565359);names[176]=StringDecoder2.DecodeString(1580565347);names[177]=StringDecoder2.DecodeString(1580565366);
names[178]=StringDecoder2.DecodeString(1580565255);names[179]=StringDecoder2.DecodeString(1580565274);names[180]=StringDecoder2.DecodeString(1580565284);names[181]=StringDecoder2.DecodeString(1580565300);
names[182]=StringDecoder2.DecodeString(1580565451);names[183]=StringDecoder2.DecodeString(1580565470);names[184]=StringDecoder2.DecodeString(1580565480);names[185]=StringDecoder2.DecodeString(1580565496);
names[186]=StringDecoder2.DecodeString(1580565391);names[187]=StringDecoder2.DecodeString(1580565378);names[188]=StringDecoder2.DecodeString(1580565393);
names[189]=StringDecoder2.DecodeString(1580565411);names[190]=StringDecoder2.DecodeString(1580565427);names[191]=StringDecoder2.DecodeString(1580565062);
names[192]=StringDecoder2.DecodeString(1580565077);names[193]=StringDecoder2.DecodeString(1580565096);names[194]=StringDecoder2.DecodeString(1580565119);
// Slots continue strictly in index order. Moving an entry to another slot changes which name index
// resolves to it, throughout the charset and encoding arrays.
names[195]=StringDecoder2.DecodeString(1580565001);names[196]=StringDecoder2.DecodeString(1580565017);names[197]=StringDecoder2.DecodeString(1580565036);names[198]=StringDecoder2.DecodeString(1580565027);names[199]=StringDecoder2.DecodeString(1580565043);
names[200]=StringDecoder2.DecodeString(1580565190);names[201]=StringDecoder2.DecodeString(1580565205);names[202]=StringDecoder2.DecodeString(1580565223);names[203]=StringDecoder2.DecodeString(1580565239);
names[204]=StringDecoder2.DecodeString(1580565130);names[205]=StringDecoder2.DecodeString(1580565150);names[206]=StringDecoder2.DecodeString(1580565165);names[207]=StringDecoder2.DecodeString(1580565154);names[208]=StringDecoder2.DecodeString(1580565169);
names[209]=StringDecoder2.DecodeString(1580567875);names[210]=StringDecoder2.DecodeString(1580567891);names[211]=StringDecoder2.DecodeString(1580567910);names[212]=StringDecoder2.DecodeString(1580567925);
names[213]=StringDecoder2.DecodeString(1580567815);names[214]=StringDecoder2.DecodeString(1580567831);names[215]=StringDecoder2.DecodeString(1580567850);names[216]=StringDecoder2.DecodeString(1580567865);
names[217]=StringDecoder2.DecodeString(1580568012);names[218]=StringDecoder2.DecodeString(1580568030);names[219]=StringDecoder2.DecodeString(1580568046);names[220]=StringDecoder2.DecodeString(1580568061);
names[221]=StringDecoder2.DecodeString(1580568048);names[222]=StringDecoder2.DecodeString(1580567943);names[223]=StringDecoder2.DecodeString(1580567962);names[224]=StringDecoder2.DecodeString(1580567972);
names[225]=StringDecoder2.DecodeString(1580567988);names[226]=StringDecoder2.DecodeString(1580567627);names[227]=StringDecoder2.DecodeString(1580567646);names[228]=StringDecoder2.DecodeString(1580567662);
names[229]=StringDecoder2.DecodeString(1580567677);names[230]=StringDecoder2.DecodeString(1580567567);names[231]=StringDecoder2.DecodeString(1580567575);names[232]=StringDecoder2.DecodeString(1580567586);
names[233]=StringDecoder2.DecodeString(1580567753);names[234]=StringDecoder2.DecodeString(1580567764);names[235]=StringDecoder2.DecodeString(1580567783);names[236]=StringDecoder2.DecodeString(1580567695);
names[237]=StringDecoder2.DecodeString(1580567702);names[238]=StringDecoder2.DecodeString(1580567741);names[239]=StringDecoder2.DecodeString(1580568392);names[240]=StringDecoder2.DecodeString(1580568405);
names[241]=StringDecoder2.DecodeString(1580568423);names[242]=StringDecoder2.DecodeString(1580568433);names[243]=StringDecoder2.DecodeString(1580568349);names[244]=StringDecoder2.DecodeString(1580568366);
names[245]=StringDecoder2.DecodeString(1580568379);names[246]=StringDecoder2.DecodeString(1580568517);names[247]=StringDecoder2.DecodeString(1580568529);names[248]=StringDecoder2.DecodeString(1580568573);
names[249]=StringDecoder2.DecodeString(1580568462);names[250]=StringDecoder2.DecodeString(1580568474);names[251]=StringDecoder2.DecodeString(1580568508);names[252]=StringDecoder2.DecodeString(1580568139);
names[253]=StringDecoder2.DecodeString(1580568151);names[254]=StringDecoder2.DecodeString(1580568167);names[255]=StringDecoder2.DecodeString(1580568183);names[256]=StringDecoder2.DecodeString(1580568064);
names[257]=StringDecoder2.DecodeString(1580568080);names[258]=StringDecoder2.DecodeString(1580568096);names[259]=StringDecoder2.DecodeString(1580568112);names[260]=StringDecoder2.DecodeString(1580568256);
names[261]=StringDecoder2.DecodeString(1580568272);names[262]=StringDecoder2.DecodeString(1580568288);names[263]=StringDecoder2.DecodeString(1580568304);names[264]=StringDecoder2.DecodeString(1580568192);
names[265]=StringDecoder2.DecodeString(1580568208);names[266]=StringDecoder2.DecodeString(1580711517);names[267]=StringDecoder2.DecodeString(1580568224);names[268]=StringDecoder2.DecodeString(1580568250);
names[269]=StringDecoder2.DecodeString(1580566860);names[270]=StringDecoder2.DecodeString(1580566868);names[271]=StringDecoder2.DecodeString(1580566911);names[272]=StringDecoder2.DecodeString(1580566789);
names[273]=StringDecoder2.DecodeString(1580566800);names[274]=StringDecoder2.DecodeString(1580566819);names[275]=StringDecoder2.DecodeString(1580566838);names[276]=StringDecoder2.DecodeString(1580566981);
names[277]=StringDecoder2.DecodeString(1580567000);names[278]=StringDecoder2.DecodeString(1580567023);names[279]=StringDecoder2.DecodeString(1580567010);names[280]=StringDecoder2.DecodeString(1580567025);
names[281]=StringDecoder2.DecodeString(1580566916);names[282]=StringDecoder2.DecodeString(1580566939);names[283]=StringDecoder2.DecodeString(1580566958);names[284]=StringDecoder2.DecodeString(1580566973);
names[285]=StringDecoder2.DecodeString(1580566960);names[286]=StringDecoder2.DecodeString(1580566599);names[287]=StringDecoder2.DecodeString(1580566618);names[288]=StringDecoder2.DecodeString(1580566633);
names[289]=StringDecoder2.DecodeString(1580566652);names[290]=StringDecoder2.DecodeString(1580566643);names[291]=StringDecoder2.DecodeString(1580566534);names[292]=StringDecoder2.DecodeString(1580566549);
names[293]=StringDecoder2.DecodeString(1580566568);names[294]=StringDecoder2.DecodeString(1580566591);names[295]=StringDecoder2.DecodeString(1580566578);
names[296]=StringDecoder2.DecodeString(1580566721);names[297]=StringDecoder2.DecodeString(1580566740);names[298]=StringDecoder2.DecodeString(1580566763);names[299]=StringDecoder2.DecodeString(1580566782);
names[300]=StringDecoder2.DecodeString(1580566669);names[301]=StringDecoder2.DecodeString(1580566681);names[302]=StringDecoder2.DecodeString(1580566697);names[303]=StringDecoder2.DecodeString(1580566716);
names[304]=StringDecoder2.DecodeString(1580567375);names[305]=StringDecoder2.DecodeString(1580567381);names[306]=StringDecoder2.DecodeString(1580567398);names[307]=StringDecoder2.DecodeString(1580567408);
names[308]=StringDecoder2.DecodeString(1580567298);names[309]=StringDecoder2.DecodeString(1580567340);names[310]=StringDecoder2.DecodeString(1580567352);names[311]=StringDecoder2.DecodeString(1580567499);
names[312]=StringDecoder2.DecodeString(1580567514);names[313]=StringDecoder2.DecodeString(1580567521);names[314]=StringDecoder2.DecodeString(1580567539);names[315]=StringDecoder2.DecodeString(1580567426);
names[316]=StringDecoder2.DecodeString(1580567465);names[317]=StringDecoder2.DecodeString(1580567483);names[318]=StringDecoder2.DecodeString(1580567115);names[319]=StringDecoder2.DecodeString(1580567124);
names[320]=StringDecoder2.DecodeString(1580567164);names[321]=StringDecoder2.DecodeString(1580567052);names[322]=StringDecoder2.DecodeString(1580567065);names[323]=StringDecoder2.DecodeString(1580567083);
names[324]=StringDecoder2.DecodeString(1580567092);names[325]=StringDecoder2.DecodeString(1580567237);names[326]=StringDecoder2.DecodeString(1580567253);names[327]=StringDecoder2.DecodeString(1580567270);
names[328]=StringDecoder2.DecodeString(1580567283);names[329]=StringDecoder2.DecodeString(1580567196);names[330]=StringDecoder2.DecodeString(1580567214);names[331]=StringDecoder2.DecodeString(1580567226);
names[332]=StringDecoder2.DecodeString(1580569926);names[333]=StringDecoder2.DecodeString(1580569939);names[334]=StringDecoder2.DecodeString(1580569980);names[335]=StringDecoder2.DecodeString(1580569870);
names[336]=StringDecoder2.DecodeString(1580569880);names[337]=StringDecoder2.DecodeString(1580569892);names[338]=StringDecoder2.DecodeString(1580569905);names[339]=StringDecoder2.DecodeString(1580570050);
names[340]=StringDecoder2.DecodeString(1580570092);names[341]=StringDecoder2.DecodeString(1580570104);names[342]=StringDecoder2.DecodeString(1580569988);names[343]=StringDecoder2.DecodeString(1580570001);
names[344]=StringDecoder2.DecodeString(1580570018);names[345]=StringDecoder2.DecodeString(1580569673);names[346]=StringDecoder2.DecodeString(1580569684);names[347]=StringDecoder2.DecodeString(1580569696);
names[348]=StringDecoder2.DecodeString(1580569714);names[349]=StringDecoder2.DecodeString(1580569628);names[350]=StringDecoder2.DecodeString(1580569637);names[351]=StringDecoder2.DecodeString(1580569655);
names[352]=StringDecoder2.DecodeString(1580569794);names[353]=StringDecoder2.DecodeString(1580569837);names[354]=StringDecoder2.DecodeString(1580569827);names[355]=StringDecoder2.DecodeString(1580569743);
names[356]=StringDecoder2.DecodeString(1580569753);names[357]=StringDecoder2.DecodeString(1580569771);names[358]=StringDecoder2.DecodeString(1580569776);
names[359]=StringDecoder2.DecodeString(1580570463);names[360]=StringDecoder2.DecodeString(1580570473);names[361]=StringDecoder2.DecodeString(1580570491);names[362]=StringDecoder2.DecodeString(1580570368);
names[363]=StringDecoder2.DecodeString(1580570415);names[364]=StringDecoder2.DecodeString(1580570428);names[365]=StringDecoder2.DecodeString(1580570574);names[366]=StringDecoder2.DecodeString(1580570584);
names[367]=StringDecoder2.DecodeString(1580570602);names[368]=StringDecoder2.DecodeString(1580570611);names[369]=StringDecoder2.DecodeString(1580570525);names[370]=StringDecoder2.DecodeString(1580570536);
names[371]=StringDecoder2.DecodeString(1580570558);names[372]=StringDecoder2.DecodeString(1580570184);names[373]=StringDecoder2.DecodeString(1580570202);names[374]=StringDecoder2.DecodeString(1580570212);
names[375]=StringDecoder2.DecodeString(1580570125);names[376]=StringDecoder2.DecodeString(1580570136);names[377]=StringDecoder2.DecodeString(1580570154);names[378]=StringDecoder2.DecodeString(1580570165);
names[379]=StringDecoder2.DecodeString(1580570304);names[380]=StringDecoder2.DecodeString(1580570326);names[381]=StringDecoder2.DecodeString(1580570340);names[382]=StringDecoder2.DecodeString(1580570362);
// Slot 390 is the last predefined entry. This matches the 390 boundary in GetNameAt, above which
// names come from the engine's string index.
names[383]=StringDecoder2.DecodeString(1580570248);names[384]=StringDecoder2.DecodeString(1580570268);names[385]=StringDecoder2.DecodeString(1580570257);names[386]=StringDecoder2.DecodeString(1580570282);
names[387]=StringDecoder2.DecodeString(1580570302);names[388]=StringDecoder2.DecodeString(1580580566);names[389]=StringDecoder2.DecodeString(1580568909);names[390]=StringDecoder2.DecodeString(1580568897);}}
