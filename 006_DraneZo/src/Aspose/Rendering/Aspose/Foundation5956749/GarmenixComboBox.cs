using System.Collections.Generic;
using System.Drawing;

namespace Aspose.Rendering.Aspose.Foundation5956749
{
    /// <summary>
    /// Represents a combobox form field.
    /// </summary>
    [System.Serializable]
    internal sealed class GarmenixComboBox : GarmenixFormField
    {
        private int mValue;
        private List<string> mItems;
        /// <summary>
        /// Shared default font, built once by the static constructor.
        /// </summary>
        private readonly static myq DefaultFont;
        private myq mDefFont = DefaultFont;
        private SizeF _size = SizeF.Empty;

        /// <summary>
        /// Initializes a new instance of the GarmenixComboBox class.
        /// </summary>
        /// <param name="origin">Field location.</param>
        /// <param name="name">Field name.</param>
        /// <param name="items">Item list.</param>
        /// <param name="selectedIndex">Selected item index.</param>
        public GarmenixComboBox(PointF origin, string name, List<string> items, int selectedIndex)
            :
            base(new PointF(origin.X - 1.75f, origin.Y), name)
        {
            mItems = items;
            // The index is stored without a range check against the items list.
            mValue = selectedIndex;
        }

        public GarmenixComboBox()
        { }

        static GarmenixComboBox()
        {
            DefaultFont = mwt.ejhk().baop(ciq.aljq(-1652190633), 12f, FontStyle.Regular);
        }

        /// <summary>
        /// Accepts visitor.
        /// </summary>
        /// <param name="visitor">Visitor object.</param>
        public override void Accept(lfo visitor)
        {
            visitor.xtk(this);
        }

        /// <summary>
        /// Gets or sets default listbox font.
        /// </summary>
        public myq GetDefaultFont()
        {
            return mDefFont;
        }
        public void SetDefaultFont(myq m)
        {
            mDefFont = m;
        }

        /// <summary>
        /// Gets or sets items in the listbox.
        /// </summary>
        public List<string> GetItems()
        {
            return mItems;
        }
        public void SetItems(List<string> value)
        {
            mItems = value;
        }

        /// <summary>
        /// Gets or sets selected item.
        /// </summary>
        public int GetSelectedIndex()
        {
            return mValue;
        }
        public void SetSelectedIndex(int value)
        {
            mValue = value;
        }

        /// <summary>
        /// Gets bounds of the field.
        /// </summary>
        public override RectangleF Bounds
        {
            get
            {
                // A size set explicitly wins over the measured one.
                if (!_size.IsEmpty)
                    return new RectangleF(GetOrigin(), _size);

                // The font's ejku value is the minimum for both width and height, so an empty item
                // list still yields a non-zero box.
                float width = mDefFont.ejku();
                float height = mDefFont.ejku();

                // Grows to the widest and tallest item; throws if the items list is null, as the
                // parameterless constructor leaves it.
                for (int i = 0; i < mItems.Count; i++)
                {
                    string str = mItems[i];
                    SizeF sizeF = mDefFont.ejla(str);
                    if (sizeF.Width > width)
                        width = sizeF.Width;
                    if (sizeF.Height > height)
                        height = sizeF.Height;
                }

                // 3.5 is added to the width as padding, matching the 1.75 shift of the origin in
                // the constructor.
                return new RectangleF(GetOrigin(), new SizeF(width + 3.5f, height));
            }
        }

        public SizeF GetSize()
        {
            return _size;
        }
        public void SetSize(SizeF value)
        {
            _size = value;
        }
    }
}
