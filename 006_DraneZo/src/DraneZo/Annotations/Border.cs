/*
 * Border holds an annotation's border width, style, dash pattern, corner radii and border effect,
 * and keeps them in step between cached fields and entries in the annotation's named-value map.
 * The internal constructor reads an existing engine object: it prefers the style sub-dictionary
 * and falls back to the array entry for radii, width and dash. The public constructor finds or
 * creates the style sub-dictionary on the parent. Setters write back into the map, and Width and
 * Style also write into each child map listed under the kids key. WriteXml/ReadXml and
 * ExportFields/ImportFields move the same values to and from XML attributes and a LineBorder
 * state, while BuildAnnotationDictionary builds a new map from the cached fields alone.
 */
namespace DraneZo.Annotations
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using System.Xml;

    using DraneZo;

    /// <summary>
    /// Class that represents border specification
    /// </summary>
    public sealed class Border
    {
        /// <summary>
        /// Corner radii as read from the array entry or last set through the properties;
        /// BuildAnnotationDictionary writes them as the first two array items, while the radius
        /// getters read the map instead.
        /// </summary>
        double horizontalRadius = 0;
        double verticalRadius = 0;
        /// <summary>
        /// Cached width, 1 by default; the Width getter falls back to it when the style
        /// sub-dictionary holds no numeric width.
        /// </summary>
        int borderWidth = 1;
        BorderStyle borderStyle;
        Dash borderDash;
        BorderEffect borderEffect;
        /// <summary>
        /// The EffectIntensity setter keeps this in 0..2, but both constructors store whatever
        /// integer the map holds.
        /// </summary>
        int borderEffectIntensity;
        /// <summary>
        /// The parent annotation's map, which every property reads and writes; the internal
        /// constructor leaves it null when the engine object has no dictionary.
        /// </summary>
        INamedValueMap annotationDictionary;
        Annotation parentAnnotation;
        /// <summary>
        /// Array entry found by the internal constructor and returned by GetBorderArray; it stays
        /// null when the style sub-dictionary was used instead.
        /// </summary>
        IMutableNodeList borderArray;
        /// <summary>
        /// Map that the Effect and EffectIntensity setters write into, created by the public
        /// constructor or lazily by EnsureEffectDictionary; both constructors read effect values
        /// from the annotation map's own entry, not from this field.
        /// </summary>
        INamedValueMap effectDictionary;
        /// <summary>
        /// Style sub-dictionary, null after the internal constructor when the annotation has no
        /// style entry.
        /// </summary>
        internal INamedValueMap borderDictionary;

        /// <summary>
        /// The style sub-dictionary takes priority: when it exists the array entry is never read,
        /// so both radii stay 0 and borderArray stays null.
        /// </summary>
        internal Border(
            Annotation annotation,
            IChannelState engineObject)
        {
            INamedValueMap dictionary;
            IStreamObject borderEntry;
            IMutableNodeList entries;
            IMutableNodeList dashArray;
            dictionary = engineObject.GetDictionary();
            this.parentAnnotation = annotation;
            this.annotationDictionary = dictionary;
            // With no dictionary every field keeps its default: width 1, radii 0, no dash, no
            // effect.
            if (dictionary == null)
            {
                return;
            }

            if (dictionary.ContainsKey(StringDecoder2.GetString(1581216291)))
            {
                INamedValueMap styleDictionary = dictionary.GetChild(StringDecoder2.GetString(1581216291)).GetDictionary();
                if (styleDictionary != null)
                {
                    // A missing width entry gives 1.
                    this.borderWidth = CommonHelpers.GetIntEntry(styleDictionary, StringDecoder2.GetString(1580565906), 1);
                    if (styleDictionary.ContainsKey(StringDecoder2.GetString(1580566002)))
                    {
                        this.borderStyle = BorderStyleConverter.ParseBorderStyle(CommonHelpers.GetTextEntry(styleDictionary, StringDecoder2.GetString(1580566002)));
                    }

                    // Only the first two numeric items are used, and negative values clamp to 0.
                    // For example [3] gives Dash(3,3) and [3 2] gives Dash(3,2), while [0 4] or a
                    // non-numeric first item leaves borderDash null.
                    List<IStreamObject> dashEntries = CommonHelpers.GetArrayEntries(styleDictionary, StringDecoder2.GetString(1580717241));
                    if (dashEntries != null)
                    {
                        if (dashEntries.Count > 0)
                        {
                            int dashLength = 0;
                            int gapLength = 0;
                            if (dashEntries[0] is NumericValue4)
                            {
                                dashLength = Math.Max(0, ((NumericValue4)dashEntries[0]).IntValue());
                            }

                            if (dashEntries.Count > 1 && dashEntries[1] is NumericValue4)
                            {
                                gapLength = Math.Max(0, ((NumericValue4)dashEntries[1]).IntValue());
                            }

                            if (dashLength > 0)
                            {
                                this.borderDash = new Dash(dashLength, gapLength > 0 ? gapLength : dashLength);
                            }
                        }
                    }
                }

                // Stored even when the entry did not resolve to a dictionary, in which case
                // borderDictionary is null.
                this.borderDictionary = styleDictionary;
            }
            else
            {
                // Fallback array layout: horizontal radius, vertical radius, width, then an
                // optional dash array.
                borderEntry = dictionary.GetChild(StringDecoder2.GetString(1580723166));
                if (borderEntry != null && borderEntry.HasSdl())
                {
                    entries = borderEntry.GetSdl();
                    // Radii and width are read only when there are at least three items; a
                    // non-numeric item keeps its default.
                    if (entries.GetCount() >= 3)
                    {
                        if (entries[0] is INumericValue)
                        {
                            this.horizontalRadius = Math.Max(0, entries[0].GetSm().IntValue());
                        }

                        if (entries[1] is INumericValue)
                        {
                            this.verticalRadius = Math.Max(0, entries[1].GetSm().IntValue());
                        }

                        if (entries[2] is INumericValue)
                        {
                            this.borderWidth = Math.Max(0, entries[2].GetSm().IntValue());
                        }
                    }

                    // Example: [0 0 2 [4 1]] gives width 2 and Dash(4,1), and [0 0 1 [5]] gives
                    // Dash(5,5). Unlike the style branch, a Dash is built even when the dash
                    // length is 0, so an empty dash array gives Dash(0,0).
                    if (entries.GetCount() >= 4)
                    {
                        dashArray = entries[3] as IMutableNodeList;
                        if (dashArray != null)
                        {
                            int dashLength = 0;
                            int gapLength = 0;
                            if (dashArray.GetCount() >= 1 && dashArray[0] is INumericValue)
                            {
                                dashLength = Math.Max(0, dashArray[0].GetSm().IntValue());
                            }

                            // The gap is read only when the dash array has exactly two items; with
                            // three or more it falls back to the dash length.
                            if (dashArray.GetCount() == 2 && dashArray[1] is INumericValue)
                            {
                                gapLength = Math.Max(0, dashArray[1].GetSm().IntValue());
                            }

                            this.borderDash = new Dash(dashLength, gapLength > 0 ? gapLength : dashLength);
                        }
                    }

                    this.borderArray = entries;
                }
            }

            // The effect is read from the annotation map whichever border form was found, and
            // intensity defaults to 0 without the setter's 0..2 clamp.
            if (dictionary.ContainsKey(StringDecoder2.GetString(1581216461)))
            {
                INamedValueMap effectEntries = dictionary.GetChild(StringDecoder2.GetString(1581216461)).GetDictionary();
                this.borderEffect = BorderEffectNames.ParseBorderEffect(CommonHelpers.GetTextEntry(effectEntries, StringDecoder2.GetString(1580566002)));
                this.borderEffectIntensity = CommonHelpers.GetIntEntry(effectEntries, StringDecoder2.GetString(1580727643), 0);
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="Border"/> class.
        /// </summary>
        /// <param name="parent">A <see cref="Annotation"/> that represents the parent annotation.</param>
        public Border(Annotation parent)
        {
            this.borderWidth = 1;
            this.annotationDictionary = parent.GetEngineDictionary();
            this.parentAnnotation = parent;

            // Requires the parent to already have a map.
            if (this.annotationDictionary == null)
            {
                throw new NullReferenceException(StringDecoder2.GetString(1581217974));
            }

            // Reuses the existing style sub-dictionary or creates an empty one and attaches it to
            // the annotation, so GetBorderDictionary returns it from then on.
            if (this.annotationDictionary.ContainsKey(StringDecoder2.GetString(1581216291)))
            {
                this.borderDictionary = this.annotationDictionary[StringDecoder2.GetString(1581216291)].GetDictionary();
            }
            else
            {
                // The cast requires annotationDictionary to also be a DocumentContext; any other
                // implementation throws InvalidCastException.
                this.borderDictionary = new DictionaryNode((DocumentContext)this.annotationDictionary);
                this.annotationDictionary.AddChild(StringDecoder2.GetString(1581216291), this.borderDictionary);
            }

            // A new effect map is created here even when the annotation already has an effect
            // entry; that entry is only read into the cached fields below.
            this.effectDictionary = new DictionaryNode((DocumentContext)this.annotationDictionary);
            if (this.annotationDictionary.ContainsKey(StringDecoder2.GetString(1581216461)))
            {
                INamedValueMap effectEntries = this.annotationDictionary.GetChild(StringDecoder2.GetString(1581216461)).GetDictionary();
                this.borderEffect = BorderEffectNames.ParseBorderEffect(CommonHelpers.GetTextEntry(effectEntries, StringDecoder2.GetString(1580566002)));
                this.borderEffectIntensity = CommonHelpers.GetIntEntry(effectEntries, StringDecoder2.GetString(1580727643), 0);
            }
        }

        /// <summary>
        /// Non-null only after the internal constructor took the array branch.
        /// </summary>
        internal IMutableNodeList GetBorderArray()
        {
            return this.borderArray;
        }

        internal INamedValueMap GetBorderDictionary()
        {
            return (this.borderDictionary == null) ? null : this.borderDictionary;
        }

        internal INamedValueMap GetEffectDictionary()
        {
            return this.effectDictionary;
        }

        /// <summary>
        /// Writes attributes onto the writer's current element and writes nothing when there is no
        /// style sub-dictionary. The width attribute comes from the Width property, so it may be
        /// the cached fallback.
        /// </summary>
        internal void WriteXml(XmlWriter writer)
        {
            int c;
            if (this.GetBorderDictionary() != null)
            {
                if (this.GetBorderDictionary().ContainsKey(StringDecoder2.GetString(1580565906)))
                {
                    c = this.Width;
                    writer.WriteAttributeString(
                        StringDecoder2.GetString(1580724628),
                        c.ToString());
                }

                // For example a dash array [3 2] is written as "3,2".
                if (this.GetBorderDictionary().ContainsKey(StringDecoder2.GetString(1580717241)))
                {
                    // Make a comma delimited list from the dash pattern array
                    StringBuilder sb = new StringBuilder();
                    foreach (IStreamObject num in this.GetBorderDictionary().GetChild(StringDecoder2.GetString(1580717241)).GetSdl())
                    {
                        sb.Append(num.GetSm().ToString());
                        sb.Append(',');
                    }

                    // Remove the last , from end of string
                    if (sb.Length > 0)
                    {
                        sb.Remove(sb.Length - 1, 1);
                    }

                    writer.WriteAttributeString(StringDecoder2.GetString(1581218648), sb.ToString());
                }

                // Write the border style information
                if (this.GetBorderDictionary().ContainsKey(StringDecoder2.GetString(1580566002)))
                {
                    // Style and effect share one attribute name: any effect other than None is
                    // written in place of the style name. When the style entry is missing, only an
                    // effect, if any, is written.
                    if (this.Effect == BorderEffect.None)
                    {
                        writer.WriteAttributeString(
                            StringDecoder2.GetString(1580698838),
                            BorderStyleConverter.FormatBorderStyleCode(this.Style));
                    }
                    else
                    {
                        this.WriteEffectXml(writer);
                    }
                }
                else
                {
                    this.WriteEffectXml(writer);
                }
            }
        }

        /// <summary>
        /// Writes nothing for BorderEffect.None; the intensity attribute is added only for Cloudy.
        /// </summary>
        internal void WriteEffectXml(XmlWriter writer)
        {
            int c;
            if (this.Effect != BorderEffect.None)
            {
                writer.WriteAttributeString(
                    StringDecoder2.GetString(1580698838),
                    BorderEffectNames.ToDisplayName(this.Effect));

                if (this.Effect == BorderEffect.Cloudy)
                {
                    c = this.EffectIntensity;
                    writer.WriteAttributeString(
                        StringDecoder2.GetString(1581218671),
                        c.ToString());
                }
            }
        }

        /// <summary>
        /// Reads attributes from the reader's current element. Each branch calls
        /// GetBorderDictionary, so the style sub-dictionary must already exist, as it does after
        /// the public constructor.
        /// </summary>
        internal void ReadXml(XmlReader reader)
        {
            if (reader.MoveToAttribute(StringDecoder2.GetString(1580724628)))
            {
                // Parsed with the invariant culture and stored in the map only; borderWidth is not
                // changed, but the Width getter reads the map first.
                string width = reader.GetAttribute(StringDecoder2.GetString(1580724628));
                this.GetBorderDictionary().SetChild(
                    StringDecoder2.GetString(1580565906),
                    new NumericValue4(
                        double.Parse(
                            width,
                            CultureInfo.InvariantCulture.NumberFormat)));
            }

            if (reader.MoveToAttribute(StringDecoder2.GetString(1581218648)))
            {
                // Example: "3,2" stores [3 2] and Dash(new[]{3,2}); a piece that fails
                // int.TryParse becomes 1, so "3,x" gives [3 1].
                string[] tmp = reader.GetAttribute(StringDecoder2.GetString(1581218648)).Split(',');
                IMutableNodeList dashPattern = new JsonArrayNode((DocumentContext)this.GetBorderDictionary());
                int[] patarr = new int[tmp.Length];
                int i = 0;
                foreach (string str in tmp)
                {
                    int num;
                    if (!int.TryParse(str, out num))
                    {
                        num = 1;
                    }

                    dashPattern.Add(new NumericValue4(num));
                    patarr[i++] = num;
                }

                this.GetBorderDictionary().SetChild(StringDecoder2.GetString(1580717241), dashPattern);

                // Add the collection to our dash style
                this.borderDash = new global::DraneZo.Annotations.Dash(patarr);
            }

            // The same attribute feeds two places: it is parsed as a style to store a style name,
            // and as an effect name through the Effect setter, which also writes the effect map.
            if (reader.MoveToAttribute(StringDecoder2.GetString(1580698838)))
            {
                string style = reader.GetAttribute(StringDecoder2.GetString(1580698838));
                BorderStyle s = BorderStyleConverter.ParseBorderStyle(style);
                this.GetBorderDictionary().SetChild(
                    StringDecoder2.GetString(1580566002),
                    new PathReference(
                        BorderStyleConverter.FormatBorderStyleName(s)));
                this.Effect = BorderEffectNames.ParseBorderEffect(style);
            }

            // Parsed as a double with NumberStyles.Any and truncated, so "1.7" becomes 1, which
            // the setter then clamps to 0..2. A missing or empty value leaves the intensity
            // unchanged.
            if (reader.MoveToAttribute(StringDecoder2.GetString(1581218671)))
            {
                string effectIntensity = reader.GetAttribute(StringDecoder2.GetString(1581218671));
                if (!string.IsNullOrEmpty(effectIntensity))
                {
                    this.EffectIntensity = (int)double.Parse(
                        effectIntensity,
                        NumberStyles.Any,
                        CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Gets or sets horizontal corner radius.
        /// </summary>
        public double HCornerRadius
        {
            // Reads item 0 of the map's array entry, not the cached field; returns 0 when the
            // array is missing or empty.
            get
            {
                double result = 0;
                IMutableNodeList cornerRadiusArray = this.GetCornerRadiusArray();

                if (cornerRadiusArray != null)
                {
                    if (cornerRadiusArray.GetCount() >= 1 && cornerRadiusArray[0].GetSm() != null)
                    {
                        result = cornerRadiusArray[0].GetSm().Precision();
                    }
                }

                return result;
            }

            // Writes item 0 through SetCornerRadius, which creates a three-zero array when none
            // exists.
            set
            {
                this.horizontalRadius = value;
                SetCornerRadius(0, this.horizontalRadius);
            }
        }

        /// <summary>
        /// Null when the annotation map has no array entry.
        /// </summary>
        private IMutableNodeList GetCornerRadiusArray()
        {
            IMutableNodeList cornerRadiusArray = null;
            if (this.annotationDictionary.ContainsKey(StringDecoder2.GetString(1580723166)))
            {
                cornerRadiusArray = this.annotationDictionary[StringDecoder2.GetString(1580723166)].GetSdl();
            }

            return cornerRadiusArray;
        }

        /// <summary>
        /// An existing array is changed in place and re-added under the same key; a new one starts
        /// as [0 0 0]. Example: no entry, then VCornerRadius = 5 gives [0 5 0]. The index must be
        /// within the array's current length.
        /// </summary>
        private void SetCornerRadius(
            int index,
            double value)
        {
            IMutableNodeList c = null;
            if (this.annotationDictionary.ContainsKey(StringDecoder2.GetString(1580723166)))
            {
                c = this.annotationDictionary[StringDecoder2.GetString(1580723166)].GetSdl();
            }

            if (c == null)
            {
                c = new JsonArrayNode((DocumentContext)this.annotationDictionary);
                c.Add(
                    new NumericValue4(0));
                c.Add(
                    new NumericValue4(0));
                c.Add(
                    new NumericValue4(0));
            }

            c[index] = new NumericValue4(value);
            this.annotationDictionary.AddChild(StringDecoder2.GetString(1580723166), c);
        }

        /// <summary>
        /// Gets or sets vertical corner radius.
        /// </summary>
        public double VCornerRadius
        {
            // Needs at least two array items; otherwise 0.
            get
            {
                double result = 0;
                IMutableNodeList cornerRadiusArray = GetCornerRadiusArray();
                if (cornerRadiusArray != null)
                {
                    if (cornerRadiusArray.GetCount() >= 2 && cornerRadiusArray[1].GetSm() != null)
                    {
                        result = cornerRadiusArray[1].GetSm().Precision();
                    }
                }

                return result;
            }

            set
            {
                this.verticalRadius = value;
                SetCornerRadius(1, this.verticalRadius);
            }
        }

        /// <summary>
        /// Always returns a style sub-dictionary, creating and attaching an empty one when the key
        /// is missing.
        /// </summary>
        private static INamedValueMap GetOrCreateStyleDictionary(INamedValueMap dictionary)
        {
            INamedValueMap d = null;
            if (dictionary.ContainsKey(StringDecoder2.GetString(1581216291)))
            {
                d = dictionary[StringDecoder2.GetString(1581216291)].GetDictionary();
            }
            else
            {
                d = new DictionaryNode((DocumentContext)dictionary);
                dictionary.AddChild(StringDecoder2.GetString(1581216291), d);
            }

            return d;
        }

        /// <summary>
        /// Sets a value in the style dictionary of the object and, recursively, of all its kids.
        /// </summary>
        /// <param name="dictionary">A <see cref="INamedValueMap"/> that represents the object.</param>
        /// <param name="key">Represents a key.</param>
        /// <param name="value">Represents a value.</param>
        private static void SetStyleValue(
            INamedValueMap dictionary,
            string key,
            IStreamObject value)
        {
            // The same value object is added to the annotation's style map and to each child's,
            // and a child without a style map gets one created. Each child entry must resolve to a
            // dictionary for the recursion.
            GetOrCreateStyleDictionary(dictionary).AddChild(key, value);

            // Check for kids - recurse if there are any
            if (dictionary.ContainsKey(StringDecoder2.GetString(1580231742)))
            {
                foreach (IStreamObject annot in dictionary[StringDecoder2.GetString(1580231742)].GetSdl())
                {
                    SetStyleValue(annot.GetDictionary(), key, value);
                }
            }
        }

        /// <summary>
        /// Null when there is no style sub-dictionary or it lacks the key.
        /// </summary>
        private static IStreamObject GetStyleValue(INamedValueMap dictionary, string key)
        {
            IStreamObject d = null;
            if (dictionary.ContainsKey(StringDecoder2.GetString(1581216291)))
            {
                INamedValueMap styleDictionary = dictionary[StringDecoder2.GetString(1581216291)].GetDictionary();
                if (styleDictionary.ContainsKey(key))
                {
                    d = styleDictionary[key];
                }
            }

            return d;
        }

        /// <summary>
        /// Gets or sets the width of border.
        /// </summary>
        /// <value>Width of the border.</value>
        public int Width
        {
            // The map's number is truncated to int, so 2.7 gives 2; a missing or non-numeric entry
            // falls back to borderWidth.
            get
            {
                int result = 1;
                var value = GetStyleValue(this.annotationDictionary, StringDecoder2.GetString(1580565906));

                if (value != null)
                {
                    if (value.GetSm() != null)
                    {
                        result = (int)value.GetSm().DoubleValue();
                    }
                    else
                    {
                        result = this.borderWidth;
                    }
                }
                else
                {
                    result = this.borderWidth;
                }

                return result;
            }

            // The map is written before UpdateAppearance, so the redraw sees the new width in the
            // annotation and all its kids.
            set
            {
                this.borderWidth = value;
                SetStyleValue(
                    this.annotationDictionary,
                    StringDecoder2.GetString(1580565906),
                    new NumericValue4(value));
                if (this.parentAnnotation != null)
                {
                    this.parentAnnotation.UpdateAppearance();
                }
            }
        }

        /// <summary>
        /// Gets or sets the effect intensity that represents the intensity of a border effect.
        /// </summary>
        /// <value>The intensity of a border effect.</value>
        public int EffectIntensity
        {
            get
            {
                return this.borderEffectIntensity;
            }

            // Out-of-range values clamp: -1 becomes 0 and 5 becomes 2.
            set
            {
                this.borderEffectIntensity = value;
                if (this.borderEffectIntensity < 0)
                {
                    this.borderEffectIntensity = 0;
                }
                else if (this.borderEffectIntensity > 2)
                {
                    this.borderEffectIntensity = 2;
                }

                this.EnsureEffectDictionary().AddChild(
                    StringDecoder2.GetString(1580727643),
                    new NumericValue4(this.borderEffectIntensity));
            }
        }

        /// <summary>
        /// Gets or sets the border style <see cref="BorderStyle"/> .  By default is Solid.
        /// </summary>
        public BorderStyle Style
        {
            // Reads the map rather than the cached borderStyle. When the style map has no name
            // entry (GetYuv is null), the key string itself is passed to ParseBorderStyle, so the
            // result then depends on how that parser treats it.
            get
            {
                string style = StringDecoder2.GetString(1580566002);
                var value = GetStyleValue(this.annotationDictionary, StringDecoder2.GetString(1580566002));

                if (value != null)
                {
                    if (value.GetYuv() != null)
                    {
                        style = value.GetYuv().ToString();
                    }
                }

                return BorderStyleConverter.ParseBorderStyle(style);
            }

            set
            {
                this.borderStyle = value;
                SetStyleValue(this.annotationDictionary, StringDecoder2.GetString(1580566002), new PathReference(BorderStyleConverter.FormatBorderStyleName(value)));
            }
        }

        /// <summary>
        /// Gets or sets the border effect <see cref="BorderEffect"/> . By default is None.
        /// </summary>
        public BorderEffect Effect
        {
            // Returns only the cached field; it is not re-read from the map.
            get
            {
                return this.borderEffect;
            }

            set
            {
                // The cached field and the effect map are both updated; the annotation map's own
                // effect entry is not touched here.
                this.borderEffect = value;

                this.EnsureEffectDictionary().AddChild(
                    StringDecoder2.GetString(1580566002),
                    new PathReference(
                        BorderEffectNames.ToStyleName(value)));
            }
        }

        /// <summary>
        /// Gets or sets a dash style that represents dash style <see cref="Dash"/> .
        /// </summary>
        public Dash Dash
        {
            // Built lazily from the style map's dash entry and cached; null when neither exists.
            get
            {
                if (this.borderDash != null)
                {
                    return this.borderDash;
                }

                if (this.GetBorderDictionary() != null && this.GetBorderDictionary().ContainsKey(StringDecoder2.GetString(1580717241)))
                {
                    this.borderDash = new global::DraneZo.Annotations.Dash(this.GetBorderDictionary().GetChild(StringDecoder2.GetString(1580717241)).GetSdl());
                    return this.borderDash;
                }

                return null;
            }

            // value must not be null because ToPdfArray is called on it. When no style
            // sub-dictionary existed, EnsureBorderDictionary creates one that is kept in
            // borderDictionary but not added to annotationDictionary.
            set
            {
                this.borderDash = value;

                INamedValueMap a = this.EnsureBorderDictionary();
                a.AddChild(
                    StringDecoder2.GetString(1580717241),
                    value.ToPdfArray(a));
            }
        }

        /// <summary>
        /// Uses only the cached fields, not annotationDictionary. Example: radii 0, width 2 and
        /// Dash(3,2) give the array [0 0 2 [3 2]] and a style map with width 2, the style name and
        /// dash [3 2]. ToPdfArray is called twice, so each entry gets its own array.
        /// </summary>
        internal INamedValueMap BuildAnnotationDictionary(
            DocumentContext context)
        {
            INamedValueMap c;
            IMutableNodeList d;
            INamedValueMap e;

            // Create an array to hold the border details
            c = new DictionaryNode(context);
            d = new JsonArrayNode(context);
            d.AddRange(new IStreamObject[]
            {
                new NumericValue4(
                    this.horizontalRadius),
                new NumericValue4(
                    this.verticalRadius),
                new NumericValue4(
                    this.borderWidth)
            });
            if (this.borderDash != null)
            {
                d.Add(
                    this.borderDash.ToPdfArray(
                        context));
            }

            c.SetChild(
                StringDecoder2.GetString(1580723166),
                d);

            e = new DictionaryNode(context);
            e.SetChild(
                StringDecoder2.GetString(1580565906),
                new NumericValue4(
                    this.borderWidth));
            e.SetChild(
                StringDecoder2.GetString(1580566002),
                new PathReference(
                    BorderStyleConverter.FormatBorderStyleName(
                        this.borderStyle)));
            if (this.borderDash != null)
            {
                e.SetChild(
                    StringDecoder2.GetString(1580717241),
                    this.borderDash.ToPdfArray(context));
            }

            c.SetChild(StringDecoder2.GetString(1581216291), e);
            return c;
        }

        /// <summary>
        /// Creates the style map on first use without attaching it to the annotation.
        /// </summary>
        internal INamedValueMap EnsureBorderDictionary()
        {
            if (this.borderDictionary == null)
            {
                this.borderDictionary = new DictionaryNode((DocumentContext)this.annotationDictionary);
            }

            return this.GetBorderDictionary();
        }

        /// <summary>
        /// Creates the effect map on first use; after the public constructor it already exists.
        /// </summary>
        internal INamedValueMap EnsureEffectDictionary()
        {
            if (this.effectDictionary == null)
            {
                this.effectDictionary = new DictionaryNode((DocumentContext)this.annotationDictionary);
            }

            return this.GetEffectDictionary();
        }

        /// <summary>
        /// Returns null without a style sub-dictionary. Only keys present in it are copied, and the
        /// values go through the properties, so width is truncated and Style may come from the
        /// parser fallback.
        /// </summary>
        internal LineBorder ExportFields(ExportFieldsOptions options, FieldSerializationResult result)
        {
            if (this.GetBorderDictionary() == null)
            {
                return null;
            }

            var borderState = new LineBorder();

            if (this.GetBorderDictionary().ContainsKey(StringDecoder2.GetString(1580565906)))
            {
                borderState.Width = this.Width;
            }

            if (this.GetBorderDictionary().ContainsKey(StringDecoder2.GetString(1580566002)))
            {
                borderState.Style = this.Style;
            }

            if (this.GetBorderDictionary().ContainsKey(StringDecoder2.GetString(1580717241)))
            {
                // Dash is non-null here because the getter rebuilds it from this key when nothing
                // is cached.
                borderState.Dashes = this.Dash.Pattern;
            }

            return borderState;
        }

        /// <summary>
        /// A null state does nothing. Each value goes through its setter, so width and style also
        /// reach the kids. Dashes are applied only when there are exactly two values; other lengths
        /// are ignored.
        /// </summary>
        internal void ImportFields(LineBorder state, ImportOptions2 options, FieldSerializationResult result)
        {
            if (state == null)
            {
                return;
            }

            var width = state.Width;
            if (width.HasValue)
            {
                this.Width = width.Value;
            }

            if (state.Style.HasValue)
            {
                this.Style = state.Style.Value;
            }

            if (state.Dashes != null && state.Dashes.Length == 2)
            {
                this.Dash = new Dash(state.Dashes);
            }
        }
    }
}
