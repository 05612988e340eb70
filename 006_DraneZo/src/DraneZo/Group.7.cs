using System;

namespace DraneZo
{
    /// <summary>
    /// Describes group settings other than <see cref="DraneZo.TransparencyGroup"/> or <see cref="DraneZo.LuminosityGroup"/>
    /// </summary>
    /// <example>
    /// <code>
    /// Document doc = new Document();
    /// Page page = doc.Pages.Add();
    /// Group group = new Group(page); <para />
    /// RectangleF boundingBox = new RectangleF(0.0F, 150.0F, 250.0F, 150.0F);
    /// Color green = Color.FromArgb((int)(0.5 * 255), 0, 0xFF, 0); 
    /// Color magenta = Color.FromArgb((int)(0.5 * 255), 0xFF, 0, 0xFF);     
    /// Color blue = Color.FromArgb((int)(0.5 * 255), 0, 0, 0xFF); 
    /// 
    /// Rectangle r3 = new Rectangle(boundingBox.X, boundingBox.Bottom, boundingBox.Width / 1.5F, boundingBox.Height / 1.5F);
    /// r3.GraphInfo.LineWidth = 0;
    /// r3.FillColor = blue;
    /// r3.ShapeOpacity = 1.0;
    /// r3.StrokingColorSpace = new IccProfileColorSpace(doc, "sRGB.icc");
    /// page.Shapes.Add(r3);
    /// Rectangle r4 = new Rectangle(boundingBox.X + boundingBox.Width / 1.5F, boundingBox.Bottom, boundingBox.Width / 1.5F, boundingBox.Height / 1.5F);
    /// r4.GraphInfo.LineWidth = 0;
    /// r4.FillColor = magenta;
    /// r4.ShapeOpacity = 1.0;
    /// r4.StrokingColorSpace = new IccProfileColorSpace(doc, "sRGB.icc");
    /// page.Shapes.Add(r4);
    /// Rectangle r5 = new Rectangle(boundingBox.X + boundingBox.Width / 3.0F, boundingBox.Bottom + boundingBox.Height / 3.0F, boundingBox.Width / 1.5F, boundingBox.Height / 1.5F);
    /// r5.GraphInfo.LineWidth = 0;
    /// r5.FillColor = green;
    /// r5.ShapeOpacity = 1.0;
    /// r5.StrokingColorSpace = new IccProfileColorSpace(doc, "sRGB.icc");
    /// page.Shapes.Add(r5);
    /// doc.Save("DisableKnockout.pdf");
    /// </code>
    /// </example>
    public sealed class Group
    {
        /// <summary>
        /// Initializes a new instance of the Group class.
        /// </summary>
        /// <param name="page">The page which should have a group.</param>
        public Group(Page page)
        {
            // Reuses the page's existing group dictionary if there is one. A new dictionary is
            // created only when none exists; it is attached under a fixed key and given two name
            // entries.
            this.dctGroup = page.hbol.__nf747a68f0c869e8c82cce360().__na9b624672f10599d76ac0727();
            if (this.dctGroup == null)
            {
                this.dctGroup = PdfObjectFactory.eirt((INodeInfo)page.hbol, default(bool?));
                page.hbol.GetParent().SetItem(StringDecoder.cnxq(-1297272392), this.dctGroup);
                this.dctGroup.SetItem(StringDecoder.cnxq(-1297759484), PdfObjectFactory.eirm(StringDecoder.cnxq(-1297272392)));
                this.dctGroup.SetItem(StringDecoder.cnxq(-1297639675), PdfObjectFactory.eirm(StringDecoder.cnxq(-1297231931)));
                // The DeviceRGB default applies only to a newly created group. An existing group
                // keeps whatever color space it already had.
                this.ColorSpace = ColorSpace.DeviceRGB;
            }
        }

        /// <summary>
        /// Gets or sets the color space of the group.
        /// </summary>
        public ColorSpace ColorSpace
        {
            // Only a name entry can be mapped back to a ColorSpace. Any other value, including a
            // lookup that yields null, throws NotImplementedException.
            get
            {
                var obj = this.dctGroup.__n4c1d6aede4ea4afbe74f034e(StringDecoder.cnxq(-1297934616));
                var nameObj = obj as INamedValue;
                if (nameObj != null)
                {
                    return ColorSpaceConverter.bwjc(nameObj.ToString());
                }
                else
                {
                    throw new NotImplementedException();
                }
            }

            set
            {
                var colorSpaceName = ColorSpaceConverter.bwjb(value);
                var nameObj = PdfObjectFactory.eirm(colorSpaceName);
                this.dctGroup.SetItem(StringDecoder.cnxq(-1297934616), nameObj);
            }
        }

        /// <summary>
        /// True only when the entry is a name object. The constructor writes a name under this same
        /// key for every group it creates.
        /// </summary>
        internal bool IsIsolated()
        {
            return this.dctGroup.__n4c1d6aede4ea4afbe74f034e(StringDecoder.cnxq(-1297639675)) is INamedValue;
        }

        /// <summary>
        /// Gets the knockout value of the group.
        /// </summary>
        /// <returns>Knockout value</returns>
        internal ExtendedBoolean GetKnockout()
        {
            // A missing key maps to Undefined. A present key maps to True or False from its
            // boolean value.
            if (this.dctGroup.__n2df2806579443dbb33beeca3(StringDecoder.cnxq(-1297639595)))
            {
                return this.dctGroup.__n4c1d6aede4ea4afbe74f034e(StringDecoder.cnxq(-1297639595)).GetAction().GetIsOn()
                    ? ExtendedBoolean.True : ExtendedBoolean.False;
            }
            else
            {
                return ExtendedBoolean.Undefined;
            }
        }

        /// <summary>
        /// Sets the knockout value of the group.
        /// </summary>
        /// <param name="knockout">Knockout value</param>
        internal void SetKnockout(ExtendedBoolean knockout)
        {
            // Undefined removes the entry instead of writing false. That way a later GetKnockout
            // reports Undefined again, and the three states round-trip.
            if (knockout == ExtendedBoolean.Undefined)
            {
                this.dctGroup.__ndb5b43bdc1ffed4529f544cd(StringDecoder.cnxq(-1297639595));
            }
            else
            {
                var b = knockout == ExtendedBoolean.True;
                this.dctGroup.SetItem(StringDecoder.cnxq(-1297639595), new BooleanObject(b));
            }
        }

        /// <summary>
        /// Every setter writes straight into this dictionary. It is the page's own group object, so
        /// changes appear on the page without any separate commit step.
        /// </summary>
        private readonly IDictionaryNode dctGroup;
    }
}
