/*
 * Complex XMP value describing a reference to another resource, each property mapped to one named
 * field of the structure. Most fields are plain text read with GetValue2 and written through
 * base.SetText, the alternate paths form an ordered array, and the last modify date is read as a
 * date and written with a date format. The SetText override diverts text for the date path to
 * SetDateOrText so it is handled apart from the other text fields.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    using System;
    
    public sealed class XmpResourceRef : XmpComplexType
    {
        public string[] AlternatePaths
        {
            // Read as an array and written back as an ordered array, so the order of the given
            // paths is part of the stored value.
            get => this.GetArrayValue(StringTable.GetTagName(-510155384));
            set => this.SetValue(StringTable.GetTagName(-510155384), value, XmpArrayType.Ordered);
        }
        public string DocumentID
        {
            get => this.GetValue2(StringTable.GetTagName(-510155419));
            // Like the other text setters, this calls base.SetText explicitly and so skips the
            // date check in the override below.
            set => base.SetText(StringTable.GetTagName(-510155419), value);
        }
        public string FilePath
        {
            get => this.GetValue2(StringTable.GetTagName(-510155394));
            set => base.SetText(StringTable.GetTagName(-510155394), value);
        }
        public string InstanceID
        {
            get => this.GetValue2(StringTable.GetTagName(-510155439));
            set => base.SetText(StringTable.GetTagName(-510155439), value);
        }
        public Nullable<DateTime> LastModifyDate
        {
            get => this.GetDateValue(StringTable.GetTagName(-510155478));
            // Written as a nullable DateTime with a format tag rather than as text, matching the
            // date reading in the getter.
            set => this.SetValue(StringTable.GetTagName(-510155478), value, StringTable.GetTagName(-510145897));
        }
        public string Manager
        {
            get => this.GetValue2(StringTable.GetTagName(-510155513));
            set => base.SetText(StringTable.GetTagName(-510155513), value);
        }
        public string ManagerVariant
        {
            get => this.GetValue2(StringTable.GetTagName(-510155493));
            set => base.SetText(StringTable.GetTagName(-510155493), value);
        }
        public string ManageTo
        {
            get => this.GetValue2(StringTable.GetTagName(-510155536));
            set => base.SetText(StringTable.GetTagName(-510155536), value);
        }
        public string ManageUI
        {
            get => this.GetValue2(StringTable.GetTagName(-510155573));
            set => base.SetText(StringTable.GetTagName(-510155573), value);
        }
        public string PartMapping
        {
            get => this.GetValue2(StringTable.GetTagName(-510155554));
            set => base.SetText(StringTable.GetTagName(-510155554), value);
        }
        public string RenditionClass
        {
            get => this.GetValue2(StringTable.GetTagName(-510155594));
            set => base.SetText(StringTable.GetTagName(-510155594), value);
        }
        public string RenditionParams
        {
            get => this.GetValue2(StringTable.GetTagName(-510155629));
            set => base.SetText(StringTable.GetTagName(-510155629), value);
        }
        public string VersionID
        {
            get => this.GetValue2(StringTable.GetTagName(-510155665));
            set => base.SetText(StringTable.GetTagName(-510155665), value);
        }
        internal override void SetText(string path, string value)
        {
            // Only the last modify date path is diverted; text for any other field goes to the
            // base handling unchanged.
            if (path == StringTable.GetTagName(-510155478))
            {
                this.SetDateOrText(path, value);
            }
            else
            {
                base.SetText(path, value);
            }
        }
    }
}
