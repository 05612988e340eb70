namespace DraneZo
{
    /// <include file='Doc/en/DraneZo.RtfLoadOptions.xml' path='Docs/members/class[@name="RtfLoadOptions"]/*' />
    public class RtfLoadOptions : LoadOptions
    {
        /// <include file='Doc/en/DraneZo.RtfLoadOptions.xml' path='Docs/members/constructor[not(@mangled)]/*' />
        public RtfLoadOptions() => this.loadFormat = LoadFormat.RTF;
    }
}
