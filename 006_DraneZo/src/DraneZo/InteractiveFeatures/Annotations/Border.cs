/*
 * Models the border of a PDF annotation. It reads the border from the annotation dictionary's /BS
 * border style dictionary, or from the older /Border array when /BS is absent, and also reads the
 * /BE border effect dictionary. Values read at construction are cached in fields, but Width and
 * Style read back live from /BS. Their setters write into the /BS of the annotation and of every
 * dictionary listed under its Kids. Effect and intensity go to a separate effect dictionary, and
 * Dash goes to the border style dictionary. WriteXml and ReadXml move the same values to and from
 * XML attributes, and CreateBorderEntries builds fresh /Border and /BS entries from the cached
 * fields.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;

namespace DraneZo.InteractiveFeatures.Annotations
{
    /// <summary>
    /// Class to represent border characteristics
    /// </summary>
    public sealed class Border
    {
        /// <summary>
        /// Corner radii are read only from a legacy /Border array and written only by
        /// CreateBorderEntries; their setters do not touch the annotation dictionary.
        /// </summary>
        int hCornerRadius;
        int vCornerRadius;
        /// <summary>
        /// The default width of 1 applies when neither /BS nor /Border supplies one; Width prefers
        /// a live /BS W entry over this cached value.
        /// </summary>
        int width = 1;
        BorderStyle borderStyle;
        Dash dash;
        BorderEffect borderEffect;
        int effectIntensity;

        /// <summary>
        /// The annotation's own dictionary, which Width and Style read from and SetBorderStyleEntry
        /// writes into.
        /// </summary>
        PdfModel.IPdfDictionary annotationDictionary;
        PdfModel.IPdfDictionary effectDictionary;
        /// <summary>
        /// Holds the /BS entry when present, though the internal constructor may store the legacy
        /// /Border array here instead.
        /// </summary>
        internal PdfModel.IPdfValue borderStyleValue;

        internal PdfModel.IPdfDictionary BorderStyleDictionary
        {
            get
            {
                // This stays null when the internal constructor finds neither /BS nor a /Border
                // array, so callers must check the result.
                if (borderStyleValue == null)
                {
                    return null;
                }
                return borderStyleValue.imethod_18();
            }
        }

        internal PdfModel.IPdfDictionary EffectDictionary
        {
            get
            {
                return effectDictionary;
            }
        }

        internal void WriteXml(XmlWriter writer)
        {
            // Nothing at all is written without a border style dictionary.
            if (BorderStyleDictionary != null)
            {
                if (BorderStyleDictionary.imethod_47("W"))
                {
                    // Written through Width, so the value comes from the W entry just checked
                    // rather than from the cached field.
                    writer.WriteAttributeString("width", Width.ToString());
                }
                if (BorderStyleDictionary.imethod_47("D"))
                {
                    StringBuilder builder = new StringBuilder();
                    // Each dash entry is joined with commas; for example, a D array [3 2] becomes
                    // dashes="3,2".
                    PdfModel.IPdfArray dashArray = BorderStyleDictionary.imethod_43("D").imethod_19();
                    foreach (PdfModel.IPdfValue entry in dashArray)
                    {
                        builder.Append(entry.imethod_24());
                        builder.Append(',');
                    }
                    // The trailing comma is removed before writing; an empty "D" array writes no
                    // dashes attribute.
                    if (builder.Length > 0)
                    {
                        writer.WriteAttributeString("dashes", builder.Remove(builder.Length - 1, 1).ToString());
                    }
                }
                // The single style attribute carries either the border style name or, when /BS has
                // no S entry and an effect is set, the effect name together with its intensity.
                if (BorderStyleDictionary.imethod_47("S"))
                {
                    writer.WriteAttributeString("style", PdfConversion.BorderStyleMapper.smethod_1(Style));
                }
                else if (borderEffect != BorderEffect.NoEffect)
                {
                    writer.WriteAttributeString("style", PdfConversion.BorderEffectMapper.smethod_1(Effect));
                    writer.WriteAttributeString("intensity", EffectIntensity.ToString());
                }
            }
        }

        internal void ReadXml(XmlReader reader)
        {
            // Every branch writes into BorderStyleDictionary, so it must be non-null; the public
            // constructor always sets borderStyleValue.
            if (reader.MoveToAttribute("width"))
            {
                // int.Parse throws on a fractional or non-numeric width such as "1.5".
                BorderStyleDictionary.imethod_50("W", new DorroNix.PdfNumber((double)int.Parse(reader.GetAttribute("width"))));
            }
            if (reader.MoveToAttribute("dashes"))
            {
                string attribute = reader.GetAttribute("dashes");
                // dashes="3,2" gives the array [3 2]; an empty part, as produced by a trailing
                // comma, makes int.Parse throw.
                string[] parts = attribute.Split(new char[] { ',' });
                PdfModel.IPdfArray dashArray = new PdfModel.PdfArray(BorderStyleDictionary);
                foreach (string part in parts)
                {
                    dashArray.imethod_40(new DorroNix.PdfNumber((double)int.Parse(part)));
                }
                BorderStyleDictionary.imethod_50("D", dashArray);
            }
            if (reader.MoveToAttribute("style"))
            {
                string attribute = reader.GetAttribute("style");
                // The same attribute text is mapped twice, once as a border style stored under S
                // and once as a border effect through the Effect setter, mirroring how WriteXml
                // uses the attribute for either.
                BorderStyle style = PdfConversion.BorderStyleMapper.smethod_2(attribute);
                BorderStyleDictionary.imethod_50("S", new DorroNix.PdfName(PdfConversion.BorderStyleMapper.smethod_0(style)));
                Effect = PdfConversion.BorderEffectMapper.smethod_2(attribute);
            }
            if (reader.MoveToAttribute("intensity"))
            {
                EffectIntensity = (int)double.Parse(reader.GetAttribute("intensity"));
            }
        }

        /// <summary>
        /// Plain field accessors; changes reach the PDF only through CreateBorderEntries.
        /// </summary>
        public int HCornerRadius
        {
            get
            {
                return hCornerRadius;
            }
            set
            {
                hCornerRadius = value;
            }
        }

        public int VCornerRaduis
        {
            get
            {
                return vCornerRadius;
            }
            set
            {
                vCornerRadius = value;
            }
        }

        /// <summary>
        /// Returns the dictionary's /BS, creating and attaching an empty one when it is absent, so
        /// later writes land in the dictionary itself.
        /// </summary>
        static PdfModel.IPdfDictionary GetOrCreateBorderStyle(PdfModel.IPdfDictionary dictionary)
        {
            PdfModel.IPdfDictionary borderStyleDictionary = null;
            if (dictionary.imethod_47("BS"))
            {
                borderStyleDictionary = dictionary["BS"].imethod_18();
            }
            else
            {
                borderStyleDictionary = new PdfModel.PdfDictionary(dictionary);
                dictionary.imethod_46("BS", borderStyleDictionary);
            }
            return borderStyleDictionary;
        }

        static void SetBorderStyleEntry(PdfModel.IPdfDictionary dictionary, string key, PdfModel.IPdfValue value)
        {
            // Every kid gets the same key and value in its own /BS, which is created if missing,
            // and the recursion continues down through nested Kids.
            PdfModel.IPdfDictionary borderStyleDictionary = GetOrCreateBorderStyle(dictionary);
            borderStyleDictionary.imethod_46(key, value);
            if (dictionary.imethod_47("Kids"))
            {
                PdfModel.IPdfArray kids = dictionary["Kids"].imethod_19();
                foreach (PdfModel.IPdfValue kid in kids)
                {
                    SetBorderStyleEntry(kid.imethod_18(), key, value);
                }
            }
        }

        /// <summary>
        /// Looks only at /BS of the given dictionary, not at Kids or a legacy /Border array; a
        /// missing /BS or key yields null.
        /// </summary>
        static PdfModel.IPdfValue GetBorderStyleEntry(PdfModel.IPdfDictionary dictionary, string key)
        {
            PdfModel.IPdfValue entry = null;
            if (dictionary.imethod_47("BS"))
            {
                PdfModel.IPdfDictionary borderStyleDictionary = dictionary["BS"].imethod_18();
                if (borderStyleDictionary.imethod_47(key))
                {
                    entry = borderStyleDictionary[key];
                }
            }
            return entry;
        }

        /// <summary>
        /// Get/set border width
        /// </summary>
        public int Width
        {
            get
            {
                // Example: with the cached width 1 and a /BS W of 3, the result is 3; with no /BS
                // or no numeric W, it stays 1.
                int result = width;
                PdfModel.IPdfValue entry = GetBorderStyleEntry(annotationDictionary, "W");
                if ((entry != null) && (entry.imethod_24() != null))
                {
                    result = (int)entry.imethod_24().imethod_41();
                }
                return result;
            }
            set
            {
                // Both the cached field and the /BS W entries, including those of Kids, are
                // updated, so CreateBorderEntries and the getter agree.
                width = value;
                SetBorderStyleEntry(annotationDictionary, "W", new DorroNix.PdfNumber((double)value));
            }
        }

        public int EffectIntensity
        {
            get
            {
                return effectIntensity;
            }
            set
            {
                effectIntensity = value;
                if (effectIntensity < 0)
                {
                    effectIntensity = 0;
                }
                else if (effectIntensity > 2)
                {
                    effectIntensity = 2;
                }
                GetOrCreateEffectDictionary().imethod_46("I", new DorroNix.PdfNumber((double)effectIntensity));
            }
        }

        /// <summary>
        /// Get/set border style
        /// </summary>
        public BorderStyle Style
        {
            get
            {
                // Unlike Width, there is no fallback to the cached borderStyle; without an S
                // entry, the name "S" itself is handed to the mapper.
                string name = "S";
                PdfModel.IPdfValue entry = GetBorderStyleEntry(annotationDictionary, "S");
                if ((entry != null) && (entry.imethod_17() != null))
                {
                    name = entry.imethod_17().ToString();
                }
                return PdfConversion.BorderStyleMapper.smethod_2(name);
            }
            set
            {
                // The field is what CreateBorderEntries writes as S, while the annotation's /BS
                // entries receive the mapped name.
                borderStyle = value;
                SetBorderStyleEntry(annotationDictionary, "S", new DorroNix.PdfName(PdfConversion.BorderStyleMapper.smethod_0(value)));
            }
        }

        public BorderEffect Effect
        {
            get
            {
                return borderEffect;
            }
            set
            {
                // Stored as S in the effect dictionary, which is created on first use.
                borderEffect = value;
                GetOrCreateEffectDictionary().imethod_46("S", new DorroNix.PdfName(PdfConversion.BorderEffectMapper.smethod_0(value)));
            }
        }

        /// <summary>
        /// Get/set border dash pattern
        /// </summary>
        public Dash Dash
        {
            get
            {
                // Returns the value parsed at construction or last set; it is not reread from D.
                return dash;
            }
            set
            {
                dash = value;
                // The receiver is evaluated before the argument, so borderStyleValue is already
                // set when BorderStyleDictionary is passed as the array's owner.
                GetOrCreateBorderStyleDictionary().imethod_46("D", value.ToPdfArray(BorderStyleDictionary));
            }
        }
        
        /// <summary>
        /// Reads a /BS dictionary when present and otherwise the legacy /Border array, then any
        /// /BE; all values are cached in fields.
        /// </summary>
        internal Border(PdfModel.IAnnotationDictionary annotation)
        {
            PdfModel.IPdfDictionary dictionary = annotation.imethod_18();
            annotationDictionary = dictionary;
            if (dictionary.imethod_47("BS"))
            {
                PdfModel.IPdfValue borderStyleEntry = dictionary.imethod_43("BS");
                width = PdfConversion.PdfDictionaryHelper.smethod_6(borderStyleEntry.imethod_18(), "W", 1);
                if (borderStyleEntry.imethod_18().imethod_47("S"))
                {
                    borderStyle = PdfConversion.BorderStyleMapper.smethod_2(PdfConversion.PdfDictionaryHelper.smethod_1(borderStyleEntry.imethod_18(), "S"));
                }
                IList dashList = PdfConversion.PdfDictionaryHelper.smethod_3(borderStyleEntry.imethod_18(), "D");
                // Only the first two numbers of D matter, negatives clamp to 0, and a zero gap
                // reuses the dash length. For example, D [3] gives Dash(3, 3), [3 2] gives Dash(3,
                // 2), and [0 2] leaves dash null.
                if ((dashList != null) && (dashList.Count > 0))
                {
                    int dashLength = 0;
                    int gapLength = 0;
                    if (dashList[0] is DorroNix.PdfNumber)
                    {
                        dashLength = Math.Max(0, (dashList[0] as DorroNix.PdfNumber).imethod_39());
                    }
                    if ((dashList.Count > 1) && (dashList[1] is DorroNix.PdfNumber))
                    {
                        gapLength = Math.Max(0, (dashList[1] as DorroNix.PdfNumber).imethod_39());
                    }
                    if (dashLength > 0)
                    {
                        dash = new Dash(dashLength, (gapLength > 0) ? gapLength : dashLength);
                    }
                }
                borderStyleValue = borderStyleEntry;
            }
            else
            {
                PdfModel.IPdfValue borderEntry = dictionary.imethod_43("Border");
                if (borderEntry is PdfModel.IPdfArray)
                {
                    PdfModel.IPdfArray borderArray = borderEntry.imethod_19();
                    // Radii and width are taken only when the array has at least three entries and
                    // each one is an integer object; a negative value clamps to 0.
                    if (borderArray.imethod_39() >= 3)
                    {
                        if (borderArray[0] is DorroNix.IIntegerObject)
                        {
                            hCornerRadius = Math.Max(0, borderArray[0].imethod_24().imethod_39());
                        }
                        if (borderArray[1] is DorroNix.IIntegerObject)
                        {
                            vCornerRadius = Math.Max(0, borderArray[1].imethod_24().imethod_39());
                        }
                        if (borderArray[2] is DorroNix.IIntegerObject)
                        {
                            width = Math.Max(0, borderArray[2].imethod_24().imethod_39());
                        }
                    }
                    // A fourth entry that is an array supplies the dash. Unlike the /BS branch, a
                    // Dash is built even for a dash length of 0, so an empty array gives Dash(0,
                    // 0).
                    if (borderArray.imethod_19().imethod_39() >= 4)
                    {
                        PdfModel.IPdfArray dashArray = borderArray.imethod_19()[3] as PdfModel.IPdfArray;
                        if (dashArray != null)
                        {
                            int dashLength = 0;
                            int gapLength = 0;
                            if ((dashArray.imethod_39() > 0) && (dashArray[0] is DorroNix.IIntegerObject))
                            {
                                dashLength = Math.Max(0, dashArray[0].imethod_24().imethod_39());
                            }
                            if ((dashArray.imethod_39() > 1) && (dashArray[1] is DorroNix.IIntegerObject))
                            {
                                gapLength = Math.Max(0, dashArray[1].imethod_24().imethod_39());
                            }
                            dash = new Dash(dashLength, (gapLength > 0) ? gapLength : dashLength);
                        }
                    }
                    // Here borderStyleValue holds the /Border array rather than a dictionary.
                    borderStyleValue = borderEntry;
                }
            }
            // Intensity is read without the 0..2 clamp that the EffectIntensity setter applies.
            if (dictionary.imethod_47("BE"))
            {
                PdfModel.IPdfDictionary effectEntry = dictionary.imethod_43("BE").imethod_18();
                borderEffect = PdfConversion.BorderEffectMapper.smethod_2(PdfConversion.PdfDictionaryHelper.smethod_1(effectEntry, "S"));
                effectIntensity = PdfConversion.PdfDictionaryHelper.smethod_6(effectEntry, "I", 0);
            }
        }

        /// <summary>
        /// Builds a detached dictionary carrying both the legacy Border array [h v width], plus any
        /// dash array, and a /BS dictionary with W, S and an optional D. Everything comes from the
        /// cached fields rather than the live /BS entries; for example, radii 0 and 0 with width 2
        /// and no dash give Border [0 0 2] and BS W 2.
        /// </summary>
        internal PdfModel.IPdfDictionary CreateBorderEntries(ns5.IPage page)
        {
            PdfModel.IPdfDictionary result = new PdfModel.PdfDictionary(page);
            PdfModel.IPdfArray borderArray = new PdfModel.PdfArray(page);
            PdfModel.IPdfArray items = borderArray;
            PdfModel.IPdfValue[] values = new PdfModel.IPdfValue[3];
            values[0] = new DorroNix.PdfNumber((double)hCornerRadius);
            values[1] = new DorroNix.PdfNumber((double)vCornerRadius);
            values[2] = new DorroNix.PdfNumber((double)width);
            // items is the same array as borderArray, so the dash appended below becomes the
            // fourth element.
            items.imethod_41(values);
            if (dash != null)
            {
                borderArray.imethod_40(dash.ToDashArray(page));
            }
            result.imethod_50("Border", borderArray);
            PdfModel.IPdfDictionary borderStyleDictionary = new PdfModel.PdfDictionary(page);
            borderStyleDictionary.imethod_50("W", new DorroNix.PdfNumber((double)width));
            borderStyleDictionary.imethod_50("S", new DorroNix.PdfName(PdfConversion.BorderStyleMapper.smethod_0(borderStyle)));
            if (dash != null)
            {
                borderStyleDictionary.imethod_50("D", dash.ToDashArray(page));
            }
            result.imethod_50("BS", borderStyleDictionary);
            return result;
        }

        /// <summary>
        /// Always makes sure the annotation has a /BS, so BorderStyleDictionary is usable
        /// afterwards; the effect dictionary starts new, while the effect and intensity are read
        /// from an existing /BE.
        /// </summary>
        public Border(Annotation parent)
        {
            this.annotationDictionary = parent.GetEngineDictionary();
            if (this.annotationDictionary.imethod_47("BS"))
            {
                this.borderStyleValue = this.annotationDictionary["BS"].imethod_18();
            }
            else
            {
                this.borderStyleValue = new PdfModel.PdfDictionary(this.annotationDictionary);
                this.annotationDictionary.imethod_46("BS", this.borderStyleValue);
            }
            this.effectDictionary = new PdfModel.PdfDictionary(this.annotationDictionary);
            if (this.annotationDictionary.imethod_47("BE"))
            {
                PdfModel.IPdfDictionary effectEntry = this.annotationDictionary["BE"].imethod_18();
                this.borderEffect = PdfConversion.BorderEffectMapper.smethod_2(PdfConversion.PdfDictionaryHelper.smethod_1(effectEntry, "S"));
                // The cached width, style and dash keep their defaults here; Width and Style read
                // /BS directly instead.
                this.effectIntensity = PdfConversion.PdfDictionaryHelper.smethod_6(effectEntry, "I", 0);
            }
        }

        internal PdfModel.IPdfDictionary GetOrCreateBorderStyleDictionary()
        {
            // A dictionary created here is kept only in borderStyleValue and is not added to the
            // annotation under BS.
            if (borderStyleValue == null)
            {
                borderStyleValue = new PdfModel.PdfDictionary(annotationDictionary);
            }
            return BorderStyleDictionary;
        }

        internal PdfModel.IPdfDictionary GetOrCreateEffectDictionary()
        {
            // Created lazily; after the public constructor this branch is never taken, because
            // that constructor always assigns effectDictionary.
            if (effectDictionary == null)
            {
                effectDictionary = new PdfModel.PdfDictionary(annotationDictionary);
            }
            return EffectDictionary;
        }
    }
}
