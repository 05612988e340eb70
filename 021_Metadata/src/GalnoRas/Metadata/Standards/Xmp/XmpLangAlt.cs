using System;
using System.Collections.Generic;
using System.Text;

namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// Represents a language alternatives array to use for natural language text in an XMP metadata schema.
    /// </summary>
    public sealed class XmpLangAlt : XmpArray
    {
        /// <summary>
        /// Maps each language key to its text. It is filled by InitLanguages, which guarantees the
        /// keys are unique.
        /// </summary>
        private IDictionary<string, string> languageValues;

        /// <summary>
        /// Gets the value by language key.
        /// </summary>
        /// <param name="language">The language key.</param>
        /// <returns>A value of the entry, specified by language key.</returns>
        public string this[string language]
        {
            // An unknown language throws KeyNotFoundException; call Contains first when the key
            // may be absent.
            get { return this.languageValues[language]; }
        }

        /// <summary>
        /// Gets available language keys.
        /// </summary>
        /// <returns>Available language keys.</returns>
        public string[] Languages
        {
            get { return ArrayHelper.DictionaryKeys<string>(this.languageValues); }
        }

        /// <summary>
        /// Determines whether the LanguageAlternative contains specified language key.
        /// </summary>
        /// <param name="language">The language key.</param>
        /// <returns>
        /// The flag that indicates whether the LanguageAlternative contains specified language key.
        /// </returns>
        public bool Contains(string language)
        {
            return this.languageValues.ContainsKey(language);
        }

        /// <inheritdoc/>
        public override string GetXmpRepresentation()
        {
            string key = null;

            var builder = new StringBuilder(StringTable.GetTagName(-510149397));
            builder.Append(StringTable.GetTagName(-510146729));
            builder.Append('>');

            // With no languages, a single item built from fixed strings is written, so the output
            // array is never empty.
            if (this.languageValues.Keys.Count > 0)
            {
                // Items are written in the dictionary's enumeration order, which Dictionary does
                // not guarantee to be insertion order.
                foreach (string key1 in this.languageValues.Keys)
                {
                    key = key1;

                    builder.Append(this.FormatItem(key));
                }
            }
            else
            {
                builder.AppendFormat(StringTable.GetTagName(-510156658), StringTable.GetTagName(-510146748), StringTable.GetTagName(-510146621), StringTable.GetTagName(-510156610));
            }

            // The closing tag reuses the same name appended after the opening text, so the two
            // stay paired.
            builder.AppendFormat(StringTable.GetTagName(-510149413), StringTable.GetTagName(-510146729));

            return builder.ToString();
        }

        private static XmpText[] ToXmpTextArray(IDictionary<string, string> strings)
        {
            ArgumentGuard.ThrowIfNull(strings, StringTable.GetTagName(-510156697));

            // The array is sized from Count, one XmpText per pair, with the value as text and the
            // key as the second argument.
            var textArray = new XmpText[strings.Count];
            int index = 0;

            foreach (var pair2 in strings)
            {
                textArray[index] = new XmpText(pair2.Value, pair2.Key);
                index++;
            }
            return textArray;
        }

        private string FormatItem(string item)
        {
            // The text is XML-escaped so characters such as < and & cannot break the surrounding
            // markup.
            return string.Format(StringTable.GetTagName(-510147849), StringTable.GetTagName(-510146748), StringTable.GetTagName(-510146621), item, XmlEscaper.Escape(this.languageValues[item]));
        }

        private void InitLanguages()
        {
            this.languageValues = new Dictionary<string, string>();
            // A null RawValue leaves an empty map. A RawValue of any type other than XmpText[]
            // makes this cast throw.
            var rawValue = (XmpText[])this.RawValue;
            if (rawValue != null)
            {
                foreach (var text in rawValue)
                {
                    // GetText() supplies the key; a repeated key throws ArgumentException rather
                    // than overwriting the earlier entry.
                    if (this.languageValues.ContainsKey(text.GetText()))
                    {
                        throw new ArgumentException(StringTable.GetTagName(-510156682));
                    }
                    this.languageValues.Add(text.GetText(), text.Value);
                }
            }
        }
    }
}
