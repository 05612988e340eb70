/*
 * Supplies a default key string, looked up from StringTable2 by a fixed numeric id.
 */
using DraneZo.Internal.Imaging.Exif;
using DraneZo.Internal.Serialization;

namespace DraneZo.Internal.Imaging.Exif
{
    internal sealed class KeyProvider
    {
        public static string GetDefaultKey() => StringTable2.ezih(937190593);
    }
}
