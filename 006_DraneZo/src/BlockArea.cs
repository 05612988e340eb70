using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

internal sealed class BlockArea: TreeNodeBase, IResultProvider2, IFrameSource
 { private StringPair3 frame;
private StyleSpec geometry;
private CellFormatKey resources;

private BlockValue blockStyle;
private int blockContainerFlag;
private BlockValue floatStyle;

private int dominantBaseline;
private ElementScope parentScope;
private DualSurfaceState lineHeight;
private CellBorders boxArea;
private Color tableBorderColor;

 public override void ReadIdentity(ParseContext context)
{
// The base identity is read first, then each property is read in a fixed order from the same
// context.
base.ReadIdentity(context);frame=StringPair3.Create(context);
geometry=context.albj();
resources=context.albt();
blockStyle=context.alau(PropertyId.FO_BLOCK).__na0ba9654c4432c8d4b8ad9cf();
blockContainerFlag=context.alau(PropertyId.FO_BLOCK_CONTAINER).__n89fb19598f301a1da5586b5c();
floatStyle=context.alau(PropertyId.FO_FLOAT).__na0ba9654c4432c8d4b8ad9cf();
dominantBaseline=context.alau(PropertyId.PR_DOMINANT_BASELINE).__n89fb19598f301a1da5586b5c();
lineHeight=context.alau(PropertyId.PR_LINE_HEIGHT).__n4b9047cade24c22d216ed993();
boxArea=context.albu();
// The colour is resolved against ajwn(), so the result depends on that value at read time.
tableBorderColor=context.alau(PropertyId.FO_TABLE_AND_CAPTION).__n4514872972cfc64c08ffca8e(ajwn());
}internal override void RegisterIdentity()
{
base.RegisterIdentity();
// Registers this node as a listener; Publish removes it, so the two must be called as a pair.
__n9b823cb2a60f4f427c8a53f5().AddIswListener(this);
__nae3b982c77d919d21e4f6715().fyyu().dbvt((Node10)this);
}
internal override void Publish()
{
__n9b823cb2a60f4f427c8a53f5().RemoveIswListener(this);
}
internal override void ApplyNamedProperty(IViewportInfo viewport, string name, string value)
{
// Only the one recognised property name is applied; any other name is ignored without error.
if(StringDecoder2.GetString(1580666737).Equals(name))
ajwv(viewport, name, value);
}

 public StringPair3 GetFrame() 
{
BlockArea area=this;
return area.frame;
}
public CellFormatKey GetResources() 
{
BlockArea area=this;
return area.resources;
}
public Color GetTableBorderColor() 
{
BlockArea area=this;
return area.tableBorderColor;
}
public StyleSpec GetGeometry() 
{
BlockArea area=this;
return area.geometry;
}
public CellBorders GetBoxArea() 
{
BlockArea area=this;
return area.boxArea;
}public BlockValue GetBlockStyle() 
{
BlockArea area=this;
return area.blockStyle;
}public int GetBlockContainerFlag() 
{
BlockArea area=this;
return area.blockContainerFlag;
}public BlockValue GetFloatStyle() 
{
BlockArea area=this;
return area.floatStyle;
}public int GetDominantBaseline() 
{
BlockArea area=this;
return area.dominantBaseline;
}public DualSurfaceState GetLineHeight() 
{
BlockArea area=this;
return area.lineHeight;
}

 public override void SetParent(ElementScope scope)
{
// Stores the scope rather than forwarding it to the base class, and GetResult hands back this same
// scope.
parentScope=scope;
}
public ElementScope GetResult() 
{
BlockArea area=this;
return area.parentScope;
}
public override string __n3fabb84777053298af0acb1f()
{
return StringDecoder2.GetString(1580671572);
}
public override int GetPriority()
{
// Fixed priority of 50 for every instance.
return 50;
}
public override bool IsSupported(int value)
{
// Reports no value as supported, whatever the input.
return false;
}
}
 internal sealed class NodeAcceptor:TextFormat
{
 private ElementKey target;
internal NodeAcceptor(ElementKey a)
{target=a;}
internal ElementKey GetTarget() 
{
NodeAcceptor acceptor=this;
return acceptor.target;
}
/// <summary>
/// Visitor Accept method
/// </summary>
/// <param name="visitor">Visitor object</param>
public override void __n8434553e4cedd6c23429b2a2(IElementVisitor3 visitor)
{
// Double dispatch: the visitor overload for NodeAcceptor is chosen at compile time.
visitor.Visit(this);
}
}
internal sealed class ChunkTable:BinaryRecord10
{
private readonly System.Collections.Generic.List<short>shortValues=new System.Collections.Generic.List<short>();
private readonly System.Collections.Generic.List<long>longValues=new System.Collections.Generic.List<long>();
private short entryCount;
internal System.Collections.Generic.List<short>GetShortValues()
{
ChunkTable table=this;
return table.shortValues;
}
internal System.Collections.Generic.List<long>GetLongValues()
{
ChunkTable table=this;
return table.longValues;
}
internal short GetEntryCount()
{
ChunkTable table=this;
return table.entryCount;
}
internal void SetEntryCount(short a) 
{
entryCount=a;
}
protected override void ReadContent(BinaryReader a) 
{
// The entry count is stored in the last byte of a 512-byte block. The reader jumps ahead to fetch
// it, then returns to the block start.
a.BaseStream.Position += 511;SetEntryCount(BinaryHelper.ReadUInt8(a));
a.BaseStream.Position -= 512;
// Reads count+1 32-bit values (note the <=) followed by count one-byte values.
for(short i=0;i<=GetEntryCount();i++)
 GetLongValues().Add(BinaryHelper.ReadUInt32(a));
for(short j=0;j<GetEntryCount();j++)
 GetShortValues().Add(BinaryHelper.ReadUInt8(a));
}
protected override void WriteContent(BinaryWriter a)
{
// The writer requires exactly one more long value than there are short values, and as many short
// values as the entry count.
if(GetLongValues().Count-1 != GetShortValues().Count)throw new Exception(StringDecoder2.GetString(1579469000));if(GetShortValues().Count != GetEntryCount())throw new Exception(StringDecoder2.GetString(1579469000));
// Longs are written as 32-bit values and shorts as single bytes, matching the reader's layout.
long startPosition=a.BaseStream.Position;foreach(long j in GetLongValues())BinaryHelper.WriteInt32(a,j);foreach(short j in GetShortValues())BinaryHelper.WriteByte(a,j);
// The data must fit in 511 bytes and is zero-padded so the count lands in byte 512. Example: count
// 10 takes 11*4+10=54 bytes, then 457 bytes of padding.
short sumAll=(short)(a.BaseStream.Position-startPosition);if(sumAll<511)a.Write(new byte[511-sumAll]);
else throw new Exception(StringDecoder2.GetString(1579469012));BinaryHelper.WriteByte(a,GetEntryCount());}}
/// <summary>
/// Defines name/value pairs with setters for a set of named flags.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Dictionary)]
internal sealed class MetadataDictionary: IDictionary<string, object>
{ 
/// <summary>
///  Dictionary object that holds the values
/// </summary>
private readonly Dictionary<string, object> values;

/// <summary>
/// Initializes a new instance of the MetadataDictionary class.
/// </summary>
public MetadataDictionary() 
{
			 this.values =  new Dictionary<string, object>();
}

/// <summary>
/// Initializes a new instance of the MetadataDictionary class.
/// </summary>
/// <param name="docInfo">The dictionary whose entries are copied to this instance.</param>
internal MetadataDictionary(IDictionary<string, object> docInfo)
{
// Copies the caller's entries, so later changes to docInfo do not affect this instance.
this.values =  new Dictionary<string, object>(docInfo);
if(docInfo.ContainsKey(StringDecoder2.GetString(1580387412)))
{
List<string> targets = new List<string>();
// The list entry is copied into a new List<string> of each item's ToString(). This throws if the
// stored value is not an IEnumerable<object>.
foreach (object item in (IEnumerable<object>) docInfo[StringDecoder2.GetString(1580387412)])
			{
			targets.Add(item.ToString());
			}
			this[StringDecoder2.GetString(1580387412)] = targets;
}
}

/// <summary>
/// Sets the first flag.
/// </summary>
public void SetFlagOne(bool value)
{
// Setters overwrite through the indexer, so calling one again replaces the earlier value rather
// than throwing.
this[StringDecoder2.GetString(1580462552)] = value;
}

/// <summary>
/// Sets the second flag.
///  </summary>
public void SetFlagTwo(bool value)
{
this[StringDecoder2.GetString(1580689171)] = value;
}

/// <summary>
/// Sets the third flag.
/// </summary>
public void SetFlagThree(bool value)
{
this[StringDecoder2.GetString(1580462568)] = value;
}

/// <summary>
/// Sets the fourth flag.
/// </summary>

 public void SetFlagFour(bool value)
{
this[StringDecoder2.GetString(1580387426)] = value;
}

/// <summary>
/// Sets the fifth flag.
/// </summary>
public void SetFlagFive(bool value)
{
this[StringDecoder2.GetString(1580387440)] = value;
}

/// <summary>
/// Sets the sixth flag.
/// </summary>
public void SetFlagSix(bool value)
{
this[StringDecoder2.GetString(1580387352)] = value;
}

/// <summary>
/// Sets the list of strings.
/// </summary>
public void SetStringList(IList<string> value)
{
// The list is stored as given, not copied, so later changes by the caller show through.
this[StringDecoder2.GetString(1580387412)] = value;
}

#region IDictionary Methods

/// <summary>
/// Returns an enumerator that can iterate through the entries
/// </summary>
/// <returns>An enumerator that can be used to iterate through the entries.</returns>
		public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
{
return this.values.GetEnumerator();
}

/// <summary>
/// Returns an enumerator that can iterate through the entries
/// </summary>
/// <returns>An System.Collections.IEnumerator that can be used to iterate through the entries.</returns>
System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
{
return this.GetEnumerator();
}

/// <summary>
/// Add a value to the current instance.
/// </summary>
/// <param name="item">KeyValuePair is used to hold key and value pair.</param>
		public void Add(KeyValuePair<string, object> item)
{
// Throws if the key already exists, unlike the indexer setter, which overwrites.
this.values.Add(item.Key, item.Value);
}

/// <summary>
/// Removes all items from the current instance.
/// </summary>
		public void Clear()
{
			this.values.Clear();
}

/// <summary>
/// Copies the elements of the current instance to a System.Array, starting at a particular System.Array index.
/// </summary>
/// <param name="array">The System.Array that is the destination of the elements. The System.Array must
/// have zero-based indexing.</param>
/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
/// <exception cref="T:System.ArgumentNullException">array is null.</exception>
/// <exception cref="T:System.ArgumentOutOfRangeException">arrayIndex is less than zero.</exception>
/// <exception cref="T:System.ArgumentException">The number of elements is greater than the available space from index to the end of the destination array.</exception>
		public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
{
			((ICollection<KeyValuePair<string, object>>)this.values).CopyTo(array, arrayIndex);
}

/// <summary>
/// Determines whether the current instance contains a specific key and value pair.
/// </summary>
/// <param name="item">the pair to locate.</param>
/// <returns>true if the pair is found; otherwise, false.</returns>
		public bool Contains(KeyValuePair<string, object> item)
{
return ((ICollection<KeyValuePair<string, object>>)this.values).Contains(item);
}

/// <summary>
/// Gets the number of elements contained in the current instance.
/// </summary>
		public int Count
{
			get
			{
				return this.values.Count;
			}
		}

/// <summary>
/// Gets a value indicating whether the current instance is read-only.
/// </summary>
/// <returns>always false.</returns>
public bool IsReadOnly
{
get
{
return false;
}
}

/// <summary>
/// Removes the first occurrence of a specific key and value pair from the current instance.
/// </summary>
/// <param name="item">item to remove.</param>
/// <returns>true if the pair was successfully removed; otherwise, false.</returns>
		public bool Remove(KeyValuePair<string, object> item)
{
return ((ICollection<KeyValuePair<string, object>>)this.values).Remove(item);
}

/// <summary>
/// Determines whether the current instance contains an element with the specified key.
/// </summary>
/// <param name="key">The key to locate.</param>
/// <returns>true if the instance contains an element with the key; otherwise, false.</returns>
/// <exception cref="T:System.ArgumentNullException">key is null.</exception>
		public bool ContainsKey(string key)
{
			return this.values.ContainsKey(key);
}

/// <summary>
/// Adds an element with the provided key and value to the current instance.
/// </summary>
/// <param name="key">The key of the element to add.</param>
/// <param name="value">The value of the element to add.</param>
/// <exception cref="T:System.ArgumentNullException">key is null.</exception>
/// <exception cref="T:System.ArgumentException">An element with the same key already exists.</exception>
		public void Add(string key, object value)
{
			this.values.Add(key, value);
}

/// <summary>
/// Removes the element with the specified key from the current instance.
/// </summary>
/// <param name="key">The key of the element to remove.</param>
/// <exception cref="T:System.ArgumentNullException">key is null.</exception>
		public bool Remove(string key)
{
			return this.values.Remove(key);
}

/// <summary>
/// Gets the value associated with the specified key.
/// </summary>
/// <param name="key">The key whose value to get.</param>
/// <param name="value">When this method returns, the value associated with the specified key, if the key is found; otherwise,
/// the default value for the type of the value parameter.</param>
/// <returns>true if the instance contains an element with the specified key; otherwise, false.</returns>
/// <exception cref="T:System.ArgumentNullException">key is null.</exception>
		public bool TryGetValue(string key, out object value)
{
			return this.values.TryGetValue(key, out value);
}

/// <summary>
/// Gets a collection containing the keys of the current instance.
/// </summary>
public  ICollection<string> Keys
{
			get
			{
				return this.values.Keys;
			}
		}

/// <summary>
/// Gets a collection containing the values in the current instance.
/// </summary>
		public ICollection<object> Values
{
			get
			{
				return this.values.Values;
			}
		}

/// <summary>
/// Gets or sets the element with the specified key.
/// </summary>
/// <param name="key">The key of the element to get or set.</param>
/// <returns>The element with the specified key.</returns>
/// <exception cref="T:System.ArgumentNullException">key is null.</exception>
public object this[string key]
{
get
{
return this.values[key];
}
set
{
this.values[key] = value;
}
}

#endregion
}

internal sealed class NamedCounter : ccn
{
private readonly int index;

public NamedCounter(string a, int b): base(a)
{
// The index is fixed at construction and only passed through by GetIndex.
index = b;
}

internal int GetIndex() 
 {
NamedCounter counter=this;
return counter.index; 
}
}
