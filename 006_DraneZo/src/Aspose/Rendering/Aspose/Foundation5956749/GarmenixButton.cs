using System.Drawing;

namespace Aspose.Rendering.Aspose.Foundation5956749
{
    /// <summary>
    /// Represents a button form field.
    /// </summary>
    [System.Serializable]
    internal sealed class GarmenixButton : GarmenixFormField
    {
        private string _caption;
        private SizeF _size = SizeF.Empty;
        /// <summary>
        /// Shared by every button and created once in the static constructor; each instance starts
        /// with this font in mDefFont.
        /// </summary>
        private readonly static myq DefaultFont;
        private myq mDefFont = DefaultFont;

        /// <summary>
        /// Initializes a new instance of the GarmenixButton class.
        /// </summary>
        /// <param name="origin">Field location.</param>
        /// <param name="name">Field name.</param>
        /// <param name="size">Size of the button.</param>
        public GarmenixButton(PointF origin, string name, SizeF size)
            :
            base(origin, name)
        {
            // Bounds uses this size as given, so an empty size gives a zero-area rectangle at the
            // origin.
            _size = size;
        }

        /// <summary>
        /// Parameterless form leaves origin, name and size at their defaults.
        /// </summary>
        public GarmenixButton()
        { }

        static GarmenixButton()
        {
            // Size 12, regular style; the family name comes from an encoded resource.
            DefaultFont = mwt.ejhk().baop(ciq.aljq(-1652190633), 12f, FontStyle.Regular);
        }

        /// <summary>
        /// Gets or sets size of the button.
        /// </summary>
        public SizeF GetSize()
        {
            return _size;
        }
        public void SetSize(SizeF value)
        {
            _size = value;
        }
        public string GetCaption()
        {
            return _caption;
        }
        public void SetCaption(string m)
        {
            _caption = m;
        }

        /// <summary>
        /// Gets or sets default button caption font.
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
        /// Accepts visitor.
        /// </summary>
        /// <param name="visitor">Visitor object.</param>
        public override void Accept(lfo visitor)
        {
            visitor.xtk(this);
        }

        /// <summary>
        /// Gets bounds of the field.
        /// </summary>
        public override RectangleF Bounds
        {
            // The rectangle's top-left corner is the field origin.
            get { return new RectangleF(GetOrigin(), _size); }
        }
    }
}
