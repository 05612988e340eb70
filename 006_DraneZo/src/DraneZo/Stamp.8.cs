/*
 * Places a content object on a page as a stamp. It stores appearance settings (opacity, outline,
 * rotation, zoom, alignment, margins, indents) and turns them into a placement matrix and a block
 * of page-content operators. A subclass supplies GetContentBounds and Put. WriteStampContent takes
 * a page and an XObject name, registers a graphics-state entry through addExtGState, and builds
 * the matrix through GetStampMatrix, getRotationMatrix and getPoint. Three caches are shared
 * state: _extGState, _transformedMatrix and _transformedBBox. Each is cleared by the setters that
 * change what it was built from, so a new property that feeds one of them must clear it too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo.Internal;
using DraneZo.Engine.IO;
using DraneZo.Engine.Data;
using DraneZo.Operators;

namespace DraneZo
{
    /// <summary>
    /// Abstract stamp representation.
    /// </summary>
    public abstract class Stamp
    {
        /// <summary>
        /// When true, the stamp's operators go to the writer's background list instead of being
        /// added to the page's operators. The page content is then not wrapped in a GSave/GRestore
        /// pair.
        /// </summary>
        private bool _background;

        /// <summary>
        /// Held in degrees. RotateAngle normalizes it into the range [0, 360).
        /// </summary>
        private double _rotateAngle = 0.0;
        /// <summary>
        /// Both indents are used only when the matching alignment is None; otherwise the margins
        /// decide the position.
        /// </summary>
        private double _xIndent = 0.0;
        private double _yIndent = 0.0;
        /// <summary>
        /// When it has a value, WriteStampContent writes it as the MCID of the Artifact
        /// marked-content sequence; otherwise the sequence carries no properties.
        /// </summary>
        protected int? _mcid;
        protected internal HorizontalAlignment _horizontalAlignment;
        protected internal VerticalAlignment _verticalAlignment;
        /// <summary>
        /// The four margins are read only by the Left/Center/Right and Bottom/Center/Top alignment
        /// cases in getPoint.
        /// </summary>
        private double _leftMargin = 0.0;
        private double _rightMargin = 0.0;
        private double _bottomMargin = 0.0;
        private double _topMargin = 0.0;

        /// <summary>
        /// Written as "ca" (fill opacity) in the ExtGState dictionary, while _outlineOpacity
        /// becomes "CA" and _outlineWidth becomes "LW".
        /// </summary>
        private double _opacity = 1.0;
        private double _outlineOpacity = 1.0;
        private double _outlineWidth = 1.0;

        /// <summary>
        /// Multipliers applied to the content bounds by getScaleMatrix, Width and Height.
        /// </summary>
        private double _zoomX = 1.0;
        private double _zoomY = 1.0;

        /// <summary>
        /// The document from the last AttachDocument call, kept so the next attach can tell whether
        /// cached resources still belong to the same page tree.
        /// </summary>
        private Document _document;

        public bool Background
        {
            get { return _background; }
            set { _background = value; }
        }

        public double Opacity
        {
            get { return _opacity; }
            set
            {
                // Clamps into [0, 1], so 1.5 is stored as 1.0 and -0.2 as 0.0. Clearing _extGState
                // makes the next addExtGState build a new object with the new value.
                _opacity = value;
                if (_opacity < 0.0) _opacity = 0.0;
                else if (_opacity > 1.0) _opacity = 1.0;
                _extGState = null;
            }
        }

        public double OutlineOpacity
        {
            get { return _outlineOpacity; }
            set
            {
                _outlineOpacity = value;
                if (_outlineOpacity < 0.0) _outlineOpacity = 0.0;
                else if (_outlineOpacity > 1.0) _outlineOpacity = 1.0;
                _extGState = null;
            }
        }

        public double OutlineWidth
        {
            get { return _outlineWidth; }
            set
            {
                _outlineWidth = value;
                // Only a lower bound is kept: negative widths become 0, and there is no upper
                // limit.
                if (_outlineWidth < 0.0) _outlineWidth = 0.0;
                _extGState = null;
            }
        }

        public Rotation Rotate
        {
            get
            {
                Rotation result = Rotation.None;

                // Uses exact comparison, so an angle such as 45 reads as None even though the
                // stamp is still drawn rotated by 45 degrees.
                if (RotateAngle == 90.0) result = Rotation.on90;
                else if (RotateAngle == 180.0) result = Rotation.on180;
                else if (RotateAngle == 270.0) result = Rotation.on270;

                return result;
            }
            set
            {
                // Enum values not listed here leave the angle unchanged. Both caches are cleared
                // in every case.
                switch (value)
                {
                    case Rotation.on90:
                        _rotateAngle = 90.0;
                        break;
                    case Rotation.on180:
                        _rotateAngle = 180.0;
                        break;
                    case Rotation.on270:
                        _rotateAngle = 270.0;
                        break;
                    case Rotation.None:
                        _rotateAngle = 0.0;
                        break;
                }

                _transformedMatrix = null;
                _transformedBBox = null;
            }
        }

        public virtual double XIndent
        {
            get { return _xIndent; }
            set { _xIndent = value; }
        }

        public virtual double YIndent
        {
            get { return _yIndent; }
            set { _yIndent = value; }
        }

        /// <summary>
        /// Stamp's Horizontal alignment.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            get { return _horizontalAlignment; }
            set { _horizontalAlignment = value; }
        }

        /// <summary>
        /// Stamp's vertical alignment.
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get { return _verticalAlignment; }
            set { _verticalAlignment = value; }
        }

        /// <summary>
        /// Stamp's left margin.
        /// </summary>
        public double LeftMargin
        {
            get { return _leftMargin; }
            set { _leftMargin = value; }
        }

        /// <summary>
        /// Stamp's right margin.
        /// </summary>
        public double RightMargin
        {
            get { return _rightMargin; }
            set { _rightMargin = value; }
        }

        /// <summary>
        /// Bottom margin.
        /// </summary>
        public double BottomMargin
        {
            get { return _bottomMargin; }
            set { _bottomMargin = value; }
        }

        /// <summary>
        /// Top margin.
        /// </summary>
        public double TopMargin
        {
            get { return _topMargin; }
            set { _topMargin = value; }
        }

        /// <summary>
        /// Stamp's zoom.
        /// </summary>
        public double ZoomX
        {
            get { return _zoomX; }
            set
            {
                _zoomX = value;
                _transformedBBox = null;
            }
        }

        public virtual double Width
        {
            // Width is the content width times ZoomX. The setter inverts this: with a content
            // width of 200, setting Width to 100 gives ZoomX 0.5.
            get { return GetContentBounds().Width * ZoomX; }
            set { ZoomX = value / GetContentBounds().Width; }
        }

        public virtual double Height
        {
            get { return GetContentBounds().Height * ZoomY; }
            set { ZoomY = value / GetContentBounds().Height; }
        }

        public double ZoomY
        {
            get { return _zoomY; }
            set
            {
                _zoomY = value;
                _transformedBBox = null;
            }
        }

        /// <summary>
        /// The getter returns only ZoomX, so after ZoomY is set on its own, Zoom does not reflect
        /// it.
        /// </summary>
        public double Zoom
        {
            get { return _zoomX; }
            set
            {
                _zoomX = value;
                _zoomY = value;
                _transformedBBox = null;
            }
        }

        public double RotateAngle
        {
            // Normalized on read as well, so the Rotate setter's raw values still come back in [0,
            // 360).
            get { return NormalizeAngle(_rotateAngle); }
            set
            {
                _rotateAngle = NormalizeAngle(value);
                _transformedMatrix = null;
                _transformedBBox = null;
            }
        }

        private double NormalizeAngle(double angle)
        {
            // Keeps the fractional part of a turn. For example, -90 gives -0.25, then 0.75, then
            // 270; 450 gives 1.25, then 0.25, then 90; 360 gives 0.
            angle /= 360.0;
            angle -= Math.Floor(angle);
            return angle * 360;
        }

        internal void AttachDocument(Document document)
        {
            // Properties are reset only on a re-attach where the previous document has no
            // pdfDocument, or its page tree object is a different instance from the new one's. A
            // first attach, or one to the same page tree, keeps the cached ExtGState object.
            if (_document != null && (_document.pdfDocument == null || !ReferenceEquals(document.pdfDocument.GetCatalog().GetPages(), _document.pdfDocument.GetCatalog().GetPages())))
                _resetProperties();
            _document = document;
        }

        /// <summary>
        /// The base class resets only the ExtGState object; overrides can clear more per-document
        /// state.
        /// </summary>
        internal virtual void _resetProperties()
        {
            _extGState = null;
        }

        /// <summary>
        /// Method to find a suitable/compatible resource dictionary to insert a Stamp.
        /// </summary>
        /// <param name="parent">Dictionary to search.</param>
        /// <returns>Suitable/compatible resource dictionary or null.</returns>
        internal IAttributeMap3 FindInheritedResources(IAttributeMap3 parent)
        {
            IAttributeMap3 resource = null;

            // Walks up the parent chain from the given dictionary. It returns the first resource
            // dictionary found, or null when the chain ends without one.
            for (; parent != null; parent = parent[MutableObject.PARENT_KEY].GetStreamData())
            {
                if (parent.Contains(MutableObject.BASE_RESOURCE_KEY))
                {
                    resource = parent[MutableObject.BASE_RESOURCE_KEY].GetStreamData();
                    break;
                }
                if (!parent.Contains(MutableObject.PARENT_KEY))
                    break;
            }

            return resource;
        }

        internal IAttributeMap3 GetExtGStateDictionary(Page page)
        {
            // The page's own resource dictionary takes precedence, then an inherited one. If
            // neither exists, an empty dictionary is added to the page so later entries land on
            // it.
            IAttributeMap3 cr = page.EngineObject.GetObject() as IAttributeMap3;

            IAttributeMap3 resource = null;
            if (cr.Contains(MutableObject.BASE_RESOURCE_KEY))
                resource = cr[MutableObject.BASE_RESOURCE_KEY].GetStreamData();
            else
                resource = FindInheritedResources(cr);

            if (resource == null)
            {
                CosObjectStore newResource = new CosObjectStore(page.EngineObject);
                cr.Add(MutableObject.BASE_RESOURCE_KEY, newResource);
                resource = newResource;
            }

            return resource;
        }

        /// <summary>
        /// A single indirect ExtGState built by addExtGState and reused on every page this stamp is
        /// put on, until it is cleared.
        /// </summary>
        private IListNode _extGState = null;

        protected internal string addExtGState(Page page)
        {
            IAttributeMap3 compatibleRes = GetExtGStateDictionary(page);
            if (!compatibleRes.Contains(MutableObject.EXTGSTATE_KEY))
            {
                CosObjectStore defGS = new CosObjectStore(page.EngineObject);
                compatibleRes.Add(MutableObject.EXTGSTATE_KEY, defGS);
            }
            IAttributeMap3 defaultGsDict = compatibleRes[MutableObject.EXTGSTATE_KEY].GetStreamData();

            string key = string.Empty;
            int id = 0;
            IAttributeMap3 res;
            // Reuses an entry whose dictionary has exactly the keys ca, CA and LW, an indirect ca,
            // and values equal to the current settings. Its name is returned without adding
            // anything.
            foreach (string k in defaultGsDict.GetKeys())
            {
                res = defaultGsDict[k].GetStreamData();
                if (res != null && res.GetKeys().Count == 3)
                {
                    if (res.Contains("ca") && res.Contains("CA") && res.Contains("LW"))
                    {
                        IPdfObject o1 = res["ca"];
                        IPdfObject o2 = res["CA"];
                        IPdfObject o3 = res["LW"];
                        if (o1.IsIndirect() && o1.GetValue().ToDouble() == Opacity && o2.GetValue().ToDouble() == OutlineOpacity && o3.GetValue().ToDouble() == OutlineWidth)
                        {
                            key = k;
                            return key;
                        }
                    }
                }
            }

            // Picks the first unused name in sequence: if GS0 and GS1 exist, the key becomes GS2.
            while (defaultGsDict.Contains((key = ("GS" + id.ToString()))))
                id++;

            // One indirect object is created per stamp and added on every page the stamp is put
            // on. It keeps the values it was created with until _resetProperties or a change of
            // Opacity, OutlineOpacity or OutlineWidth clears it.
            if (_extGState == null)
            {
                IKeyedSource pdf = page.EngineObject;
                CosObjectStore d = new CosObjectStore(pdf);
                d.Add("LW", new CosNumberObject(OutlineWidth));
                d.Add("CA", new CosNumberObject(OutlineOpacity));
                d.Add("ca", new CosNumberObject(Opacity));
                _extGState = PdfDateConverter.CreateIndirectObject(pdf, pdf.getKey().getLiteral(), 0, d);
            }

            // The same indirect object can be registered under different names on different pages,
            // depending on what each page's ExtGState dictionary already holds.
            defaultGsDict.Add(key, _extGState);
            return key;
        }

        internal virtual Matrix GetStampMatrix(Page page)
        {
            // The matrices are composed in this order: scale, rotation with normalization to the
            // origin, translation to the aligned point, then the inverse page rotation. getPoint
            // measures the stamp using the same scale and rotation matrices, so the two must stay
            // consistent.
            Matrix alignMatrix = getRotationMatrix();
            GetContentBounds();
            Point p = getPoint(page);

            Matrix translateMatrix = new Matrix(1, 0, 0, 1, p.X, p.Y);
            Matrix scaleMatrix = getScaleMatrix();
            Matrix matrixRotation = getPageRotationMatrix(page).Reverse();

            return GetIdentityMatrix().Multiply(scaleMatrix).Multiply(alignMatrix).Multiply(translateMatrix).Multiply(matrixRotation);
        }

        /// <summary>
        /// Calculates a normalization matrix to position the stamp BBox's llx,lly to (0, 0) point 
        /// </summary>
        internal virtual Matrix getRotationMatrix()
        {
            if (_transformedMatrix == null)
            {
                // Built once and rebuilt only after Rotate or RotateAngle clears it. Zoom does not
                // affect this matrix.
                _transformedMatrix = Matrix.Rotation((Math.PI * RotateAngle) / 180.0);
                Rectangle rbbox = _transformedMatrix.Transform(GetContentBounds());
                // Shifts by the rotated box's lower-left corner so the rotated content starts at
                // (0, 0). For example, if that corner is at (-50, 0), E grows by 50.
                _transformedMatrix.E -= rbbox.LLX;
                _transformedMatrix.F -= rbbox.LLY;
            }
            return _transformedMatrix;
        }

        protected internal virtual Matrix getPageRotationMatrix(Page page)
        {
            return page.RotationMatrix;
        }

        protected internal virtual Matrix getScaleMatrix()
        {
            return new Matrix(ZoomX, 0, 0, ZoomY, 0, 0);
        }

        internal virtual Matrix GetIdentityMatrix()
        {
            return new Matrix();
        }

        /// <summary>
        /// Method to put stamp to some Page.
        /// </summary>
        /// <param name="page">Page to put stamp to.</param>
        public abstract void Put(Page page);

        /// <summary>
        /// Get stamp's BBox.
        /// </summary>
        /// <returns>Rectangle with BBox values</returns>
        internal abstract Rectangle GetContentBounds();

        private Matrix _transformedMatrix = null;
        private Rectangle _transformedBBox = null;

        protected internal Point getPoint(Page page)
        {
            // The page rectangle is taken in the rotated page space, so alignment uses the page's
            // rotated width and height.
            Rectangle pageRect = getPageRotationMatrix(page).Transform(page.Rect);

            if (_transformedBBox == null)
            {
                // Takes the four corners of the scaled bounds, from (0,0) to (w,h), through the
                // rotation matrix and keeps their min/max. The result is the box the stamp
                // occupies after scaling and rotating.
                Rectangle tempBox = getScaleMatrix().Transform(GetContentBounds());

                double minx = 0;
                double maxx = 0;
                double miny = 0;
                double maxy = 0;

                bool f = true;
                Matrix t = getRotationMatrix();
                Point p;
                foreach (double x in new double[] { 0, tempBox.Width })
                {
                    foreach (double y in new double[] { 0, tempBox.Height })
                    {
                        p = new Point(x, y);
                        p = t.Transform(p);
                        if (f)
                        {
                            minx = maxx = p.X;
                            miny = maxy = p.Y;
                            f = false;
                        }
                        else
                        {
                            minx = Math.Min(minx, p.X);
                            maxx = Math.Max(maxx, p.X);
                            miny = Math.Min(miny, p.Y);
                            maxy = Math.Max(maxy, p.Y);
                        }
                    }
                }
                // Cached until a zoom or rotation setter clears it. Alignment and margins are not
                // cached, so they are re-read on each call.
                _transformedBBox = new Rectangle(minx, miny, maxx, maxy, true);
            }
            double xIndent = 0.0;
            double yIndent = 0.0;
            switch (HorizontalAlignment)
            {
                case HorizontalAlignment.None:
                    xIndent = XIndent;
                    break;

                case HorizontalAlignment.Left:
                    xIndent = LeftMargin;
                    break;

                case HorizontalAlignment.Center:
                    // Centers the box between the margins. For example, with a page width of 600,
                    // box width 100, left margin 20 and right margin 40: 20 + (600 - 100 - 60) / 2
                    // = 240.
                    xIndent = LeftMargin + (pageRect.Width - _transformedBBox.Width - LeftMargin - RightMargin) / 2.0;
                    break;

                case HorizontalAlignment.Right:
                    xIndent = pageRect.Width - _transformedBBox.Width - RightMargin;
                    break;
            }

            switch (VerticalAlignment)
            {
                case VerticalAlignment.None:
                    yIndent = YIndent;
                    break;

                case VerticalAlignment.Bottom:
                    yIndent = BottomMargin;
                    break;

                case VerticalAlignment.Center:
                    // For example, with a page height of 800, box height 100, bottom margin 10 and
                    // top margin 30: 10 + (800 - 100 - 40) / 2 = 340.
                    yIndent = BottomMargin + (pageRect.Height - _transformedBBox.Height - TopMargin - BottomMargin) / 2.0;
                    break;

                case VerticalAlignment.Top:
                    yIndent = pageRect.Height - _transformedBBox.Height - TopMargin;
                    break;
            }

            // Subtracting the box's LLX/LLY makes the transformed box's lower-left corner land
            // exactly at the page corner plus the indent.
            return new Point(pageRect.LLX + xIndent - _transformedBBox.LLX, pageRect.LLY + yIndent - _transformedBBox.LLY);
        }

        internal virtual void WriteStampContent(Page page, string name, double xOffset, double yOffset)
        {
            PageContentWriter ts = page.GetContentWriter();
            if (!Background)
            {
                // For a foreground stamp, the writer's operators are bracketed once with GSave at
                // the background end and GRestore appended. After that, an existing GSave stops
                // the bracketing from being repeated.
                if (!existGSOP(page))
                {
                    ts.backgroundOperators(new GSave());
                    ts.addOperators(new GRestore());
                }
            }
            // The operator block runs BDC Artifact, GSave, gs, cm, Do, GRestore, EMC, so the
            // stamp's graphics state is isolated and the stamp is marked as an artifact.
            System.Collections.Generic.List<DraneZo.Operators.Operator> content = new System.Collections.Generic.List<DraneZo.Operators.Operator>();
            if (_mcid != null)
            {
                var pdfService = page.Resources.GetEngineResources();
                var props = PdfDateConverter.CreateKeyOnlyDictionary(pdfService);
                props.Set("MCID", new CosNumberObject(_mcid.Value));
                content.Add(new BDC(MarkTag.Artifact, props));
            }
            else
                content.Add(new BDC(MarkTag.Artifact));

            content.Add(new GSave());
            content.Add(new GS(addExtGState(page)));

            Matrix m = GetStampMatrix(page);
            // Offsets within 0.001 of zero add no translation. For example, offsets of (0.0005, 0)
            // leave the matrix unchanged.
            if (!FloatComparer.AreClose(xOffset, 0, 0.001) || !FloatComparer.AreClose(yOffset, 0, 0.001))
            {
                m = m.Multiply(new Matrix(1, 0, 0, 1, xOffset, yOffset));
            }

            content.Add(new ConcatenateMatrix(m));
            content.Add(new Do(name));
            content.Add(new GRestore());
            content.Add(new EMC());
            if (Background)
            {
                ts.backgroundOperators(content);
            }
            else
            {
                ts.addOperators(content);
            }

            // Writes the accumulated operators back only after both lists have been updated.
            ts.saveOperators();
        }

        private int stampId = 0;
        public void setStampId(int value)
        {
            // The value 0 is reserved to mean "no ID": WriteStampId then writes a null ID entry.
            if (value <= 0)
                throw new Exception("PdfFileStamp: The ID should be great than 0");

            stampId = value;
        }

        public int getStampId()
        {
            return stampId;
        }

        internal void WriteStampId(IPdfObject obj)
        {
            IAttributeMap3 dict = null;

            // A string object is cloned first, and its underlying object is used from then on.
            if (obj.IsString())
                obj = obj.Clone().GetObject();
            if (obj.IsArray())
                dict = obj.GetStreamData();
            if (obj.IsStream())
                dict = obj.GetArray();

            // The default stampId of 0 leads to an explicit null ID rather than no entry.
            if (getStampId() > 0)
            {
                dict.Add(Dictionary.KeyType.ID, new CosNumberObject(getStampId()));
            }
            else
            {
                dict.Add(Dictionary.KeyType.ID, new PdfNull());
            }
        }

        // Check our node has GSave Operator exist
        private bool existGSOP(Page page)
        {
            PageContentWriter ts = page.GetContentWriter();
            // Any GSave anywhere in the writer's operators counts, including one that was not
            // added by a stamp.
            for (int i = 0; i < ts.getOperators().Count; i++)
            {
                if (ts.getOperators()[i] is DraneZo.Operators.GSave)
                    return true;
            }

            return false;
        }
    }
}
