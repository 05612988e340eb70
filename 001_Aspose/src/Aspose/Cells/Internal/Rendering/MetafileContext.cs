using Aspose.Cells.Internal.Porting;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Collections;

namespace Aspose.Cells.Internal.Rendering
{
    // Maintains the state of an EMF or WMF file as it is rendered
    internal class MetafileContext
    {
        [CXXRawPointerMember]
        readonly EmfMetafile mMetafile;

        GdiDC mDC;
        readonly Stack mDCStack;
        readonly GdiObjectCollection mGdiObjects;
        readonly Hashtable mGdiPlusObjects;
        System.Drawing.RectangleF mViewportRect;
        System.Drawing.PointF mCurrentPosition;
        PartialsData mPartialsData = null;

        // Initializes a new instance of the MetafileContext class for the specified EMF or WMF metafile
        internal MetafileContext(EmfMetafile metafile)
        {
            // Initialize internal data
            mMetafile = metafile;
            mDC = new GdiDC(this);

            mViewportRect = GdiConst.DefaultMetafileBounds;
            
            mDCStack = new Stack();

            if (mMetafile.IsEmfAny)
            {
                mGdiObjects = new GdiObjectCollection(true);
                CreateGdiStockObjects();

                mGdiPlusObjects = new Hashtable();
            }
            else
            {
                mGdiPlusObjects = null;

                mGdiObjects = new GdiObjectCollection(false);
                CreateGdiWmfObjects();
            }
        }

        // Saves the current DC to the device-context stack
        internal void PushDC()
        {
            // Save the current viewport rectange to a stack
            mDCStack.Push(mViewportRect);

            // Create a new viewport rectangle while leaving the current rectangle unchanged
            mViewportRect = new System.Drawing.RectangleF(mViewportRect.X, mViewportRect.Y,
                mViewportRect.Width, mViewportRect.Height);

            // Save the current device context to a stack
            mDCStack.Push(mDC);

            // Duplicate the current device context and make it the active one
            mDC = mDC.Clone();
        }

        // Removes the next DC on the device-context stack
        internal void PopDC()
        {
            // Revert back to the device context at the top of the DC stack
            mDC = (GdiDC)mDCStack.Pop();

            // Revert back to the viewport rectangle at the top of the VR stack
            mViewportRect = (System.Drawing.RectangleF)mDCStack.Pop();
        }

        // Sets the x-coordinate and y-coordinate of the mViewportRect to the specified values
        internal void SetViewportLocation(System.Drawing.PointF value)
        {
            mViewportRect.Location = value;
        }

        // Sets the width and height of the viewport rectangle
        internal void SetViewportSize(SizeF value)
        {
            mViewportRect.Size = value;
        }

        // Gets the EMF or WMF file referenced by the specified InMetafile object
        internal EmfMetafile Metafile
        {
            get { return mMetafile; }
        }

        // Gets a representation of the device context referenced by the MetafileContext object
        internal GdiDC DC
        {
            get { return mDC; }
            set { mDC = value; }
        }

        // Gets or sets the viewport rectangle
        internal RectangleF ViewportRect
        {
            get { return mViewportRect; }
            set { mViewportRect = value; }
        }

        // Gets or sets the position where text is to be drawn
        internal System.Drawing.PointF CurrentPosition
        {
            get { return mCurrentPosition; }
            set { mCurrentPosition = value; }
        }

        // Gets the GDI objects for metafiles
        internal GdiObjectCollection GdiObjects { get { return mGdiObjects; } }
        
        // Gets the GDI+ objects for EMF and EMF+ metafiles
        internal Hashtable GdiPlusObjects { get { return mGdiPlusObjects; } }
        
        // Gets or sets the partial data of the current path of device context
        internal PartialsData PartialsData { get { return mPartialsData; } set { mPartialsData = value; } }

        // Appends a brush to the end of the mGdiObjects collection
        private void AddStockBrush(Color color)
        {
            LogBrush temp = new LogBrush();
            // Transparent
            if (color.IsEmpty) temp.Style = GdiBrushStyle.Null;
            else temp.ForeColor = color;
            mGdiObjects.Add(temp);
        }

        // Appends a pen to the end of the mGdiObjects collection
        private void AddStockPen(System.Drawing.Color color)
        {
            LogPen temp = new LogPen();
            // Transparent
            if (color.IsEmpty) temp.Style = GdiPenStyle.Null;
            // Other colors
            else temp.Color = color;
            mGdiObjects.Add(temp);
        }

        // Appends a font to the end of the mGdiObjects collection
        private void AddStockFont(string faceName)
        {
            LogFont temp = new LogFont();
            temp.FaceName = faceName;
            mGdiObjects.Add(temp);
        }

        // Appends a current object to the end of the mGdiObjects collection
        private void AddStockCurrentObject()
        {
            LogCurrent temp = new LogCurrent();
            mGdiObjects.Add(temp);
        }

        // Appends all the default GDI objects to the end of the mGdiObjects collection
        private void CreateGdiStockObjects()
        {
            AddStockBrush(Color.White);
            AddStockBrush(Color.FromArgb(192, 192, 192));
            AddStockBrush(Color.FromArgb(128, 128, 128));
            AddStockBrush(Color.FromArgb(64, 64, 64));
            AddStockBrush(Color.Black);
            AddStockBrush(Color.Empty);

            AddStockPen(Color.White);
            AddStockPen(Color.Black);
            AddStockPen(Color.Empty);
            AddStockPen(Color.Empty);

            AddStockFont("MS Sans Serif");
            AddStockFont("Courier");
            AddStockFont("MS Sans Serif");
            AddStockFont("Tahoma");
            AddStockFont("MS Sans Serif");
            
            mGdiObjects.Add(new LogPalette());

            AddStockFont("MS Sans Serif"); // Message
            AddStockFont("MS Sans Serif"); // Caption

            // We defer the loading of the current pen and brush until we're
            // dealing with EMF+ records
            AddStockCurrentObject();
            AddStockCurrentObject();
        }
        
        // Appends empty entries to the mGdiObjects collection, reserving addressable places
        private void CreateGdiWmfObjects()
        {
            for (uint i = 0; i < mMetafile.ObjectCount; i++)
                mGdiObjects.Add(null);
        }
    }
}
