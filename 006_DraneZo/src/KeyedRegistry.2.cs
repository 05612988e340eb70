/*
 * Maps texture brushes to Payload2 values, keyed by a hash built from each image's properties and
 * content rather than by object identity. Add, Contains and Find each build a fresh ContentKey
 * through CreateKey, so distinct ImageAsset objects with equal hashes reach the same entry. Only
 * brushes whose GetTarget() is BrushType.Texture are accepted; any other target makes CreateKey
 * throw NotSupportedException. The dictionary is the only state.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

#nullable enable
#pragma warning disable 1591
#pragma warning disable 419

internal sealed class KeyedRegistry {
    private readonly Dictionary<RegistryKey, RegistryEntry> entries;

    public KeyedRegistry()
        : base() {
        this.entries = new Dictionary<RegistryKey, RegistryEntry>();
        return;
    }

    public static bool IsTexture(BrushBase3 a) {
        return BrushType.Texture == a.GetTarget();
    }

    public bool Contains(BrushBase3 a) {
        return this.entries.ContainsKey(KeyedRegistry.CreateKey(a));
    }

    /// <summary>
    /// The target is checked before the key is built. A brush whose content key matches an existing
    /// entry is rejected with ArgumentException rather than overwriting it.
    /// </summary>
    public void Add(BrushBase3 a, Payload2 b) {
        if (BrushType.Texture != a.GetTarget()) {
            throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-845088729), (object)(a.GetTarget())));
        }
        KeyedRegistry.RegistryKey key = KeyedRegistry.CreateKey(a);
        if (this.entries.ContainsKey(key)) {
            throw new System.ArgumentException(StringTable5.Lookup(-845088561));
        }
        this.entries.Add(key, new KeyedRegistry.RegistryEntry(key, b));
        return;
    }

    /// <summary>
    /// Returns null when no entry matches. A non-texture brush throws from CreateKey instead.
    /// </summary>
    public Payload2 Find(BrushBase3 a) {
        KeyedRegistry.RegistryKey index = KeyedRegistry.CreateKey(a);
        if (this.entries.ContainsKey(index)) {
            return this.entries[index].GetValue();
        }
        return null;
    }

    private static KeyedRegistry.RegistryKey CreateKey(BrushBase3 a) {
        if (BrushType.Texture == a.GetTarget()) {
            return new KeyedRegistry.ContentKey((ImageAsset)(a));
        }
        throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-845088729), (object)(a.GetTarget())));
    }

    private sealed class RegistryEntry {
        private KeyedRegistry.RegistryKey key;
        private Payload2 value;

        public RegistryEntry(KeyedRegistry.RegistryKey a, Payload2 b)
            : base() {
            this.key = a;
            this.value = b;
            return;
        }

        public Payload2 GetValue() {
            return this.value;
        }

        public KeyedRegistry.RegistryKey GetKey() {
            return this.key;
        }

        public override int GetHashCode() {
            return this.key.GetHashCode();
        }

        /// <summary>
        /// An entry is equal to a bare RegistryKey or to another entry when the keys match;
        /// anything else is unequal.
        /// </summary>
        public override bool Equals(object a) {
            KeyedRegistry.RegistryKey registryKey = a as KeyedRegistry.RegistryKey;
            if (!object.ReferenceEquals(null, (object)(registryKey))) {
                return this.GetKey().Equals(registryKey);
            }
            KeyedRegistry.RegistryEntry entry = a as KeyedRegistry.RegistryEntry;
            if (!object.ReferenceEquals(null, (object)(entry))) {
                return this.GetKey().Equals(entry.GetKey());
            }
            return false;
        }
    }

    private sealed class ContentKey : KeyedRegistry.RegistryKey {
        private ImageAsset image;
        private int hash;

        /// <summary>
        /// The hash is computed once here and stored, so the key keeps it even if the image is read
        /// differently later.
        /// </summary>
        public ContentKey(ImageAsset a)
            : base() {
            this.image = a;
            int descriptorHash = a.elsq().GetHashCode();
            int contentHash = 137;
            using MD5 md5 = MD5.Create();
            foreach (byte value in md5.ComputeHash(a.elsl())) {
                // Multiplication binds tighter than XOR, so each step is (13 * h) ^ part, wrapping
                // on overflow under default unchecked arithmetic. For example, 137 with part 5
                // gives 1781 ^ 5 = 1776.
                contentHash = 13 * contentHash ^ value.GetHashCode();
            }
            int scaleHash = a.GetScale().GetHashCode();
            int modeHash = a.asnr().GetHashCode();
            int styleHash = ((object)(a.asnt())).GetHashCode();
            // -1 marks a null list from elso(), which keeps it apart from an empty list, whose
            // hash stays 137.
            int colorsHash = -1;
            var colors = a.elso();
            if (colors != null) {
                colorsHash = 137;
                foreach (ColorValue6 color in colors) {
                    colorsHash = 13 * colorsHash ^ color.GetHashCode();
                }
            }
            this.hash = 137;
            // Folds the six part hashes in a fixed order with the same 137/13 scheme, so swapping
            // two parts changes the result.
            foreach (int part in new int[]{descriptorHash, contentHash, scaleHash, modeHash, styleHash, colorsHash}) {
                this.hash = 13 * this.hash ^ part;
            }
            return;
        }

        public override int GetHashCode() {
            return this.hash;
        }

        /// <summary>
        /// Keys match on the stored 32-bit hash alone, so two ContentKeys with equal hashes count
        /// as the same key.
        /// </summary>
        protected override sealed bool MatchesKey(KeyedRegistry.RegistryKey a) {
            KeyedRegistry.ContentKey other = a as KeyedRegistry.ContentKey;
            if (object.ReferenceEquals(null, (object)(other))) {
                return false;
            }
            return this.hash.Equals(other.hash);
        }
    }

    private abstract class RegistryKey {
        /// <summary>
        /// A non-key argument becomes null through the as-cast, and MatchesKey then reports it as
        /// unequal.
        /// </summary>
        public override bool Equals(object a) {
            return this.MatchesKey(((object)(a)) as KeyedRegistry.RegistryKey);
        }

        protected abstract bool MatchesKey(KeyedRegistry.RegistryKey a);
    }
}
