/*
 * Defines a keyword-valued property codec whose three registered keywords map to shared default
 * values, and a cloneable value that pairs a float amount with a list of entries. The codec
 * reports itself as a writable enumeration, with the first registered value as its default.
 */
using System.Collections.Generic;

namespace DraneZo
{
    internal sealed class KeywordCodec:CodecBase
    {
        /// <summary>
        /// Shared by all instances and filled once in the static constructor; GetValueMap returns
        /// this same registry, not a copy.
        /// </summary>
        private static Registry2<CssValue> valueMap;

        static KeywordCodec()
        {
           valueMap=new Registry2<CssValue>(); 
           valueMap.Register(StringTable5.Lookup(-844750239),Registry6.Defaults.Primary);
           valueMap.Register(StringTable5.Lookup(-844714816),Registry6.Defaults.Secondary);
           valueMap.Register(StringTable5.Lookup(-844714791),Registry6.Defaults.Tertiary);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override string GetName()
        {
            return StringTable5.Lookup(-844725610);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override ValueKind3 GetValueType()
        {
            return ValueKind3.Enumeration;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool IsReadOnly()
        {
            return false;
        }

        public override CssValue GetDefault()
        {
            // The default is the same value that is registered under the first keyword.
            return Registry6.Defaults.Primary;
        }

        public override Registry2<CssValue> GetValueMap()
        {
            return valueMap;
        }
    }
    internal sealed class AmountItemList:CloneableValue
    {
        private float amount;
        private List<ListEntry> items;
        /// <summary>
        /// A new instance starts with an amount of zero and an empty item list.
        /// </summary>
        public AmountItemList()
        {
           Initialize();
        }

        private void Initialize()
        {
            items=new List<ListEntry>();
        }

        public float GetAmount()
        {
           return amount;
        }

        public void SetAmount(float value)
        {
            amount=value;
        }

        /// <summary>
        /// Clone and DeepClone differ only in which method copies each entry; the amount is a float
        /// and is copied by value in both.
        /// </summary>
        public override object Clone()
        {
            AmountItemList copy=new AmountItemList();
            copy.amount=amount;
            foreach(ListEntry entry in items)
            {
                copy.items.Add((ListEntry)entry.Clone());
            }
            return copy;
        }

        public override object DeepClone()
        {
            AmountItemList copy=new AmountItemList();
            copy.amount=amount;
            foreach(ListEntry entry in items)
            {
                copy.items.Add((ListEntry)entry.DeepClone());
            }
            return copy;
        }

        /// <summary>
        /// Returns the live list, so changes made through it change this object.
        /// </summary>
        public IList<ListEntry> GetItems()
        {
           return items;
        }

        /// <summary>
        /// Replaces the contents with references to the given entries without cloning them.
        /// </summary>
        public void SetItems(IList<ListEntry> values)
        {
           items.Clear();
           foreach(ListEntry entry in values)
           {
               items.Add(entry);
           }
        }
    }
}
