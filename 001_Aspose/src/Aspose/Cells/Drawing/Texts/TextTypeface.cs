/*
 * Describes a font typeface by name, pitch family, charset and panose, with one subclass per
 * script kind reported through Type. A static constructor reads typefaces.xml from a bundled zip
 * and fills TypefaceTable with one entry per element, keyed by name. ToTextTypeface builds an
 * instance of the requested kind with Create. For names that do not start with "+", it then copies
 * the matching table entry's values into that instance.
 */
using System;
using System.Collections;
using Aspose.Cells.OpenXML;
using System.IO;
using Aspose.Cells.Zip;
using Aspose.Cells.Xml;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.Drawing.Texts
{
    /// <summary>
    /// Represents a TextTypeface
    /// </summary>
    internal abstract class TextTypeface
    {
        /// <summary>
        /// Typeface name.
        /// </summary>
        internal string Name;
        /// <summary>
        /// Pictch of Typeface.
        /// </summary>
        internal byte PitchFamily;
        /// <summary>
        /// Charset of Typeface.
        /// </summary>
        internal int Charset = 1;
        /// <summary>
        /// Panove of Typeface.
        /// </summary>
        internal string Panose;
        /// <summary>
        /// Keyed by typeface name with Hashtable's default case-sensitive matching. The static
        /// constructor fills it once, and ToTextTypeface reads it.
        /// </summary>
        internal static readonly Hashtable TypefaceTable = new Hashtable();
        internal abstract TextTypefaceType Type { get; }

        /// <summary>
        /// Copies Name as well as the other fields, so the target takes the source's name.
        /// </summary>
        internal void Copy(TextTypeface source)
        {
            this.Name = source.Name;
            PitchFamily = source.PitchFamily;
            Charset = source.Charset;
            Panose = source.Panose;
        }


        static TextTypeface()
        {
	        byte[] data = PalResourceUtil.GetTypefaces();
            using (MemoryStream s = new MemoryStream(data))
            {
                ZipFile file = ZipFile.Read(s);
		        XmlTextReader reader = PalXmlStreamUtil.CreateXmlReader(file, "typefaces.xml", false);
		        reader.MoveToContent();
		        // Read steps past the root element's start tag before element scanning begins.
		        reader.Read();
		        while (PalXmlUtil.MoveToNextElement(reader))
		        {
			        TextTypeface tf = new EastAsianTextTypeface();
			        ImpShapeTextBody.ReadTypeFace(reader, tf);
			        // Hashtable.Add throws on a repeated name, and an exception here surfaces as a
			        // TypeInitializationException, so each name in the resource must be unique.
			        TextTypeface.TypefaceTable.Add(tf.Name, tf);
		        }	
            }
        }

        internal static TextTypeface ToTextTypeface(TextTypefaceType type, string name)
        {
            TextTypeface typeFace = Create(type, name);
            if (name.StartsWith("+"))
            {
                return typeFace;
            }
            // Table entries are EastAsianTextTypeface objects, but Copy moves only field values,
            // so the result keeps the subclass Create chose. A name missing from the table leaves
            // the other fields at their defaults, such as Charset 1.
            TextTypeface templet = (TextTypeface)TypefaceTable[name];
            if (templet != null)
            {
                typeFace.Copy(templet);
            }
            return typeFace;
        }

        internal static TextTypeface Create(TextTypefaceType type, string name)
        {
            TextTypeface typeFace;
            switch (type)
            {
                case TextTypefaceType.ComplexScript:
                    {
                        typeFace = new ComplexScriptTextTypeface();
                        break;
                    }
                case TextTypefaceType.EastAsian:
                    {
                        typeFace = new EastAsianTextTypeface();
                        break;
                    }
                case TextTypefaceType.Latin:
                    {
                        typeFace = new LatinTextTypeface();
                        break;
                    }
                case TextTypefaceType.Symbol:
                    {
                        typeFace = new SymbolTextTypeface();
                        break;
                    }
                case TextTypefaceType.Bullet:
                    {
                        typeFace = new BulletTextTypeface();
                        break;
                    }
                default:
                    {
                        typeFace = null;
                        break;
                    }
            }
            typeFace.Name = name;
            return typeFace;
        }
    }
}
