/*
 * Builds binding definitions that expose color, color-profile rule, component-transfer,
 * linked-element and document objects through builder chains. Each Bind method takes a
 * NodeDefinition, PropertyDefinition or FunctionBinding builder, names it with a decoded string,
 * and declares its value datum or argument rules before attaching getters, setters or handlers.
 * Node-level Bind methods pass further Bind methods to the node builder as item callbacks that
 * receive a PropertyDefinition or FunctionBinding builder. Most delegates are stored in a cached
 * field the first time they are needed and then reused, so later registrations hand the builders
 * the same delegate instances.
 */
using System;

internal sealed partial class BindingRegistry2 : IEntryAcceptor
{
	private sealed partial class DelegateCache
	{
		/// <summary>
		/// Defines a function with two string arguments whose handler writes an RGB color string
		/// and an ICC color string onto an SvgColor.
		/// </summary>
		internal void BindAttributeSetter(FunctionBinding.Builder2 builder)
		{
			// The rules are added in the same order as the handler's string parameters, so the
			// first rule feeds rgbColor and the second feeds iccColor.
			FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580387054)).AddRule(StringDecoder2.GetString(1580386878), MessageSchema.StringColumn, false).AddRule(StringDecoder2.GetString(1580387023), MessageSchema.StringColumn, false);
			// The ?? assignment creates the delegate only while the field is null and stores it,
			// so every later call reuses that instance; the same pattern is used for almost every
			// delegate below.
			binding.WithHandler(cachedSetAttribute ?? (cachedSetAttribute = new Action<SvgColor, string, string>(Cache.SetAttribute)));
		}

		/// <summary>
		/// The handler's first parameter is the SvgColor itself, followed by the two strings in
		/// rule order; both strings are forwarded unchanged.
		/// </summary>
		internal void SetAttribute(SvgColor color, string rgbColor, string iccColor)
		{
			color.SetRgbColorIccColor(rgbColor, iccColor);
		}

		/// <summary>
		/// Same shape as BindAttributeSetter, but with a ushort argument placed ahead of the two
		/// string arguments.
		/// </summary>
		internal void BindPairedAttributeSetter(FunctionBinding.Builder2 builder)
		{
			// The two string rules reuse the same name ids as BindAttributeSetter, so both
			// functions expose matching argument names for the RGB and ICC strings.
			FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580387056)).AddRule(StringDecoder2.GetString(1580386862), MessageSchema.UshortColumn, false).AddRule(StringDecoder2.GetString(1580386878), MessageSchema.StringColumn, false).AddRule(StringDecoder2.GetString(1580387023), MessageSchema.StringColumn, false);
			binding.WithHandler(cachedSetPairedAttribute ?? (cachedSetPairedAttribute = new Action<SvgColor, ushort, string, string>(Cache.SetPairedAttribute)));
		}

		/// <summary>
		/// colorType is forwarded to SetColor as given; no range check happens here.
		/// </summary>
		internal void SetPairedAttribute(SvgColor color, ushort colorType, string rgbColor, string iccColor)
		{
			color.SetColor(colorType, rgbColor, iccColor);
		}

		/// <summary>
		/// Registers ColorProfileRule as a node under PropertyKey25 with three properties.
		/// </summary>
		internal void BindStyleProperties(NodeDefinition.Builder2 builder)
		{
			// The items are added in this order: a string property backed by Source, a string
			// property backed by Name, and a ushort property backed by RenderingIntent.
			builder.SetType<ColorProfileRule>(10).WithParent(PropertyKeys.PropertyKey25)
				.AddNrqItem(cachedBindCssTextProperty ?? (cachedBindCssTextProperty = new Action<PropertyDefinition.Builder2>(Cache.BindCssTextProperty)))
				.AddNrqItem(cachedBindPropertyValue ?? (cachedBindPropertyValue = new Action<PropertyDefinition.Builder2>(Cache.BindPropertyValue)))
				.AddNrqItem(cachedBindNumericProperty ?? (cachedBindNumericProperty = new Action<PropertyDefinition.Builder2>(Cache.BindNumericProperty)));
		}

		/// <summary>
		/// Defines a read-write string property that maps to the rule's Source.
		/// </summary>
		internal void BindCssTextProperty(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580717636)).WithValueDatum(MessageSchema.StringColumn);
			// Inline lambdas are cached in fields exactly like the method-group delegates, so each
			// lambda is allocated at most once.
			Func<ColorProfileRule, string> getter = cachedSourceGetter ?? (cachedSourceGetter = rule => rule.Source);
			Action<ColorProfileRule, string> setter = cachedSourceSetter ?? (cachedSourceSetter = (rule, value) => rule.Source = value);
			// WithAccessors receives both a getter and a setter, which makes this property
			// writable, unlike the getter-only properties further down.
			property.WithAccessors(getter, setter);
		}

		/// <summary>
		/// Defines a read-write string property that is backed by the rule's Name rather than
		/// Source.
		/// </summary>
		internal void BindPropertyValue(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580696750)).WithValueDatum(MessageSchema.StringColumn);
			Func<ColorProfileRule, string> getter = cachedReadPropertyText ?? (cachedReadPropertyText = new Func<ColorProfileRule, string>(Cache.ReadPropertyText));
			Action<ColorProfileRule, string> setter = cachedWritePropertyText ?? (cachedWritePropertyText = new Action<ColorProfileRule, string>(Cache.WritePropertyText));
			property.WithAccessors(getter, setter);
		}

		/// <summary>
		/// Returns Name directly, with no copying or conversion.
		/// </summary>
		internal string ReadPropertyText(ColorProfileRule rule)
		{
			return rule.Name;
		}

		/// <summary>
		/// Writes the incoming value straight to Name; an empty or null value is passed through
		/// without any check here.
		/// </summary>
		internal void WritePropertyText(ColorProfileRule rule, string value)
		{
			rule.Name = value;
		}

		/// <summary>
		/// Defines a read-write ushort property that is backed by RenderingIntent.
		/// </summary>
		internal void BindNumericProperty(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580386945)).WithValueDatum(MessageSchema.UshortColumn);
			Func<ColorProfileRule, ushort> getter = cachedReadNumericProperty ?? (cachedReadNumericProperty = new Func<ColorProfileRule, ushort>(Cache.ReadNumericProperty));
			Action<ColorProfileRule, ushort> setter = cachedWriteNumericProperty ?? (cachedWriteNumericProperty = new Action<ColorProfileRule, ushort>(Cache.WriteNumericProperty));
			property.WithAccessors(getter, setter);
		}

		internal ushort ReadNumericProperty(ColorProfileRule rule)
		{
			return rule.RenderingIntent;
		}

		/// <summary>
		/// Stores the ushort as given, so any value from 0 to 65535 reaches RenderingIntent without
		/// validation here.
		/// </summary>
		internal void WriteNumericProperty(ColorProfileRule rule, ushort value)
		{
			rule.RenderingIntent = value;
		}

		/// <summary>
		/// Registers ComponentTransferFunctionElement under PropertyKey30 with seven getter-only
		/// properties and six named ushort values.
		/// </summary>
		internal void BindTransferFunctions(NodeDefinition.Builder2 builder)
		{
			// The named values take the ushort values 0 through 5 in the order they are added, and
			// each one uses the UshortColumn datum.
			builder.SetType<ComponentTransferFunctionElement>(10).WithParent(PropertyKeys.PropertyKey30)
				.AddNrqItem(cachedBindTransferType ?? (cachedBindTransferType = new Action<PropertyDefinition.Builder2>(Cache.BindTransferType)))
				.AddNrqItem(cachedBindTransferTableValues ?? (cachedBindTransferTableValues = new Action<PropertyDefinition.Builder2>(Cache.BindTransferTableValues)))
				.AddNrqItem(cachedBindTransferSlope ?? (cachedBindTransferSlope = new Action<PropertyDefinition.Builder2>(Cache.BindTransferSlope)))
				.AddNrqItem(cachedBindTransferIntercept ?? (cachedBindTransferIntercept = new Action<PropertyDefinition.Builder2>(Cache.BindTransferIntercept)))
				.AddNrqItem(cachedBindTransferAmplitude ?? (cachedBindTransferAmplitude = new Action<PropertyDefinition.Builder2>(Cache.BindTransferAmplitude)))
				.AddNrqItem(cachedBindTransferExponent ?? (cachedBindTransferExponent = new Action<PropertyDefinition.Builder2>(Cache.BindTransferExponent)))
				.AddNrqItem(cachedBindTransferOffset ?? (cachedBindTransferOffset = new Action<PropertyDefinition.Builder2>(Cache.BindTransferOffset)))
				.AddNamedValue(StringDecoder2.GetString(1580386991), MessageSchema.UshortColumn, (ushort)0)
				.AddNamedValue(StringDecoder2.GetString(1580389696), MessageSchema.UshortColumn, (ushort)1)
				.AddNamedValue(StringDecoder2.GetString(1580389748), MessageSchema.UshortColumn, (ushort)2)
				.AddNamedValue(StringDecoder2.GetString(1580389679), MessageSchema.UshortColumn, (ushort)3)
				.AddNamedValue(StringDecoder2.GetString(1580389827), MessageSchema.UshortColumn, (ushort)4)
				.AddNamedValue(StringDecoder2.GetString(1580389877), MessageSchema.UshortColumn, (ushort)5);
		}

		/// <summary>
		/// The property is read-only because only WithGetter is called; its PropertyKey5 datum
		/// carries the BlendMode5 value that Type returns.
		/// </summary>
		internal void BindTransferType(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580698809)).WithValueDatum(PropertyKeys.PropertyKey5);
			property.WithGetter(cachedReadTransferType ?? (cachedReadTransferType = new Func<ComponentTransferFunctionElement, BlendMode5>(Cache.ReadTransferType)));
		}

		/// <summary>
		/// Returns the element's Type unchanged.
		/// </summary>
		internal BlendMode5 ReadTransferType(ComponentTransferFunctionElement element)
		{
			return element.Type;
		}

		/// <summary>
		/// Read-only list property that uses the PropertyKey10 datum for the AnimatedNumberList3 in
		/// TableValues.
		/// </summary>
		internal void BindTransferTableValues(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580389804)).WithValueDatum(PropertyKeys.PropertyKey10);
			property.WithGetter(cachedReadTransferTableValues ?? (cachedReadTransferTableValues = new Func<ComponentTransferFunctionElement, AnimatedNumberList3>(Cache.ReadTransferTableValues)));
		}

		/// <summary>
		/// Returns the element's TableValues unchanged.
		/// </summary>
		internal AnimatedNumberList3 ReadTransferTableValues(ComponentTransferFunctionElement element)
		{
			return element.TableValues;
		}

		/// <summary>
		/// Slope, intercept, amplitude, exponent and offset all share the PropertyKey9 datum and
		/// return AnimatedNumber; each is getter-only.
		/// </summary>
		internal void BindTransferSlope(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580389822)).WithValueDatum(PropertyKeys.PropertyKey9);
			// A lambda is used here instead of a named Read method, which has the same effect on
			// the binding.
			Func<ComponentTransferFunctionElement, AnimatedNumber> getter = cachedSlopeGetter ?? (cachedSlopeGetter = element => element.Slope);
			property.WithGetter(getter);
		}

		/// <summary>
		/// Read-only AnimatedNumber property backed by Intercept.
		/// </summary>
		internal void BindTransferIntercept(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580389810)).WithValueDatum(PropertyKeys.PropertyKey9);
			property.WithGetter(cachedReadTransferIntercept ?? (cachedReadTransferIntercept = new Func<ComponentTransferFunctionElement, AnimatedNumber>(Cache.ReadTransferIntercept)));
		}

		internal AnimatedNumber ReadTransferIntercept(ComponentTransferFunctionElement element)
		{
			return element.Intercept;
		}

		/// <summary>
		/// Read-only AnimatedNumber property backed by Amplitude.
		/// </summary>
		internal void BindTransferAmplitude(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580389442)).WithValueDatum(PropertyKeys.PropertyKey9);
			property.WithGetter(cachedReadTransferAmplitude ?? (cachedReadTransferAmplitude = new Func<ComponentTransferFunctionElement, AnimatedNumber>(Cache.ReadTransferAmplitude)));
		}

		internal AnimatedNumber ReadTransferAmplitude(ComponentTransferFunctionElement element)
		{
			return element.Amplitude;
		}

		/// <summary>
		/// Read-only AnimatedNumber property backed by Exponent.
		/// </summary>
		internal void BindTransferExponent(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580706906)).WithValueDatum(PropertyKeys.PropertyKey9);
			property.WithGetter(cachedReadTransferExponent ?? (cachedReadTransferExponent = new Func<ComponentTransferFunctionElement, AnimatedNumber>(Cache.ReadTransferExponent)));
		}

		internal AnimatedNumber ReadTransferExponent(ComponentTransferFunctionElement element)
		{
			return element.Exponent;
		}

		/// <summary>
		/// Read-only AnimatedNumber property backed by Offset, using a cached lambda as its getter.
		/// </summary>
		internal void BindTransferOffset(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580448165)).WithValueDatum(PropertyKeys.PropertyKey9);
			Func<ComponentTransferFunctionElement, AnimatedNumber> getter = cachedOffsetGetter ?? (cachedOffsetGetter = element => element.Offset);
			property.WithGetter(getter);
		}

		/// <summary>
		/// Registers ColorProfileCssRule with four properties: type, CSS text, parent style sheet
		/// and parent rule. No WithParent call is made for this node, unlike the other node
		/// bindings in this class.
		/// </summary>
		internal void BindCssStyleBindings(NodeDefinition.Builder2 builder)
		{
			builder.SetType<ColorProfileCssRule>(10)
				.AddNrqItem(cachedBindCssStyleType ?? (cachedBindCssStyleType = new Action<PropertyDefinition.Builder2>(Cache.BindCssStyleType)))
				.AddNrqItem(cachedBindCssTextAccessors ?? (cachedBindCssTextAccessors = new Action<PropertyDefinition.Builder2>(propertyBuilder =>
				{
					// The CSS text property is read-write: its getter goes through ReadCssText and
					// its setter assigns CSSText directly.
					PropertyDefinition.Builder2 property = propertyBuilder.WithName(StringDecoder2.GetString(1580447863)).WithValueDatum(MessageSchema.StringColumn);
					Func<ColorProfileCssRule, string> getter = cachedReadCssText ?? (cachedReadCssText = new Func<ColorProfileCssRule, string>(Cache.ReadCssText));
					// Both the outer item callback and this inner setter are cached, so repeated
					// registration reuses the whole nested set of delegates.
					Action<ColorProfileCssRule, string> setter = cachedCssTextSetter ?? (cachedCssTextSetter = (rule, value) => rule.CSSText = value);
					property.WithAccessors(getter, setter);
				})))
				.AddNrqItem(cachedBindParentStyleSheet ?? (cachedBindParentStyleSheet = new Action<PropertyDefinition.Builder2>(propertyBuilder =>
				{
					// Read-only property that uses the SchemaSlot013 datum for the rule's
					// ParentStyleSheet.
					PropertyDefinition.Builder2 property = propertyBuilder.WithName(StringDecoder2.GetString(1580435533)).WithValueDatum(MessageSchema.SchemaSlot013);
					Func<ColorProfileCssRule, StyleSheet> getter = cachedParentStyleSheetGetter ?? (cachedParentStyleSheetGetter = rule => rule.ParentStyleSheet);
					property.WithGetter(getter);
				})))
				.AddNrqItem(cachedBindCssParentRule ?? (cachedBindCssParentRule = new Action<PropertyDefinition.Builder2>(Cache.BindCssParentRule)));
		}

		/// <summary>
		/// Read-only short property backed by the rule's Type; it reuses the same name id as the
		/// transfer element's type property.
		/// </summary>
		internal void BindCssStyleType(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580698809)).WithValueDatum(MessageSchema.ShortColumn);
			property.WithGetter(cachedReadCssStyleType ?? (cachedReadCssStyleType = new Func<ColorProfileCssRule, short>(Cache.ReadCssStyleType)));
		}

		/// <summary>
		/// Returns the rule's Type unchanged.
		/// </summary>
		internal short ReadCssStyleType(ColorProfileCssRule rule)
		{
			return rule.Type;
		}

		/// <summary>
		/// Returns the rule's CSSText unchanged.
		/// </summary>
		internal string ReadCssText(ColorProfileCssRule rule)
		{
			return rule.CSSText;
		}

		/// <summary>
		/// Read-only property that uses the SchemaSlot010 datum and returns the rule's ParentRule
		/// as an ICssRule.
		/// </summary>
		internal void BindCssParentRule(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580435546)).WithValueDatum(MessageSchema.SchemaSlot010);
			Func<ColorProfileCssRule, ICssRule> getter = cachedParentRuleGetter ?? (cachedParentRuleGetter = rule => rule.ParentRule);
			property.WithGetter(getter);
		}

		/// <summary>
		/// Registers ReferencedElement under PropertyKey30, the same parent key as the transfer
		/// element, with six getter-only properties: X, Y, Href, required features, required
		/// extensions and system language.
		/// </summary>
		internal void BindLinkBindings(NodeDefinition.Builder2 builder)
		{
			builder.SetType<ReferencedElement>(10).WithParent(PropertyKeys.PropertyKey30)
				.AddNrqItem(cachedBindLinkX ?? (cachedBindLinkX = new Action<PropertyDefinition.Builder2>(Cache.BindLinkX)))
				.AddNrqItem(cachedBindLinkY ?? (cachedBindLinkY = new Action<PropertyDefinition.Builder2>(Cache.BindLinkY)))
				.AddNrqItem(cachedBindLinkHref ?? (cachedBindLinkHref = new Action<PropertyDefinition.Builder2>(Cache.BindLinkHref)))
				.AddNrqItem(cachedBindLinkRequiredFeatures ?? (cachedBindLinkRequiredFeatures = new Action<PropertyDefinition.Builder2>(Cache.BindLinkRequiredFeatures)))
				.AddNrqItem(new Action<PropertyDefinition.Builder2>(propertyBuilder =>
				{
					// The required-extensions property shares the PropertyKey115 datum with the
					// other two SvgStringList properties; only its getter is cached, while this
					// outer item is created each time the method runs.
					PropertyDefinition.Builder2 property = propertyBuilder.WithName(StringDecoder2.GetString(1580387160)).WithValueDatum(PropertyKeys.PropertyKey115);
					property.WithGetter(cachedReadLinkRequiredExtensions ?? (cachedReadLinkRequiredExtensions = new Func<ReferencedElement, SvgStringList>(Cache.ReadLinkRequiredExtensions)));
				}))
				.AddNrqItem(cachedBindLinkSystemLanguage ?? (cachedBindLinkSystemLanguage = new Action<PropertyDefinition.Builder2>(Cache.BindLinkSystemLanguage)));
		}

		/// <summary>
		/// X and Y both use the PropertyKey7 datum and return the element's LengthBinder values.
		/// </summary>
		internal void BindLinkX(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(PropertyKeys.PropertyKey7);
			property.WithGetter(cachedReadLinkX ?? (cachedReadLinkX = new Func<ReferencedElement, LengthBinder>(Cache.ReadLinkX)));
		}

		/// <summary>
		/// Returns the element's X unchanged.
		/// </summary>
		internal LengthBinder ReadLinkX(ReferencedElement element)
		{
			return element.X;
		}

		internal void BindLinkY(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(PropertyKeys.PropertyKey7);
			property.WithGetter(cachedReadLinkY ?? (cachedReadLinkY = new Func<ReferencedElement, LengthBinder>(Cache.ReadLinkY)));
		}

		/// <summary>
		/// Returns the element's Y unchanged.
		/// </summary>
		internal LengthBinder ReadLinkY(ReferencedElement element)
		{
			return element.Y;
		}

		/// <summary>
		/// Read-only property that uses the PropertyKey14 datum for the element's Href, an
		/// SvgAnimatedString.
		/// </summary>
		internal void BindLinkHref(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580670134)).WithValueDatum(PropertyKeys.PropertyKey14);
			property.WithGetter(cachedReadLinkHref ?? (cachedReadLinkHref = new Func<ReferencedElement, SvgAnimatedString>(Cache.ReadLinkHref)));
		}

		/// <summary>
		/// Returns the element's Href unchanged.
		/// </summary>
		internal SvgAnimatedString ReadLinkHref(ReferencedElement element)
		{
			return element.Href;
		}

		/// <summary>
		/// Read-only SvgStringList property backed by RequiredFeatures.
		/// </summary>
		internal void BindLinkRequiredFeatures(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580386483)).WithValueDatum(PropertyKeys.PropertyKey115);
			property.WithGetter(cachedReadLinkRequiredFeatures ?? (cachedReadLinkRequiredFeatures = new Func<ReferencedElement, SvgStringList>(Cache.ReadLinkRequiredFeatures)));
		}

		/// <summary>
		/// Returns the element's RequiredFeatures unchanged.
		/// </summary>
		internal SvgStringList ReadLinkRequiredFeatures(ReferencedElement element)
		{
			return element.RequiredFeatures;
		}

		/// <summary>
		/// Getter for the required-extensions item that is built inline in BindLinkBindings.
		/// </summary>
		internal SvgStringList ReadLinkRequiredExtensions(ReferencedElement element)
		{
			return element.RequiredExtensions;
		}

		/// <summary>
		/// Read-only SvgStringList property backed by SystemLanguage.
		/// </summary>
		internal void BindLinkSystemLanguage(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580387171)).WithValueDatum(PropertyKeys.PropertyKey115);
			property.WithGetter(cachedReadLinkSystemLanguage ?? (cachedReadLinkSystemLanguage = new Func<ReferencedElement, SvgStringList>(Cache.ReadLinkSystemLanguage)));
		}

		/// <summary>
		/// Returns the element's SystemLanguage unchanged.
		/// </summary>
		internal SvgStringList ReadLinkSystemLanguage(ReferencedElement element)
		{
			return element.SystemLanguage;
		}

		/// <summary>
		/// Declares only the node type and its PropertyKey65 parent; no properties or functions are
		/// added.
		/// </summary>
		internal void BindDocumentRoot(NodeDefinition.Builder2 builder)
		{
			builder.SetType<RootElementNode>(10).WithParent(PropertyKeys.PropertyKey65);
		}

		/// <summary>
		/// Like BindDocumentRoot, this only places ElementNode2 under PropertyKey30 and adds no
		/// items.
		/// </summary>
		internal void BindDocumentLinks(NodeDefinition.Builder2 builder)
		{
			builder.SetType<ElementNode2>(10).WithParent(PropertyKeys.PropertyKey30);
		}

		/// <summary>
		/// Registers SvgDocument under SchemaSlot016 with six getter-only properties (title,
		/// referrer, domain, URL, root element, style sheets) and two function bindings added
		/// through AddJgzItem.
		/// </summary>
		internal void BindDocumentInfo(NodeDefinition.Builder2 builder)
		{
			builder.SetType<SvgDocument>(10).WithParent(MessageSchema.SchemaSlot016)
				.AddNrqItem(cachedBindDocumentTitle ?? (cachedBindDocumentTitle = new Action<PropertyDefinition.Builder2>(Cache.BindDocumentTitle)))
				.AddNrqItem(cachedBindDocumentReferrer ?? (cachedBindDocumentReferrer = new Action<PropertyDefinition.Builder2>(Cache.BindDocumentReferrer)))
				.AddNrqItem(cachedBindDocumentDomain ?? (cachedBindDocumentDomain = new Action<PropertyDefinition.Builder2>(Cache.BindDocumentDomain)))
				.AddNrqItem(new Action<PropertyDefinition.Builder2>(propertyBuilder =>
				{
					// The URL property's getter is cached, but this enclosing item is created each
					// time BindDocumentInfo runs.
					PropertyDefinition.Builder2 property = propertyBuilder.WithName(StringDecoder2.GetString(1580445476)).WithValueDatum(MessageSchema.StringColumn);
					property.WithGetter(cachedReadDocumentUrl ?? (cachedReadDocumentUrl = new Func<SvgDocument, string>(Cache.ReadDocumentUrl)));
				}))
				.AddNrqItem(new Action<PropertyDefinition.Builder2>(propertyBuilder =>
				{
					// Exposes RootElement, typed as Document7, through the PropertyKey117 datum.
					PropertyDefinition.Builder2 property = propertyBuilder.WithName(StringDecoder2.GetString(1580389458)).WithValueDatum(PropertyKeys.PropertyKey117);
					Func<SvgDocument, Document7> getter = cachedRootElementGetter ?? (cachedRootElementGetter = document => document.RootElement);
					property.WithGetter(getter);
				}))
				.AddNrqItem(cachedBindDocumentStyleSheets ?? (cachedBindDocumentStyleSheets = new Action<PropertyDefinition.Builder2>(Cache.BindDocumentStyleSheets)))
				.AddJgzItem(cachedBindDocumentQuery ?? (cachedBindDocumentQuery = new Action<FunctionBinding.Builder2>(Cache.BindDocumentQuery)))
				.AddJgzItem(cachedRegisterRouteHandler ?? (cachedRegisterRouteHandler = new Action<FunctionBinding.Builder2>(Cache.RegisterRouteHandler)));
		}

		/// <summary>
		/// Read-only string property backed by the document's Title.
		/// </summary>
		internal void BindDocumentTitle(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580717654)).WithValueDatum(MessageSchema.StringColumn);
			Func<SvgDocument, string> getter = cachedTitleGetter ?? (cachedTitleGetter = document => document.Title);
			property.WithGetter(getter);
		}

		/// <summary>
		/// Read-only string property backed by the document's Referrer.
		/// </summary>
		internal void BindDocumentReferrer(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461196)).WithValueDatum(MessageSchema.StringColumn);
			property.WithGetter(cachedReadDocumentReferrer ?? (cachedReadDocumentReferrer = new Func<SvgDocument, string>(Cache.ReadDocumentReferrer)));
		}

		internal string ReadDocumentReferrer(SvgDocument document)
		{
			return document.Referrer;
		}

		/// <summary>
		/// Read-only string property backed by the document's Domain.
		/// </summary>
		internal void BindDocumentDomain(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461213)).WithValueDatum(MessageSchema.StringColumn);
			property.WithGetter(cachedReadDocumentDomain ?? (cachedReadDocumentDomain = new Func<SvgDocument, string>(Cache.ReadDocumentDomain)));
		}

		internal string ReadDocumentDomain(SvgDocument document)
		{
			return document.Domain;
		}

		/// <summary>
		/// Getter for the URL property defined inline in BindDocumentInfo.
		/// </summary>
		internal string ReadDocumentUrl(SvgDocument document)
		{
			return document.URL;
		}

		/// <summary>
		/// Read-only property that uses the SchemaSlot084 datum for the document's
		/// IStyleSheetCollection.
		/// </summary>
		internal void BindDocumentStyleSheets(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580448338)).WithValueDatum(MessageSchema.SchemaSlot084);
			property.WithGetter(cachedReadDocumentStyleSheets ?? (cachedReadDocumentStyleSheets = new Func<SvgDocument, IStyleSheetCollection>(Cache.ReadDocumentStyleSheets)));
		}

		internal IStyleSheetCollection ReadDocumentStyleSheets(SvgDocument document)
		{
			return document.StyleSheets;
		}

		/// <summary>
		/// Defines a function that takes one string argument and sets the SchemaSlot032 option; its
		/// handler returns a DomEvent computed by Cache.LookupEntry from the document and that
		/// string.
		/// </summary>
		internal void BindDocumentQuery(FunctionBinding.Builder2 builder)
		{
			FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580435218)).WithOption(MessageSchema.SchemaSlot032).AddRule(StringDecoder2.GetString(1580435260), MessageSchema.StringColumn, false);
			binding.WithHandler(cachedLookupEntry ?? (cachedLookupEntry = new Func<SvgDocument, string, DomEvent>(Cache.LookupEntry)));
		}
	}
}
