/*
 * Holds a font's family and style names, both as plain strings and as LocaleTable records, along
 * with its format and an array of ResourceKey2 tables. Two static loaders choose how to build an
 * instance from the format: Type1 goes through FontNameLoader, CFF is wrapped directly, and TTF or
 * any unlisted value goes through GlyphParser. The getters return the stored state unchanged.
 */
namespace DraneZo
{
    using System.IO;

    internal partial class FontFile3
    {
        internal FontFormat2 Format;

        internal ResourceKey2[] Tables;

        internal LocaleTable FamilyRecord;

        internal LocaleTable StyleRecord;

        internal string FamilyName;

        internal string StyleName;

        /// <summary>
        /// Builds the LocaleTable records from the plain names, so the string form and the record
        /// form start out matching.
        /// </summary>
        public FontFile3(string familyName, string styleName, FontFormat2 format, ResourceKey2[] tables)
        {
            FamilyRecord = new LocaleTable(familyName);
            FamilyName = familyName;
            StyleRecord = new LocaleTable(styleName);
            StyleName = styleName;
            Format = format;
            Tables = tables;
        }

        /// <summary>
        /// Takes the records as given and derives the plain names from each record's preferred
        /// English name, so FamilyName and StyleName hold whatever that lookup returns.
        /// </summary>
        public FontFile3(LocaleTable familyRecord, LocaleTable styleRecord, FontFormat2 format, ResourceKey2[] tables)
        {
            FamilyRecord = familyRecord;
            StyleRecord = styleRecord;
            FamilyName = familyRecord.GetPreferredEnglishName();
            StyleName = styleRecord.GetPreferredEnglishName();
            Format = format;
            Tables = tables;
        }

        /// <summary>
        /// Type1 and TTF wrap the path in a FileSource and pass it to their transformer. CFF skips
        /// parsing and stores the file behind a ResourceKey2 through a two-argument constructor.
        /// Any format value not listed falls into the TTF branch.
        /// </summary>
        public static FontFile3 LoadFromPath(string path, FontFormat2 format)
        {
            switch (format)
            {
                case FontFormat2.Type1:
                    var typeOneSource = new FileSource(path);
                    var nameLoader = new FontNameLoader();
                    return nameLoader.Transform(typeOneSource);
                case FontFormat2.CFF:
                    return new FontFile3(format, new ResourceKey2(new FileInfo(path)));

                case FontFormat2.TTF:
                default:
                    var otherSource = new FileSource(path);
                    var parser = new GlyphParser();
                    return parser.Transform(otherSource);
            }
        }

        /// <summary>
        /// Uses the same dispatch as LoadFromPath, but over an already-open source, which goes
        /// straight to the transformer or, for CFF, to the constructor.
        /// </summary>
        public static FontFile3 LoadFromStream(IDataSource2 source, FontFormat2 format)
        {
            switch (format)
            {
                case FontFormat2.Type1:
                    var nameLoader = new FontNameLoader();
                    return nameLoader.Transform(source);
                case FontFormat2.CFF:
                    return new FontFile3(format, source);

                case FontFormat2.TTF:
                default:
                    var parser = new GlyphParser();
                    return parser.Transform(source);
            }
        }

        public virtual string GetFamilyName()
        {
            return this.FamilyName;
        }

        public virtual LocaleTable GetFamilyRecord()
        {
            return this.FamilyRecord;
        }

        public virtual string GetStyleName()
        {
            return this.StyleName;
        }

        public LocaleTable GetStyleRecord()
        {
            return this.StyleRecord;
        }

        public FontFormat2 GetFormat()
        {
            return this.Format;
        }

        public ResourceKey2[] GetTables()
        {
            return this.Tables;
        }
    }
}
