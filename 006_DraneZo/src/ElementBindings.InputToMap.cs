internal sealed partial class ElementBindings : IEntryAcceptor {
    private sealed partial class BindingHandlers {
        /// <summary>
        /// Fills a function entry rather than a node: the name comes from StringDecoder2.GetString
        /// and the handler is RefreshPage, so invoking the function on an HtmlInputElement runs
        /// RefreshPage against that element.
        /// </summary>
        internal void BindPages(FunctionBinding.Builder2 a) {
            FunctionBinding.Builder2 b = a.WithName(StringDecoder2.GetString(1580435064));
            // The generic argument fixes the receiver type, so the handler must accept exactly an
            // HtmlInputElement, as RefreshPage does.
            b.WithHandler<HtmlInputElement>(this.RefreshPage);
        }

        /// <summary>
        /// Handler for the function bound in BindPages: it raises a click on the given input
        /// element and returns nothing, so the bound function yields no value.
        /// </summary>
        internal void RefreshPage(HtmlInputElement a) {
            HtmlInputElement b = a;
            b.Click();
        }

        /// <summary>
        /// Describes IndexPromptElement as a node type whose parent is SharedKeys.BaseElement and
        /// adds two properties, the owning form and the prompt text, by passing BindFormToPrompt
        /// and BindPromptText as item callbacks.
        /// </summary>
        internal void BindPromptForms(NodeDefinition.Builder2 a) {
            NodeDefinition.Builder2 b = a.SetType<IndexPromptElement>(10).WithParent(SharedKeys.BaseElement);
            // AddNrqItem returns the builder, so items are chained; each callback is handed a
            // PropertyDefinition.Builder2 to fill with a name, a value datum and accessors.
            b.AddNrqItem(this.BindFormToPrompt).AddNrqItem(this.BindPromptText);
        }

        /// <summary>
        /// Only WithGetter is called, so the form property is read-only. The name id 1580490032
        /// with SharedKeys.FormType is reused for the label and legend elements, so all three types
        /// expose their form under the same name and datum.
        /// </summary>
        internal void BindFormToPrompt(PropertyDefinition.Builder2 a) {
            PropertyDefinition.Builder2 c = a.WithName(StringDecoder2.GetString(1580490032)).WithValueDatum(SharedKeys.FormType);
            c.WithGetter<IndexPromptElement, FormElement2>((IndexPromptElement e) => e.Form);
        }

        /// <summary>
        /// Read/write string property: reads go through GetPrompt and writes go through the inline
        /// lambda, which assigns Prompt directly.
        /// </summary>
        internal void BindPromptText(PropertyDefinition.Builder2 a) {
            PropertyDefinition.Builder2 c = a.WithName(StringDecoder2.GetString(1580440145)).WithValueDatum(MessageSchema.StringColumn);
            c.WithAccessors<IndexPromptElement, string>(this.GetPrompt, (IndexPromptElement h, string b) => {
                IndexPromptElement i = h;
                string k = b;
                i.Prompt = k;
            });
        }

        internal string GetPrompt(IndexPromptElement a) {
            IndexPromptElement b = a;
            return b.Prompt;
        }

        /// <summary>
        /// Same node pattern for HTMLLabelElement with three inline items: a read-only form
        /// property and two read/write string properties backed by AccessKey and For. The form
        /// getter and both setters are the methods below, while the string getters are lambdas.
        /// </summary>
        internal void BindAccessKeys(NodeDefinition.Builder2 a) {
            NodeDefinition.Builder2 b = a.SetType<HTMLLabelElement>(10).WithParent(SharedKeys.BaseElement);
            b.AddNrqItem((PropertyDefinition.Builder2 l) => {
                PropertyDefinition.Builder2 n = l.WithName(StringDecoder2.GetString(1580490032)).WithValueDatum(SharedKeys.FormType);
                n.WithGetter<HTMLLabelElement, FormElement2>(this.GetForm);
            }).AddNrqItem((PropertyDefinition.Builder2 q) => {
                // The name id 1580461374 is also used by BindAlignText for the legend element, so
                // both types expose this string property under one name.
                PropertyDefinition.Builder2 s = q.WithName(StringDecoder2.GetString(1580461374)).WithValueDatum(MessageSchema.StringColumn);
                s.WithAccessors<HTMLLabelElement, string>((HTMLLabelElement g) => g.AccessKey, this.SetAccessKey);
            }).AddNrqItem((PropertyDefinition.Builder2 @as) => {
                PropertyDefinition.Builder2 bt = @as.WithName(StringDecoder2.GetString(1580461749)).WithValueDatum(MessageSchema.StringColumn);
                bt.WithAccessors<HTMLLabelElement, string>((HTMLLabelElement g) => g.For, this.SetFor);
            });
        }

        /// <summary>
        /// Getter for the label's form property; it returns Form as is, with no check or
        /// conversion.
        /// </summary>
        internal FormElement2 GetForm(HTMLLabelElement a) {
            HTMLLabelElement b = a;
            return b.Form;
        }

        /// <summary>
        /// Setter paired with the AccessKey getter; it writes the incoming string straight to
        /// AccessKey.
        /// </summary>
        internal void SetAccessKey(HTMLLabelElement a, string b) {
            HTMLLabelElement c = a;
            string d = b;
            c.AccessKey = d;
        }

        /// <summary>
        /// Setter paired with the For getter; it writes the incoming string straight to For.
        /// </summary>
        internal void SetFor(HTMLLabelElement a, string b) {
            HTMLLabelElement c = a;
            string d = b;
            c.For = d;
        }

        /// <summary>
        /// LegendElement gets three properties in this order: the read-only form property from
        /// BindAlignForm, a string property from BindAlignText, and an inline Align property whose
        /// getter and setter both touch Align.
        /// </summary>
        internal void BindAlignments(NodeDefinition.Builder2 a) {
            NodeDefinition.Builder2 c = a.SetType<LegendElement>(10).WithParent(SharedKeys.BaseElement);
            c.AddNrqItem(this.BindAlignForm).AddNrqItem(this.BindAlignText).AddNrqItem((PropertyDefinition.Builder2 n) => {
                PropertyDefinition.Builder2 p = n.WithName(StringDecoder2.GetString(1580689161)).WithValueDatum(MessageSchema.StringColumn);
                p.WithAccessors<LegendElement, string>((LegendElement h) => h.Align, (LegendElement k, string b) => {
                    LegendElement y = k;
                    string ac = b;
                    y.Align = ac;
                });
            });
        }

        /// <summary>
        /// Same name id and SharedKeys.FormType datum as the prompt and label form properties,
        /// again registered with a getter only.
        /// </summary>
        internal void BindAlignForm(PropertyDefinition.Builder2 a) {
            PropertyDefinition.Builder2 c = a.WithName(StringDecoder2.GetString(1580490032)).WithValueDatum(SharedKeys.FormType);
            c.WithGetter<LegendElement, FormElement2>((LegendElement e) => e.Form);
        }

        /// <summary>
        /// The getter reads AccessKey and the setter SetAlign also writes AccessKey, so both
        /// directions act on the same member of the legend.
        /// </summary>
        internal void BindAlignText(PropertyDefinition.Builder2 a) {
            PropertyDefinition.Builder2 c = a.WithName(StringDecoder2.GetString(1580461374)).WithValueDatum(MessageSchema.StringColumn);
            c.WithAccessors<LegendElement, string>((LegendElement g) => g.AccessKey, this.SetAlign);
        }

        internal void SetAlign(LegendElement a, string b) {
            LegendElement c = a;
            string d = b;
            c.AccessKey = d;
        }

        /// <summary>
        /// ListItemElement gets a read/write Type string (ReadType getter, inline setter) followed
        /// by the integer value property added through BindValues.
        /// </summary>
        internal void BindTypes(NodeDefinition.Builder2 a) {
            NodeDefinition.Builder2 c = a.SetType<ListItemElement>(10).WithParent(SharedKeys.BaseElement);
            c.AddNrqItem((PropertyDefinition.Builder2 j) => {
                // The name id 1580698809 is the one BindTypeAttribute uses for the link element's
                // Type, so list items and links expose their type string under one name.
                PropertyDefinition.Builder2 k = j.WithName(StringDecoder2.GetString(1580698809)).WithValueDatum(MessageSchema.StringColumn);
                k.WithAccessors<ListItemElement, string>(ReadType, (ListItemElement h, string b) => {
                    ListItemElement q = h;
                    string s = b;
                    q.Type = s;
                });
            }).AddNrqItem(this.BindValues);
        }

        internal string ReadType(ListItemElement a) {
            ListItemElement b = a;
            return b.Type;
        }

        /// <summary>
        /// IntColumn datum: the value passes as an int both ways, and ReadValue and WriteValue hand
        /// it over without any range check.
        /// </summary>
        internal void BindValues(PropertyDefinition.Builder2 a) {
            PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580704460)).WithValueDatum(MessageSchema.IntColumn);
            b.WithAccessors<ListItemElement, int>(ReadValue, this.WriteValue);
        }

        internal int ReadValue(ListItemElement a) {
            ListItemElement b = a;
            return b.Value;
        }

        internal void WriteValue(ListItemElement a, int b) {
            ListItemElement c = a;
            int d = b;
            c.Value = d;
        }

        /// <summary>
        /// LinkElement2 gets ten properties: a read-only rel token list, a bool disabled flag, and
        /// eight read/write strings for charset, href, hreflang, media, rel, rev, target and type.
        /// Some items are inline lambdas and others are the Bind methods below; the mix does not
        /// change what is registered.
        /// </summary>
        internal void BindLinks(NodeDefinition.Builder2 a) {
            NodeDefinition.Builder2 c = a.SetType<LinkElement2>(10).WithParent(SharedKeys.BaseElement);
            c.AddNrqItem((PropertyDefinition.Builder2 m) => {
                // SchemaSlot026 is the datum for the TokenList value; unlike the string properties
                // it is not a plain column type.
                PropertyDefinition.Builder2 p = m.WithName(StringDecoder2.GetString(1580461352)).WithValueDatum(MessageSchema.SchemaSlot026);
                // Getter only: the token list object itself is returned, and no setter is
                // registered to replace it through this binding.
                p.WithGetter<LinkElement2, TokenList>(ReadRelList);
            }).AddNrqItem(this.BindDisabled2).AddNrqItem(this.BindCharset2).AddNrqItem(this.BindHref2).AddNrqItem(this.BindHreflang2).AddNrqItem(this.BindMedia).AddNrqItem(this.BindRel2).AddNrqItem((PropertyDefinition.Builder2 q) => {
                PropertyDefinition.Builder2 s = q.WithName(StringDecoder2.GetString(1580461540)).WithValueDatum(MessageSchema.StringColumn);
                s.WithAccessors<LinkElement2, string>(this.ReadRev, this.WriteRev);
            }).AddNrqItem((PropertyDefinition.Builder2 x) => {
                PropertyDefinition.Builder2 z = x.WithName(StringDecoder2.GetString(1580434782)).WithValueDatum(MessageSchema.StringColumn);
                z.WithAccessors<LinkElement2, string>(this.ReadTarget, (LinkElement2 h, string b) => {
                    LinkElement2 aw = h;
                    string ca = b;
                    aw.Target = ca;
                });
            }).AddNrqItem(this.BindTypeAttribute);
        }

        internal TokenList ReadRelList(LinkElement2 a) {
            LinkElement2 b = a;
            return b.RelList;
        }

        internal void BindDisabled2(PropertyDefinition.Builder2 a) {
            // BoolColumn datum with ReadDisabled and WriteDisabled, which read and write Disabled
            // unchanged.
            PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580461153)).WithValueDatum(MessageSchema.BoolColumn);
            b.WithAccessors<LinkElement2, bool>(ReadDisabled, this.WriteDisabled);
        }

        internal bool ReadDisabled(LinkElement2 a) {
            LinkElement2 b = a;
            return b.Disabled;
        }

        internal void WriteDisabled(LinkElement2 a, bool b) {
            LinkElement2 c = a;
            bool d = b;
            c.Disabled = d;
        }

        internal void BindCharset2(PropertyDefinition.Builder2 a) {
            // Both accessors are lambdas over Charset, so there is no named method to reuse for
            // this property.
            PropertyDefinition.Builder2 c = a.WithName(StringDecoder2.GetString(1580725533)).WithValueDatum(MessageSchema.StringColumn);
            c.WithAccessors<LinkElement2, string>((LinkElement2 h) => h.Charset, (LinkElement2 k, string b) => {
                LinkElement2 l = k;
                string n = b;
                l.Charset = n;
            });
        }

        internal void BindHref2(PropertyDefinition.Builder2 a) {
            PropertyDefinition.Builder2 c = a.WithName(StringDecoder2.GetString(1580670134)).WithValueDatum(MessageSchema.StringColumn);
            c.WithAccessors<LinkElement2, string>(this.ReadHref, (LinkElement2 h, string b) => {
                LinkElement2 i = h;
                string k = b;
                i.Href = k;
            });
        }

        internal string ReadHref(LinkElement2 a) {
            LinkElement2 b = a;
            return b.Href;
        }

        internal void BindHreflang2(PropertyDefinition.Builder2 a) {
            PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580461533)).WithValueDatum(MessageSchema.StringColumn);
            b.WithAccessors<LinkElement2, string>(this.ReadHreflang, this.WriteHreflang);
        }

        internal string ReadHreflang(LinkElement2 a) {
            LinkElement2 b = a;
            return b.Hreflang;
        }

        internal void WriteHreflang(LinkElement2 a, string b) {
            LinkElement2 c = a;
            string d = b;
            c.Hreflang = d;
        }

        internal void BindMedia(PropertyDefinition.Builder2 a) {
            PropertyDefinition.Builder2 c = a.WithName(StringDecoder2.GetString(1580438140)).WithValueDatum(MessageSchema.StringColumn);
            c.WithAccessors<LinkElement2, string>(this.ReadMedia, (LinkElement2 h, string b) => {
                LinkElement2 i = h;
                string k = b;
                i.Media = k;
            });
        }

        internal string ReadMedia(LinkElement2 a) {
            LinkElement2 b = a;
            return b.Media;
        }

        internal void BindRel2(PropertyDefinition.Builder2 a) {
            // Rel as a plain string sits next to the relList token list registered above; each has
            // its own name id and datum.
            PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580461522)).WithValueDatum(MessageSchema.StringColumn);
            b.WithAccessors<LinkElement2, string>(this.ReadRel, this.WriteRel);
        }

        internal string ReadRel(LinkElement2 a) {
            LinkElement2 b = a;
            return b.Rel;
        }

        internal void WriteRel(LinkElement2 a, string b) {
            LinkElement2 c = a;
            string d = b;
            c.Rel = d;
        }

        internal string ReadRev(LinkElement2 a) {
            LinkElement2 b = a;
            return b.Rev;
        }

        internal void WriteRev(LinkElement2 a, string b) {
            LinkElement2 c = a;
            string d = b;
            c.Rev = d;
        }

        internal string ReadTarget(LinkElement2 a) {
            LinkElement2 b = a;
            return b.Target;
        }

        internal void BindTypeAttribute(PropertyDefinition.Builder2 a) {
            // Unlike the other link strings, this name id is shared with the list item's Type
            // property in BindTypes.
            PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580698809)).WithValueDatum(MessageSchema.StringColumn);
            b.WithAccessors<LinkElement2, string>(this.ReadTypeAttribute, this.WriteTypeAttribute);
        }

        internal string ReadTypeAttribute(LinkElement2 a) {
            LinkElement2 b = a;
            return b.Type;
        }

        internal void WriteTypeAttribute(LinkElement2 a, string b) {
            LinkElement2 c = a;
            string d = b;
            c.Type = d;
        }

        /// <summary>
        /// Takes a PropertyDefinition builder, so it only fills one property and sets no node type
        /// or parent. The MapElement areas collection is exposed read-only with the SchemaSlot040
        /// datum.
        /// </summary>
        internal void BindAreas(PropertyDefinition.Builder2 a) {
            PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580460363)).WithValueDatum(MessageSchema.SchemaSlot040);
            b.WithGetter<MapElement, HtmlCollection>(ReadAreas);
        }

        /// <summary>
        /// Returns Areas as is; with no setter registered, the collection can only be read through
        /// the binding.
        /// </summary>
        internal HtmlCollection ReadAreas(MapElement a) {
            MapElement b = a;
            return b.Areas;
        }
    }
}
