/*
 * Complex XMP value describing one resource event, where each property reads and writes a named
 * field of the structure. Text fields go through the base SetText, and the When field is read as a
 * date and written with a date format. The SetText override sends text arriving for the When path
 * to SetDateOrText, so date text supplied by path is treated apart from plain text.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    using System;
    
    public sealed class XmpResourceEvent : XmpComplexType
    {
        public string Action
        {
            get => this.GetValue2(StringTable.GetTagName(-510155189));
            // The setter calls base.SetText directly, bypassing this class's override, which only
            // matters for the When path anyway.
            set => base.SetText(StringTable.GetTagName(-510155189), value);
        }
        public string Changed
        {
            get => this.GetValue2(StringTable.GetTagName(-510155176));
            set => base.SetText(StringTable.GetTagName(-510155176), value);
        }
        public string InstanceID
        {
            get => this.GetValue2(StringTable.GetTagName(-510155220));
            set => base.SetText(StringTable.GetTagName(-510155220), value);
        }
        public string Parameters
        {
            get => this.GetValue2(StringTable.GetTagName(-510155259));
            set => base.SetText(StringTable.GetTagName(-510155259), value);
        }
        public string SoftwareAgent
        {
            get => this.GetValue2(StringTable.GetTagName(-510155234));
            set => base.SetText(StringTable.GetTagName(-510155234), value);
        }
        public Nullable<DateTime> When
        {
            get => this.GetDateValue(StringTable.GetTagName(-510155276));
            // Writes a nullable DateTime with a format tag instead of passing text, so assigning
            // null goes through SetValue as well.
            set => this.SetValue(StringTable.GetTagName(-510155276), value, StringTable.GetTagName(-510145897));
        }
        internal override void SetText(string path, string value)
        {
            // Only the When path is diverted; every other path falls through to the base text
            // handling.
            if (path == StringTable.GetTagName(-510155276))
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
