using System.Collections.Generic;

internal sealed partial class DomBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        internal double ReadHeight(IDomRect rect)
        {
            return rect.Height;
        }

        internal void WriteHeight(IDomRect rect, double value)
        {
            rect.Height = value;
        }

        internal void BindTop(PropertyDefinition.Builder2 property)
        {
            // The getter delegate is cached in its field by ??=, so every later binding of this
            // property reuses the first delegate instead of allocating a new one. The same pattern
            // runs through this class.
            property.WithName(StringDecoder2.GetString(1580725851))
                .WithValueDatum(MessageSchema.DoubleColumn)
                .WithGetter<IDomRect, double>(TopReader ??= Instance.ReadTop);
        }

        internal double ReadTop(IDomRect rect)
        {
            return rect.Left3;
        }

        internal void BindLeft(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580697898))
                .WithValueDatum(MessageSchema.DoubleColumn)
                .WithGetter<IDomRect, double>(LeftReader ??= rect => rect.Top3);
        }

        internal void BindRight(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719903))
                .WithValueDatum(MessageSchema.DoubleColumn)
                .WithGetter<IDomRect, double>(RightReader ??= Instance.ReadRight);
        }

        internal double ReadRight(IDomRect rect)
        {
            return rect.Right3;
        }

        internal void BindBottom(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719880))
                .WithValueDatum(MessageSchema.DoubleColumn)
                .WithGetter<IDomRect, double>(BottomReader ??= Instance.ReadBottom);
        }

        internal double ReadBottom(IDomRect rect)
        {
            return rect.Bottom3;
        }

        /// <summary>
        /// Registers the rectangle-list type with one property (the count) and one function (item
        /// lookup by index).
        /// </summary>
        internal void BindLayout(NodeDefinition.Builder2 node)
        {
            node.SetType<IDomRectList>(10)
                .AddNrqItem(FrameCountBinder ??= Instance.BindFrameCount)
                .AddJgzItem(FrameAtBinder ??= Instance.BindFrameAt);
        }

        internal void BindFrameCount(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580726757))
                .WithValueDatum(MessageSchema.UintColumn)
                .WithGetter<IDomRectList, uint>(FrameCountReader ??= Instance.ReadFrameCount);
        }

        internal uint ReadFrameCount(IDomRectList list)
        {
            return list.Length5;
        }

        internal void BindFrameAt(FunctionBinding.Builder2 function)
        {
            // The item function takes a single uint argument that is not optional, and its result
            // is described by SchemaSlot023.
            function.WithName(StringDecoder2.GetString(1580670141))
                .WithOption(MessageSchema.SchemaSlot023)
                .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UintColumn, false)
                .WithHandler<IDomRectList, uint, IDomRect>(FrameAtReader ??= Instance.GetFrameAt);
        }

        /// <summary>
        /// The index reaches GetItem unchanged. What happens when it is out of range depends on the
        /// list implementation, not on this handler.
        /// </summary>
        internal IDomRect GetFrameAt(IDomRectList list, uint index)
        {
            return list.GetItem(index);
        }

        /// <summary>
        /// Items are added in the order listed. Two of them are built inline rather than through a
        /// Bind method, so their delegates are cached only in MaximumReader and bsap.
        /// </summary>
        internal void BindMetrics(NodeDefinition.Builder2 node)
        {
            node.SetType<IRectangleReadOnly>(10)
                .AddNrqItem(bsac ??= Instance.BindMinimum)
                .AddNrqItem(LowerBinder ??= Instance.BindLower)
                .AddNrqItem(bsag ??= Instance.BindMedian)
                .AddNrqItem(bsai ??= Instance.BindMean)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580725851))
                    .WithValueDatum(MessageSchema.DoubleColumn)
                    .WithGetter<IRectangleReadOnly, double>(MaximumReader ??= Instance.ReadMaximum))
                .AddNrqItem(bsam ??= Instance.BindUpper)
                .AddNrqItem(PeakBinder ??= Instance.BindPeak)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580719880))
                    .WithValueDatum(MessageSchema.DoubleColumn)
                    .WithGetter<IRectangleReadOnly, double>(bsap ??= Instance.ReadRange));
        }

        internal void BindMinimum(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719855))
                .WithValueDatum(MessageSchema.DoubleColumn)
                .WithGetter<IRectangleReadOnly, double>(bsab ??= Instance.ReadMinimum);
        }

        internal double ReadMinimum(IRectangleReadOnly rect)
        {
            return rect.X3;
        }

        internal void BindLower(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719866))
                .WithValueDatum(MessageSchema.DoubleColumn)
                .WithGetter<IRectangleReadOnly, double>(bsad ??= rect => rect.Y3);
        }

        internal void BindMedian(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580724628))
                .WithValueDatum(MessageSchema.DoubleColumn)
                .WithGetter<IRectangleReadOnly, double>(bsaf ??= Instance.ReadMedian);
        }

        internal double ReadMedian(IRectangleReadOnly rect)
        {
            return rect.Width4;
        }

        internal void BindMean(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580725828))
                .WithValueDatum(MessageSchema.DoubleColumn)
                .WithGetter<IRectangleReadOnly, double>(MeanReader ??= Instance.ReadMean);
        }

        internal double ReadMean(IRectangleReadOnly rect)
        {
            return rect.Height5;
        }

        internal double ReadMaximum(IRectangleReadOnly rect)
        {
            return rect.Left3;
        }

        internal void BindUpper(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580697898))
                .WithValueDatum(MessageSchema.DoubleColumn)
                .WithGetter<IRectangleReadOnly, double>(bsal ??= rect => rect.Top3);
        }

        internal void BindPeak(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580719903))
                .WithValueDatum(MessageSchema.DoubleColumn)
                .WithGetter<IRectangleReadOnly, double>(bsan ??= Instance.ReadPeak);
        }

        internal double ReadPeak(IRectangleReadOnly rect)
        {
            return rect.Right3;
        }

        internal double ReadRange(IRectangleReadOnly rect)
        {
            return rect.Bottom3;
        }

        /// <summary>
        /// Exposes a single function on the listener type, which forwards an event to the listener.
        /// </summary>
        internal void BindAdjustments(NodeDefinition.Builder2 node)
        {
            node.SetType<IEventListener>(10)
                .AddJgzItem(bsat ??= Instance.BindAdjustment);
        }

        internal void BindAdjustment(FunctionBinding.Builder2 function)
        {
            // The one event argument is required and is described by SchemaSlot032.
            function.WithName(StringDecoder2.GetString(1580437906))
                .AddRule(StringDecoder2.GetString(1580435941), MessageSchema.SchemaSlot032, false)
                .WithHandler<IEventListener, DomEvent>(bsas ??= Instance.ApplyAdjustment);
        }

        /// <summary>
        /// The event is passed straight to HandleEvent. Anything the listener throws reaches the
        /// caller.
        /// </summary>
        internal void ApplyAdjustment(IEventListener listener, DomEvent domEvent)
        {
            listener.HandleEvent(domEvent);
        }

        /// <summary>
        /// Uses the collection's int indexer directly, with no range check here.
        /// </summary>
        internal IFileInfo2 GetEntryAt(IFileCollection files, int index)
        {
            return files[index];
        }

        internal void BindEntryTotal(PropertyDefinition.Builder2 property)
        {
            // The inline getter reads the same member as ReadEntryTotal. Whichever delegate is
            // stored first in bsax stays cached.
            property.WithName(StringDecoder2.GetString(1580726757))
                .WithValueDatum(MessageSchema.LongColumn)
                .WithGetter<IFileCollection, long>(bsax ??= files => files.hrgc);
        }

        internal long ReadEntryTotal(IFileCollection files)
        {
            return files.hrgc;
        }

        internal void BindRecords(NodeDefinition.Builder2 node)
        {
            node.SetType<INodeFilter>(10)
                .AddJgzItem(RecordBinder ??= Instance.BindRecordValue);
        }

        internal void BindRecordValue(FunctionBinding.Builder2 function)
        {
            // Takes a Node4 argument and returns a short, which is whatever ResolveKind reports
            // for that node.
            function.WithName(StringDecoder2.GetString(1580437948))
                .WithOption(MessageSchema.ShortColumn)
                .AddRule(StringDecoder2.GetString(1580711603), MessageSchema.SchemaSlot067, false)
                .WithHandler<INodeFilter, Node4, short>(bsba ??= Instance.ReadRecordValue);
        }

        internal short ReadRecordValue(INodeFilter filter, Node4 node)
        {
            return filter.ResolveKind(node);
        }

        internal void BindIsReady(PropertyDefinition.Builder2 property)
        {
            // The value is the iterator's PointerBeforeReferenceNode2 flag, exposed as a boolean.
            property.WithName(StringDecoder2.GetString(1580437595))
                .WithValueDatum(MessageSchema.gxty)
                .WithGetter<INodeIterator2, bool>(IsReadyReader ??= Instance.ReadIsReady);
        }

        internal bool ReadIsReady(INodeIterator2 iterator)
        {
            return iterator.PointerBeforeReferenceNode2;
        }

        internal void BindToken2(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580665988))
                .WithValueDatum(MessageSchema.SchemaSlot067)
                .WithGetter<INodeIterator2, Node4>(TokenReader ??= Instance.ReadToken);
        }

        internal Node4 ReadToken(INodeIterator2 iterator)
        {
            return iterator.Root2;
        }

        internal void BindRecord(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580726249))
                .WithValueDatum(MessageSchema.SchemaSlot068)
                .WithGetter<INodeIterator2, INodeFilter>(RecordReader ??= Instance.ReadRecord);
        }

        internal INodeFilter ReadRecord(INodeIterator2 iterator)
        {
            return iterator.Filter2;
        }

        internal void BindCreatedToken(FunctionBinding.Builder2 function)
        {
            // The handler takes no script arguments. Each call advances the iterator through
            // NextNode, so calling it twice returns different nodes.
            function.WithName(StringDecoder2.GetString(1580437626))
                .WithOption(MessageSchema.SchemaSlot067)
                .WithHandler<INodeIterator2, Node4>(CreatedTokenReader ??= Instance.CreateToken);
        }

        internal Node4 CreateToken(INodeIterator2 iterator)
        {
            return iterator.NextNode();
        }

        internal void BindReset(FunctionBinding.Builder2 function)
        {
            // Has no arguments and no return value. It only calls Detach on the iterator.
            function.WithName(StringDecoder2.GetString(1580437524))
                .WithHandler<INodeIterator2>(ResetContextAction ??= Instance.ResetContext);
        }

        internal void ResetContext(INodeIterator2 iterator)
        {
            iterator.Detach();
        }

        /// <summary>
        /// Registers the composition event with SchemaSlot089 as its parent. It adds two
        /// constructors: one takes only the type string, and one takes the type string plus a
        /// property dictionary. It also adds two read-only properties.
        /// </summary>
        internal void BindCompositions(NodeDefinition.Builder2 node)
        {
            node.SetType<CompositionInputEvent>(10)
                .WithParent(MessageSchema.SchemaSlot089)
                .AddKiqItem(InputEventBinder ??= binder => binder.Attach(MessageSchema.SchemaSlot046)
                    .AddCheck(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false)
                    .Bind<string, CompositionInputEvent>(CompositionCreator ??= Instance.CreateComposition))
                .AddKiqItem(CompositionFactoryBinder ??= Instance.BindCompositionFactory)
                .AddNrqItem(CompositionDataBinder ??= property => property.WithName(StringDecoder2.GetString(1580704294))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithGetter<CompositionInputEvent, string>(bsby ??= inputEvent => inputEvent.Data))
                .AddNrqItem(IsComposingBinder ??= Instance.BindIsComposing);
        }

        internal CompositionInputEvent CreateComposition(string type)
        {
            return new CompositionInputEvent(type);
        }

        /// <summary>
        /// Both checks are required, so this overload applies only when both the type and the
        /// properties are supplied.
        /// </summary>
        internal void BindCompositionFactory(DelegateBinder.Builder2 binder)
        {
            binder.Attach(MessageSchema.SchemaSlot046)
                .AddCheck(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false)
                .AddCheck(StringDecoder2.GetString(1580447766), MessageSchema.DictionaryColumn, false)
                .Bind<string, IDictionary<string, object>, CompositionInputEvent>(CompositionFactory ??= Instance.CreateCompositionWithProperties);
        }

        internal CompositionInputEvent CreateCompositionWithProperties(string type, IDictionary<string, object> properties)
        {
            return new CompositionInputEvent(type, properties);
        }

        internal void BindIsComposing(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580437547))
                .WithValueDatum(MessageSchema.gxty)
                .WithGetter<CompositionInputEvent, bool>(bsca ??= Instance.ReadIsComposing);
        }

        internal bool ReadIsComposing(CompositionInputEvent inputEvent)
        {
            return inputEvent.IsComposing;
        }

        /// <summary>
        /// The property is indexed by int and holds short values, while the initial value is
        /// described as an int column. Values are written to and read from the Int16Array indexer
        /// without any range or narrowing check here.
        /// </summary>
        internal void BindBufferValues(PropertyDefinition.Builder2 property)
        {
            // This name id is shared with the rect-list item function and with every typed-array
            // value property in this class.
            property.WithName(StringDecoder2.GetString(1580670141))
                .WithValueDatum(MessageSchema.ShortColumn)
                .WithInitialValueDatum(MessageSchema.IntColumn)
                .WithAccessors<Int16Array, int, short>(
                    BufferValueReader ??= (array, index) => array[index],
                    bsce ??= (array, index, value) => array[index] = value);
        }

        /// <summary>
        /// Int32Array is registered with SchemaSlot087 as its parent. Int8Array, further down, uses
        /// the same parent.
        /// </summary>
        internal void BindIntBuffers(NodeDefinition.Builder2 node)
        {
            node.SetType<Int32Array>(10)
                .WithParent(MessageSchema.SchemaSlot087)
                .AddNrqItem(IntBufferBinder ??= Instance.BindIntBufferValues);
        }

        internal void BindIntBufferValues(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580670141))
                .WithValueDatum(MessageSchema.IntColumn)
                .WithInitialValueDatum(MessageSchema.IntColumn)
                .WithAccessors<Int32Array, int, int>(
                    IntBufferReader ??= Instance.ReadIntBufferValue,
                    bsci ??= Instance.WriteIntBufferValue);
        }

        internal int ReadIntBufferValue(Int32Array array, int index)
        {
            return array[index];
        }

        /// <summary>
        /// The element is written through the array's own indexer. Bounds handling is left to
        /// Int32Array.
        /// </summary>
        internal void WriteIntBufferValue(Int32Array array, int index, int value)
        {
            array[index] = value;
        }

        internal void BindSByteBuffers(NodeDefinition.Builder2 node)
        {
            // Int8Array follows the same shape as Int32Array: the same parent, one indexed value
            // property, and the same name id.
            node.SetType<Int8Array>(10)
                .WithParent(MessageSchema.SchemaSlot087)
                .AddNrqItem(SByteBufferBinder ??= Instance.BindSByteBufferValues);
        }

        internal void BindSByteBufferValues(PropertyDefinition.Builder2 property)
        {
            // Elements are sbyte, while the initial value is described as an int column, the same
            // as for the other typed arrays.
            property.WithName(StringDecoder2.GetString(1580670141))
                .WithValueDatum(MessageSchema.SbyteColumn)
                .WithInitialValueDatum(MessageSchema.IntColumn)
                .WithAccessors<Int8Array, int, sbyte>(
                    SByteBufferReader ??= Instance.ReadSByteBufferValue,
                    SByteBufferWriter ??= (array, index, value) => array[index] = value);
        }

        internal sbyte ReadSByteBufferValue(Int8Array array, int index)
        {
            return array[index];
        }
    }
}
