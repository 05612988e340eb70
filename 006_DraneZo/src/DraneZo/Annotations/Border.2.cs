using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Holds the border of one annotation; engineDict is the annotation's own dictionary, and every
    /// read or write of BS, Border or BE goes through it.
    /// </summary>
    public sealed class Border
    {
        #region border values
        /// <summary>
        /// Width of horizontal corner radius
        /// </summary>
        private double hCornerRadius = 0;
        /// <summary>
        /// Width of vertical corner radius
        /// </summary>
        private double vCornerRadius = 0;
        /// <summary>
        /// Width of the border
        /// </summary>
        private int width = 1;
        /// <summary>
        /// Style of border line
        /// </summary>
        private BorderStyle style;
        /// <summary>
        /// Pattern of dashes
        /// </summary>
        private Dash dash;
        /// <summary>
        /// The effect of border
        /// </summary>
        private BorderEffect effect;
        /// <summary>
        /// The intensity of cloudy effect.
        /// </summary>
        private int effectIntensity = 0;
        /// <summary>
        /// Dictionary with border values
        /// </summary>
        private INamedNodeCollection engineDict;
        /// <summary>
        /// The annotation property.
        /// </summary>
        private Annotation annotation;
        /// <summary>
        /// Array of border values.
        /// </summary>
        private IItemList3 borderArray;

        /// <summary>
        /// Target of the Effect and EffectIntensity setters; the public constructor creates it, or
        /// GetOrCreateEffectDict creates it on first use.
        /// </summary>
        private INamedNodeCollection effectDict;
        #endregion
        /// <summary>
        /// The BS dictionary. Either constructor may set it, or GetOrCreateStyleDict creates it; it
        /// stays null when the internal constructor found no usable BS, and GetBorderStyleDict then
        /// returns null.
        /// </summary>
        internal INamedNodeCollection borderStyleDict;
        /// <summary>
        /// Parses an existing annotation node into the fields without changing the node; the later
        /// getters still read most values straight from the dictionary.
        /// </summary>
        internal Border(Annotation parent, IFlowNode node)
        {
            INamedNodeCollection dict = node.AsDictionary();
            annotation = parent;
            engineDict = dict;
            // With no dictionary every field keeps its default (width 1, zero radii, no dash, no
            // effect, intensity 0), and BE is not read either.
            if (dict == null)
            {
                return;
            }
            if (dict.Contains("BS"))
            {
                INamedNodeCollection styleDict = dict.Get("BS").AsDictionary();
                if (styleDict != null)
                {
                    // 1 is passed as the fallback, so a BS without W gives the same width as the
                    // field default.
                    width = PdfUtilities.ReadIntItem(styleDict, "W", 1);
                    if (styleDict.Contains("S"))
                    {
                        style = BorderStyleConverter.FromPdfName(PdfUtilities.ReadTextItem(styleDict, "S"));
                    }
                    // D holds the dash length first and the gap second; negative values are
                    // clamped to 0 by the Math.Max calls below.
                    var dashItems = PdfUtilities.GetItemList(styleDict, "D");
                    if (dashItems != null)
                    {
                        if (dashItems.Count > 0)
                        {
                            int dashLength = 0;
                            int gapLength = 0;
                            if (dashItems[0] is PdfNumber)
                            {
                                dashLength = Math.Max(0, (dashItems[0] as PdfNumber).GetInt());
                            }
                            if (dashItems.Count > 1 && dashItems[1] is PdfNumber)
                            {
                                gapLength = Math.Max(0, (dashItems[1] as PdfNumber).GetInt());
                            }
                            // A Dash is only made for a positive dash length, and a missing or
                            // zero gap reuses the dash length: D [3] gives Dash(3,3), [4 0] gives
                            // Dash(4,4), and [0 2] gives no dash.
                            if (dashLength > 0)
                            {
                                dash = new Dash(dashLength, gapLength > 0 ? gapLength : dashLength);
                            }
                        }
                    }
                }
                // Stored even when BS was not a dictionary, in which case it is null.
                borderStyleDict = styleDict;
            }
            else
            {
                // The Border array is only consulted when BS is absent, so BS always wins when
                // both are present.
                PdfObject borderObject = dict.Get("Border");
                if (borderObject != null && borderObject.IsArray())
                {
                    IItemList3 values = borderObject.AsArray();
                    // Radii and width are only read when all three leading entries exist; each
                    // non-numeric entry leaves its default, and negative values clamp to 0.
                    if (values.Count() >= 3)
                    {
                        if (values[0] is INumericValue)
                        {
                            hCornerRadius = Math.Max(0, values[0].AsNumber().GetInt());
                        }
                        if (values[1] is INumericValue)
                        {
                            vCornerRadius = Math.Max(0, values[1].AsNumber().GetInt());
                        }
                        if (values[2] is INumericValue)
                        {
                            width = Math.Max(0, values[2].AsNumber().GetInt());
                        }
                    }
                    // The optional fourth entry is the dash array; it is ignored unless it really
                    // is an array.
                    if (values.Count() >= 4)
                    {
                        var dashArray = values[3] as IItemList3;
                        if (dashArray != null)
                        {
                            var dashLength = 0;
                            var gapLength = 0;
                            if (dashArray.Count() >= 1 && dashArray[0] is INumericValue)
                            {
                                dashLength = Math.Max(0, dashArray[0].AsNumber().GetInt());
                            }
                            // The gap is read only when the dash array has exactly two entries, so
                            // [3 5 7] keeps gap 0 and, like [3], yields Dash(3,3).
                            if (dashArray.Count() == 2 && dashArray[1] is INumericValue)
                            {
                                gapLength = Math.Max(0, dashArray[1].AsNumber().GetInt());
                            }
                            // Unlike the BS path, this builds a Dash whenever the fourth entry is
                            // an array: [2 5] gives Dash(2,5), and an empty array gives Dash(0,0).
                            dash = new Dash(dashLength, gapLength > 0 ? gapLength : dashLength);
                        }
                    }
                    // Kept so GetBorderArray can return the parsed array; it stays null when BS
                    // was used.
                    borderArray = values;
                }
            }
            // The effect is read whichever of BS or Border supplied the other values.
            if (dict.Contains("BE"))
            {
                INamedNodeCollection effectDictionary = (dict.Get("BE")).AsDictionary();
                effect = BorderEffectConverter.FromName(PdfUtilities.ReadTextItem(effectDictionary, "S"));
                effectIntensity = PdfUtilities.ReadIntItem(effectDictionary, "I", 0);
            }
        }
        /// <summary>
        /// Attaches to an annotation that already has a dictionary and makes sure BS exists in it,
        /// so ReadBorderAttributes and the style getters have a dictionary to work with.
        /// </summary>
        public Border(Annotation parent) 
        {
            engineDict = parent.GetEngineDictionary();
            annotation = parent;
            if (engineDict == null)
            {
                // Without a dictionary the instance could not store anything, so construction
                // fails here.
                throw new NullReferenceException("Annotation's property tree is not initialized. This happens if there was no load and dictionary is not created");
            }
            if (engineDict.Contains("BS"))
            {
                borderStyleDict = engineDict["BS"].AsDictionary();
            }          
            else
            {
                // Creates an empty BS owned by the annotation's dictionary and stores it there, so
                // later writes through borderStyleDict land in the annotation.
                borderStyleDict = new PdfDictionary((INodeContainer)engineDict);
                engineDict.Set("BS", (PdfObject)borderStyleDict);
            }
            // A fresh effect dictionary; Effect and EffectIntensity are read from an existing BE.
            effectDict = new PdfDictionary((INodeContainer)engineDict);
            // The effect and its intensity come only from an existing BE, and they default to the
            // zero values of their types.
            if (engineDict.Contains("BE"))
            {
                INamedNodeCollection effectDictionary = (engineDict.Get("BE")).AsDictionary();
                effect = BorderEffectConverter.FromName(PdfUtilities.ReadTextItem(effectDictionary, "S"));
                effectIntensity = PdfUtilities.ReadIntItem(effectDictionary, "I", 0);
            }
        }

        internal IItemList3 GetBorderArray()
        {
            return (this.borderArray);
        }

        /// <summary>
        /// Returns null when neither constructor nor GetOrCreateStyleDict has supplied a BS
        /// dictionary; the XFDF writers and the Dash getter check for that.
        /// </summary>
        internal INamedNodeCollection GetBorderStyleDict()
        {
            if (this.borderStyleDict == null)
            {
                return null;
            }
            return (this.borderStyleDict);
        }

        internal INamedNodeCollection GetEffectDict()
        {
            return (this.effectDict);
        }

        /// <summary>
        /// Writes XFDF border attributes only when a BS dictionary is present, and each attribute
        /// only when its key exists in BS.
        /// </summary>
        internal void WriteBorderAttributes(XmlWriter writer)
        {
            int number;
            if (this.GetBorderStyleDict() != null)
            {
                if (this.GetBorderStyleDict().Contains("W"))
                {
                    // Uses the Width property, which prefers the W value in BS and truncates it to
                    // an int.
                    writer.WriteAttributeString("width", (number = this.Width).ToString());
                }
                if (this.GetBorderStyleDict().Contains("D"))
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    // Joins the D entries with commas and then removes the trailing comma, so [3
                    // 2] is written as "3,2" (each number as its ToString renders it).
                    foreach (var item in this.GetBorderStyleDict().Get("D").AsArray())
                    {
                        sb.Append(item.AsNumber().ToString());
                        sb.Append(',');
                    }
                    writer.WriteAttributeString("dashes", (sb.Length > 0 ? sb.Remove(sb.Length - 1, 1) : sb).ToString());
                }

                // Border style and border effect share the XFDF "style" attribute, so when an
                // effect is set it is written instead of the BS style.
                if (this.GetBorderStyleDict().Contains("S"))
                {
                    if (this.Effect != BorderEffect.NoEffect)
                    {
                        this.WriteEffectAttributes(writer);
                    }
                    else
                    {
                        writer.WriteAttributeString("style", BorderStyleConverter.ToAlternateName(this.Style));
                    }
                }
                else
                {
                    // Without S in BS, only a non-none effect can supply the style attribute.
                    this.WriteEffectAttributes(writer);
                }
            }
        }

        /// <summary>
        /// Writes the effect as the "style" attribute; "intensity" is added only for the cloudy
        /// effect, and nothing is written for NoEffect.
        /// </summary>
        internal void WriteEffectAttributes(XmlWriter writer)
        {
            int number;
            if (this.Effect != BorderEffect.NoEffect)
            {
                writer.WriteAttributeString("style", BorderEffectConverter.ToXfdfName(this.Effect));
                if (this.Effect == BorderEffect.Cloudy)
                {
                    writer.WriteAttributeString("intensity", (number = this.EffectIntensity).ToString());
                }
            }
        }

        /// <summary>
        /// Fills the BS dictionary from XFDF attributes, so it expects GetBorderStyleDict to be
        /// non-null, as it is after the public constructor.
        /// </summary>
        internal void ReadBorderAttributes(XmlReader reader)
        {
            if (reader.MoveToAttribute("width"))
            {
                string widthText = reader.GetAttribute("width");
                // The width is parsed as a double in the invariant culture and stored only in BS;
                // the width field is left unchanged.
                this.GetBorderStyleDict().Add("W", new PdfNumber(Double.Parse(widthText, System.Globalization.CultureInfo.InvariantCulture.NumberFormat)));
            }
            if (reader.MoveToAttribute("dashes"))
            {
                // Each comma-separated entry becomes one dash value, and an entry that does not
                // parse as an Int32 becomes 1, so "3,x" is stored as D [3 1].
                string[] dashTexts = reader.GetAttribute("dashes").Split(new char[] { ',' });
                IItemList3 dashArray = new PdfArray2((INodeContainer)this.GetBorderStyleDict());
                int[] dashValues = new int[dashTexts.Length];
                int index = 0, dashValue;
                foreach (string text in dashTexts)
                {
                    if (!Int32.TryParse(text, out dashValue))
                    {
                        dashValue = 1;
                    }

                    dashArray.Append(new PdfNumber((double)dashValue));
                    dashValues[index++] = dashValue;
                }

                this.GetBorderStyleDict().Add("D", (PdfObject)dashArray);
                // The cached Dash is rebuilt from the same values, so the Dash getter matches the
                // new D array.
                this.dash = new Dash(dashValues);
            }
            // The single XFDF style value sets both the BS style and the border effect, each
            // through its own converter.
            if (reader.MoveToAttribute("style"))
            {
                string styleText = reader.GetAttribute("style");
                BorderStyle borderStyle = BorderStyleConverter.FromPdfName(styleText);
                this.GetBorderStyleDict().Add("S", new PdfName(BorderStyleConverter.ToPdfName(borderStyle)));
                this.Effect = BorderEffectConverter.FromName(styleText);
            }
            if (reader.MoveToAttribute("intensity"))
            {
                string intensity = reader.GetAttribute("intensity");
                if (!string.IsNullOrEmpty(intensity))
                {
                    // Parsed as a double and truncated, then clamped by the EffectIntensity setter
                    // to 0..2, so "1.7" gives 1 and "5" gives 2.
                    this.EffectIntensity = (int)Double.Parse(intensity, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        #region border properties

        /// <summary>
        /// Gets horizontal corner radius of a border
        /// </summary>
        public double HCornerRadius
        {
            // Reads entry 0 of the Border array as a double and does not use the hCornerRadius
            // field; the result is 0 when there is no array or no numeric first entry.
            get
            {
                double x = 0;
                IItemList3 y = this.GetCornerRadii();
                if (y != null)
                {
                    if (y.Count() >= 1 && y[0].AsNumber() != null)
                    {
                        x = y[0].AsNumber().GetPrecision();
                    }
                }
                return x;
            }
            set
            {
                this.hCornerRadius = value;
                // Writes into the annotation's Border array, which SetCornerRadius creates if it
                // is missing.
                this.SetCornerRadius(0, this.hCornerRadius);
            }
        }
        /// <summary>
        /// Gets the array of horizontal and vertical corner radii.
        /// </summary>
        /// <returns>Returns the array of horizontal and vertical corner radii.</returns>
        private IItemList3 GetCornerRadii()
        {
            IItemList3 result = null;

            if (this.engineDict.Contains("Border"))
            {
                result = engineDict["Border"].AsArray();
            }

            return result;
        }

        /// <summary>
        /// Sets the array of horizontal and vertical corner radii.
        /// </summary>
        /// <param name="index">Index of radius value to set.</param>
        /// <param name="value">Value to set.</param>
        private void SetCornerRadius(int index, double value)
        {
            // Replaces one entry of the Border array; when there is no array it starts from [0 0
            // 0], so setting VCornerRadius to 4 on a fresh annotation gives [0 4 0].
            IItemList3 x = null;
            if (this.engineDict.Contains("Border"))
            {
                x = engineDict["Border"].AsArray();
            }
            if (x == null)
            {
                x = new PdfArray2((INodeContainer)this.engineDict);
                x.Append(new PdfNumber((double)0));
                x.Append(new PdfNumber((double)0));
                x.Append(new PdfNumber((double)0));
            }
            x[index] = new PdfNumber((Double)value);
            // Stores the array again so that a newly created array is attached to the dictionary.
            this.engineDict.Set("Border", (PdfObject)x);
        }

        /// <summary>
        /// Gets vertical corner radius of a border
        /// </summary>
        public double VCornerRadius
        {
            // Same as HCornerRadius, but reads entry 1 of the Border array.
            get
            {
                double x = 0;
                IItemList3 y = this.GetCornerRadii();
                if (y != null)
                {
                    if (y.Count() >= 2 && y[1].AsNumber() != null)
                    {
                        x = y[1].AsNumber().GetPrecision();
                    }
                }
                return x;
            }
            set
            {
                this.vCornerRadius = value;
                this.SetCornerRadius(1, this.vCornerRadius);
            }
        }
        
        /// <summary>
        /// Returns the BS dictionary of any node, adding an empty one when it is absent; this works
        /// on kids too, not only on this annotation.
        /// </summary>
        private static INamedNodeCollection GetOrCreateBorderStyleDict(INamedNodeCollection dict)
        {
            INamedNodeCollection styleDict = null;
            if (dict.Contains("BS"))
            {
                styleDict = dict["BS"].AsDictionary();
            }
            else
            {
                styleDict = new PdfDictionary((INodeContainer)dict);
                dict.Set("BS", (PdfObject)styleDict);
            }
            return styleDict;
        }

        /// <summary>
        /// Writes the key into BS and then recurses into every entry of Kids, so a parent and all
        /// of its descendant widgets share the same border value.
        /// </summary>
        private static void SetBorderStyleValue(INamedNodeCollection dict, string key, PdfObject value)
        {
            GetOrCreateBorderStyleDict(dict).Set(key, value);
            if (dict.Contains("Kids"))
            {
                foreach (PdfObject item in dict["Kids"].AsArray())
                {
                    SetBorderStyleValue(item.AsDictionary(), key, value);
                }
            }
        }

        /// <summary>
        /// Returns null when BS or the key is absent; the callers then use their own defaults.
        /// </summary>
        private static PdfObject GetBorderStyleValue(INamedNodeCollection dict, string key)
        {
            PdfObject x = null;
            if (dict.Contains("BS"))
            {
                INamedNodeCollection y = dict["BS"].AsDictionary();
                if (y.Contains(key))
                {
                    x = y[key];
                }
            }
            return x;
        }
        /// <summary>
        /// Gets and sets the border width
        /// </summary>
        public int Width
        {
            // The W in BS is converted to a double and truncated, so 2.9 reads as 2; without W the
            // width field is returned (1 unless the node set it).
            get
            {
                int x = 1;
                PdfObject y = GetBorderStyleValue(this.engineDict, "W");
                if (y != null && y.AsNumber() != null)
                {
                    x = (int)y.AsNumber().GetDouble();
                }
                else
                {
                    x = width;
                }
                return x;
            }
            set
            {
                this.width = value;
                // Sets W on this dictionary and on all Kids, then regenerates the appearance so
                // the drawn border matches.
                SetBorderStyleValue(this.engineDict, "W", new PdfNumber((Double)value));
                if (this.annotation != null)
                {
                    this.annotation.UpdateAppearance();
                }
            }
        }

        /// <summary>
        /// Gets and sets the intensity of border effect
        /// </summary>
        public int EffectIntensity
        {
            get
            {
                return this.effectIntensity;
            }
            // Clamps to the range 0..2 before storing, so 5 becomes 2 and -1 becomes 0.
            set
            {
                //Bound checking
                this.effectIntensity = value;
                if (this.effectIntensity < 0)
                {
                    this.effectIntensity = 0;
                }
                else if (this.effectIntensity > 2)
                {
                    this.effectIntensity = 2;
                }

                this.GetOrCreateEffectDict().Set("I", new PdfNumber((Double)this.effectIntensity));
            }
        }

        /// <summary>
        /// Gets and sets the style of border
        /// </summary>
        public BorderStyle Style
        {
            get
            {
                // "S" is the name used when BS has no style, so the converter receives that name
                // as the default.
                string x = "S";
                PdfObject y = GetBorderStyleValue(this.engineDict, "S");
                if (y != null)
                {
                    if (y.AsName() != null)
                    {
                        x = y.AsName().ToString();
                    }
                }
                return BorderStyleConverter.FromPdfName(x);
            }
            set
            {
                this.style = value;
                // Goes through SetBorderStyleValue, so the style is written to every kid as well.
                SetBorderStyleValue(this.engineDict, "S", new PdfName(BorderStyleConverter.ToPdfName(value)));
            }
        }

        /// <summary>
        /// Gets and sets the effect of border
        /// </summary>
        public BorderEffect Effect
        {
            get
            {
                return this.effect;
            }
            set
            {
                this.effect = value;
                // The BorderEffect is stored under S in the effect dictionary, using its PDF name.
                this.GetOrCreateEffectDict().Set("S", new PdfName(BorderEffectConverter.ToPdfName(value)));
            }
        }

        /// <summary>
        /// Gets and sets the dash object for dashed border
        /// </summary>
        public Dash Dash
        {
            // Returns the cached Dash; otherwise it builds one from the D array in BS and caches
            // it, and it returns null when neither exists.
            get
            {
                if (this.dash != null)
                {
                    return this.dash;
                }
                else if (this.GetBorderStyleDict() != null)
                {
                    if (this.GetBorderStyleDict().Contains("D"))
                    {
                        this.dash = new Dash((this.GetBorderStyleDict().Get("D").AsArray()));
                        return this.dash;
                    }
                }
                return null;
            }
            set
            {
                this.dash = value;
                INamedNodeCollection y = this.GetOrCreateStyleDict();
                // Writes D into BS, which is created and attached first if it is missing; the
                // array is owned by that BS dictionary.
                y.Set("D", (PdfObject)value.ToPdfArray((INodeContainer)y));
            }
        }

        /// <summary>
        /// Builds a new, detached dictionary from the fields only, holding both forms: Border [h v
        /// width (dash)] and BS with W, S and an optional D. For example, width 2 with no dash
        /// gives Border [0 0 2] and BS W 2. Each form gets its own dash array.
        /// </summary>
        internal INamedNodeCollection CreateBorderDictionary(INodeContainer container)
        {
            INamedNodeCollection x = new PdfDictionary(container);

            IItemList3 y = new PdfArray2(container);
            y.AppendRange(new PdfObject[] 
            {
                new PdfNumber(this.hCornerRadius),
                new PdfNumber(this.vCornerRadius),
                new PdfNumber((double)this.width)
            });

            if (this.dash != null)
            {
                y.Append((PdfObject)this.dash.ToPdfArray(container));
            }

            x.Add("Border", (PdfObject)y);

            INamedNodeCollection z = new PdfDictionary(container);
            z.Add("W", new PdfNumber((double)this.width));
            z.Add("S", new PdfName(BorderStyleConverter.ToPdfName(this.style)));
            if (this.dash != null)
            {
                z.Add("D", (PdfObject)this.dash.ToPdfArray(container));
            }
            x.Add("BS", (PdfObject)z);
            return x;
        }

        /// <summary>
        /// Creates BS on first use and stores it in the annotation's dictionary when there is one.
        /// </summary>
        internal INamedNodeCollection GetOrCreateStyleDict()
        {
            if (this.borderStyleDict == null)
            {
                this.borderStyleDict = new PdfDictionary((INodeContainer)this.engineDict);
                if (this.engineDict != null)
                {
                    this.engineDict.Set("BS", (PdfObject)this.borderStyleDict);
                }
            }
            return this.GetBorderStyleDict();
        }

        /// <summary>
        /// Creates an empty effect dictionary owned by engineDict on first use and caches it for
        /// the Effect and EffectIntensity setters.
        /// </summary>
        internal INamedNodeCollection GetOrCreateEffectDict()
        {
            if (this.effectDict == null)
            {
                this.effectDict = new PdfDictionary((INodeContainer)this.engineDict);
            }
            return this.GetEffectDict();
        }
        #endregion
    }
}
