/// <summary>
/// Registry holding named handlers of type ResourceCatalog3.ResourceTransform. Its table is filled
/// lazily by InitializeFilters, it reports its own name through GetName, and it matches any
/// address.
/// </summary>
internal sealed class ResponseHandlerRegistry : ResourceCatalog3     {
        public ResponseHandlerRegistry()
        {
            // The key is set while the object is constructed, so it is already in place before any
            // base-class member reads registryKey.
            registryKey = StringDecoder2.GetString(1580666737);
        }
        
        /// <summary>
        /// Override called by the base catalog to fill the name-to-handler table. It only adds
        /// entries and never removes or replaces them.
        /// </summary>
        protected override void InitializeFilters()
        {
            // The table is built only once: once filters holds any dictionary, even an empty one,
            // later calls return without adding entries. To rebuild it, filters has to be set back
            // to null first.
            if (filters == null)
            {
                // The dictionary uses the default string comparer, so lookups are ordinal and
                // case-sensitive. A name that differs only in case from a registered key finds no
                // handler.
                filters = new System.Collections.Generic.Dictionary<string, ResourceCatalog3.ResourceTransform>();
                // Each key must be unique, because Dictionary.Add throws ArgumentException on a
                // duplicate key instead of replacing the entry. A decoded name that repeats one
                // already added stops the fill partway through, leaving the entries added so far
                // in place. A null key throws ArgumentNullException.
                filters.Add(StringDecoder2.GetString(1580665988), new ResponseHandlerRegistry.ItemHandler17());
                filters.Add(StringDecoder2.GetString(1580633352), new ResponseHandlerRegistry.ItemHandler23());
                filters.Add(StringDecoder2.GetString(1580679896), new ResponseHandlerRegistry.ItemHandler13());
                filters.Add(StringDecoder2.GetString(1580679250), new ResponseHandlerRegistry.ItemHandler57());
                filters.Add(StringDecoder2.GetString(1580679606), new ResponseHandlerRegistry.ItemHandler16());
                filters.Add(StringDecoder2.GetString(1580679239), new ResponseHandlerRegistry.ItemHandler33());
                filters.Add(StringDecoder2.GetString(1580716590), new ResponseHandlerRegistry.ItemHandler02());
                filters.Add(StringDecoder2.GetString(1580719530), new ResponseHandlerRegistry.ItemHandler08());
                filters.Add(StringDecoder2.GetString(1580717016), new ResponseHandlerRegistry.ItemHandler18());
                filters.Add(StringDecoder2.GetString(1580717053), new ResponseHandlerRegistry.ItemHandler24());
                filters.Add(StringDecoder2.GetString(1580690066), new ResponseHandlerRegistry.ItemHandler40());
                filters.Add(StringDecoder2.GetString(1580716967), new ResponseHandlerRegistry.ItemHandler11());
                filters.Add(StringDecoder2.GetString(1580716633), new ResponseHandlerRegistry.ItemHandler49());
                filters.Add(StringDecoder2.GetString(1580716155), new ResponseHandlerRegistry.ItemHandler50());
                filters.Add(StringDecoder2.GetString(1580716094), new ResponseHandlerRegistry.ItemHandler29());
                filters.Add(StringDecoder2.GetString(1580716232), new ResponseHandlerRegistry.ItemHandler44());
                filters.Add(StringDecoder2.GetString(1580716221), new ResponseHandlerRegistry.ItemHandler64());
                filters.Add(StringDecoder2.GetString(1580692144), new ResponseHandlerRegistry.ItemHandler61());
                filters.Add(StringDecoder2.GetString(1580694877), new ResponseHandlerRegistry.ItemHandler27());
                filters.Add(StringDecoder2.GetString(1580719499), new ResponseHandlerRegistry.ItemHandler31());
                filters.Add(StringDecoder2.GetString(1580716182), new ResponseHandlerRegistry.ItemHandler46());
                filters.Add(StringDecoder2.GetString(1580717654), new ResponseHandlerRegistry.ItemHandler39());
                filters.Add(StringDecoder2.GetString(1580696413), new ResponseHandlerRegistry.ItemHandler25());
                filters.Add(StringDecoder2.GetString(1580672117), new ResponseHandlerRegistry.ItemHandler55());
                filters.Add(StringDecoder2.GetString(1580487094), new ResponseHandlerRegistry.ItemHandler03());
                filters.Add(StringDecoder2.GetString(1580680820), new ResponseHandlerRegistry.ItemHandler65());
                filters.Add(StringDecoder2.GetString(1580693753), new ResponseHandlerRegistry.ItemHandler53());
                filters.Add(StringDecoder2.GetString(1580655807), new ResponseHandlerRegistry.ItemHandler12());
                filters.Add(StringDecoder2.GetString(1580671076), new ResponseHandlerRegistry.ItemHandler22());
                filters.Add(StringDecoder2.GetString(1580656496), new ResponseHandlerRegistry.ItemHandler45());
                filters.Add(StringDecoder2.GetString(1580698015), new ResponseHandlerRegistry.ItemHandler06());
                filters.Add(StringDecoder2.GetString(1580487071), new ResponseHandlerRegistry.ItemHandler34());
                filters.Add(StringDecoder2.GetString(1579517351), new ResponseHandlerRegistry.ItemHandler26());
                filters.Add(StringDecoder2.GetString(1579517364), new ResponseHandlerRegistry.ItemHandler15());
                filters.Add(StringDecoder2.GetString(1580719473), new ResponseHandlerRegistry.ItemHandler62());
                filters.Add(StringDecoder2.GetString(1580671572), new ResponseHandlerRegistry.ItemHandler32());
                filters.Add(StringDecoder2.GetString(1580671607), new ResponseHandlerRegistry.ItemHandler63());
                filters.Add(StringDecoder2.GetString(1580656573), new ResponseHandlerRegistry.ItemHandler47());
                filters.Add(StringDecoder2.GetString(1580695159), new ResponseHandlerRegistry.ItemHandler54());
                filters.Add(StringDecoder2.GetString(1580663181), new ResponseHandlerRegistry.ItemHandler19());
                filters.Add(StringDecoder2.GetString(1580719780), new ResponseHandlerRegistry.ItemHandler42());
                filters.Add(StringDecoder2.GetString(1580695228), new ResponseHandlerRegistry.ItemHandler05());
                filters.Add(StringDecoder2.GetString(1580663169), new ResponseHandlerRegistry.ItemHandler35());
                filters.Add(StringDecoder2.GetString(1580693594), new ResponseHandlerRegistry.ItemHandler60());
                filters.Add(StringDecoder2.GetString(1580663186), new ResponseHandlerRegistry.ItemHandler51());
                filters.Add(StringDecoder2.GetString(1580666196), new ResponseHandlerRegistry.ItemHandler01());
                filters.Add(StringDecoder2.GetString(1580663370), new ResponseHandlerRegistry.ItemHandler28());
                filters.Add(StringDecoder2.GetString(1580672003), new ResponseHandlerRegistry.ItemHandler52());
                filters.Add(StringDecoder2.GetString(1580672018), new ResponseHandlerRegistry.ItemHandler36());
                filters.Add(StringDecoder2.GetString(1580672034), new ResponseHandlerRegistry.ItemHandler20());
                filters.Add(StringDecoder2.GetString(1580719023), new ResponseHandlerRegistry.ItemHandler38());
                filters.Add(StringDecoder2.GetString(1580671521), new ResponseHandlerRegistry.ItemHandler48());
                filters.Add(StringDecoder2.GetString(1580655810), new ResponseHandlerRegistry.ItemHandler30());
                filters.Add(StringDecoder2.GetString(1580655641), new ResponseHandlerRegistry.ItemHandler41());
                filters.Add(StringDecoder2.GetString(1580655855), new ResponseHandlerRegistry.ItemHandler21());
                filters.Add(StringDecoder2.GetString(1580655766), new ResponseHandlerRegistry.ItemHandler14());
                filters.Add(StringDecoder2.GetString(1580656406), new ResponseHandlerRegistry.ItemHandler58());
                filters.Add(StringDecoder2.GetString(1580695505), new ResponseHandlerRegistry.ItemHandler07());
                filters.Add(StringDecoder2.GetString(1580671839), new ResponseHandlerRegistry.ItemHandler10());
                filters.Add(StringDecoder2.GetString(1580655656), new ResponseHandlerRegistry.ItemHandler37());
                filters.Add(StringDecoder2.GetString(1580693739), new ResponseHandlerRegistry.ItemHandler04());
                filters.Add(StringDecoder2.GetString(1580666699), new ResponseHandlerRegistry.ItemHandler59());
                filters.Add(StringDecoder2.GetString(1580716761), new ResponseHandlerRegistry.ItemHandler43());
                filters.Add(StringDecoder2.GetString(1580656605), new ResponseHandlerRegistry.ItemHandler56());
            }
        }

        /// <summary>
        /// The name is decoded on every call rather than cached. Callers that compare names should
        /// compare the returned text, not the reference.
        /// </summary>
        public override string GetName()
        {
            return StringDecoder2.GetString(1580666665);
        }

        /// <summary>
        /// Every address is accepted, so this registry never rules itself out during matching.
        /// Whatever picks a registry by calling Matches will take this one wherever it is
        /// consulted, so ordering among registries decides whether any other one is reached.
        /// </summary>
        public override bool Matches(EndpointAddress address)
        {
            return true;
        }

        /// <summary>
        /// The nested handler types below add no members of their own, so each one behaves exactly
        /// like the base ResourceTransform. What sets them apart is their distinct type and the key
        /// each one is registered under.
        /// </summary>
        private sealed class ItemHandler01 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler02 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler03 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler04 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler05 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler06 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler07 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler08 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler09 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler10 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler11 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler12 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler13 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler14 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler15 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler16 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler17 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler18 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler19 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler20 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler21 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler22 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler23 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler24 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler25 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler26 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler27 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler28 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler29 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler30 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler31 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler32 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler33 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler34 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler35 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler36 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler37 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler38 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler39 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler40 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler41 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler42 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler43 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler44 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler45 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler46 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler47 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler48 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler49 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler50 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler51 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler52 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler53 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler54 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler55 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler56 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler57 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler58 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler59 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler60 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler61 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler62 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler63 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler64 : ResourceCatalog3.ResourceTransform
        {
        }

        private sealed class ItemHandler65 : ResourceCatalog3.ResourceTransform
        {
        }
    }
