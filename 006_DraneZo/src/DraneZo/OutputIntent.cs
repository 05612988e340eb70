/*
 * Holds an output intent whose string properties either come from values set on the object or,
 * when unset, are read from a named-value map. ResolveDictionary finds that map in a wrapped
 * channel state if one was given, and otherwise uses a map passed in directly. Four properties
 * read their entry once and cache it, storing an empty string when nothing is found. Subtype reads
 * its entry on every access. Values assigned through setters stay in the fields and are not
 * written back to the map.
 */
namespace DraneZo
{
    public sealed class OutputIntent
    {
        private readonly IChannelState wrappedIntent;
        private readonly INamedValueMap dictionary;
        private string outputCondition;
        private string outputConditionIdentifier;
        private string registryName;
        private string info;

        /// <summary>
        /// No channel state or map is attached, so every getter except OutputConditionIdentifier
        /// returns an empty string. Passing null here leaves that one empty too.
        /// </summary>
        public OutputIntent(string outputConditionIdentifier)
        {
            OutputConditionIdentifier = outputConditionIdentifier;
        }

        internal OutputIntent(IChannelState intent)
        {
            wrappedIntent = intent;
        }

        internal OutputIntent(INamedValueMap map)
        {
            dictionary = map;
        }

        internal IChannelState GetWrappedIntent()
        {
            return wrappedIntent;
        }

        /// <summary>
        /// A wrapped channel state takes priority, and its dictionary is returned even when null;
        /// the directly passed map is then ignored. Objects built by the public constructor get
        /// null here.
        /// </summary>
        internal INamedValueMap ResolveDictionary()
        {
            if (GetWrappedIntent() != null)
            {
                return wrappedIntent.GetDictionary();
            }
            return dictionary;
        }

        /// <summary>
        /// Not cached, so each access repeats the lookup; with no map it yields an empty string
        /// rather than null.
        /// </summary>
        public string Subtype
        {
            get
            {
                if (ResolveDictionary() == null)
                    return string.Empty;
                return CommonHelpers.GetTextEntry(ResolveDictionary(), MessageLookup.GetString(1580566002));
            }
        }

        public string OutputCondition
        {
            get
            {
                // Null means not yet resolved, so assigning null through the setter forces a fresh
                // lookup on the next read.
                if (outputCondition == null)
                {
                    if (ResolveDictionary() != null)
                    {
                        outputCondition = CommonHelpers.GetStringEntry(ResolveDictionary(), MessageLookup.GetString(1581105071));
                    }
                    // Caching the empty string stops later reads from repeating a lookup that
                    // found nothing.
                    if (outputCondition == null)
                    {
                        outputCondition = string.Empty;
                    }
                }
                return outputCondition;
            }
            set
            {
                outputCondition = value;
            }
        }

        public string OutputConditionIdentifier
        {
            get
            {
                if (outputConditionIdentifier == null)
                {
                    if (ResolveDictionary() != null)
                    {
                        outputConditionIdentifier = CommonHelpers.GetStringEntry(ResolveDictionary(), MessageLookup.GetString(1581104364));
                    }
                    if (outputConditionIdentifier == null)
                    {
                        outputConditionIdentifier = string.Empty;
                    }
                }
                return outputConditionIdentifier;
            }
            set
            {
                outputConditionIdentifier = value;
            }
        }

        public string RegistryName
        {
            get
            {
                if (registryName == null)
                {
                    if (ResolveDictionary() != null)
                    {
                        registryName = CommonHelpers.GetStringEntry(ResolveDictionary(), MessageLookup.GetString(1581105077));
                    }
                    if (registryName == null)
                    {
                        registryName = string.Empty;
                    }
                }
                return registryName;
            }
            set
            {
                registryName = value;
            }
        }

        /// <summary>
        /// Uses the same read-once, cache and empty-fallback pattern as OutputCondition, with its
        /// own key.
        /// </summary>
        public string Info
        {
            get
            {
                if (info == null)
                {
                    if (ResolveDictionary() != null)
                    {
                        info = CommonHelpers.GetStringEntry(ResolveDictionary(), MessageLookup.GetString(1580230507));
                    }
                    if (info == null)
                    {
                        info = string.Empty;
                    }
                }
                return info;
            }
            set
            {
                info = value;
            }
        }
    }
}
