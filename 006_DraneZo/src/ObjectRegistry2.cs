/// <summary>
/// Maps texture paints to brushes by image content rather than by reference. Each call builds a
/// ContentKey from the paint by hashing its bounds, pixel-data digest, opacity, region, layout and
/// palette, then looks up RegistryEntry values in a Hashtable. Find and Contains rebuild the key
/// for each lookup, so every call hashes the image data again.
/// </summary>
internal sealed class ObjectRegistry2 {
    /// <summary>
    /// Keys are ContentKey instances and values are RegistryEntry wrappers, so lookups depend on
    /// ContentKey's GetHashCode and MatchesKey.
    /// </summary>
    private readonly System.Collections.Hashtable entries = new System.Collections.Hashtable();
    public ObjectRegistry2() {
    }
    public static bool IsTexture(IPaint a) {
        return a.Type == FillKind.Texture;
    }
    public bool Contains(IPaint a) {
        return entries.Contains(CreateKey(a));
    }
    public void Register(IPaint a, BrushBase b) {
        // Only texture paints can be keyed; any other type throws here before a key is built, and
        // CreateKey throws the same way for Contains and Find.
        if (FillKind.Texture != a.Type) {
            throw new System.NotSupportedException(string.Format(StringDecoder2.GetString(1580246221), a.Type));
        }
        RegistryKey c = CreateKey(a);
        // Registering a second paint with equal content throws ArgumentException instead of
        // replacing the first brush.
        if (entries.Contains(c)) {
            throw new System.ArgumentException(StringDecoder2.GetString(1580246245));
        }
        entries.Add(c, new RegistryEntry(c, b));
    }
    public BrushBase Find(IPaint a) {
        RegistryKey b = CreateKey(a);
        if (entries.Contains(b)) {
            return ((RegistryEntry)entries[b]).GetValue();
        }
        return null;
    }
    private static RegistryKey CreateKey(IPaint a) {
        if (a.Type == FillKind.Texture) {
            return new ContentKey((IRasterImage)a);
        }
        throw new System.NotSupportedException(string.Format(StringDecoder2.GetString(1580246221), a.Type));
    }
    private sealed class RegistryEntry {
        private RegistryKey key;
        private BrushBase value;
        public RegistryEntry(RegistryKey a, BrushBase b) {
            key = a;
            value = b;
        }
        public BrushBase GetValue() {
            return value;
        }
        public RegistryKey GetKey() {
            return key;
        }
        public override int GetHashCode() {
            return key.GetHashCode();
        }
        /// <summary>
        /// Matches either a bare key or another entry by comparing keys, so an entry counts as
        /// equal to its own key.
        /// </summary>
        public override bool Equals(object a) {
            RegistryKey b = a as RegistryKey;
            if (b != null) {
                return GetKey().Equals(b);
            }
            RegistryEntry c = a as RegistryEntry;
            if (c != null) {
                return GetKey().Equals(c.GetKey());
            }
            return false;
        }
    }
    private sealed class ContentKey : RegistryKey {
        private IRasterImage image;
        private int hash;
        private System.Collections.ArrayList digest = new System.Collections.ArrayList();
        private System.Collections.ArrayList palette;
        /// <summary>
        /// Each part is folded with value = 13 * value ^ part, starting from 137; * binds tighter
        /// than ^, so data bytes 1 then 2 give 13*137 = 1781, 1781 ^ 1 = 1780, then 13*1780 =
        /// 23140, 23140 ^ 2 = 23142.
        /// </summary>
        public ContentKey(IRasterImage a) {
            image = a;
            int boundsHash = a.GetBounds().GetHashCode();
            int dataHash = 137;
            using (PixelHasher hasher = new PixelHasher()) {
                foreach (byte m in hasher.ComputeHash(a.GetData())) {
                    dataHash = 13 * dataHash ^ m.GetHashCode();
                    digest.Add(m);
                }
            }
            int opacityHash = a.GetOpacity().GetHashCode();
            int regionHash = a.GetRegion().GetHashCode();
            int layoutHash = a.GetLayout().GetHashCode();
            int paletteHash;
            if (a.GetPalette() != null) {
                paletteHash = 137;
                palette = new System.Collections.ArrayList();
                foreach (System.Drawing.Color q in a.GetPalette()) {
                    paletteHash = 13 * paletteHash ^ q.GetHashCode();
                    palette.Add(q);
                }
            } else {
                // Without a palette the list stays null and this part is -1, so a key with no
                // palette can only match another key with no palette.
                paletteHash = -1;
            }
            hash = 137;
            hash = 13 * hash ^ boundsHash;
            hash = 13 * hash ^ dataHash;
            hash = 13 * hash ^ opacityHash;
            hash = 13 * hash ^ regionHash;
            hash = 13 * hash ^ layoutHash;
            hash = 13 * hash ^ paletteHash;
        }
        public override int GetHashCode() {
            return hash;
        }
        /// <summary>
        /// Bounds, opacity, region and layout are read again from both held images at this point,
        /// while digests and palettes come from the lists saved at construction; a null or
        /// different key type never matches.
        /// </summary>
        protected override bool MatchesKey(RegistryKey a) {
            ContentKey b = a as ContentKey;
            if (b == null) {
                return false;
            }
            // Equality needs an equal combined hash and equal content parts.
            return hash.Equals(b.hash)
                && object.Equals(image.GetBounds(), b.image.GetBounds())
                && SameItems(digest, b.digest)
                && object.Equals(image.GetOpacity(), b.image.GetOpacity())
                && object.Equals(image.GetRegion(), b.image.GetRegion())
                && object.Equals(image.GetLayout(), b.image.GetLayout())
                && SameItems(palette, b.palette);
        }
        private static bool SameItems(System.Collections.ArrayList a, System.Collections.ArrayList b) {
            // Two null lists are equal and one null list is not; otherwise the lists match only
            // with the same count and pairwise-equal items in the same order.
            if (a == null || b == null) {
                return a == b;
            }
            if (a.Count != b.Count) {
                return false;
            }
            for (int i = 0; i < a.Count; i++) {
                if (!object.Equals(a[i], b[i])) {
                    return false;
                }
            }
            return true;
        }
    }
    private abstract class RegistryKey {
        protected abstract bool MatchesKey(RegistryKey p0);
        public override bool Equals(object a) {
            return MatchesKey(a as RegistryKey);
        }
    }
}
