internal sealed partial class ElementBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        internal void SetSearch(AnchorElement anchor, string value)
        {
            anchor.Search = value;
        }

        /// <summary>
        /// Registers a string property for AnchorElement: the name comes from StringDecoder2 with
        /// an encoded key, the value datum is StringColumn, and a getter/setter pair is attached to
        /// the builder that WithValueDatum returns. The property binders that follow use the same
        /// three-step chain, varying only the key, the datum and the element type.
        /// </summary>
        internal void BindHash(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438095)).WithValueDatum(MessageSchema.StringColumn);
            // The accessors are taken from Instance rather than this, so the registered delegates
            // run on whatever object Instance holds, even if this binder method is invoked on a
            // different BindingHandlers object.
            property.WithAccessors<AnchorElement, string>(Instance.GetHash, Instance.SetHash);
        }

        internal string GetHash(AnchorElement anchor)
        {
            return anchor.Hash;
        }

        internal void SetHash(AnchorElement anchor, string value)
        {
            anchor.Hash = value;
        }

        /// <summary>
        /// Registers a function rather than a property, so no value datum is set; the handler takes
        /// an AnchorElement and calls its Blur method, discarding any result.
        /// </summary>
        internal void BindSnapshot(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580435360));
            function.WithHandler<AnchorElement>(anchor => anchor.Blur());
        }

        /// <summary>
        /// Registers a function whose handler is the Evict method group. Evict itself calls Focus
        /// on the anchor, so invoking this function moves focus to the element.
        /// </summary>
        internal void BindEvict(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580435138));
            function.WithHandler<AnchorElement>(Instance.Evict);
        }

        /// <summary>
        /// Kept as a named method with a single AnchorElement parameter so that it matches the
        /// WithHandler&lt;AnchorElement&gt; delegate shape that BindEvict passes it into.
        /// </summary>
        internal void Evict(AnchorElement anchor)
        {
            anchor.Focus();
        }

        /// <summary>
        /// Binds an applet string property. The element type argument HtmlAppletElement must agree
        /// with the accessor parameters, and StringColumn must agree with the string value type.
        /// </summary>
        internal void BindAlign(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580689161)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<HtmlAppletElement, string>(Instance.GetAlign, Instance.SetAlign);
        }

        internal string GetAlign(HtmlAppletElement applet)
        {
            return applet.Align;
        }

        internal void SetAlign(HtmlAppletElement applet, string value)
        {
            applet.Align = value;
        }

        internal void BindAlt(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580653315)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<HtmlAppletElement, string>(Instance.GetAlt, Instance.SetAlt);
        }

        internal string GetAlt(HtmlAppletElement applet)
        {
            return applet.Alt;
        }

        internal void SetAlt(HtmlAppletElement applet, string value)
        {
            applet.Alt = value;
        }

        /// <summary>
        /// The getter is an inline lambda that reads Archive directly, while the setter goes
        /// through Instance.SetArchive. Both sides still read and write the same Archive property.
        /// </summary>
        internal void BindArchive(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461455)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<HtmlAppletElement, string>(applet => applet.Archive, Instance.SetArchive);
        }

        internal void SetArchive(HtmlAppletElement applet, string value)
        {
            applet.Archive = value;
        }

        internal void BindCode(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580671431)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<HtmlAppletElement, string>(Instance.GetCode, Instance.SetCode);
        }

        internal string GetCode(HtmlAppletElement applet)
        {
            return applet.Code;
        }

        internal void SetCode(HtmlAppletElement applet, string value)
        {
            applet.Code = value;
        }

        /// <summary>
        /// Follows the same split as BindArchive: the CodeBase getter is inline and the setter is a
        /// named method reached through Instance.
        /// </summary>
        internal void BindCodeBase(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461469)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<HtmlAppletElement, string>(applet => applet.CodeBase, Instance.SetCodeBase);
        }

        internal void SetCodeBase(HtmlAppletElement applet, string value)
        {
            applet.CodeBase = value;
        }

        /// <summary>
        /// Height is bound as a string with StringColumn, even though it is a dimension. The datum
        /// and the WithAccessors type argument must stay paired, so changing one without the other
        /// would register mismatched types.
        /// </summary>
        internal void BindHeight(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<HtmlAppletElement, string>(applet => applet.Height, Instance.SetHeight);
        }

        internal void SetHeight(HtmlAppletElement applet, string value)
        {
            applet.Height = value;
        }

        /// <summary>
        /// Unlike Height and Width, Hspace is registered with IntColumn and an
        /// &lt;HtmlAppletElement, int&gt; accessor pair, so values cross this binding as integers.
        /// </summary>
        internal void BindHspace(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461458)).WithValueDatum(MessageSchema.IntColumn);
            property.WithAccessors<HtmlAppletElement, int>(Instance.GetHspace, Instance.SetHspace);
        }

        internal int GetHspace(HtmlAppletElement applet)
        {
            return applet.Hspace;
        }

        internal void SetHspace(HtmlAppletElement applet, int value)
        {
            applet.Hspace = value;
        }

        /// <summary>
        /// Here the getter is the named GetName method and the setter is an inline lambda assigning
        /// applet.Name, which is the reverse of the split used for Archive.
        /// </summary>
        internal void BindName2(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580696750)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<HtmlAppletElement, string>(Instance.GetName, (applet, value) => applet.Name = value);
        }

        internal string GetName(HtmlAppletElement applet)
        {
            return applet.Name;
        }

        /// <summary>
        /// Reads Vspace as an int, matching the integer typing used for Hspace.
        /// </summary>
        internal int GetVspace(HtmlAppletElement applet)
        {
            return applet.Vspace;
        }

        internal void SetVspace(HtmlAppletElement applet, int value)
        {
            applet.Vspace = value;
        }

        /// <summary>
        /// Width is typed as a string with StringColumn, in the same way as Height, and its setter
        /// is an inline lambda.
        /// </summary>
        internal void BindWidth(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<HtmlAppletElement, string>(Instance.GetWidth, (applet, value) => applet.Width = value);
        }

        internal string GetWidth(HtmlAppletElement applet)
        {
            return applet.Width;
        }

        /// <summary>
        /// Only WithGetter is attached, so this property is registered read-only. Callers can
        /// obtain the TokenList from area.RelList through it but cannot assign a new one; its datum
        /// is SchemaSlot026 rather than a string or int column.
        /// </summary>
        internal void BindRelList2(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461352)).WithValueDatum(MessageSchema.SchemaSlot026);
            property.WithGetter<AreaElement, TokenList>(Instance.GetRelList);
        }

        internal TokenList GetRelList(AreaElement area)
        {
            return area.RelList;
        }

        internal string GetAccessKey(AreaElement area)
        {
            return area.AccessKey;
        }

        internal void SetAccessKey(AreaElement area, string value)
        {
            area.AccessKey = value;
        }

        /// <summary>
        /// Passes the same encoded key as BindAlt, but the accessors are typed for AreaElement
        /// instead of HtmlAppletElement, so the element type separates the two registrations.
        /// </summary>
        internal void BindAreaAlt(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580653315)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<AreaElement, string>(Instance.GetAreaAlt, (area, value) => area.Alt = value);
        }

        internal string GetAreaAlt(AreaElement area)
        {
            return area.Alt;
        }

        internal string GetCoords(AreaElement area)
        {
            return area.Coords;
        }

        internal void SetCoords(AreaElement area, string value)
        {
            area.Coords = value;
        }

        internal string GetHref(AreaElement area)
        {
            return area.Href;
        }

        internal void SetHref(AreaElement area, string value)
        {
            area.Href = value;
        }

        /// <summary>
        /// NoHref is exposed as a bool, unlike the string-valued area attributes around it.
        /// </summary>
        internal bool GetNoHref(AreaElement area)
        {
            return area.NoHref;
        }

        internal void SetNoHref(AreaElement area, bool value)
        {
            area.NoHref = value;
        }

        /// <summary>
        /// Shape is bound as a string with named getter and setter methods reached through
        /// Instance.
        /// </summary>
        internal void BindShape2(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580671371)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<AreaElement, string>(Instance.GetShape, Instance.SetShape);
        }

        internal string GetShape(AreaElement area)
        {
            return area.Shape;
        }

        internal void SetShape(AreaElement area, string value)
        {
            area.Shape = value;
        }

        /// <summary>
        /// Uses the same encoded key as BindBaseTarget; the AreaElement accessor type is what
        /// distinguishes this registration from the HtmlBaseElement one.
        /// </summary>
        internal void BindTarget(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580434782)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<AreaElement, string>(Instance.GetTarget, Instance.SetTarget);
        }

        internal string GetTarget(AreaElement area)
        {
            return area.Target;
        }

        internal void SetTarget(AreaElement area, string value)
        {
            area.Target = value;
        }

        /// <summary>
        /// Declares a node type for AreaCollection with SetType and the constant 10, placed under
        /// SharedKeys.Key37. It attaches no property or function items of its own.
        /// </summary>
        internal void QueryAreas(NodeDefinition.Builder2 builder)
        {
            builder.SetType<AreaCollection>(10).WithParent(SharedKeys.Key37);
        }

        /// <summary>
        /// Declares the HtmlBaseElement node under HtmlElementKey, then chains AddNrqItem on its
        /// own return value to attach the href and target property binders in that order.
        /// </summary>
        internal void BindAreaLinks(NodeDefinition.Builder2 builder)
        {
            NodeDefinition.Builder2 definition = builder.SetType<HtmlBaseElement>(10).WithParent(SharedKeys.HtmlElementKey);
            definition.AddNrqItem(Instance.BindBaseHref).AddNrqItem(Instance.BindBaseTarget);
        }

        /// <summary>
        /// Binds Href on the base element as a string, using named accessors from Instance.
        /// </summary>
        internal void BindBaseHref(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580670134)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<HtmlBaseElement, string>(Instance.GetBaseHref, Instance.SetBaseHref);
        }

        internal string GetBaseHref(HtmlBaseElement baseElement)
        {
            return baseElement.Href;
        }

        internal void SetBaseHref(HtmlBaseElement baseElement, string value)
        {
            baseElement.Href = value;
        }

        internal void BindBaseTarget(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580434782)).WithValueDatum(MessageSchema.StringColumn);
            // The getter is named, but the setter is an inline lambda that assigns
            // baseElement.Target directly.
            property.WithAccessors<HtmlBaseElement, string>(Instance.GetBaseTarget, (baseElement, value) => baseElement.Target = value);
        }

        internal string GetBaseTarget(HtmlBaseElement baseElement)
        {
            return baseElement.Target;
        }

        /// <summary>
        /// Declares the HtmlBaseFontElement node under HtmlElementKey and attaches three property
        /// items in order: color, face and size. Color and size are defined as inline lambdas that
        /// receive the PropertyDefinition.Builder2, while face is passed as the BindFace method
        /// group.
        /// </summary>
        internal void BindFonts(NodeDefinition.Builder2 builder)
        {
            NodeDefinition.Builder2 definition = builder.SetType<HtmlBaseFontElement>(10).WithParent(SharedKeys.HtmlElementKey);
            definition
                .AddNrqItem(colorBuilder =>
                {
                    // The color getter reads font.Color inline, and writes go through
                    // Instance.SetColor; both use a string value with StringColumn.
                    PropertyDefinition.Builder2 property = colorBuilder.WithName(StringDecoder2.GetString(1580696711)).WithValueDatum(MessageSchema.StringColumn);
                    property.WithAccessors<HtmlBaseFontElement, string>(font => font.Color, Instance.SetColor);
                })
                .AddNrqItem(Instance.BindFace)
                .AddNrqItem(sizeBuilder =>
                {
                    // Size is registered as an int with IntColumn, so the accessor pair is typed
                    // <HtmlBaseFontElement, int> to match.
                    PropertyDefinition.Builder2 property = sizeBuilder.WithName(StringDecoder2.GetString(1580717151)).WithValueDatum(MessageSchema.IntColumn);
                    property.WithAccessors<HtmlBaseFontElement, int>(Instance.GetSize, Instance.SetSize);
                });
        }

        internal void SetColor(HtmlBaseFontElement font, string value)
        {
            font.Color = value;
        }

        /// <summary>
        /// Binds Face as a string property. BindFonts passes this method as one of its items
        /// instead of defining the binder inline.
        /// </summary>
        internal void BindFace(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580669065)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<HtmlBaseFontElement, string>(Instance.GetFace, Instance.SetFace);
        }

        internal string GetFace(HtmlBaseFontElement font)
        {
            return font.Face;
        }

        internal void SetFace(HtmlBaseFontElement font, string value)
        {
            font.Face = value;
        }

        /// <summary>
        /// Returns Size as an int, which the size item inside BindFonts uses as its getter.
        /// </summary>
        internal int GetSize(HtmlBaseFontElement font)
        {
            return font.Size;
        }

        internal void SetSize(HtmlBaseFontElement font, int value)
        {
            font.Size = value;
        }
    }
}
