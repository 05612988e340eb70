/*
 * Holds three obsolete generator types: a text-markup annotation with an area, a style and a fill
 * colour; a validator collection that stores cloned validators and joins their text output under a
 * name; and an XMP metadata holder. The metadata class keeps user properties in a two-level table,
 * keyed first by namespace and then by property name. akgf turns each non-empty namespace into an
 * ayi package and passes it to aeiy(ayi), which feeds a chz writer created on first use and copies
 * the package entries into aeiw. The parameterless aeiy then reads bytes back from that writer, so
 * it returns null until at least one package has been fed.
 */
using DraneZo.Generator;
using DraneZo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace DraneZo.Generator
{
    /// <summary>
    /// A plain data holder over Annotation; the properties keep whatever is assigned, with no range
    /// or null checks.
    /// </summary>
    [System.Obsolete("DraneZo.Generator namespace is obsolete")]
    public class TextMarkupNote : Annotation
    {
        private System.Drawing.Rectangle markupArea;

        private MarkupStyle markupStyle;

        private Color fillColor;

        /// <summary>
        /// The constructor sets the annotation kind, so each instance reports TextMarkup without
        /// the caller setting it.
        /// </summary>
        public TextMarkupNote()
        {
            this.AnnotationType = AnnotationType.TextMarkup;
        }

        public System.Drawing.Rectangle MarkupArea
        {
            get
            {
                return this.markupArea;
            }
            set
            {
                this.markupArea = value;
            }
        }

        public MarkupStyle MarkupStyle
        {
            get
            {
                return this.markupStyle;
            }
            set
            {
                this.markupStyle = value;
            }
        }

        public Color FillColor
        {
            get
            {
                return this.fillColor;
            }
            set
            {
                this.fillColor = value;
            }
        }
    }

    [System.Obsolete("DraneZo.Generator namespace is obsolete")]
    public class ValidatorCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Set only through aeis(string) and used as the label inside the text that aeis() builds.
        /// </summary>
        private string name;

        public ValidatorCollection()
        {
        }

        internal void aeis(string value)
        {
            this.name = value;
        }

        /// <summary>
        /// Add and Insert store the result of Clone, not the validator passed in; a null validator
        /// throws on the Clone call.
        /// </summary>
        public void Add(BaseValidator validator)
        {
            BaseValidator copy = (BaseValidator)validator.Clone();
            this.List.Add(copy);
        }

        public void Insert(int index, BaseValidator validator)
        {
            BaseValidator copy = (BaseValidator)validator.Clone();
            this.List.Insert(index, copy);
        }

        public BaseValidator this[int index]
        {
            get
            {
                // Uses as, so an element that is not a BaseValidator reads back as null instead of
                // throwing.
                return this.List[index] as BaseValidator;
            }

            set
            {
                this.List[index] = value;
            }
        }

        internal string aeis()
        {
            // The text starts with two fixed fragments around the collection name, then adds each
            // validator's own output in list order; an empty list gives just the opening.
            string result = act.hvq(1640731130) + this.name + act.hvq(1640731092);
            foreach (BaseValidator validator in this.List)
            {
                result = result + validator.__nf8036aa4f750ad8afc01e5e2();
            }

            return result;
        }
    }

    [System.Obsolete("DraneZo.Generator namespace is obsolete")]
    public class XmpMetadata
    {
        /// <summary>
        /// Created on the first aeiy(ayi) call, over an in-memory stream; stays null until then.
        /// </summary>
        private chz xmpWriter;

        /// <summary>
        /// aeiw collects every key/value pair copied from fed packages, while aeix is the namespace
        /// to (name to value) table that StoreUserProperty fills.
        /// </summary>
        internal dcz aeiw;

        internal dcz aeix;

        private string xmpNamespace = act.hvq(1640722043);

        public XmpMetadata()
        {
        }

        internal byte[] aeiy()
        {
            // Returns null when no package was ever fed, because the writer is only created in
            // aeiy(ayi).
            byte[] data = null;
            if (this.xmpWriter != null)
            {
                // The bytes are read between the vnh and vni calls on the writer, in that order.
                this.xmpWriter.vnh();
                data = this.xmpWriter.aipb();
                this.xmpWriter.vni();
            }

            return data;
        }

        internal void aeiy(ayi package)
        {
            if (this.xmpWriter == null)
            {
                this.xmpWriter = new chz(new MemoryStream(), null, false);
            }

            // The package table goes to the writer before its entries are copied, and aeiw is
            // created only when that table has at least one entry.
            this.xmpWriter.vnf((dlh)package.ahki());
            if (package.ahki().Count > 0)
            {
                if (this.aeiw == null)
                {
                    this.aeiw = new dcz();
                }

                IEnumerator keys = ((IEnumerable)package.ahki().Keys).GetEnumerator();
                while (keys.MoveNext())
                {
                    object key = keys.Current;
                    object value = ((Hashtable)package.ahki())[key];
                    this.aeiw.ytc(key, value);
                }
            }
        }

        public void AddCreationDate(string date)
        {
            // These Add helpers file a value under the class's own namespace with a fixed property
            // name.
            this.AddUserProperty(this.xmpNamespace, act.hvq(1640721960), date);
        }

        public void AddCreatorTool(string tool)
        {
            this.AddUserProperty(this.xmpNamespace, act.hvq(1640721969), tool);
        }

        public void AddModifyDate(string date)
        {
            this.AddUserProperty(this.xmpNamespace, act.hvq(1640721951), date);
        }

        public void AddMetaDataDate(string date)
        {
            this.AddUserProperty(this.xmpNamespace, act.hvq(1640722153), date);
        }

        public void AddUserProperty(string xmlns, string name, string val)
        {
            this.StoreUserProperty(xmlns, name, val);
        }

        /// <summary>
        /// Example: AddUserProperty("ns","a","1") then AddUserProperty("ns","b","2") creates one
        /// inner table under "ns" that holds both names; a new namespace gets its own inner table.
        /// </summary>
        private void StoreUserProperty(string xmlns, string name, string val)
        {
            if (this.aeix == null)
            {
                this.aeix = new dcz();
            }

            dcz properties;
            if (this.aeix[xmlns] == null)
            {
                properties = new dcz();
                this.aeix.ytc(xmlns, properties);
            }
            else
            {
                properties = this.aeix[xmlns] as dcz;
            }

            properties.ytc(name, val);
        }

        internal void akgf()
        {
            // Nothing is written when no user property was ever added.
            if (this.aeix == null || this.aeix.Count == 0)
            {
                return;
            }

            IEnumerator namespaces = this.aeix.Keys.GetEnumerator();
            while (namespaces.MoveNext())
            {
                object namespaceKey = namespaces.Current;
                string xmlns = namespaceKey as string;
                dcz properties = this.aeix[namespaceKey] as dcz;
                // Namespaces whose inner table is missing or empty are skipped, so no empty
                // package reaches the writer.
                if (properties != null && properties.Count != 0)
                {
                    ayi package = new ayi(xmlns);
                    IEnumerator names = properties.Keys.GetEnumerator();
                    while (names.MoveNext())
                    {
                        object nameKey = names.Current;
                        string name = nameKey as string;
                        string value = properties[nameKey] as string;
                        package.pmn(name, value);
                    }

                    // Each namespace becomes its own package and goes through aeiy(ayi), so
                    // several namespaces are fed to the same writer one after another.
                    this.aeiy(package);
                }
            }
        }
    }
}
