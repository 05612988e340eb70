/*
 * Holds the sections of one header/footer line from left to right. Each added section widens the
 * line by its width and raises the height and baseline height to the largest seen, so every
 * section shares one baseline. Render draws each section at that baseline below the line top,
 * moving x forward by each section's width.
 */
using System.Collections;
using System.Drawing;

using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.PdfFD
{
    internal class HFLine
    {
        private ArrayList hfSections;
        internal float Height = 0.0f;
        internal float Width = 0.0f;
        internal float BaselineHeight = 0.0f;

        public HFLine()
        {
            hfSections = new ArrayList();
        }

        public void AddHFSection(HFSection hfSection)
        {
            hfSections.Add(hfSection);
            Width += hfSection.Width;
            if (Height < hfSection.Height)
            {
                Height = hfSection.Height;
            }
            if (BaselineHeight < hfSection.BaselineHeight)
            {
                BaselineHeight = hfSection.BaselineHeight;
            }
        }

        internal bool HasSections
        {
            get
            {
                return hfSections.Count > 0;
            }
        }

        internal ArrayList Sections
        {
            get { return hfSections; }
        }

        public void Render(GarmenixCanvas page, PointF origin)
        {
            float x = origin.X;
            float y = 0;

            foreach (HFSection hfSection in hfSections)
            {
                // The same y for every section: the line top plus the tallest ascent.
                y = origin.Y + BaselineHeight;
                hfSection.Render(page, new PointF(x, y));
                x += hfSection.Width;
            }
        }

    }
}
