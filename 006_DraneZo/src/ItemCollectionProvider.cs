    /// <summary>
    /// Implements IResources with no plain entries and one link entry for each item in the private
    /// items list.
    /// </summary>
    internal sealed class ItemCollectionProvider
      : IResources
    {
        private System.Collections.Generic.List<pbk> items = new System.Collections.Generic.List<pbk>();

        public ItemCollectionProvider()
        {
        }

        public ItemDescriptor2[] BuildEntries()
        {
            // Returns a new empty array on each call.
            return new ItemDescriptor2[0];
        }

        public ItemDescriptor4[] BuildLinkEntries()
        {
            System.Collections.Generic.List<ItemDescriptor4> result = new System.Collections.Generic.List<ItemDescriptor4>();
            pbk t;
            foreach (pbk item in items)
            {
                t = item;
                // Each entry gets the same decoded name, so entries differ only by their item.
                result.Add(new ItemDescriptor4(StringDecoder2.DecodeString(1580719891), t));
            }
            return result.ToArray();
        }
    }
