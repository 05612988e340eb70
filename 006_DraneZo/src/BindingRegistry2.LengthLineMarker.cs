internal sealed partial class BindingRegistry2 : IEntryAcceptor
{
    private sealed partial class DelegateCache
    {
        internal void BindElementProperties(NodeDefinition.Builder2 builder)
        {
            // Registers LengthValue with the builder under type code 10 as one chained call. It
            // adds four properties through the Cache binders, then two functions, then eleven
            // named ushort constants numbered 0 through 10 in order. The inline function declares
            // a ushort rule followed by a float rule, matching the ushort, float order of
            // SetIndexedValue's parameters after the target. Its rule names reuse the same encoded
            // ids as the names of the unit-type property and the value-in-specified-units
            // property.
            builder.SetType<LengthValue>(10)
                .AddNrqItem(Cache.BindUnitType)
                .AddNrqItem(Cache.BindValue)
                .AddNrqItem(Cache.BindValueInSpecifiedUnits)
                .AddNrqItem(Cache.BindValueAsString)
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580386508))
                    .AddRule(StringDecoder2.GetString(1580457254), MessageSchema.UshortColumn, false)
                    .AddRule(StringDecoder2.GetString(1580386332), MessageSchema.FloatColumn, false)
                    .WithHandler<LengthValue, ushort, float>(Cache.SetIndexedValue))
                .AddJgzItem(Cache.BindIndexedUnitType)
                .AddNamedValue(StringDecoder2.GetString(1580392104), MessageSchema.UshortColumn, (ushort)0)
                .AddNamedValue(StringDecoder2.GetString(1580390735), MessageSchema.UshortColumn, (ushort)1)
                .AddNamedValue(StringDecoder2.GetString(1580390739), MessageSchema.UshortColumn, (ushort)2)
                .AddNamedValue(StringDecoder2.GetString(1580390771), MessageSchema.UshortColumn, (ushort)3)
                .AddNamedValue(StringDecoder2.GetString(1580390682), MessageSchema.UshortColumn, (ushort)4)
                .AddNamedValue(StringDecoder2.GetString(1580390717), MessageSchema.UshortColumn, (ushort)5)
                .AddNamedValue(StringDecoder2.GetString(1580390853), MessageSchema.UshortColumn, (ushort)6)
                .AddNamedValue(StringDecoder2.GetString(1580390893), MessageSchema.UshortColumn, (ushort)7)
                .AddNamedValue(StringDecoder2.GetString(1580390901), MessageSchema.UshortColumn, (ushort)8)
                .AddNamedValue(StringDecoder2.GetString(1580390813), MessageSchema.UshortColumn, (ushort)9)
                .AddNamedValue(StringDecoder2.GetString(1580390821), MessageSchema.UshortColumn, (ushort)10);
        }

        internal void BindUnitType(PropertyDefinition.Builder2 property)
        {
            // Registered with a getter only, so this binding exposes no setter for the unit type.
            // In this file the unit type is passed only as an argument to SetIndexedValue and
            // ResetIndexedUnitType.
            property.WithName(StringDecoder2.GetString(1580457254))
                .WithValueDatum(MessageSchema.UshortColumn)
                .WithGetter<LengthValue, ushort>(Cache.GetUnitType);
        }

        internal ushort GetUnitType(LengthValue length)
        {
            return length.UnitType;
        }

        internal void BindValue(PropertyDefinition.Builder2 property)
        {
            // Unlike the unit type, this property gets both accessors, so reads go through
            // GetValue and writes through SetValue. Both work on the plain float Value member.
            property.WithName(StringDecoder2.GetString(1580704460))
                .WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<LengthValue, float>(Cache.GetValue, Cache.SetValue);
        }

        internal float GetValue(LengthValue length)
        {
            return length.Value;
        }

        internal void SetValue(LengthValue length, float value)
        {
            length.Value = value;
        }

        internal void BindValueInSpecifiedUnits(PropertyDefinition.Builder2 property)
        {
            // A second float property, separate from Value, bound to ValueInSpecifiedUnits. The
            // same encoded name id is reused as the float rule name in the inline function that
            // BindElementProperties registers.
            property.WithName(StringDecoder2.GetString(1580386332))
                .WithValueDatum(MessageSchema.FloatColumn)
                .WithAccessors<LengthValue, float>(Cache.GetValueInSpecifiedUnits, Cache.SetValueInSpecifiedUnits);
        }

        internal float GetValueInSpecifiedUnits(LengthValue length)
        {
            return length.ValueInSpecifiedUnits;
        }

        internal void SetValueInSpecifiedUnits(LengthValue length, float value)
        {
            length.ValueInSpecifiedUnits = value;
        }

        internal void BindValueAsString(PropertyDefinition.Builder2 property)
        {
            // The only string-typed property on LengthValue. It is declared with StringColumn, so
            // its accessors pass the raw string straight to ValueAsString in both directions.
            property.WithName(StringDecoder2.GetString(1580386336))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<LengthValue, string>(Cache.GetValueAsString, Cache.SetValueAsString);
        }

        internal string GetValueAsString(LengthValue length)
        {
            return length.ValueAsString;
        }

        internal void SetValueAsString(LengthValue length, string value)
        {
            length.ValueAsString = value;
        }

        /// <summary>
        /// Handler for the two-rule function in BindElementProperties. It forwards the unit type
        /// and value, in that order, to NewValueSpecifiedUnits on the LengthValue.
        /// </summary>
        internal void SetIndexedValue(LengthValue length, ushort unitType, float value)
        {
            length.NewValueSpecifiedUnits(unitType, value);
        }

        internal void BindIndexedUnitType(FunctionBinding.Builder2 function)
        {
            // Function with one ushort rule, routed to ResetIndexedUnitType. The rule reuses the
            // encoded name id of the unit-type property.
            function.WithName(StringDecoder2.GetString(1580386557))
                .AddRule(StringDecoder2.GetString(1580457254), MessageSchema.UshortColumn, false)
                .WithHandler<LengthValue, ushort>(Cache.ResetIndexedUnitType);
        }

        /// <summary>
        /// Despite its name, this does not set a stored field itself. It passes the unit type to
        /// ConvertToSpecifiedUnits and returns nothing.
        /// </summary>
        internal void ResetIndexedUnitType(LengthValue length, ushort unitType)
        {
            length.ConvertToSpecifiedUnits(unitType);
        }

        internal void BindItems(NodeDefinition.Builder2 builder)
        {
            // Registers LengthList under type code 10, with an indexed item property, two count
            // properties and seven functions. Each function whose handler returns a LengthValue is
            // declared with WithOption(PropertyKeys.egle); ClearItems returns nothing and has no
            // option. Item arguments reuse one rule name typed egle, and index arguments reuse
            // another typed UlongColumn.
            builder.SetType<LengthList>(10)
                .AddNrqItem(Cache.BindItemAccessors)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580726757))
                    .WithValueDatum(MessageSchema.UlongColumn)
                    .WithGetter<LengthList, ulong>(Cache.GetItemCount))
                .AddNrqItem(Cache.BindNumberOfItems)
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580719223))
                    .WithHandler<LengthList>(Cache.ClearItems))
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580390489))
                    .WithOption(PropertyKeys.egle)
                    .AddRule(StringDecoder2.GetString(1580390504), PropertyKeys.egle, false)
                    .WithHandler<LengthList, LengthValue, LengthValue>(Cache.GetItemByElement))
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580437711))
                    .WithOption(PropertyKeys.egle)
                    .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false)
                    .WithHandler<LengthList, ulong, LengthValue>(Cache.GetItemAt))
                .AddJgzItem(Cache.BindNestedItems)
                .AddJgzItem(Cache.BindNestedItemLookup)
                .AddJgzItem(Cache.BindItemLookup)
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580390417))
                    .WithOption(PropertyKeys.egle)
                    .AddRule(StringDecoder2.GetString(1580390504), PropertyKeys.egle, false)
                    .WithHandler<LengthList, LengthValue, LengthValue>(Cache.GetItemReference));
        }

        internal void BindItemAccessors(PropertyDefinition.Builder2 property)
        {
            // An indexed property: WithInitialValueDatum declares the ulong index, and
            // WithValueDatum declares the egle-typed item. GetItem and SetItem both take the list
            // and the index, and the setter also takes the item.
            property.WithName(StringDecoder2.GetString(1580670141))
                .WithValueDatum(PropertyKeys.egle)
                .WithInitialValueDatum(MessageSchema.UlongColumn)
                .WithAccessors<LengthList, ulong, LengthValue>(Cache.GetItem, Cache.SetItem);
        }

        internal LengthValue GetItem(LengthList list, ulong index)
        {
            // Uses the list indexer directly. Any range check or error on a bad index comes from
            // LengthList, not from this method.
            return list[index];
        }

        internal void SetItem(LengthList list, ulong index, LengthValue item)
        {
            list[index] = item;
        }

        /// <summary>
        /// Returns Length, which backs the inline ulong property in BindItems. BindNumberOfItems
        /// exposes NumberOfItems through a separate getter.
        /// </summary>
        internal ulong GetItemCount(LengthList list)
        {
            return list.Length;
        }

        internal void BindNumberOfItems(PropertyDefinition.Builder2 property)
        {
            // Getter-only ulong property. It reads NumberOfItems rather than Length, which the
            // other count property in BindItems reads.
            property.WithName(StringDecoder2.GetString(1580390477))
                .WithValueDatum(MessageSchema.UlongColumn)
                .WithGetter<LengthList, ulong>(Cache.GetNumberOfItems);
        }

        internal ulong GetNumberOfItems(LengthList list)
        {
            return list.NumberOfItems;
        }

        internal void ClearItems(LengthList list)
        {
            list.Clear();
        }

        /// <summary>
        /// Despite its name, this calls Initialize on the list with the given item and returns
        /// whatever Initialize returns.
        /// </summary>
        internal LengthValue GetItemByElement(LengthList list, LengthValue item)
        {
            return list.Initialize(item);
        }

        /// <summary>
        /// Calls the list's GetItem method rather than the indexer that GetItem above uses. This is
        /// the handler for the function that takes a single ulong index.
        /// </summary>
        internal LengthValue GetItemAt(LengthList list, ulong index)
        {
            return list.GetItem(index);
        }

        internal void BindNestedItems(FunctionBinding.Builder2 function)
        {
            // Two rules, item then index, matching the LengthValue, ulong parameter order of
            // GetNestedItem after the list.
            function.WithName(StringDecoder2.GetString(1580390526))
                .WithOption(PropertyKeys.egle)
                .AddRule(StringDecoder2.GetString(1580390504), PropertyKeys.egle, false)
                .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false)
                .WithHandler<LengthList, LengthValue, ulong, LengthValue>(Cache.GetNestedItem);
        }

        internal LengthValue GetNestedItem(LengthList list, LengthValue item, ulong index)
        {
            // Despite its name, this inserts: it forwards to InsertItemBefore with the item and
            // index and returns its result.
            return list.InsertItemBefore(item, index);
        }

        internal void BindNestedItemLookup(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580390407))
                .WithOption(PropertyKeys.egle)
                .AddRule(StringDecoder2.GetString(1580390504), PropertyKeys.egle, false)
                .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false)
                .WithHandler<LengthList, LengthValue, ulong, LengthValue>((list, item, index) => list.ReplaceItem(item, index));
        }

        internal void BindItemLookup(FunctionBinding.Builder2 function)
        {
            // One ulong index rule, routed to GetItemLookup.
            function.WithName(StringDecoder2.GetString(1580437715))
                .WithOption(PropertyKeys.egle)
                .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false)
                .WithHandler<LengthList, ulong, LengthValue>(Cache.GetItemLookup);
        }

        internal LengthValue GetItemLookup(LengthList list, ulong index)
        {
            // Despite its name, this removes the item at the index through RemoveItem and returns
            // what RemoveItem returns.
            return list.RemoveItem(index);
        }

        internal LengthValue GetItemReference(LengthList list, LengthValue item)
        {
            // Handler for the last function registered in BindItems. It appends through AppendItem
            // and returns its result.
            return list.AppendItem(item);
        }

        internal void BindPoints(NodeDefinition.Builder2 builder)
        {
            // Registers SvgLinearGradientElement under parent key egla with four getter-only
            // LengthBinder properties typed egiv. Two are bound through Cache methods and two
            // inline; both forms only read X1, Y1, X2 or Y2. No setters are registered, so this
            // registration gives no way to replace the binder objects themselves.
            builder.SetType<SvgLinearGradientElement>(10)
                .WithParent(PropertyKeys.egla)
                .AddNrqItem(Cache.BindPointX1)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580455743))
                    .WithValueDatum(PropertyKeys.egiv)
                    .WithGetter<SvgLinearGradientElement, LengthBinder>(Cache.GetPointY1))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580695955))
                    .WithValueDatum(PropertyKeys.egiv)
                    .WithGetter<SvgLinearGradientElement, LengthBinder>(element => element.X2))
                .AddNrqItem(Cache.BindPointY2);
        }

        internal void BindPointX1(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580455716))
                .WithValueDatum(PropertyKeys.egiv)
                .WithGetter<SvgLinearGradientElement, LengthBinder>(Cache.GetPointX1);
        }

        internal LengthBinder GetPointX1(SvgLinearGradientElement element)
        {
            return element.X1;
        }

        internal LengthBinder GetPointY1(SvgLinearGradientElement element)
        {
            return element.Y1;
        }

        internal void BindPointY2(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580453909))
                .WithValueDatum(PropertyKeys.egiv)
                .WithGetter<SvgLinearGradientElement, LengthBinder>(Cache.GetPointY2);
        }

        internal LengthBinder GetPointY2(SvgLinearGradientElement element)
        {
            return element.Y2;
        }

        internal void BindSecondaryPoints(NodeDefinition.Builder2 builder)
        {
            // Same four-property shape as BindPoints, with the same encoded property name ids, but
            // for SVGLineElement under parent key PropertyKey63. The getters read the line's X1,
            // Y1, X2 and Y2.
            builder.SetType<SVGLineElement>(10)
                .WithParent(PropertyKeys.PropertyKey63)
                .AddNrqItem(Cache.BindSecondaryPointX1)
                .AddNrqItem(Cache.BindSecondaryPointY1)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580695955))
                    .WithValueDatum(PropertyKeys.egiv)
                    .WithGetter<SVGLineElement, LengthBinder>(Cache.GetSecondaryPointX2))
                .AddNrqItem(Cache.BindSecondaryPointY2);
        }

        internal void BindSecondaryPointX1(PropertyDefinition.Builder2 property)
        {
            // Shares its encoded name id with BindPointX1, so both element types expose this
            // coordinate under one name.
            property.WithName(StringDecoder2.GetString(1580455716))
                .WithValueDatum(PropertyKeys.egiv)
                .WithGetter<SVGLineElement, LengthBinder>(Cache.GetSecondaryPointX1);
        }

        internal LengthBinder GetSecondaryPointX1(SVGLineElement line)
        {
            return line.X1;
        }

        internal void BindSecondaryPointY1(PropertyDefinition.Builder2 property)
        {
            // Shares its encoded name id with the inline Y1 property in BindPoints.
            property.WithName(StringDecoder2.GetString(1580455743))
                .WithValueDatum(PropertyKeys.egiv)
                .WithGetter<SVGLineElement, LengthBinder>(Cache.GetSecondaryPointY1);
        }

        internal LengthBinder GetSecondaryPointY1(SVGLineElement line)
        {
            return line.Y1;
        }

        /// <summary>
        /// Used by the inline X2 property in BindSecondaryPoints. That property has the same name
        /// id as X2 in BindPoints.
        /// </summary>
        internal LengthBinder GetSecondaryPointX2(SVGLineElement line)
        {
            return line.X2;
        }

        internal void BindSecondaryPointY2(PropertyDefinition.Builder2 property)
        {
            // Shares its encoded name id with BindPointY2.
            property.WithName(StringDecoder2.GetString(1580453909))
                .WithValueDatum(PropertyKeys.egiv)
                .WithGetter<SVGLineElement, LengthBinder>(Cache.GetSecondaryPointY2);
        }

        internal LengthBinder GetSecondaryPointY2(SVGLineElement line)
        {
            return line.Y2;
        }

        internal void BindReferenceX(PropertyDefinition.Builder2 property)
        {
            // Getter-only LengthBinder property typed egiv on SvgMarkerElement, reading RefX
            // through GetReferenceX.
            property.WithName(StringDecoder2.GetString(1580391264))
                .WithValueDatum(PropertyKeys.egiv)
                .WithGetter<SvgMarkerElement, LengthBinder>(Cache.GetReferenceX);
        }

        internal LengthBinder GetReferenceX(SvgMarkerElement marker)
        {
            return marker.RefX;
        }

        /// <summary>
        /// Returns the marker's RefY binder, the counterpart of GetReferenceX.
        /// </summary>
        internal LengthBinder GetReferenceY(SvgMarkerElement marker)
        {
            return marker.RefY;
        }

        internal void BindMarkerUnits(PropertyDefinition.Builder2 property)
        {
            // Typed egit with a BlendMode5 value, not the egiv/LengthBinder pairing used by the
            // other marker properties here. It is read through an inline lambda.
            property.WithName(StringDecoder2.GetString(1580391182))
                .WithValueDatum(PropertyKeys.egit)
                .WithGetter<SvgMarkerElement, BlendMode5>(marker => marker.MarkerUnits);
        }

        internal void BindMarkerWidth(PropertyDefinition.Builder2 property)
        {
            // Getter-only egiv property that exposes the marker's MarkerWidth binder through
            // GetMarkerWidth.
            property.WithName(StringDecoder2.GetString(1580391192))
                .WithValueDatum(PropertyKeys.egiv)
                .WithGetter<SvgMarkerElement, LengthBinder>(Cache.GetMarkerWidth);
        }

        internal LengthBinder GetMarkerWidth(SvgMarkerElement marker)
        {
            return marker.MarkerWidth;
        }
    }
}
