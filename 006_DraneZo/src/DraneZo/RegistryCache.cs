/*
 * Keeps one GlyphUsageTracker per host, keyed by the integer the host returns. It also holds an
 * enabled flag, which SetFlag turns on and Reset turns off, and a locked flag that only its own
 * accessors read and set.
 */
using System.Collections.Generic;
using System.Runtime;

namespace DraneZo
{
    internal sealed class RegistryCache : IToggleable
    {
        private bool enabled;
        private bool locked;
        private Dictionary<int, GlyphUsageTracker> entries = new Dictionary<int, GlyphUsageTracker>();
        public RegistryCache()
        {
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool IsEnabled()
        {
            return enabled;
        }

        public void SetFlag(IFontHost host, bool value)
        {
            if (!this.enabled)
            {
                this.enabled = true;
            }

            // Only the first call for a key creates a tracker; later calls for the same key keep
            // it and ignore value.
            if (!entries.ContainsKey(host.__n36ed031f86baed71a7a0b0b7()))
                entries.Add(host.__n36ed031f86baed71a7a0b0b7(), new GlyphUsageTracker(host, value));
        }

        /// <summary>
        /// Clears all trackers and disables the cache; locked keeps its current value.
        /// </summary>
        public void Reset()
        {
            entries.Clear();
            this.enabled = false;
        }

        /// <summary>
        /// Returns the live dictionary, so changes made by callers alter the cache itself.
        /// </summary>
        public Dictionary<int, GlyphUsageTracker> GetEntries()
        {
            return entries;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool IsLocked()
        {
            return locked;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetLocked(bool value)
        {
            this.locked = value;
        }
    }
}
