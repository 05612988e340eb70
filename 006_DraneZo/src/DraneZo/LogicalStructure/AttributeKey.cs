/*
 * Defines a closed set of structure attribute keys, each pairing a key string from MessageLookup
 * with the AttributeOwnerStandard it belongs to: Layout, List, PrintField or Table. A static field
 * initializer creates every key once, and the private constructor records it in a shared name
 * table. An explicit cast from string looks a name up in that table and returns the existing
 * instance, so keys compare by reference and no new keys can be made outside this class. Key and
 * ToString give back the string used for that lookup.
 */
using DraneZo;
using System;
using System.Collections.Generic;

namespace DraneZo.LogicalStructure
{
    public sealed class AttributeKey
    {
        /// <summary>
        /// This must stay declared above the key fields. Static initializers run in textual order,
        /// so moving it below them would leave it null when the first constructor call writes to
        /// it, and type initialization would fail. It uses the default ordinal, case-sensitive
        /// comparison, so a cast matches only the exact string.
        /// </summary>
        private static readonly Dictionary<string, AttributeKey> keysByName = new Dictionary<string, AttributeKey>();

        /// <summary>
        /// The Layout keys run from here through ColumnWidths. After them come ListNumbering under
        /// List, then three PrintField keys, then the Table keys.
        /// </summary>
        public static readonly AttributeKey Placement = new AttributeKey(MessageLookup.GetString(1581089298), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey WritingMode = new AttributeKey(MessageLookup.GetString(1581202677), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey BackgroundColor = new AttributeKey(MessageLookup.GetString(1580218882), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey BorderColor = new AttributeKey(MessageLookup.GetString(1580925447), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey BorderStyle = new AttributeKey(MessageLookup.GetString(1580925457), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey BorderThickness = new AttributeKey(MessageLookup.GetString(1580925475), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey Padding = new AttributeKey(MessageLookup.GetString(1580925641), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey Color = new AttributeKey(MessageLookup.GetString(1580723133), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey SpaceBefore = new AttributeKey(MessageLookup.GetString(1580925663), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey SpaceAfter = new AttributeKey(MessageLookup.GetString(1580925673), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey StartIndent = new AttributeKey(MessageLookup.GetString(1580925688), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey EndIndent = new AttributeKey(MessageLookup.GetString(1580925578), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey TextIndent = new AttributeKey(MessageLookup.GetString(1580925594), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey TextAlign = new AttributeKey(MessageLookup.GetString(1580925605), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey BBox = new AttributeKey(MessageLookup.GetString(1580232462), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey Width = new AttributeKey(MessageLookup.GetString(1580725513), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey Height = new AttributeKey(MessageLookup.GetString(1580722793), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey BlockAlign = new AttributeKey(MessageLookup.GetString(1580925621), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey InlineAlign = new AttributeKey(MessageLookup.GetString(1580928324), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey TBorderStyle = new AttributeKey(MessageLookup.GetString(1580928342), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey TPadding = new AttributeKey(MessageLookup.GetString(1580928355), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey BaselineShift = new AttributeKey(MessageLookup.GetString(1580928368), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey LineHeight = new AttributeKey(MessageLookup.GetString(1580928284), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey TextDecorationColor = new AttributeKey(MessageLookup.GetString(1580928303), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey TextDecorationThickness = new AttributeKey(MessageLookup.GetString(1580928305), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey TextDecorationType = new AttributeKey(MessageLookup.GetString(1580928471), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey RubyAlign = new AttributeKey(MessageLookup.GetString(1580928510), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey RubyPosition = new AttributeKey(MessageLookup.GetString(1580928398), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey GlyphOrientationVertical = new AttributeKey(MessageLookup.GetString(1580928411), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey ColumnCount = new AttributeKey(MessageLookup.GetString(1580928440), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey ColumnGap = new AttributeKey(MessageLookup.GetString(1580928074), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey ColumnWidths = new AttributeKey(MessageLookup.GetString(1580928090), AttributeOwnerStandard.Layout);
        public static readonly AttributeKey ListNumbering = new AttributeKey(MessageLookup.GetString(1581092652), AttributeOwnerStandard.List);
        public static readonly AttributeKey Role = new AttributeKey(MessageLookup.GetString(1580928103), AttributeOwnerStandard.PrintField);
        public static readonly AttributeKey Checked = new AttributeKey(MessageLookup.GetString(1580486868), AttributeOwnerStandard.PrintField);
        public static readonly AttributeKey Desc = new AttributeKey(MessageLookup.GetString(1581091278), AttributeOwnerStandard.PrintField);
        public static readonly AttributeKey RowSpan = new AttributeKey(MessageLookup.GetString(1581167427), AttributeOwnerStandard.Table);
        public static readonly AttributeKey ColSpan = new AttributeKey(MessageLookup.GetString(1581167437), AttributeOwnerStandard.Table);
        public static readonly AttributeKey Headers = new AttributeKey(MessageLookup.GetString(1581092035), AttributeOwnerStandard.Table);
        public static readonly AttributeKey Scope = new AttributeKey(MessageLookup.GetString(1581091898), AttributeOwnerStandard.Table);
        public static readonly AttributeKey Summary = new AttributeKey(MessageLookup.GetString(1581092718), AttributeOwnerStandard.Table);

        /// <summary>
        /// Both fields are readonly and set only in the constructor, so a key never changes after
        /// it is created.
        /// </summary>
        private readonly string keyValue;
        private readonly AttributeOwnerStandard ownerValue;

        /// <summary>
        /// Private, so the instances declared above are the only ones. The indexer assignment,
        /// unlike Add, does not throw on a repeated string. Instead, a later key with the same
        /// string replaces the earlier one in the table, and a cast then returns the later
        /// instance.
        /// </summary>
        private AttributeKey(string key, AttributeOwnerStandard owner)
        {
            keyValue = key;
            ownerValue = owner;
            // Writes to the table happen only here, while the static fields initialize; after
            // that, only the cast operator reads it.
            keysByName[keyValue] = this;
        }

        public string Key
        {
            get { return keyValue; }
        }

        public AttributeOwnerStandard Owner
        {
            get { return ownerValue; }
        }

        /// <summary>
        /// Maps a string back to its predeclared key. For example, casting Placement.Key yields the
        /// Placement instance itself, unless a later key shares that string. An unknown string
        /// throws InvalidCastException rather than returning null, and a null string makes
        /// TryGetValue throw ArgumentNullException first.
        /// </summary>
        public static explicit operator AttributeKey(string key)
        {
            AttributeKey attributeKey;
            if (keysByName.TryGetValue(key, out attributeKey))
                return attributeKey;

            throw new InvalidCastException();
        }

        /// <summary>
        /// Returns the same string as Key, so ToString output can be cast back to this key with the
        /// explicit operator.
        /// </summary>
        public override string ToString()
        {
            return keyValue;
        }
    }
}
