/*
 * Builds script-facing bindings for several SVG node types, a string list, a style element and a
 * root-document type by filling in builder objects that are passed to each Define method. Each
 * Define method sets a name taken from StringDecoder2 and a value or return column. On its first
 * call it creates a delegate, keeps it in a field and hands it to the builder, so later calls
 * reuse that same delegate instance. The delegates are either inline lambdas or the small
 * forwarding methods beside them, reached through Cache. Element definitions attach their property
 * binders by chaining AddNrqItem calls.
 */
using System;

internal sealed partial class BindingRegistry2 : IEntryAcceptor {
	private sealed partial class DelegateCache {
		/// <summary>
		/// Assigns the value exactly as given; this method does no checking of its own, so a null
		/// value is passed straight to CrossOrigin.
		/// </summary>
		internal void SetCrossOrigin(SvgScriptElement script, string value) {
			script.CrossOrigin = value;
		}

		internal void DefineElementType(NodeDefinition.Builder2 builder) {
			// Registers sxd with PropertyKey19 as its parent and attaches no property binders
			// here.
			builder.SetType<sxd>(10).WithParent(PropertyKeys.PropertyKey19);
		}

		internal void DefineStopElement(NodeDefinition.Builder2 builder) {
			// Declares the stop element with PropertyKey30 as its parent. The style element uses
			// the same parent key, and so does the element argument of DefineInsertFunction.
			NodeDefinition.Builder2 definition = builder.SetType<SvgStopElement>(10).WithParent(PropertyKeys.PropertyKey30);
			// StopsBinder is created on the first call and reused after that, so repeated
			// definitions share one delegate. Every Define method below repeats this
			// null-check-then-create pattern.
			if (StopsBinder == null) {
				StopsBinder = new Action<PropertyDefinition.Builder2>(Cache.DefineOffsetProperty);
			}

			definition.AddNrqItem(StopsBinder);
		}

		internal void DefineOffsetProperty(PropertyDefinition.Builder2 builder) {
			// Only a getter is attached, so scripts can read the AnimatedNumber object but no
			// setter is registered for this property.
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580448165)).WithValueDatum(PropertyKeys.egix);
			if (OffsetGetter == null) {
				OffsetGetter = new Func<SvgStopElement, AnimatedNumber>(Cache.GetOffset);
			}

			property.WithGetter<SvgStopElement, AnimatedNumber>(OffsetGetter);
		}

		internal AnimatedNumber GetOffset(SvgStopElement stop) {
			return stop.Offset;
		}

		internal void DefineIndexer(PropertyDefinition.Builder2 builder) {
			// Binds an indexer with a string value column. WithInitialValueDatum sets the ulong
			// column, which matches the ulong index parameter that both accessors take.
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580670141)).WithValueDatum(MessageSchema.StringColumn).WithInitialValueDatum(MessageSchema.UlongColumn);
			if (ItemGetter == null) {
				// The getter reads through the list's own indexer, and the setter writes to the
				// same indexed slot through SetItem. An out-of-range index behaves however
				// SvgStringList's indexer behaves.
				ItemGetter = new Func<SvgStringList, ulong, string>((SvgStringList list, ulong index) => list[index]);
			}

			if (ItemSetter == null) {
				ItemSetter = new Action<SvgStringList, ulong, string>(Cache.SetItem);
			}

			property.WithAccessors<SvgStringList, ulong, string>(ItemGetter, ItemSetter);
		}

		internal void SetItem(SvgStringList list, ulong index, string value) {
			list[index] = value;
		}

		internal void DefineLength(PropertyDefinition.Builder2 builder) {
			// Read-only ulong property built from an inline lambda over list.Length.
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580726757)).WithValueDatum(MessageSchema.UlongColumn);
			if (LengthGetter == null) {
				LengthGetter = new Func<SvgStringList, ulong>((SvgStringList list) => list.Length);
			}

			property.WithGetter<SvgStringList, ulong>(LengthGetter);
		}

		internal void DefineNumberOfItems(PropertyDefinition.Builder2 builder) {
			// Kept apart from DefineLength: this property reads NumberOfItems through
			// GetNumberOfItems instead of Length, though both return a ulong.
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580390477)).WithValueDatum(MessageSchema.UlongColumn);
			if (CountGetter == null) {
				CountGetter = new Func<SvgStringList, ulong>(Cache.GetNumberOfItems);
			}

			property.WithGetter<SvgStringList, ulong>(CountGetter);
		}

		internal ulong GetNumberOfItems(SvgStringList list) {
			return list.NumberOfItems;
		}

		/// <summary>
		/// Forwards to the list's Clear method. Nothing in this file binds it to a builder name.
		/// </summary>
		internal void ClearList(SvgStringList list) {
			list.Clear();
		}

		internal void DefineInitialize(FunctionBinding.Builder2 builder) {
			// Defines a function with one string argument and a string result. In every function
			// in this file, the WithOption column matches the handler's return type and each
			// AddRule column matches the type of the corresponding parameter.
			FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580390489)).WithOption(MessageSchema.StringColumn).AddRule(StringDecoder2.GetString(1580390504), MessageSchema.StringColumn, false);
			if (ItemLookupByName == null) {
				// The delegate stored in ItemLookupByName calls Initialize with the single string
				// argument and returns whatever that call returns.
				ItemLookupByName = new Func<SvgStringList, string, string>((SvgStringList list, string item) => list.Initialize(item));
			}

			function.WithHandler<SvgStringList, string, string>(ItemLookupByName);
		}

		internal string GetItem(SvgStringList list, ulong index) {
			return list.GetItem(index);
		}

		/// <summary>
		/// Takes the item before the index, and ReplaceItem uses the same order; both pass their
		/// arguments through to the list in that order.
		/// </summary>
		internal string InsertItemBefore(SvgStringList list, string item, ulong index) {
			return list.InsertItemBefore(item, index);
		}

		internal string ReplaceItem(SvgStringList list, string item, ulong index) {
			return list.ReplaceItem(item, index);
		}

		internal void DefineRemoveItem(FunctionBinding.Builder2 builder) {
			// Defines a function with one ulong argument and a string result. The delegate stored
			// in ItemAtGetter calls RemoveItem with that index and returns its result.
			FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580437715)).WithOption(MessageSchema.StringColumn).AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false);
			if (ItemAtGetter == null) {
				ItemAtGetter = new Func<SvgStringList, ulong, string>((SvgStringList list, ulong index) => list.RemoveItem(index));
			}

			function.WithHandler<SvgStringList, ulong, string>(ItemAtGetter);
		}

		internal void DefineAppendItem(FunctionBinding.Builder2 builder) {
			// Passes the same id as DefineInitialize for its argument name, so both functions name
			// their string argument alike. The handler forwards to AppendItem through Cache.
			FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580390417)).WithOption(MessageSchema.StringColumn).AddRule(StringDecoder2.GetString(1580390504), MessageSchema.StringColumn, false);
			if (ItemNameGetter == null) {
				ItemNameGetter = new Func<SvgStringList, string, string>(Cache.AppendItem);
			}

			function.WithHandler<SvgStringList, string, string>(ItemNameGetter);
		}

		internal string AppendItem(SvgStringList list, string item) {
			return list.AppendItem(item);
		}

		internal void DefineStyleElement(NodeDefinition.Builder2 builder) {
			// Attaches three property binders to the style element in order: type, then media,
			// then title. Each AddNrqItem call returns the builder that the next call extends.
			NodeDefinition.Builder2 definition = builder.SetType<SvgStyleElement2>(10).WithParent(PropertyKeys.PropertyKey30);
			if (StyleBinder == null) {
				StyleBinder = new Action<PropertyDefinition.Builder2>(Cache.DefineTypeProperty);
			}

			NodeDefinition.Builder2 withType = definition.AddNrqItem(StyleBinder);
			if (StyleSetupBinder == null) {
				StyleSetupBinder = new Action<PropertyDefinition.Builder2>(Cache.DefineMediaProperty);
			}

			NodeDefinition.Builder2 withMedia = withType.AddNrqItem(StyleSetupBinder);
			if (StyleFinalBinder == null) {
				StyleFinalBinder = new Action<PropertyDefinition.Builder2>(Cache.DefineTitleProperty);
			}

			withMedia.AddNrqItem(StyleFinalBinder);
		}

		internal void DefineTypeProperty(PropertyDefinition.Builder2 builder) {
			// Read-write string property whose getter and setter both go through forwarding
			// methods on Cache.
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580698809)).WithValueDatum(MessageSchema.StringColumn);
			if (StyleTypeGetter == null) {
				StyleTypeGetter = new Func<SvgStyleElement2, string>(Cache.GetStyleType);
			}

			if (StyleTypeSetter == null) {
				StyleTypeSetter = new Action<SvgStyleElement2, string>(Cache.SetStyleType);
			}

			property.WithAccessors<SvgStyleElement2, string>(StyleTypeGetter, StyleTypeSetter);
		}

		internal string GetStyleType(SvgStyleElement2 style) {
			return style.Type;
		}

		internal void SetStyleType(SvgStyleElement2 style, string value) {
			style.Type = value;
		}

		internal void DefineMediaProperty(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438140)).WithValueDatum(MessageSchema.StringColumn);
			if (StyleMediaGetter == null) {
				StyleMediaGetter = new Func<SvgStyleElement2, string>(Cache.GetMedia);
			}

			if (StyleMediaSetter == null) {
				// The media setter is an inline lambda, while the getter forwards to GetMedia.
				// Either way, the value is written to the style element unchanged.
				StyleMediaSetter = new Action<SvgStyleElement2, string>((SvgStyleElement2 style, string value) => {
					style.Media = value;
				});
			}

			property.WithAccessors<SvgStyleElement2, string>(StyleMediaGetter, StyleMediaSetter);
		}

		internal string GetMedia(SvgStyleElement2 style) {
			return style.Media;
		}

		internal void DefineTitleProperty(PropertyDefinition.Builder2 builder) {
			// The title getter is an inline lambda, while the setter goes through SetTitle;
			// together they give a read-write string property.
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580717654)).WithValueDatum(MessageSchema.StringColumn);
			if (StyleTitleGetter == null) {
				StyleTitleGetter = new Func<SvgStyleElement2, string>((SvgStyleElement2 style) => style.Title);
			}

			if (StyleTitleSetter == null) {
				StyleTitleSetter = new Action<SvgStyleElement2, string>(Cache.SetTitle);
			}

			property.WithAccessors<SvgStyleElement2, string>(StyleTitleGetter, StyleTitleSetter);
		}

		internal void SetTitle(SvgStyleElement2 style, string value) {
			style.Title = value;
		}

		internal void DefineXProperty(PropertyDefinition.Builder2 builder) {
			// X, Y and width all use the egiv value datum and are read-only. Each returns the
			// LengthBinder held by Document7.
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(PropertyKeys.egiv);
			if (XGetter == null) {
				XGetter = new Func<Document7, LengthBinder>(Cache.GetX);
			}

			property.WithGetter<Document7, LengthBinder>(XGetter);
		}

		internal LengthBinder GetX(Document7 document) {
			return document.X;
		}

		internal void DefineYProperty(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(PropertyKeys.egiv);
			if (YGetter == null) {
				YGetter = new Func<Document7, LengthBinder>(Cache.GetY);
			}

			property.WithGetter<Document7, LengthBinder>(YGetter);
		}

		internal LengthBinder GetY(Document7 document) {
			return document.Y;
		}

		internal void DefineWidthProperty(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(PropertyKeys.egiv);
			if (WidthGetter == null) {
				// Unlike X and Y, width reads through an inline lambda instead of a forwarding
				// method.
				WidthGetter = new Func<Document7, LengthBinder>((Document7 document) => document.Width);
			}

			property.WithGetter<Document7, LengthBinder>(WidthGetter);
		}

		internal void DefineFlagProperty(PropertyDefinition.Builder2 builder) {
			// Read-only boolean property, using the gxty datum, that reads Document7.hraw through
			// GetFlag.
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580347150)).WithValueDatum(MessageSchema.gxty);
			if (VisibilityGetter == null) {
				VisibilityGetter = new Func<Document7, bool>(Cache.GetFlag);
			}

			property.WithGetter<Document7, bool>(VisibilityGetter);
		}

		internal bool GetFlag(Document7 document) {
			return document.hraw;
		}

		internal void DefineCurrentScaleProperty(PropertyDefinition.Builder2 builder) {
			// CurrentScale and ZoomAndPan are the only Document7 properties in this file that have
			// a setter. This setter writes the float unchanged.
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580347157)).WithValueDatum(MessageSchema.FloatColumn);
			if (ScaleGetter == null) {
				ScaleGetter = new Func<Document7, float>((Document7 document) => document.CurrentScale);
			}

			if (ScaleSetter == null) {
				ScaleSetter = new Action<Document7, float>((Document7 document, float value) => {
					document.CurrentScale = value;
				});
			}

			property.WithAccessors<Document7, float>(ScaleGetter, ScaleSetter);
		}

		internal void DefineCurrentTranslateProperty(PropertyDefinition.Builder2 builder) {
			// Getter only: scripts receive the SvgPoint from CurrentTranslate, and no setter is
			// registered for the property itself.
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580347174)).WithValueDatum(PropertyKeys.PropertyKey103);
			if (TranslateGetter == null) {
				TranslateGetter = new Func<Document7, SvgPoint>(Cache.GetCurrentTranslate);
			}

			property.WithGetter<Document7, SvgPoint>(TranslateGetter);
		}

		internal SvgPoint GetCurrentTranslate(Document7 document) {
			return document.CurrentTranslate;
		}

		internal void DefineRatioXProperty(PropertyDefinition.Builder2 builder) {
			// RatioX, RatioY and RatioHeight are float getters over hray, hraz and hrba
			// respectively, and none of them has a setter.
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580347346)).WithValueDatum(MessageSchema.FloatColumn);
			if (RatioXGetter == null) {
				RatioXGetter = new Func<Document7, float>(Cache.GetRatioX);
			}

			property.WithGetter<Document7, float>(RatioXGetter);
		}

		internal float GetRatioX(Document7 document) {
			return document.hray;
		}

		internal void DefineRatioYProperty(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580347377)).WithValueDatum(MessageSchema.FloatColumn);
			if (RatioYGetter == null) {
				RatioYGetter = new Func<Document7, float>(Cache.GetRatioY);
			}

			property.WithGetter<Document7, float>(RatioYGetter);
		}

		internal float GetRatioY(Document7 document) {
			return document.hraz;
		}

		internal void DefineRatioHeightProperty(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580347286)).WithValueDatum(MessageSchema.FloatColumn);
			if (RatioHeightGetter == null) {
				RatioHeightGetter = new Func<Document7, float>((Document7 document) => document.hrba);
			}

			property.WithGetter<Document7, float>(RatioHeightGetter);
		}

		internal void DefineViewBoxProperty(PropertyDefinition.Builder2 builder) {
			// Read-only property with the PropertyKey13 datum that returns the MappingState from
			// ViewBox.
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580391376)).WithValueDatum(PropertyKeys.PropertyKey13);
			if (ViewBoxGetter == null) {
				ViewBoxGetter = new Func<Document7, MappingState>(Cache.GetViewBox);
			}

			property.WithGetter<Document7, MappingState>(ViewBoxGetter);
		}

		internal MappingState GetViewBox(Document7 document) {
			return document.ViewBox;
		}

		/// <summary>
		/// Forwards to PreserveAspectRatio. No Define method in this file passes it to a builder.
		/// </summary>
		internal AnimatedPreserveAspectRatio GetPreserveAspectRatio(Document7 document) {
			return document.PreserveAspectRatio;
		}

		internal void DefineZoomAndPanProperty(PropertyDefinition.Builder2 builder) {
			// Read-write ushort property; the setter passes any ushort value to ZoomAndPan
			// unchanged.
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580347319)).WithValueDatum(MessageSchema.UshortColumn);
			if (ZoomAndPanGetter == null) {
				ZoomAndPanGetter = new Func<Document7, ushort>((Document7 document) => document.ZoomAndPan);
			}

			if (ZoomAndPanSetter == null) {
				ZoomAndPanSetter = new Action<Document7, ushort>((Document7 document, ushort value) => {
					document.ZoomAndPan = value;
				});
			}

			property.WithAccessors<Document7, ushort>(ZoomAndPanGetter, ZoomAndPanSetter);
		}

		internal void DefineLookupFunction(FunctionBinding.Builder2 builder) {
			// Defines a function that takes a ulong and returns a ulong. The cxed delegate
			// forwards the argument to enup and returns its result.
			FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580346950)).WithOption(MessageSchema.UlongColumn).AddRule(StringDecoder2.GetString(1580346962), MessageSchema.UlongColumn, false);
			if (cxed == null) {
				cxed = new Func<Document7, ulong, ulong>(Cache.InvokeLookup);
			}

			function.WithHandler<Document7, ulong, ulong>(cxed);
		}

		internal ulong InvokeLookup(Document7 document, ulong value) {
			return document.enup(value);
		}

		internal void DefineRemoveFunction(FunctionBinding.Builder2 builder) {
			// Has no WithOption call because the handler is an Action and returns nothing; the
			// single ulong argument goes to enuq.
			FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580346996)).AddRule(StringDecoder2.GetString(1580346882), MessageSchema.UlongColumn, false);
			if (ItemRemover == null) {
				ItemRemover = new Action<Document7, ulong>(Cache.InvokeRemove);
			}

			function.WithHandler<Document7, ulong>(ItemRemover);
		}

		internal void InvokeRemove(Document7 document, ulong value) {
			document.enuq(value);
		}

		internal void InvokeReset(Document7 document) {
			document.enur();
		}

		internal void DefineClearFunction(FunctionBinding.Builder2 builder) {
			// Defines a function with no arguments: it sets only a name, and its handler takes
			// just the document and calls enus.
			FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580346931));
			if (ClearBinder == null) {
				ClearBinder = new Action<Document7>(Cache.InvokeClear);
			}

			function.WithHandler<Document7>(ClearBinder);
		}

		internal void InvokeClear(Document7 document) {
			document.enus();
		}

		internal void DefineResetFunction(FunctionBinding.Builder2 builder) {
			// Bound to InvokeResetAll, which calls enut. InvokeReset calls enur instead and is a
			// separate method.
			FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580347101));
			if (ResetBinder == null) {
				ResetBinder = new Action<Document7>(Cache.InvokeResetAll);
			}

			function.WithHandler<Document7>(ResetBinder);
		}

		internal void InvokeResetAll(Document7 document) {
			document.enut();
		}

		internal void DefineUpdateFunction(FunctionBinding.Builder2 builder) {
			// The cxen lambda calls enuu and discards nothing, since the handler returns no value.
			FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580347115));
			if (cxen == null) {
				cxen = new Action<Document7>((Document7 document) => {
					document.enuu();
				});
			}

			function.WithHandler<Document7>(cxen);
		}

		/// <summary>
		/// Returns the bool produced by enuv. No Define method in this file binds it.
		/// </summary>
		internal bool InvokeCheck(Document7 document) {
			return document.enuv();
		}

		internal void DefineScaleFunction(FunctionBinding.Builder2 builder) {
			// Defines a function with no arguments and a float result. The cxer delegate forwards
			// to InvokeScale, which returns the value of enuw.
			FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580387311)).WithOption(MessageSchema.FloatColumn);
			if (cxer == null) {
				cxer = new Func<Document7, float>(Cache.InvokeScale);
			}

			function.WithHandler<Document7, float>(cxer);
		}

		internal float InvokeScale(Document7 document) {
			return document.enuw();
		}

		/// <summary>
		/// Passes the float unchanged to enux.
		/// </summary>
		internal void InvokeSetScale(Document7 document, float value) {
			document.enux(value);
		}

		/// <summary>
		/// Has the same parameter shape as InvokeInsert but calls enuy instead of enuz, returning
		/// that call's NodeList4.
		/// </summary>
		internal NodeList4 InvokeQuery(Document7 document, SvgRectangle rectangle, SvgElement element) {
			return document.enuy(rectangle, element);
		}

		internal void DefineInsertFunction(FunctionBinding.Builder2 builder) {
			// Defines a function with two arguments: a rectangle under PropertyKey109 and an
			// element under PropertyKey30, returning a NodeList4 under SchemaSlot070. The
			// handler's generic parameters follow the same order as the AddRule calls.
			FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580345700)).WithOption(MessageSchema.SchemaSlot070).AddRule(StringDecoder2.GetString(1580453923), PropertyKeys.PropertyKey109, false).AddRule(StringDecoder2.GetString(1580345695), PropertyKeys.PropertyKey30, false);
			if (ItemInserter == null) {
				ItemInserter = new Func<Document7, SvgRectangle, SvgElement, NodeList4>(Cache.InvokeInsert);
			}

			function.WithHandler<Document7, SvgRectangle, SvgElement, NodeList4>(ItemInserter);
		}

		internal NodeList4 InvokeInsert(Document7 document, SvgRectangle rectangle, SvgElement element) {
			// Passes the rectangle and the element to enuz in the order they were declared and
			// returns the resulting node list.
			return document.enuz(rectangle, element);
		}
	}
}
