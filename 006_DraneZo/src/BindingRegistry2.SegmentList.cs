internal sealed partial class BindingRegistry2 : IEntryAcceptor
{
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Describes a float property on CurvetoQuadraticSmoothRelSegment. It uses the same name
        /// key as every other Y property in this file. The getter reads segment.Y and the setter
        /// routes through WriteCoordinatesY. Each ??= stores its delegate in the field on the first
        /// call only, so later calls reuse the same instance and do not build a new lambda.
        /// </summary>
        internal void BindCoordinatesY(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors(
                    CoordinatesYGetter ??= segment => segment.Y,
                    CoordinatesYSetter ??= Cache.WriteCoordinatesY);
        }

        /// <summary>
        /// Setter target for CoordinatesYSetter. It writes the value straight to Y, with no range
        /// check or conversion, so any float, NaN included, is stored as given.
        /// </summary>
        internal void WriteCoordinatesY(CurvetoQuadraticSmoothRelSegment segment, float value)
        {
            segment.Y = value;
        }

        /// <summary>
        /// Registers FloatPoint3 as a node with two float members, X then Y, added in that order.
        /// The X binder is an inline lambda that is itself cached in PlacementXBinder. Y is
        /// delegated to BindPlacementY. Neither inner lambda runs until the builder invokes it.
        /// </summary>
        internal void BindPlacementX(NodeDefinition.Builder2 builder)
        {
            // Every node type in this file is registered with the same SetType argument and parent
            // key. SvgPathSegList is the one exception and gets no WithParent call.
            builder.SetType<FloatPoint3>(10).WithParent(PropertyKeys.PropertyKey81)
                .AddNrqItem(PlacementXBinder ??= property =>
                {
                    // Every X property in this file shares this name key.
                    property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(MessageSchema.FloatColumn)
                        .WithAccessors(
                            PlacementXGetter ??= point => point.X,
                            PlacementXSetter ??= Cache.WritePlacementX);
                })
                .AddNrqItem(PlacementYBinder ??= Cache.BindPlacementY);
        }

        /// <summary>
        /// Setter target for PlacementXSetter. It assigns X directly.
        /// </summary>
        internal void WritePlacementX(FloatPoint3 point, float value)
        {
            point.X = value;
        }

        /// <summary>
        /// Describes FloatPoint3's Y as a float property. It reuses the Y name key and caches both
        /// accessors on first use.
        /// </summary>
        internal void BindPlacementY(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors(
                    PlacementYGetter ??= point => point.Y,
                    PlacementYSetter ??= Cache.WritePlacementY);
        }

        /// <summary>
        /// Setter target for PlacementYSetter. It assigns Y directly.
        /// </summary>
        internal void WritePlacementY(FloatPoint3 point, float value)
        {
            point.Y = value;
        }

        /// <summary>
        /// SVGPathSegLinetoHorizontalAbs exposes only an X property. Both accessors are named
        /// methods, so the cached delegates point at ReadAnchorX and WriteAnchorX.
        /// </summary>
        internal void BindAnchorX(NodeDefinition.Builder2 builder)
        {
            builder.SetType<SVGPathSegLinetoHorizontalAbs>(10).WithParent(PropertyKeys.PropertyKey81)
                .AddNrqItem(AnchorXBinder ??= property =>
                {
                    property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(MessageSchema.FloatColumn)
                        .WithAccessors(
                            AnchorXGetter ??= Cache.ReadAnchorX,
                            AnchorXSetter ??= Cache.WriteAnchorX);
                });
        }

        /// <summary>
        /// Getter target returning the segment's X unchanged.
        /// </summary>
        internal float ReadAnchorX(SVGPathSegLinetoHorizontalAbs segment)
        {
            return segment.X;
        }

        internal void WriteAnchorX(SVGPathSegLinetoHorizontalAbs segment, float value)
        {
            segment.X = value;
        }

        /// <summary>
        /// Same shape as BindAnchorX, but for SvgPathSegLinetoHorizontalRel. It registers a single
        /// X float property backed by ReadMarkerX and WriteMarkerX.
        /// </summary>
        internal void BindMarkerX(NodeDefinition.Builder2 builder)
        {
            builder.SetType<SvgPathSegLinetoHorizontalRel>(10).WithParent(PropertyKeys.PropertyKey81)
                .AddNrqItem(MarkerXBinder ??= property =>
                {
                    property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(MessageSchema.FloatColumn)
                        .WithAccessors(
                            MarkerXGetter ??= Cache.ReadMarkerX,
                            MarkerXSetter ??= Cache.WriteMarkerX);
                });
        }

        /// <summary>
        /// Getter target returning the segment's X unchanged.
        /// </summary>
        internal float ReadMarkerX(SvgPathSegLinetoHorizontalRel segment)
        {
            return segment.X;
        }

        internal void WriteMarkerX(SvgPathSegLinetoHorizontalRel segment, float value)
        {
            segment.X = value;
        }

        /// <summary>
        /// Angle is registered with two float members, X then Y. Each is described by its own named
        /// Apply method, which is cached in CursorXBinder or CursorYBinder.
        /// </summary>
        internal void BindCursorX(NodeDefinition.Builder2 builder)
        {
            builder.SetType<Angle>(10).WithParent(PropertyKeys.PropertyKey81)
                .AddNrqItem(CursorXBinder ??= Cache.ApplyCursorX)
                .AddNrqItem(CursorYBinder ??= Cache.ApplyCursorY);
        }

        /// <summary>
        /// Binds Angle.X under the shared X name key. The accessors go to ReadCursorX and
        /// WriteCursorX.
        /// </summary>
        internal void ApplyCursorX(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors(
                    CursorXGetter ??= Cache.ReadCursorX,
                    CursorXSetter ??= Cache.WriteCursorX);
        }

        internal float ReadCursorX(Angle angle)
        {
            return angle.X;
        }

        internal void WriteCursorX(Angle angle, float value)
        {
            angle.X = value;
        }

        /// <summary>
        /// Binds Angle.Y under the shared Y name key. The accessors go to ReadCursorY and
        /// WriteCursorY.
        /// </summary>
        internal void ApplyCursorY(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors(
                    CursorYGetter ??= Cache.ReadCursorY,
                    CursorYSetter ??= Cache.WriteCursorY);
        }

        internal float ReadCursorY(Angle angle)
        {
            return angle.Y;
        }

        internal void WriteCursorY(Angle angle, float value)
        {
            angle.Y = value;
        }

        /// <summary>
        /// VerticalLinetoSegment exposes only a Y property, described by ApplyHandleY.
        /// </summary>
        internal void BindHandleY(NodeDefinition.Builder2 builder)
        {
            builder.SetType<VerticalLinetoSegment>(10).WithParent(PropertyKeys.PropertyKey81)
                .AddNrqItem(HandleYBinder ??= Cache.ApplyHandleY);
        }

        /// <summary>
        /// The Y accessors for VerticalLinetoSegment point at the named ReadHandleY and
        /// WriteHandleY methods.
        /// </summary>
        internal void ApplyHandleY(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors(
                    HandleYGetter ??= Cache.ReadHandleY,
                    HandleYSetter ??= Cache.WriteHandleY);
        }

        internal float ReadHandleY(VerticalLinetoSegment segment)
        {
            return segment.Y;
        }

        internal void WriteHandleY(VerticalLinetoSegment segment, float value)
        {
            segment.Y = value;
        }

        /// <summary>
        /// VerticalLineToRel exposes only a Y property, described by ApplyPivot.
        /// </summary>
        internal void BindPivot(NodeDefinition.Builder2 builder)
        {
            builder.SetType<VerticalLineToRel>(10).WithParent(PropertyKeys.PropertyKey81)
                .AddNrqItem(PivotBinder ??= Cache.ApplyPivot);
        }

        /// <summary>
        /// Unlike its neighbours, both accessors here are inline lambdas. They are still cached in
        /// PivotYGetter and PivotYSetter after the first call.
        /// </summary>
        internal void ApplyPivot(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors(
                    PivotYGetter ??= segment => segment.Y,
                    PivotYSetter ??= (segment, value) => segment.Y = value);
        }

        /// <summary>
        /// Registers SvgPathSegList with no parent. Three properties come first, through
        /// AddNrqItem: the indexer, Length and NumberOfItems. Then eight functions are added
        /// through AddJgzItem. The functions map onto Clear, Initialize, GetItem, InsertItemBefore,
        /// ReplaceItem, RemoveItem and AppendItem. Two of them are inline lambdas whose handlers,
        /// but not the binders, are cached.
        /// </summary>
        internal void BindItemTable(NodeDefinition.Builder2 builder)
        {
            builder.SetType<SvgPathSegList>(10)
                .AddNrqItem(ItemTableBinder ??= Cache.ApplyItemTableIndexer)
                .AddNrqItem(ItemTableLengthBinder ??= Cache.ApplyItemTableLength)
                .AddNrqItem(ItemTableCountBinder ??= Cache.ApplyItemTableCount)
                .AddJgzItem(ItemTableClearBinder ??= Cache.BindItemTableClear)
                .AddJgzItem(ItemTableTransformBinder ??= Cache.ApplyItemTransform)
                .AddJgzItem(ItemTableLookupBinder ??= Cache.ApplyItemLookup)
                .AddJgzItem(ItemTableCombineBinder ??= Cache.ApplyItemCombine)
                .AddJgzItem(function =>
                {
                    // Handler arguments after the list follow the rule order: the item first, then
                    // the ulong index. For example, a call with item s and index 3 becomes
                    // list.ReplaceItem(s, 3). The function's return type is given by WithOption.
                    function.WithName(StringDecoder2.GetString(1580390407)).WithOption(PropertyKeys.PropertyKey81)
                        .AddRule(StringDecoder2.GetString(1580390504), PropertyKeys.PropertyKey81, false)
                        .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false)
                        .WithHandler(ItemTableExtendFunc ??= (list, item, index) => list.ReplaceItem(item, index));
                })
                .AddJgzItem(ItemTableReadBinder ??= Cache.ApplyItemRead)
                .AddJgzItem(function =>
                {
                    // Takes a single item rule. The handler MergeItem appends it and returns
                    // whatever AppendItem returns.
                    function.WithName(StringDecoder2.GetString(1580390417)).WithOption(PropertyKeys.PropertyKey81)
                        .AddRule(StringDecoder2.GetString(1580390504), PropertyKeys.PropertyKey81, false)
                        .WithHandler(ItemTableMergeFunc ??= Cache.MergeItem);
                });
        }

        /// <summary>
        /// Indexed property whose values are list items and whose index is a ulong, as
        /// WithInitialValueDatum declares. The getter reads list[index] and the setter writes
        /// through WriteItemTableIndexer.
        /// </summary>
        internal void ApplyItemTableIndexer(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580670141)).WithValueDatum(PropertyKeys.PropertyKey81)
                .WithInitialValueDatum(MessageSchema.UlongColumn)
                .WithAccessors(
                    ItemTableIndexerGetter ??= (list, index) => list[index],
                    ItemTableIndexerSetter ??= Cache.WriteItemTableIndexer);
        }

        /// <summary>
        /// Setter target for the indexer. It passes index and item straight to the list's own
        /// indexer, so out-of-range handling is left to SvgPathSegList.
        /// </summary>
        internal void WriteItemTableIndexer(SvgPathSegList list, ulong index, PathSeg item)
        {
            list[index] = item;
        }

        /// <summary>
        /// Read-only: only a getter is supplied, so Length cannot be assigned through this binding.
        /// </summary>
        internal void ApplyItemTableLength(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580726757)).WithValueDatum(MessageSchema.UlongColumn)
                .WithGetter(ItemTableLengthGetter ??= Cache.ReadItemTableLength);
        }

        internal ulong ReadItemTableLength(SvgPathSegList list)
        {
            return list.Length;
        }

        /// <summary>
        /// A second read-only ulong property, backed by NumberOfItems rather than Length.
        /// </summary>
        internal void ApplyItemTableCount(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580390477)).WithValueDatum(MessageSchema.UlongColumn)
                .WithGetter(ItemTableCountGetter ??= Cache.ReadItemTableCount);
        }

        internal ulong ReadItemTableCount(SvgPathSegList list)
        {
            return list.NumberOfItems;
        }

        /// <summary>
        /// Takes no rules and supplies no WithOption. The handler only calls Clear on the list.
        /// </summary>
        internal void BindItemTableClear(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580719223))
                .WithHandler(ItemTableClearAction ??= Cache.ClearItemTable);
        }

        internal void ClearItemTable(SvgPathSegList list)
        {
            list.Clear();
        }

        /// <summary>
        /// One item argument. The handler returns the result of list.Initialize(item).
        /// </summary>
        internal void ApplyItemTransform(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580390489)).WithOption(PropertyKeys.PropertyKey81)
                .AddRule(StringDecoder2.GetString(1580390504), PropertyKeys.PropertyKey81, false)
                .WithHandler(ItemTableTransformFunc ??= Cache.TransformItem);
        }

        /// <summary>
        /// Returns what Initialize returns; any replacement of the list's contents is up to
        /// SvgPathSegList.
        /// </summary>
        internal PathSeg TransformItem(SvgPathSegList list, PathSeg item)
        {
            return list.Initialize(item);
        }

        /// <summary>
        /// One ulong index argument. The handler returns list.GetItem(index).
        /// </summary>
        internal void ApplyItemLookup(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580437711)).WithOption(PropertyKeys.PropertyKey81)
                .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false)
                .WithHandler(ItemTableLookupFunc ??= Cache.LookupItem);
        }

        internal PathSeg LookupItem(SvgPathSegList list, ulong index)
        {
            return list.GetItem(index);
        }

        /// <summary>
        /// Item then index arguments, matching the lambda's (list, item, index) order, passed on to
        /// InsertItemBefore.
        /// </summary>
        internal void ApplyItemCombine(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580390526)).WithOption(PropertyKeys.PropertyKey81)
                .AddRule(StringDecoder2.GetString(1580390504), PropertyKeys.PropertyKey81, false)
                .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false)
                .WithHandler(ItemTableCombineFunc ??= (list, item, index) => list.InsertItemBefore(item, index));
        }

        /// <summary>
        /// One ulong index argument. Despite the binder's name, the handler calls RemoveItem and
        /// returns its result.
        /// </summary>
        internal void ApplyItemRead(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580437715)).WithOption(PropertyKeys.PropertyKey81)
                .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false)
                .WithHandler(ItemTableReadFunc ??= (list, index) => list.RemoveItem(index));
        }

        /// <summary>
        /// Handler target for ItemTableMergeFunc. It appends the item and returns AppendItem's
        /// result.
        /// </summary>
        internal PathSeg MergeItem(SvgPathSegList list, PathSeg item)
        {
            return list.AppendItem(item);
        }

        /// <summary>
        /// MoveToAbsSegment gets X and Y float properties. X is described by the named
        /// ApplyBoundsX, Y by an inline lambda cached in BoundsYBinder. Both map onto XCoordinate
        /// and YCoordinate rather than members named X and Y.
        /// </summary>
        internal void BindBounds(NodeDefinition.Builder2 builder)
        {
            builder.SetType<MoveToAbsSegment>(10).WithParent(PropertyKeys.PropertyKey81)
                .AddNrqItem(BoundsXBinder ??= Cache.ApplyBoundsX)
                .AddNrqItem(BoundsYBinder ??= property =>
                {
                    property.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(MessageSchema.FloatColumn)
                        .WithAccessors(
                            BoundsYGetter ??= Cache.ReadBoundsY,
                            BoundsYSetter ??= Cache.WriteBoundsY);
                });
        }

        internal void ApplyBoundsX(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors(
                    BoundsXGetter ??= Cache.ReadBoundsX,
                    BoundsXSetter ??= Cache.WriteBoundsX);
        }

        /// <summary>
        /// Getter target reading XCoordinate for the X property.
        /// </summary>
        internal float ReadBoundsX(MoveToAbsSegment segment)
        {
            return segment.XCoordinate;
        }

        internal void WriteBoundsX(MoveToAbsSegment segment, float value)
        {
            segment.XCoordinate = value;
        }

        /// <summary>
        /// Getter target reading YCoordinate for the Y property.
        /// </summary>
        internal float ReadBoundsY(MoveToAbsSegment segment)
        {
            return segment.YCoordinate;
        }

        internal void WriteBoundsY(MoveToAbsSegment segment, float value)
        {
            segment.YCoordinate = value;
        }
    }
}
