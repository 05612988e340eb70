using System;
using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Watermarks;
using System.Text;

namespace GalnoRas.Watermark.Search
{
    /// <summary>
    /// This class represents a collection of formatted text fragments.
    /// </summary>
    public partial class FormattedTextFragmentCollection : RemoveOnlyListBase<FormattedTextFragment>
    {
        /// <summary>
        /// The type is fixed at construction and decides what Insert allows: NoFormattedText
        /// forbids any edit, and SingleFragment allows only an insert into an empty collection.
        /// </summary>
        private FormattedTextFragmentCollectionType collectionType;

        internal FormattedTextFragmentCollection(FormattedTextFragmentCollectionType collectionType)
        {
            CollectionType = collectionType;
        }

        /// <summary>
        /// Gets type of the collection.
        /// </summary>
        public FormattedTextFragmentCollectionType CollectionType
        {
            get { return collectionType; }
            private set { collectionType = value; }
        }

        /// <summary>
        /// This font is used whenever no font is given, or when null is passed to Insert. The size
        /// is 42.
        /// </summary>
        internal Font CreateDefaultFont()
        {
            return new Font(StringLookup.Get(1145198095), 42);
        }

        internal Color CreateDefaultForegroundColor()
        {
            return Color.Black;
        }

        internal Color CreateDefaultBackgroundColor()
        {
            return Color.Empty;
        }

        /// <summary>
        /// Fragment texts are joined in order with no separator, for example "Con" + "fidential"
        /// gives "Confidential". An empty collection returns null, not an empty string.
        /// </summary>
        internal virtual string TextInternal
        {
            get
            {
                if (GetItems().Count > 0)
                {
                    var sb = new StringBuilder();
                    foreach (var item in GetItems())
                    {
                        sb.Append(item.Text);
                    }

                    return sb.ToString();
                }
                return null;
            }
        }

        /// <summary>
        /// Adds a new fragment of the text to the end of the fragments collection.
        /// </summary>
        /// <param name="text">The text to add.</param>
        public void Add(string text)
        {
            // Appending is an Insert at index Count, so every Add overload passes the same checks
            // as Insert.
            Insert(GetItems().Count, text);
        }

        /// <summary>
        /// Adds a new fragment of the text with the font to the end of the fragments collection.
        /// </summary>
        /// <param name="text">The text to add.</param>
        /// <param name="font">The font of the text.</param>
        public void Add(string text, Font font)
        {
            Insert(GetItems().Count, text, font);
        }

        /// <summary>
        /// Adds a new fragment of the text with the font and custom foreground text color to the end of the fragments collection.
        /// </summary>
        /// <param name="text">The text to add.</param>
        /// <param name="font">The font of the text.</param>
        /// <param name="foregroundColor">The color used as text foreground color.</param>
        public void Add(string text, Font font, Color foregroundColor)
        {
            Insert(GetItems().Count, text, font, foregroundColor);
        }

        /// <summary>
        /// Adds a new fragment of the text with the font and custom foreground and background colors to the end of the fragments collection.
        /// </summary>
        /// <param name="text">The text to add.</param>
        /// <param name="font">The font of the text.</param>
        /// <param name="foregroundColor">The color used as text foreground color.</param>
        /// <param name="backgroundColor">The color used as text background color.</param>
        public void Add(string text, Font font, Color foregroundColor, Color backgroundColor)
        {
            Insert(GetItems().Count, text, font, foregroundColor, backgroundColor);
        }

        /// <summary>
        /// Inserts text fragment to the specified position of the fragments collection.
        /// </summary>
        /// <param name="index">The index of the fragment for insertion.</param>
        /// <param name="text">The text to add.</param>
        public void Insert(int index, string text)
        {
            // The Insert overloads chain down to the five-argument version and fill one default at
            // each step: font, then black foreground, then empty background.
            Insert(index, text, CreateDefaultFont());
        }

        /// <summary>
        /// Inserts fragment of the text with the specified font to the specified position of the fragments collection.
        /// </summary>
        /// <param name="index">The index of the fragment for insertion.</param>
        /// <param name="text">The text to add.</param>
        /// <param name="font">The font of the text.</param>
        public void Insert(int index, string text, Font font)
        {
            Insert(index, text, font, CreateDefaultForegroundColor());
        }

        /// <summary>
        /// Inserts fragment of the text with the specified font and custom foreground text color to the specified position of the fragments collection.
        /// </summary>
        /// <param name="index">The index of the fragment for insertion.</param>
        /// <param name="text">The text to add.</param>
        /// <param name="font">The font of the text.</param>
        /// <param name="foregroundColor">The color used as text foreground color.</param>
        public void Insert(int index, string text, Font font, Color foregroundColor)
        {
            Insert(index, text, font, foregroundColor, CreateDefaultBackgroundColor());
        }

        /// <summary>
        /// Inserts fragment of the text with the specified font and custom foreground and background colors to the specified position of the fragments collection.
        /// </summary>
        /// <param name="index">The index of the fragment for insertion.</param>
        /// <param name="text">The text to add.</param>
        /// <param name="font">The font of the text.</param>
        /// <param name="foregroundColor">The color used as text foreground color.</param>
        /// <param name="backgroundColor">The color used as text background color.</param>
        public void Insert(int index, string text, Font font, Color foregroundColor, Color backgroundColor)
        {
            //Validate parameters
            ContentWatermarkRegistry.EnsureRegistered();
            // The collection-type checks run before the argument checks, so an unsupported
            // collection throws NotSupportedException even when the arguments are also invalid.
            ValidateCollectionType();
            ValidateNotEmpty();
            // The index may equal Count, which appends; anything outside 0..Count throws. The text
            // must not be empty, and a null font is replaced by the default font.
            ArgumentChecker.IsInRange(nameof(index), index, 0, GetItems().Count);
            ArgumentChecker.ObjectNotEmpty(nameof(text), text);

            //Create fragment and insert in the collection
            GetItems().Insert(index, CreateFragmentInternal(index, text, font ?? CreateDefaultFont(), foregroundColor, backgroundColor));
        }

        /// <summary>
        /// All fragments are replaced by one fragment holding the new text, with the first
        /// fragment's formatting. An empty collection gets a plain Add with default formatting.
        /// </summary>
        internal virtual void ChangeTextInternal(string text)
        {
            if (Count == 0)
            {
                //If collection is empty
                Add(text);
                return;
            }

            FormattedTextFragment firstFragment = this[0];
            // The font is rebuilt from family, size and style, so the new fragment does not share
            // a Font instance with the removed one. A null font stays null, and Insert then uses
            // the default.
            Font font = firstFragment.Font != null ? new Font(firstFragment.Font.FamilyName, firstFragment.Font.Size, firstFragment.Font.Style) : null;
            Color foregroundColor = firstFragment.ForegroundColor;
            Color backgroundColor = firstFragment.BackgroundColor;
            // Clear must run before Add, because in a SingleFragment collection Add throws while
            // any fragment is present.
            Clear();
            Add(text, font, foregroundColor, backgroundColor);
        }

        /// <summary>
        /// In a SingleFragment collection, inserting is allowed only while the collection is empty.
        /// </summary>
        private void ValidateCollectionType()
        {
            if (CollectionType == FormattedTextFragmentCollectionType.SingleFragment && GetItems().Count != 0)
            {
                throw new NotSupportedException("Multi fragment text is not supported.");
            }
        }

        /// <summary>
        /// Any editing of a NoFormattedText collection is rejected, whatever it holds.
        /// </summary>
        private void ValidateNotEmpty()
        {
            if (CollectionType == FormattedTextFragmentCollectionType.NoFormattedText)
            {
                throw new NotSupportedException("Fragments editing is not supported.");
            }
        }
    }
}
