/*
 * Pairs two FunctionWrapper values and encodes them, first then second, as a DER sequence. The
 * static helpers build a pair from any object or from a CellRangeExpression through
 * Asn1Collection.
 */
namespace Aspose.Cells
{
    using System;

    internal sealed partial class ItemPair : WritableContent
    {
        // Fields
        private readonly FunctionWrapper first;
        private readonly FunctionWrapper second;

        // Methods
        public ItemPair(FunctionWrapper first, FunctionWrapper second)
        {
            // Both items are required: a null argument throws ArgumentNullException, so First and
            // Second never return null.
            this.first = first ?? throw new ArgumentNullException(StringTable.GetString(-301967099));
            this.second = second ?? throw new ArgumentNullException(StringTable.GetString(-301966990));
        }

        /// <summary>
        /// Returns null for null and an existing ItemPair unchanged; otherwise it builds a new pair
        /// from the collection that Asn1Collection.FromObject makes.
        /// </summary>
        public static ItemPair Wrap(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            if (obj is ItemPair)
            {
                return (ItemPair)obj;
            }
            return new ItemPair(Asn1Collection.FromObject(obj));
        }

        public static ItemPair WrapSource(CellRangeExpression obj, bool isExpliciet)
        {
            return new ItemPair(Asn1Collection.FromStream(obj, isExpliciet));
        }

        public static ItemPair WrapRaw(CellRangeExpression obj, bool isExpliciet)
        {
            return new ItemPair(Asn1Collection.FromStreamOptional(obj, isExpliciet));
        }

        public FunctionWrapper First()
        {
            return this.first;
        }

        public FunctionWrapper Second()
        {
            return this.second;
        }

        public override BinaryObject Open()
        {
            return new DerSequence(this.first, this.second);
        }
    }
}
