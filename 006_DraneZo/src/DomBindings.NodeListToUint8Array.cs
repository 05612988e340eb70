/*
 * Registers DOM-style node types and typed-array views with a fluent binding schema. Type-level
 * methods take a NodeDefinition builder, fix the CLR type, optionally name a parent schema slot,
 * and add properties, functions, constructors or named constants. Many of these members are built
 * by sibling methods passed in as method groups. The small getter, setter and handler methods each
 * forward to one member of the bound object and are handed to the builders as delegates. Member
 * names come from StringDecoder2 keys, and a key is reused wherever the same member name recurs,
 * such as the indexed item property on node lists and on every typed array.
 */
using System;
using System.Collections.Generic;

internal sealed partial class DomBindings : IEntryAcceptor
{
  private sealed partial class BindingHandlers
  {
    internal Node4 AppendChildNode(Node4 a,Node4 b)
    {
      return a.RemoveChild(b);
    }
    internal Node4 RemoveChildNode(Node4 a,Node4 b)
    {
      return a.AppendChild(b);
    }
    internal void BindStringSelector(FunctionBinding.Builder2 a)
    {
      // The option column is the return type and the single string rule is the one argument, so
      // WithHandler<Node4,string,string> reads as receiver node, string argument and string
      // result, all forwarded to lookupNamespaceURI.
      a.WithName(StringDecoder2.GetString(1580438316)).WithOption(MessageSchema.StringColumn).AddRule(StringDecoder2.GetString(1580436971),MessageSchema.StringColumn,false).WithHandler<Node4,string,string>((Node4 node,string prefix)=>node.lookupNamespaceURI(prefix));
    }
    internal bool IsAncestorOf(Node4 a,Node4 b)
    {
      // A null start node returns false at once; the loop below would also yield false, since it
      // never enters for null.
      if(b==null)
      {
        return false;
      }
      // The walk starts at b itself, so a and b being the same node counts as true. If a is b's
      // parent, the first step fails and the second, with current set to b.ParentNode, matches. A
      // null a never matches, because the loop only visits non-null nodes.
      for(Node4 current=b;current!=null;current=current.ParentNode)
      {
        if(ReferenceEquals(current,a))
        {
          return true;
        }
      }
      return false;
    }
    internal void BindElementChildren(NodeDefinition.Builder2 a)
    {
      // NodeList4 gets no parent slot, unlike most types here, and exposes only an indexed item
      // property and a length.
      a.SetType<NodeList4>(10).AddNrqItem(SelectNodeByIndex).AddNrqItem(SelectLength);
    }
    internal void SelectNodeByIndex(PropertyDefinition.Builder2 a)
    {
      // WithInitialValueDatum(IntColumn) declares the int key, so the getter receives both the
      // list and the index. The result is typed by SchemaSlot067, and out-of-range handling is
      // left to the NodeList4 indexer.
      a.WithName(StringDecoder2.GetString(1580670141)).WithValueDatum(MessageSchema.SchemaSlot067).WithInitialValueDatum(MessageSchema.IntColumn).WithGetter<NodeList4,int,Node4>((NodeList4 list,int index)=>list[index]);
    }
    internal void SelectLength(PropertyDefinition.Builder2 a)
    {
      // The same name key is reused for the TypedArrayView length property, so both types expose a
      // length under one name.
      a.WithName(StringDecoder2.GetString(1580726757)).WithValueDatum(MessageSchema.IntColumn).WithGetter<NodeList4,int>(GetLength);
    }
    internal int GetLength(NodeList4 a)
    {
      return a.Length;
    }
    internal string GetPublicId(XmlDocumentType2 a)
    {
      return a.PublicId;
    }
    internal string GetSystemId(XmlDocumentType2 a)
    {
      return a.SystemId;
    }
    internal void BindProcessingTarget(NodeDefinition.Builder2 a)
    {
      // ProcessingInstructionNode inherits from the type in SchemaSlot007, which text nodes also
      // use as their parent.
      a.SetType<ProcessingInstructionNode>(10).WithParent(MessageSchema.SchemaSlot007).AddNrqItem(BindTargetSelector);
    }
    internal void BindTargetSelector(PropertyDefinition.Builder2 a)
    {
      a.WithName(StringDecoder2.GetString(1580434782)).WithValueDatum(MessageSchema.StringColumn).WithGetter<ProcessingInstructionNode,string>(GetTarget);
    }
    internal string GetTarget(ProcessingInstructionNode a)
    {
      return a.Target;
    }
    internal void BindModeSelector(NodeDefinition.Builder2 a)
    {
      // Registers two read-only properties on shadow roots: the mode, typed by SchemaSlot077, and
      // the host element, typed by SchemaSlot028.
      a.SetType<ShadowRootElement>(10).WithParent(MessageSchema.SchemaSlot017).AddNrqItem(BindModeValue).AddNrqItem(BindHostSelector);
    }
    internal void BindModeValue(PropertyDefinition.Builder2 a)
    {
      a.WithName(StringDecoder2.GetString(1580437470)).WithValueDatum(MessageSchema.SchemaSlot077).WithGetter<ShadowRootElement,ShadowRootMode>(GetMode);
    }
    internal ShadowRootMode GetMode(ShadowRootElement a)
    {
      return a.Mode;
    }
    internal void BindHostSelector(PropertyDefinition.Builder2 a)
    {
      a.WithName(StringDecoder2.GetString(1580438412)).WithValueDatum(MessageSchema.SchemaSlot028).WithGetter<ShadowRootElement,Element6>(GetHost);
    }
    internal Element6 GetHost(ShadowRootElement a)
    {
      return a.Host;
    }
    internal void BindTextNodes(NodeDefinition.Builder2 a)
    {
      // Text nodes get two read-only properties and two functions. One of each is written inline,
      // and both functions return the SchemaSlot085 type, matching the TextNode5 result of their
      // handlers.
      a.SetType<TextNode5>(10).WithParent(MessageSchema.SchemaSlot007).AddNrqItem(BindWholeTextSelector).AddNrqItem(il=>il.WithName(StringDecoder2.GetString(1580440049)).WithValueDatum(MessageSchema.StringColumn).WithGetter<TextNode5,string>(GetWholeText)).AddJgzItem(ij=>ij.WithName(StringDecoder2.GetString(1580439937)).WithOption(MessageSchema.SchemaSlot085).AddRule(StringDecoder2.GetString(1580448165),MessageSchema.IntColumn,false).WithHandler<TextNode5,int,TextNode5>(SplitTextAt)).AddJgzItem(BindTextAppend);
    }
    internal void BindWholeTextSelector(PropertyDefinition.Builder2 a)
    {
      a.WithName(StringDecoder2.GetString(1580440022)).WithValueDatum(MessageSchema.BoolColumn).WithGetter<TextNode5,bool>((TextNode5 e)=>e.IsElementContentWhitespace);
    }
    internal string GetWholeText(TextNode5 a)
    {
      return a.WholeText;
    }
    internal TextNode5 SplitTextAt(TextNode5 a,int b)
    {
      // Returns whatever SplitText yields; the int offset comes from the single IntColumn rule
      // declared in BindTextNodes.
      return a.SplitText(b);
    }
    internal void BindTextAppend(FunctionBinding.Builder2 a)
    {
      // One string rule maps to the string argument of AppendData, and the handler returns a
      // TextNode5.
      a.WithName(StringDecoder2.GetString(1580439953)).WithOption(MessageSchema.SchemaSlot085).AddRule(StringDecoder2.GetString(1580725538),MessageSchema.StringColumn,false).WithHandler<TextNode5,string,TextNode5>(AppendTextData);
    }
    internal TextNode5 AppendTextData(TextNode5 a,string b)
    {
      return a.AppendData(b);
    }
    internal void BindBufferViews(NodeDefinition.Builder2 a)
    {
      // Buffer, ByteLength, ByteOffset and Length are four separate getters, so byte length and
      // Length can differ and are never derived from each other here.
      a.SetType<TypedArrayView>(10).AddNrqItem(im=>im.WithName(StringDecoder2.GetString(1580726585)).WithValueDatum(MessageSchema.SchemaSlot001).WithGetter<TypedArrayView,ArrayBuffer>((TypedArrayView view)=>view.Buffer)).AddNrqItem(jk=>jk.WithName(StringDecoder2.GetString(1580448207)).WithValueDatum(MessageSchema.IntColumn).WithGetter<TypedArrayView,int>(GetByteLength)).AddNrqItem(BindByteOffsetSelector).AddNrqItem(ak=>ak.WithName(StringDecoder2.GetString(1580726757)).WithValueDatum(MessageSchema.IntColumn).WithGetter<TypedArrayView,int>(GetBufferLength));
    }
    internal int GetByteLength(TypedArrayView a)
    {
      return a.ByteLength;
    }
    internal void BindByteOffsetSelector(PropertyDefinition.Builder2 a)
    {
      a.WithName(StringDecoder2.GetString(1580434087)).WithValueDatum(MessageSchema.IntColumn).WithGetter<TypedArrayView,int>((TypedArrayView e)=>e.ByteOffset);
    }
    internal int GetBufferLength(TypedArrayView a)
    {
      return a.Length;
    }
    internal void BindTypeSelectors(NodeDefinition.Builder2 a)
    {
      // The four named constants are 1, 2, 4 and 8, each a single distinct bit, so they can be
      // combined with OR without overlap; 1 | 4 gives 5, and both bits stay recoverable.
      a.SetType<SchemaTypeInfo>(10).AddNrqItem(BindTypeNameSelector).AddNrqItem(il=>il.WithName(StringDecoder2.GetString(1580439594)).WithValueDatum(MessageSchema.StringColumn).WithGetter<SchemaTypeInfo,string>((SchemaTypeInfo info)=>info.TypeNamespace)).AddJgzItem(BindTypeMatch).AddNamedValue(StringDecoder2.GetString(1580439998),MessageSchema.UlongColumn,(object)1ul).AddNamedValue(StringDecoder2.GetString(1580439645),MessageSchema.UlongColumn,(object)2ul).AddNamedValue(StringDecoder2.GetString(1580439654),MessageSchema.UlongColumn,(object)4ul).AddNamedValue(StringDecoder2.GetString(1580439567),MessageSchema.UlongColumn,(object)8ul);
    }
    internal void BindTypeNameSelector(PropertyDefinition.Builder2 a)
    {
      a.WithName(StringDecoder2.GetString(1580439573)).WithValueDatum(MessageSchema.StringColumn).WithGetter<SchemaTypeInfo,string>(GetTypeName);
    }
    internal string GetTypeName(SchemaTypeInfo a)
    {
      return a.TypeName;
    }
    internal void BindTypeMatch(FunctionBinding.Builder2 a)
    {
      // Rules bind in declaration order to the handler's type arguments: two StringColumn rules
      // feed b and c, the UlongColumn rule feeds d, and the BoolColumn option matches the bool
      // result.
      a.WithName(StringDecoder2.GetString(1580439606)).WithOption(MessageSchema.BoolColumn).AddRule(StringDecoder2.GetString(1580439770),MessageSchema.StringColumn,false).AddRule(StringDecoder2.GetString(1580439779),MessageSchema.StringColumn,false).AddRule(StringDecoder2.GetString(1580439693),MessageSchema.UlongColumn,false).WithHandler<SchemaTypeInfo,string,string,ulong,bool>((SchemaTypeInfo info,string b,string c,ulong d)=>info.HandleProcessingInstruction(b,c,d));
    }
    internal void BindNamedBindings(NodeDefinition.Builder2 a)
    {
      // The two Kiq items are constructor bindings, and both are attached to SchemaSlot089. This
      // lets an event be created with a type string alone or with a type string plus an init
      // dictionary.
      a.SetType<UiEvent>(10).WithParent(MessageSchema.SchemaSlot032).AddKiqItem(BindBindingSource).AddKiqItem(CreateBindingResultWithParams).AddNrqItem(BindViewSelector).AddNrqItem(BindDetailSelector);
    }
    internal void BindBindingSource(DelegateBinder.Builder2 a)
    {
      a.Attach(MessageSchema.SchemaSlot089).AddCheck(StringDecoder2.GetString(1580698809),MessageSchema.StringColumn,false).Bind<string,UiEvent>(CreateBindingResult);
    }
    internal UiEvent CreateBindingResult(string a)
    {
      return new UiEvent(a);
    }
    internal void CreateBindingResultWithParams(DelegateBinder.Builder2 a)
    {
      // This overload shares the first check key with BindBindingSource and adds a
      // DictionaryColumn check, which is passed unchanged to the two-argument UiEvent constructor.
      a.Attach(MessageSchema.SchemaSlot089).AddCheck(StringDecoder2.GetString(1580698809),MessageSchema.StringColumn,false).AddCheck(StringDecoder2.GetString(1580447766),MessageSchema.DictionaryColumn,false).Bind<string,IDictionary<string,object>,UiEvent>((string type,IDictionary<string,object> init)=>new UiEvent(type,init));
    }
    internal void BindViewSelector(PropertyDefinition.Builder2 a)
    {
      // View is typed by YrnColumn and Detail by LongColumn; both are read-only getters.
      a.WithName(StringDecoder2.GetString(1580699598)).WithValueDatum(MessageSchema.YrnColumn).WithGetter<UiEvent,IWindowHost2>(GetView);
    }
    internal IWindowHost2 GetView(UiEvent a)
    {
      return a.View;
    }
    internal void BindDetailSelector(PropertyDefinition.Builder2 a)
    {
      a.WithName(StringDecoder2.GetString(1580447778)).WithValueDatum(MessageSchema.LongColumn).WithGetter<UiEvent,long>(GetDetail);
    }
    internal long GetDetail(UiEvent a)
    {
      return a.Detail;
    }
    internal void BindUInt16Selector(NodeDefinition.Builder2 a)
    {
      // Unlike the read-only bindings above, the typed-array item properties use WithAccessors, so
      // the index property can be both read and written.
      a.SetType<Uint16Array>(10).WithParent(MessageSchema.SchemaSlot087).AddNrqItem(BindUInt16Accessors);
    }
    internal void BindUInt16Accessors(PropertyDefinition.Builder2 a)
    {
      // The int key comes from WithInitialValueDatum and the stored value is ushort. Range checks
      // on the index are left to the Uint16Array indexer.
      a.WithName(StringDecoder2.GetString(1580670141)).WithValueDatum(MessageSchema.UshortColumn).WithInitialValueDatum(MessageSchema.IntColumn).WithAccessors<Uint16Array,int,ushort>(GetUInt16,SetUInt16);
    }
    internal ushort GetUInt16(Uint16Array a,int b)
    {
      return a[b];
    }
    internal void SetUInt16(Uint16Array a,int b,ushort c)
    {
      a[b]=c;
    }
    internal void BindUInt32Selector(NodeDefinition.Builder2 a)
    {
      // The same item pattern is written inline for uint elements: an int key with a UintColumn
      // value, using GetUInt32 and SetUInt32.
      a.SetType<UInt32ArrayView>(10).WithParent(MessageSchema.SchemaSlot087).AddNrqItem(ga=>ga.WithName(StringDecoder2.GetString(1580670141)).WithValueDatum(MessageSchema.UintColumn).WithInitialValueDatum(MessageSchema.IntColumn).WithAccessors<UInt32ArrayView,int,uint>(GetUInt32,SetUInt32));
    }
    internal uint GetUInt32(UInt32ArrayView a,int b)
    {
      return a[b];
    }
    internal void SetUInt32(UInt32ArrayView a,int b,uint c)
    {
      a[b]=c;
    }
    internal void BindByteSelector(NodeDefinition.Builder2 a)
    {
      // Byte views share parent SchemaSlot087 with the other typed arrays and reuse the same item
      // name key.
      a.SetType<ByteArrayView>(10).WithParent(MessageSchema.SchemaSlot087).AddNrqItem(BindByteAccessors);
    }
    internal void BindByteAccessors(PropertyDefinition.Builder2 a)
    {
      a.WithName(StringDecoder2.GetString(1580670141)).WithValueDatum(MessageSchema.ByteColumn).WithInitialValueDatum(MessageSchema.IntColumn).WithAccessors<ByteArrayView,int,byte>(GetByte,SetByte);
    }
    internal byte GetByte(ByteArrayView a,int b)
    {
      return a[b];
    }
    internal void SetByte(ByteArrayView a,int b,byte c)
    {
      a[b]=c;
    }
    internal void BindSchemaReader(NodeDefinition.Builder2 a)
    {
      // Uint8ClampedArray also hangs under SchemaSlot087, with its item property built by
      // ConfigureBytes.
      a.SetType<Uint8ClampedArray>(10).WithParent(MessageSchema.SchemaSlot087).AddNrqItem(ConfigureBytes);
    }
  }
}
