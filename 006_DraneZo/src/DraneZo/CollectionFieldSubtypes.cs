/*
 * Maps collection field names to CollectionFieldSubtype values and back to text, and classifies
 * each subtype as text, number or date. ResolveSubtype takes a named value's key and hands it to
 * ParseSubtype, which compares it with nine decoded names in turn. GetValueType then gives the
 * kind of value that a parsed subtype holds.
 */
namespace DraneZo
{
    internal sealed class CollectionFieldSubtypes
    {
        public static CollectionFieldSubtype ResolveSubtype(INamedValue value)
        {
            // The key is matched exactly as returned, so extra spaces or a different letter case
            // yield None.
            var name = value.GetKey();
            return ParseSubtype(name);
        }

        /// <summary>
        /// String equality here is ordinal and case-sensitive. The first matching name wins, and a
        /// null or unknown name falls through to None.
        /// </summary>
        public static CollectionFieldSubtype ParseSubtype(string name)
        {
            if (name == StringDecoder2.GetString(1581167145))
                return CollectionFieldSubtype.Size;

            if (name == StringDecoder2.GetString(1581167256))
                return CollectionFieldSubtype.CompressedSize;

            if (name == StringDecoder2.GetString(1581167334))
                return CollectionFieldSubtype.CreationDate;

            if (name == StringDecoder2.GetString(1581167307))
                return CollectionFieldSubtype.ModDate;

            if (name == StringDecoder2.GetString(1581167119))
                return CollectionFieldSubtype.Desc;

            if (name == StringDecoder2.GetString(1581167177))
                return CollectionFieldSubtype.N;

            if (name == StringDecoder2.GetString(1581167499))
                return CollectionFieldSubtype.S;

            if (name == StringDecoder2.GetString(1581167528))
                return CollectionFieldSubtype.D;

            if (name == StringDecoder2.GetString(1581167214))
                return CollectionFieldSubtype.F;

            return CollectionFieldSubtype.None;
        }

        /// <summary>
        /// None gives an empty string rather than "None". Every other value gives its enum member
        /// name, so Size becomes "Size".
        /// </summary>
        public static string SubtypeToText(CollectionFieldSubtype subtype)
        {
            if (subtype == CollectionFieldSubtype.None)
                return string.Empty;

            return subtype.ToString();
        }

        /// <summary>
        /// S, D, F and Desc are treated as text, N and the two sizes as numbers, and the two dates
        /// as dates.
        /// </summary>
        public static FieldValueType GetValueType(CollectionFieldSubtype subtype)
        {
            switch(subtype)
            {
                case CollectionFieldSubtype.None:
                    return FieldValueType.None;
                case CollectionFieldSubtype.S:
                case CollectionFieldSubtype.D:
                case CollectionFieldSubtype.F:
                case CollectionFieldSubtype.Desc:
                    return FieldValueType.Text;
                case CollectionFieldSubtype.N:
                case CollectionFieldSubtype.Size:
                case CollectionFieldSubtype.CompressedSize:
                    return FieldValueType.Number;
                case CollectionFieldSubtype.ModDate:
                case CollectionFieldSubtype.CreationDate:
                    return FieldValueType.Date;
            }

            // Reached only for values outside the listed members, such as an arbitrary integer
            // cast to the enum. These also yield None.
            return FieldValueType.None;
        }
    }
}
