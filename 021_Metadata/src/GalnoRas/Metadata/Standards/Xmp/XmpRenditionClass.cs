/*
 * Text value for rendition classes, with the six common class names as constants and a helper that
 * joins several class values into one string.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    using System;
    using System.Text;
    
    public sealed class XmpRenditionClass : XmpText
    {
        public const string Default = "default";
        public const string Draft = "draft";
        public const string LowRes = "low-res";
        public const string Proof = "proof";
        public const string Screen = "screen";
        public const string Thumbnail = "thumbnail";
        /// <summary>
        /// Null or empty entries are skipped, so an array holding only such entries, or no entries,
        /// ends in an ArgumentException; a null array is rejected before the loop.
        /// </summary>
        private static string JoinValues(string[] values)
        {
            ArgumentGuard.ThrowIfNull(values, StringTable.GetTagName(-510155133));
            var value = new StringBuilder();
            foreach (var item in values)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    value.AppendFormat(StringTable.GetTagName(-510298933), item);
                }
            }
            if (value.Length == 0)
            {
                throw new ArgumentException(StringTable.GetTagName(-510155122), StringTable.GetTagName(-510155138));
            }
            // Shortening the length by one cuts the last character of the joined text; the empty
            // check above guarantees there is at least one character to cut.
            value.Length -= 1;
            return value.ToString();
        }
    }
}
