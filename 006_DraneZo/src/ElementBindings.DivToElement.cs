/*
 * Builds script-visible properties for Document8, DomElement, DivElement2 and HtmlDListElement,
 * and names a set of scopes, by filling in builders that the caller passes in. A property binder
 * takes its name from StringDecoder2 and tags it with a value descriptor from MessageSchema or
 * SharedKeys that matches the CLR type. It then attaches either a getter alone or a getter and a
 * setter. Those accessor delegates sit in fields that are filled on first use and reused while
 * they stay set, and the small Get and Set methods serve as their targets. The ApplyOption methods
 * only assign a decoded name to a scope builder.
 */
using System;

internal sealed partial class ElementBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Defines a string property on DivElement2 backed by Align. Each `??` assignment builds a
        /// delegate from Instance only while its field is null, so later calls hand the builder the
        /// same getter and the same setter kept in axmo.
        /// </summary>
        internal void BindCellAlign(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580689161)).WithValueDatum(MessageSchema.StringColumn);
            Func<DivElement2, string> getter = AlignGetter ?? (AlignGetter = Instance.GetAlign);
            Action<DivElement2, string> setter = axmo ?? (axmo = Instance.SetAlign);
            property.WithAccessors<DivElement2, string>(getter, setter);
        }

        /// <summary>
        /// Target of the cached AlignGetter delegate; returns Align unchanged, with no conversion
        /// or default.
        /// </summary>
        internal string GetAlign(DivElement2 element)
        {
            return element.Align;
        }

        /// <summary>
        /// Target of the setter cached in axmo; passes the script value straight to Align.
        /// </summary>
        internal void SetAlign(DivElement2 element, string value)
        {
            element.Align = value;
        }

        /// <summary>
        /// Declares a node for HtmlDListElement whose parent is SharedKeys.hayw. BindDocumentBody
        /// uses that same descriptor as the value type of the body property. The node then receives
        /// BindCompact2 through AddNrqItem, so the compact flag is defined within this node.
        /// </summary>
        internal void BindCompactRows(NodeDefinition.Builder2 builder)
        {
            NodeDefinition.Builder2 node = builder.SetType<HtmlDListElement>(10).WithParent(SharedKeys.hayw);
            // RowBinder keeps the delegate for BindCompact2. Without the cache, each call would
            // wrap the method group in a new delegate.
            Action<PropertyDefinition.Builder2> binder = RowBinder ?? (RowBinder = Instance.BindCompact2);
            node.AddNrqItem(binder);
        }

        /// <summary>
        /// Boolean property on HtmlDListElement; MessageSchema.gxty is the descriptor paired with
        /// bool, while StringColumn is used for the string properties in this class.
        /// </summary>
        internal void BindCompact2(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461310)).WithValueDatum(MessageSchema.gxty);
            // The getter is cached in CompactGetter and the setter in axms; both route through
            // Instance rather than this object.
            Func<HtmlDListElement, bool> getter = CompactGetter ?? (CompactGetter = Instance.GetCompact);
            Action<HtmlDListElement, bool> setter = axms ?? (axms = Instance.SetCompact);
            property.WithAccessors<HtmlDListElement, bool>(getter, setter);
        }

        internal bool GetCompact(HtmlDListElement element)
        {
            return element.Compact;
        }

        internal void SetCompact(HtmlDListElement element, bool value)
        {
            element.Compact = value;
        }

        /// <summary>
        /// Passes the same name id as BindElementTitle, so Document8 and DomElement expose their
        /// title under one name. The getter goes through GetDocumentTitle, and the setter is an
        /// inline lambda that writes Title.
        /// </summary>
        internal void BindDocumentTitle(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580717654)).WithValueDatum(MessageSchema.StringColumn);
            Func<Document8, string> getter = DocumentTitleGetter ?? (DocumentTitleGetter = Instance.GetDocumentTitle);
            Action<Document8, string> setter = DocumentTitleSetter ?? (DocumentTitleSetter = (document, value) => document.Title = value);
            property.WithAccessors<Document8, string>(getter, setter);
        }

        /// <summary>
        /// Target of DocumentTitleGetter; returns Title as stored.
        /// </summary>
        internal string GetDocumentTitle(Document8 document)
        {
            return document.Title;
        }

        /// <summary>
        /// Read-only string property: only WithGetter is called, so no setter is registered and the
        /// value comes straight from Referrer through the lambda cached in axmy.
        /// </summary>
        internal void BindDocumentReferrer(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461196)).WithValueDatum(MessageSchema.StringColumn);
            Func<Document8, string> getter = axmy ?? (axmy = document => document.Referrer);
            property.WithGetter<Document8, string>(getter);
        }

        /// <summary>
        /// Read-only string property, like the referrer binding, but its getter is the named method
        /// GetDocumentDomain.
        /// </summary>
        internal void BindDocumentDomain(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461213)).WithValueDatum(MessageSchema.StringColumn);
            Func<Document8, string> getter = DocumentDomainGetter ?? (DocumentDomainGetter = Instance.GetDocumentDomain);
            property.WithGetter<Document8, string>(getter);
        }

        /// <summary>
        /// Target of DocumentDomainGetter; returns Domain unchanged.
        /// </summary>
        internal string GetDocumentDomain(Document8 document)
        {
            return document.Domain;
        }

        /// <summary>
        /// Read-write property whose value descriptor is SharedKeys.hayw rather than a
        /// MessageSchema column, because the value is a DomElement and not a primitive. The setter
        /// is cached in axnd.
        /// </summary>
        internal void BindDocumentBody(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580716514)).WithValueDatum(SharedKeys.hayw);
            Func<Document8, DomElement> getter = DocumentBodyGetter ?? (DocumentBodyGetter = Instance.GetDocumentBody);
            Action<Document8, DomElement> setter = axnd ?? (axnd = Instance.SetDocumentBody);
            property.WithAccessors<Document8, DomElement>(getter, setter);
        }

        /// <summary>
        /// Target of DocumentBodyGetter; returns Body as stored.
        /// </summary>
        internal DomElement GetDocumentBody(Document8 document)
        {
            return document.Body;
        }

        /// <summary>
        /// Target of the setter cached in axnd; passes the given element straight to
        /// Document8.Body.
        /// </summary>
        internal void SetDocumentBody(Document8 document, DomElement body)
        {
            document.Body = body;
        }

        /// <summary>
        /// Read-only collection property. SchemaSlot040 is the descriptor shared by every
        /// HtmlCollection-typed property bound in this class: images, applets, links and forms.
        /// </summary>
        internal void BindDocumentImages(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461200)).WithValueDatum(MessageSchema.SchemaSlot040);
            Func<Document8, HtmlCollection> getter = DocumentImagesGetter ?? (DocumentImagesGetter = document => document.Images);
            property.WithGetter<Document8, HtmlCollection>(getter);
        }

        /// <summary>
        /// Same shape as the images binding; only WithGetter is called, so the applets collection
        /// cannot be replaced through this property.
        /// </summary>
        internal void BindDocumentApplets(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461223)).WithValueDatum(MessageSchema.SchemaSlot040);
            Func<Document8, HtmlCollection> getter = DocumentAppletsGetter ?? (DocumentAppletsGetter = document => document.Applets);
            property.WithGetter<Document8, HtmlCollection>(getter);
        }

        /// <summary>
        /// Read-only HtmlCollection property whose getter is a lambda reading Links, cached in
        /// DocumentLinksGetter.
        /// </summary>
        internal void BindDocumentLinks(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461237)).WithValueDatum(MessageSchema.SchemaSlot040);
            Func<Document8, HtmlCollection> getter = DocumentLinksGetter ?? (DocumentLinksGetter = document => document.Links);
            property.WithGetter<Document8, HtmlCollection>(getter);
        }

        /// <summary>
        /// Returns Forms unchanged.
        /// </summary>
        internal HtmlCollection GetDocumentForms(Document8 document)
        {
            return document.Forms;
        }

        /// <summary>
        /// Read-only collection property under SchemaSlot040. Its getter, cached in
        /// DocumentFormsGetter, is built from GetDocumentAnchors, so a read returns
        /// Document8.Anchors.
        /// </summary>
        internal void BindDocumentForms(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461917)).WithValueDatum(MessageSchema.SchemaSlot040);
            Func<Document8, HtmlCollection> getter = DocumentFormsGetter ?? (DocumentFormsGetter = Instance.GetDocumentAnchors);
            property.WithGetter<Document8, HtmlCollection>(getter);
        }

        /// <summary>
        /// Returns Anchors unchanged; the delegate in DocumentFormsGetter points here.
        /// </summary>
        internal HtmlCollection GetDocumentAnchors(Document8 document)
        {
            return document.Anchors;
        }

        /// <summary>
        /// Read-only string property under StringColumn. Its getter, cached in
        /// DocumentAnchorsGetter, is built from GetDocumentCustomAttribute, so a read returns
        /// Document8.hret.
        /// </summary>
        internal void BindDocumentAnchors(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461907)).WithValueDatum(MessageSchema.StringColumn);
            Func<Document8, string> getter = DocumentAnchorsGetter ?? (DocumentAnchorsGetter = Instance.GetDocumentCustomAttribute);
            property.WithGetter<Document8, string>(getter);
        }

        /// <summary>
        /// Returns hret as stored; the delegate in DocumentAnchorsGetter points here.
        /// </summary>
        internal string GetDocumentCustomAttribute(Document8 document)
        {
            return document.hret;
        }

        /// <summary>
        /// Read-only property typed as IStyleSheetCollection, paired with the SchemaSlot084
        /// descriptor. Only the getter is registered.
        /// </summary>
        internal void BindDocumentStyleSheets(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580448338)).WithValueDatum(MessageSchema.SchemaSlot084);
            Func<Document8, IStyleSheetCollection> getter = DocumentStyleSheetsGetter ?? (DocumentStyleSheetsGetter = Instance.GetDocumentStyleSheets);
            property.WithGetter<Document8, IStyleSheetCollection>(getter);
        }

        /// <summary>
        /// Target of DocumentStyleSheetsGetter; returns StyleSheets unchanged.
        /// </summary>
        internal IStyleSheetCollection GetDocumentStyleSheets(Document8 document)
        {
            return document.StyleSheets;
        }

        /// <summary>
        /// Read-write string property on DomElement. Because the delegates take DomElement, they
        /// also accept any object of a type derived from it.
        /// </summary>
        internal void BindElementId(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580718051)).WithValueDatum(MessageSchema.StringColumn);
            Func<DomElement, string> getter = ElementIdGetter ?? (ElementIdGetter = Instance.GetElementId);
            Action<DomElement, string> setter = ElementIdSetter ?? (ElementIdSetter = Instance.SetElementId);
            property.WithAccessors<DomElement, string>(getter, setter);
        }

        /// <summary>
        /// Target of ElementIdGetter; returns Id as stored.
        /// </summary>
        internal string GetElementId(DomElement element)
        {
            return element.Id;
        }

        /// <summary>
        /// Target of ElementIdSetter; writes the script value straight to Id.
        /// </summary>
        internal void SetElementId(DomElement element, string value)
        {
            element.Id = value;
        }

        /// <summary>
        /// Read-write string property on DomElement that shares its name id with BindDocumentTitle.
        /// The getter and setter are cached in ElementTitleGetter and ElementTitleSetter.
        /// </summary>
        internal void BindElementTitle(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580717654)).WithValueDatum(MessageSchema.StringColumn);
            Func<DomElement, string> getter = ElementTitleGetter ?? (ElementTitleGetter = Instance.GetElementTitle);
            Action<DomElement, string> setter = ElementTitleSetter ?? (ElementTitleSetter = Instance.SetElementTitle);
            property.WithAccessors<DomElement, string>(getter, setter);
        }

        /// <summary>
        /// Target of ElementTitleGetter; returns Title unchanged.
        /// </summary>
        internal string GetElementTitle(DomElement element)
        {
            return element.Title;
        }

        /// <summary>
        /// Target of ElementTitleSetter; writes the value straight to Title.
        /// </summary>
        internal void SetElementTitle(DomElement element, string value)
        {
            element.Title = value;
        }

        /// <summary>
        /// Read-write string property backed by Lang. The setter is cached in axod.
        /// </summary>
        internal void BindElementLang(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580674059)).WithValueDatum(MessageSchema.StringColumn);
            Func<DomElement, string> getter = ElementLangGetter ?? (ElementLangGetter = Instance.GetElementLang);
            Action<DomElement, string> setter = axod ?? (axod = Instance.SetElementLang);
            property.WithAccessors<DomElement, string>(getter, setter);
        }

        /// <summary>
        /// Target of ElementLangGetter; returns Lang unchanged.
        /// </summary>
        internal string GetElementLang(DomElement element)
        {
            return element.Lang;
        }

        /// <summary>
        /// Target of the setter cached in axod; writes the value straight to Lang.
        /// </summary>
        internal void SetElementLang(DomElement element, string value)
        {
            element.Lang = value;
        }

        /// <summary>
        /// Read-write string property backed by Dir. The setter is cached in axog.
        /// </summary>
        internal void BindElementDir(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580695820)).WithValueDatum(MessageSchema.StringColumn);
            Func<DomElement, string> getter = ElementDirGetter ?? (ElementDirGetter = Instance.GetElementDir);
            Action<DomElement, string> setter = axog ?? (axog = Instance.SetElementDir);
            property.WithAccessors<DomElement, string>(getter, setter);
        }

        /// <summary>
        /// Target of ElementDirGetter; returns Dir unchanged.
        /// </summary>
        internal string GetElementDir(DomElement element)
        {
            return element.Dir;
        }

        /// <summary>
        /// Target of the setter cached in axog; writes the value straight to Dir.
        /// </summary>
        internal void SetElementDir(DomElement element, string value)
        {
            element.Dir = value;
        }

        /// <summary>
        /// Read-write string property. The getter goes through GetElementClassName, and the setter
        /// is an inline lambda that writes ClassName.
        /// </summary>
        internal void BindElementClassName(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436876)).WithValueDatum(MessageSchema.StringColumn);
            Func<DomElement, string> getter = ElementClassNameGetter ?? (ElementClassNameGetter = Instance.GetElementClassName);
            Action<DomElement, string> setter = ElementClassNameSetter ?? (ElementClassNameSetter = (element, value) => element.ClassName = value);
            property.WithAccessors<DomElement, string>(getter, setter);
        }

        /// <summary>
        /// Target of ElementClassNameGetter; returns ClassName as stored.
        /// </summary>
        internal string GetElementClassName(DomElement element)
        {
            return element.ClassName;
        }

        /// <summary>
        /// Read-write string property backed by InnerText in both directions. The getter cached in
        /// axol goes through GetElementCustomAttribute, and the setter cached in axom is a lambda
        /// that assigns InnerText.
        /// </summary>
        internal void BindElementCustomAttribute(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461841)).WithValueDatum(MessageSchema.StringColumn);
            Func<DomElement, string> getter = axol ?? (axol = Instance.GetElementCustomAttribute);
            Action<DomElement, string> setter = axom ?? (axom = (element, value) => element.InnerText = value);
            property.WithAccessors<DomElement, string>(getter, setter);
        }

        /// <summary>
        /// Returns InnerText, which is what the property bound above reads.
        /// </summary>
        internal string GetElementCustomAttribute(DomElement element)
        {
            return element.InnerText;
        }

        /// <summary>
        /// Read-only property typed as ICssStyleDeclaration under SchemaSlot012. No setter is
        /// registered, so the property cannot be assigned a different declaration through this
        /// binding.
        /// </summary>
        internal void BindElementStyle(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580698838)).WithValueDatum(MessageSchema.SchemaSlot012);
            Func<DomElement, ICssStyleDeclaration> getter = ElementStyleGetter ?? (ElementStyleGetter = element => element.Style);
            property.WithGetter<DomElement, ICssStyleDeclaration>(getter);
        }

        /// <summary>
        /// Read-only int property under IntColumn. Its getter lambda reads OffsetWidth each time it
        /// is invoked.
        /// </summary>
        internal void BindOffsetWidth(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461857)).WithValueDatum(MessageSchema.IntColumn);
            Func<DomElement, int> getter = OffsetWidthGetter ?? (OffsetWidthGetter = element => element.OffsetWidth);
            property.WithGetter<DomElement, int>(getter);
        }

        /// <summary>
        /// Read-only int property that mirrors the width binding and reads OffsetHeight. The lambda
        /// is cached in axos.
        /// </summary>
        internal void BindOffsetHeight(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461875)).WithValueDatum(MessageSchema.IntColumn);
            Func<DomElement, int> getter = axos ?? (axos = element => element.OffsetHeight);
            property.WithGetter<DomElement, int>(getter);
        }

        /// <summary>
        /// The ApplyOption methods each give a scope builder a name decoded from an id and set
        /// nothing else. The value returned by WithName is discarded, so any effect must come from
        /// the builder's own state.
        /// </summary>
        internal void ApplyOption01(ScopeNode2.ScopeBuilder scope)
        {
            // Every ApplyOption method passes a different id to StringDecoder2.
            scope.WithName(StringDecoder2.GetString(1580435372));
        }

        internal void ApplyOption02(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580435016));
        }

        internal void ApplyOption03(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580435038));
        }

        internal void ApplyOption04(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580435045));
        }

        internal void ApplyOption05(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580434956));
        }

        internal void ApplyOption06(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580434972));
        }

        internal void ApplyOption07(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580434989));
        }

        internal void ApplyOption08(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580435150));
        }

        /// <summary>
        /// The option number in a method name does not follow the order of its id. For example,
        /// option 01 passes 1580435372, while option 02 passes the smaller 1580435016, so an
        /// option's position cannot be derived from its id.
        /// </summary>
        internal void ApplyOption09(ScopeNode2.ScopeBuilder scope)
        {
            // This id lies outside the 158043xxxx range that most options use, as do the ids for
            // options 10, 27 and 31.
            scope.WithName(StringDecoder2.GetString(1580488331));
        }

        internal void ApplyOption10(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580592362));
        }

        internal void ApplyOption11(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580435158));
        }

        internal void ApplyOption12(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580435172));
        }

        internal void ApplyOption13(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580435083));
        }

        internal void ApplyOption14(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580435103));
        }

        internal void ApplyOption15(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580435088));
        }

        internal void ApplyOption16(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580435107));
        }

        internal void ApplyOption17(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580433742));
        }

        internal void ApplyOption18(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580433785));
        }

        internal void ApplyOption19(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580433672));
        }

        internal void ApplyOption20(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580433688));
        }

        internal void ApplyOption21(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580433705));
        }

        internal void ApplyOption22(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580433721));
        }

        internal void ApplyOption23(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580433871));
        }

        internal void ApplyOption24(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580433886));
        }

        internal void ApplyOption25(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580433875));
        }

        internal void ApplyOption26(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580433889));
        }

        internal void ApplyOption27(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580486689));
        }

        internal void ApplyOption28(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580433793));
        }

        internal void ApplyOption29(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580433812));
        }

        internal void ApplyOption30(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580433835));
        }

        internal void ApplyOption31(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580633946));
        }

        internal void ApplyOption32(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580433487));
        }

        /// <summary>
        /// Last of the scope-naming methods, with the same single WithName call as the others.
        /// </summary>
        internal void ApplyOption33(ScopeNode2.ScopeBuilder scope)
        {
            // Its id, 1580433501, sits just above option 32's id of 1580433487. Adjacent ids are
            // still separate entries, so swapping them would swap the two scope names.
            scope.WithName(StringDecoder2.GetString(1580433501));
        }
    }
}
