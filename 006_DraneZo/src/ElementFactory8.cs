/*
 * Supplies the document and element objects for an SVG-style DOM. CreateDocument yields a fresh
 * SvgDocument bound to the factory's host, and the HTML variant yields null. CreateAnnotation
 * picks a concrete element class by comparing one string from the qualified name against a fixed
 * list. Each comparison is an ordinal, case-sensitive string equality tested in source order, so
 * the first match wins. Anything unmatched, including a null string, becomes a plain SvgElement,
 * and every element constructor receives the same name and owning document unchanged.
 */
using System;
internal sealed class ElementFactory8 : DocumentFactoryBase {
        /// <summary>
        /// All three arguments are ignored and the result depends only on GetHost(), so callers
        /// cannot choose a namespace, root name or doctype through this factory.
        /// </summary>
        public override DomDocument CreateDocument (String namespaceUri, String qualifiedName, DocumentTypeNode docType) {
                SvgDocument document = new SvgDocument (GetHost ());
                return document;
        }
        /// <summary>
        /// HTML documents are not produced here: callers get null rather than an exception and must
        /// check for it.
        /// </summary>
        public override DomDocument CreateHtmlDocument (String title) {
                return null;
        }
        /// <summary>
        /// Each branch constructs a new object per call; no element instance is cached or shared
        /// between calls.
        /// </summary>
        public override Element6 CreateAnnotation (QualifiedName name, DomDocument document) {
                // The string that drives the lookup is whatever NamespaceUri() returns on the
                // qualified name, and only that value is compared below.
                String tag = name.NamespaceUri ();
                // A null value skips every comparison, so no equality test runs on null and the
                // method falls through to the generic element.
                if (tag != null) {
                        // Two entries compare against literal one-letter strings. All others
                        // compare against strings returned by StringDecoder2.GetString for a
                        // numeric key, which is called again for each comparison that is reached.
                        if (tag == "a") {
                                return new SvgAnchorElement (name, document);
                        }
                        // Because the chain returns on the first hit, a later branch whose key
                        // decoded to the same text as an earlier one could never be reached.
                        // Reordering branches therefore only matters if keys collide.
                        if (tag == StringDecoder2.GetString (1580374427)) {
                                return new RowElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374441)) {
                                return new ColumnElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374453)) {
                                return new TransformAnimationElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580584386)) {
                                return new SvgCircleElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374082)) {
                                return new ClipPathElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580726068)) {
                                return new ReferencedElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580467251)) {
                                return new DescriptionElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374099)) {
                                return new ElementNode2 (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580454141)) {
                                return new SvgEllipseElement (name, document);
                        }
                        // From here through the SvgFilterElement branch the result types are named
                        // for filter effects and light sources. Adding another type anywhere in
                        // the chain only needs a key distinct from the rest.
                        if (tag == StringDecoder2.GetString (1580374116)) {
                                return new BlendFilterElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374138)) {
                                return new FilterEffect (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374022)) {
                                return new ComponentTransferElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374056)) {
                                return new SVGFECompositeElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374074)) {
                                return new ConvolveMatrixElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374211)) {
                                return new DiffuseLightingElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374251)) {
                                return new DisplacementMapElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374259)) {
                                return new DistantLightElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374174)) {
                                return new DropShadowFilterElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374187)) {
                                return new SvgFeFloodElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374201)) {
                                return new ContainerElement2 (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374863)) {
                                return new ItemElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374877)) {
                                return new TurbulenceEffect (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374867)) {
                                return new MergeEffect (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374881)) {
                                return new FeGaussianBlurElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374796)) {
                                return new SvgFeImageElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374786)) {
                                return new BindingSet (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374800)) {
                                return new FeMergeNodeElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374818)) {
                                return new SvgFeMorphologyElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374991)) {
                                return new SvgFeOffsetElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580375004)) {
                                return new FilterRegion (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580375017)) {
                                return new SpecularLightingFilter (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580375024)) {
                                return new SpotLightElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374914)) {
                                return new FeTileElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374929)) {
                                return new FeTurbulenceElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580726249)) {
                                return new SvgFilterElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374946)) {
                                return new SvgForeignObjectElement (name, document);
                        }
                        // Like the "a" branch, this compares against a plain literal and does not
                        // go through StringDecoder2.
                        if (tag == "g") {
                                return new Comment2 (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580688911)) {
                                return new ImageElement3 (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580697464)) {
                                return new SVGLineElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374606)) {
                                return new SvgLinearGradientElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580666699)) {
                                return new SvgMarkerElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580669385)) {
                                return new SvgMaskElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580670177)) {
                                return new AnimationElement2 (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374613)) {
                                return new SvgMPathElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580455488)) {
                                return new SvgPathElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580727349)) {
                                return new SvgPatternElement2 (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374483)) {
                                return new SvgPolygonElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374497)) {
                                return new PolylineElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374633)) {
                                return new RadialGradientElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580453923)) {
                                return new SvgRectElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580656938)) {
                                return new SvgScriptElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580438273)) {
                                return new SetAnimationElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374644)) {
                                return new SvgStopElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580698838)) {
                                return new SvgStyleElement2 (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580724941)) {
                                return new Document7 (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374537)) {
                                return new TextNode6 (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580665779)) {
                                return new SymbolElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580669769)) {
                                return new ClipElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374410)) {
                                return new SvgTextPath (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580717654)) {
                                return new ContentNode6 (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374518)) {
                                return new DocumentType2 (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580374556)) {
                                return new SVGUseElement (name, document);
                        }
                        if (tag == StringDecoder2.GetString (1580699598)) {
                                return new SvgViewElement (name, document);
                        }
                }
                // Null or unrecognised strings still produce an element, a generic SvgElement, so
                // this method never returns null.
                return new SvgElement (name, document);
        }
}
