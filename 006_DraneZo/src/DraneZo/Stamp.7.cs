/*
 * Places a stamp's content on a PDF page and writes the drawing operators for it. Subclasses
 * supply the unscaled content box and Put. This base class turns zoom, rotation, alignment and
 * margins into one transform matrix. Placement data runs from GetContentBox through getScaleMatrix
 * and GetRotationMatrix into a bounding box in getPoint. getPoint aligns that box inside the page
 * rectangle, and GetTransformMatrix chains the result. DrawXObject emits the matrix together with
 * a graphics-state name from addExtGState. Three lazily built caches are shared across calls: the
 * rotation matrix, the bounding box and the graphics-state object. Each is cleared by the setters
 * that change its inputs.
 */
using System;
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo
{
    /// <summary>
    /// Base stamp class for adding 2d images to pdf page.
    /// </summary>
    public abstract class Stamp
    {
        /// <summary>
        /// Indicates if stamp should be placed behing or above page context.
        /// </summary>
        private bool _background;

        /// <summary>
        /// Rotation angle in degrees.
        /// </summary>
        private double _rotateAngle;

        /// <summary>
        /// Indents from left border of page to stamp.
        /// </summary>
        private double _xIndent;

        /// <summary>
        /// Indents from bottom border of page to stamp.
        /// </summary>
        private double _yIndent;

        /// <summary>
        /// Horizontal alignment.
        /// </summary>
        protected internal HorizontalAlignment _horizontalAlignment;

        /// <summary>
        /// Vertical alignment.
        /// </summary>
        protected internal VerticalAlignment _verticalAlignment;

        /// <summary>
        /// Left margin.
        /// </summary>
        private double _leftMargin;

        /// <summary>
        /// Right margin.
        /// </summary>
        private double _rightMargin;

        /// <summary>
        /// Bottom margin.
        /// </summary>
        private double _bottomMargin;

        /// <summary>
        /// Top margin.
        /// </summary>
        private double _topMargin;

        /// <summary>
        /// Zoom factor for X axis.
        /// </summary>
        private double _zoomX = 1.0;

        /// <summary>
        /// Zoom factor for Y axis.
        /// </summary>
        private double _zoomY = 1.0;

        /// <summary>
        /// Opacity
        /// </summary>
        private double _opacity = 1.0;

        /// <summary>
        /// Opacity of stamp outline.
        /// </summary>
        private double _outlineOpacity = 1.0;

        /// <summary>
        /// Stroke width of stamp outline.
        /// </summary>
        private double _outlineWidth = 1.0;

        /// <summary>
        /// Cached result of GetRotationMatrix.
        /// </summary>
        private Matrix _rotationMatrix;

        /// <summary>
        /// Cached bounding box of the rotated stamp.
        /// </summary>
        private Rectangle _boundingBox;

        /// <summary>
        /// Cached Document.
        /// </summary>
        private Document __m_Document;

        /// <summary>
        /// Stays 0 until setStampId stores a positive value. AddStampIdAttribute treats 0 as no
        /// identifier and writes a null ATID.
        /// </summary>
        private int _stampId;
        /// <summary>
        /// When this has a value, DrawXObject puts it under MCID in the properties passed to BDC.
        /// When it is null, BDC gets only the Artifact tag.
        /// </summary>
        protected System.Nullable<int> _mcid = null;

        public abstract void Put(Page page);

        /// <summary>
        /// Unscaled, unrotated content box that Width, Height, GetRotationMatrix and the bounding
        /// box in getPoint all derive from. Nothing here clears the cached rotation matrix or
        /// bounding box when this box changes.
        /// </summary>
        internal abstract Rectangle GetContentBox();

        /// <summary>
        /// When true, DrawXObject skips the GSave check. It passes its operators to the same writer
        /// call used for the GSave wrapper, not the one used for GRestore.
        /// </summary>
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
                // The value is stored and then clamped to 0..1, so 1.5 becomes 1.0 and -0.2
                // becomes 0.0. Dropping _formXObj makes addExtGState build a new state object,
                // because the cached one holds the old CA value.
                _opacity = value;
                if (_opacity < 0.0)
                    _opacity = 0.0;
                if (_opacity > 1.0)
                    _opacity = 1.0;
                _formXObj = null;
            }
        }

        public double OutlineOpacity
        {
            get { return _outlineOpacity; }
            set
            {
                // Clamped exactly like Opacity. The cached state object is dropped because its ca
                // entry holds this value.
                _outlineOpacity = value;
                if (_outlineOpacity < 0.0)
                    _outlineOpacity = 0.0;
                if (_outlineOpacity > 1.0)
                    _outlineOpacity = 1.0;
                _formXObj = null;
            }
        }

        public double OutlineWidth
        {
            get { return _outlineWidth; }
            set
            {
                // Only the lower bound is enforced: -3 becomes 0, while any large width is kept.
                // The cached state object is dropped because its LW entry holds this value.
                _outlineWidth = value;
                if (_outlineWidth < 0.0)
                    _outlineWidth = 0.0;
                _formXObj = null;
            }
        }

        public Rotation Rotate
        {
            get
            {
                // Any normalized angle other than exactly 90, 180 or 270, such as 45 or 89.999,
                // reports None. None therefore does not guarantee an angle of 0.
                Rotation res = Rotation.None;

                if( this.RotateAngle == 90.0 ) res = Rotation.on90;
                else if (this.RotateAngle == 180.0) res = Rotation.on180;
                else if (this.RotateAngle == 270.0) res = Rotation.on270;

                return res;
            }
            set
            {
                // A value outside the four cases leaves the angle unchanged, but both caches below
                // are still cleared.
                switch (value)
                {
                    case Rotation.None: _rotateAngle = 0.0; break;
                    case Rotation.on90: _rotateAngle = 90.0; break;
                    case Rotation.on180: _rotateAngle = 180.0; break;
                    case Rotation.on270: _rotateAngle = 270.0; break;
                }
                // The rotation matrix and bounding box both depend on the angle, so they are
                // cleared here. GetRotationMatrix and getPoint rebuild them on next use.
                _rotationMatrix = null;
                _boundingBox = null;
            }
        }

        /// <summary>
        /// Gets or sets indents from left page border.
        /// </summary>
        public virtual double XIndent
        {
            // getPoint reads this only when HorizontalAlignment is None. Every other alignment
            // derives the offset from the margins.
            get { return _xIndent; }
            set { _xIndent = value; }
        }

        /// <summary>
        /// Indents from bottom page border.
        /// </summary>
        public virtual double YIndent
        {
            // getPoint reads this only when VerticalAlignment is None. Every other alignment
            // derives the offset from the margins.
            get { return _yIndent; }
            set { _yIndent = value; }
        }

        /// <summary>
        /// HorizontalAlignment.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            get { return _horizontalAlignment; }
            set { _horizontalAlignment = value; }
        }

        /// <summary>
        /// VerticalAlignment.
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get { return _verticalAlignment; }
            set { _verticalAlignment = value; }
        }

        /// <summary>
        /// Left margin.
        /// </summary>
        public double LeftMargin
        {
            // Used by the Left and Center horizontal alignments. Margins clear no cache, because
            // getPoint recomputes the alignment on every call.
            get { return _leftMargin; }
            set { _leftMargin = value; }
        }

        /// <summary>
        /// Right margin.
        /// </summary>
        public double RightMargin
        {
            // Used by the Center and Right horizontal alignments.
            get { return _rightMargin; }
            set { _rightMargin = value; }
        }

        /// <summary>
        /// Bottom margin.
        /// </summary>
        public double BottomMargin
        {
            // Used by the Bottom and Center vertical alignments.
            get { return _bottomMargin; }
            set { _bottomMargin = value; }
        }

        /// <summary>
        /// Top margin.
        /// </summary>
        public double TopMargin
        {
            // Used by the Center and Top vertical alignments.
            get { return _topMargin; }
            set { _topMargin = value; }
        }

        public double ZoomX
        {
            get { return _zoomX; }
            set
            {
                // Only the bounding box is cleared. The rotation matrix is built from the unscaled
                // content box, so it stays valid when the zoom changes.
                _zoomX = value;
                _boundingBox = null;
            }
        }

        public virtual double Width
        {
            // Scaled width: a content box 200 wide at ZoomX 0.5 gives 100.
            get { return (GetContentBox().Width) * ZoomX; }
            // Solves for the zoom instead of storing a width. Setting 300 on a 200-wide box gives
            // ZoomX 1.5, and the ZoomX setter also clears the bounding box.
            set { ZoomX = value / GetContentBox().Width; }
        }

        public virtual double Height
        {
            get { return (GetContentBox().Height) * ZoomY; }
            set { ZoomY = value / GetContentBox().Height; }
        }

        public double ZoomY
        {
            get { return _zoomY; }
            set
            {
                _zoomY = value;
                _boundingBox = null;
            }
        }

        /// <summary>
        /// Sets both zoom factors.
        /// </summary>
        public double Zoom
        {
            // Reports only the X factor, so it can differ from ZoomY after ZoomY is set on its
            // own.
            get { return _zoomX; }
            set
            {
                // The fields are written directly instead of through the ZoomX and ZoomY setters,
                // so this setter clears the bounding box itself.
                _zoomX = value;
                _zoomY = value;
                _boundingBox = null;
            }
        }

        public double RotateAngle
        {
            // Always in [0, 360): 450 reads back as 90 and -90 as 270.
            get { return NormalizeAngle(_rotateAngle); }
            set
            {
                _rotateAngle = NormalizeAngle(value);
                _rotationMatrix = null;
                _boundingBox = null;
            }
        }

        /// <summary>
        /// Returns top-left point of scale rectangle.
        /// </summary>
        protected internal Point getPoint(Page page)
        {
            // dx and dy stay 0 for any alignment value the switches below do not list.
            double dx = 0L;
            double dy = 0L;
            // Uses the page rectangle as seen through the page rotation matrix, so alignment works
            // with the width and height of that frame.
            Rectangle rect = getPageRotationMatrix(page).Transform(page.Rect);

            if (_boundingBox == null)
            {
                // The bounding box is cached until a zoom or rotation change clears it. It is built
                // from the four corners of the scaled content box passed through the rotation
                // matrix.
                Rectangle box = getScaleMatrix().Transform(GetContentBox());
                double minX = 0L;
                double minY = 0L;
                double maxX = 0L;
                double maxY = 0L;

                bool first = true;
                Matrix rotMatrix = GetRotationMatrix();
                // The four corners (0,0), (w,0), (0,h) and (w,h) of the scaled box go through the
                // rotation matrix. Their extremes give the axis-aligned box that encloses the
                // rotated stamp.
                foreach (double tx in new double[] { 0.0, box.Width })
                {
                    foreach (double ty in new double[] { 0.0, box.Height })
                    {
                        var point = new Point(tx, ty);
                        point = rotMatrix.Transform(point);
                        // The first corner seeds both min and max, so a negative coordinate cannot
                        // be masked by a starting value of 0.
                        if (first)
                        {
                            minX = maxX = point.X;
                            minY = maxY = point.Y;
                            first = false;
                        }
                        else
                        {
                            minX = System.Math.Min(minX, point.X);
                            maxX = System.Math.Max(maxX, point.X);
                            minY = System.Math.Min(minY, point.Y);
                            maxY = System.Math.Max(maxY, point.Y);
                        }
                    }
                }

                _boundingBox = new Rectangle(minX, minY, maxX, maxY, true);
            }

            switch (HorizontalAlignment)
            {
                case HorizontalAlignment.None:
                    dx = XIndent;
                    break;
                case HorizontalAlignment.Left:
                    dx = LeftMargin;
                    break;
                case HorizontalAlignment.Center:
                    // Centers the box between the margins. With page width 600, box width 200,
                    // LeftMargin 50 and RightMargin 10, dx = 50 + (600 - 200 - 50 - 10) / 2 = 220.
                    dx = LeftMargin + (rect.Width - _boundingBox.Width - LeftMargin - RightMargin) / 2;
                    break;
                case HorizontalAlignment.Right:
                    // Puts the box's right edge at RightMargin from the page edge. With page width
                    // 600, box width 200 and margin 10, dx = 390.
                    dx = rect.Width - _boundingBox.Width - RightMargin;
                    break;
            }

            switch (VerticalAlignment)
            {
                case VerticalAlignment.None:
                    dy = YIndent;
                    break;
                case VerticalAlignment.Bottom:
                    dy = BottomMargin;
                    break;
                case VerticalAlignment.Center:
                    // Same centering as horizontally. With page height 800, box height 100,
                    // TopMargin 40 and BottomMargin 20, dy = 20 + (800 - 100 - 40 - 20) / 2 = 340.
                    dy = BottomMargin + (rect.Height - _boundingBox.Height - TopMargin - BottomMargin) / 2;
                    break;
                case VerticalAlignment.Top:
                    dy = rect.Height - _boundingBox.Height - TopMargin;
                    break;
            }

            // Subtracting the bounding box's LLX and LLY moves its lower-left corner, rather than
            // the origin, onto the aligned spot. With page LLX 0, dx 220 and box LLX -5, X is 225.
            return new Point(rect.LLX + dx - _boundingBox.LLX, rect.LLY + dy - _boundingBox.LLY);
        }

        internal void SetDocument(Document doc)
        {
            // Only a replacement document is checked, so the first assignment never clears the
            // cached state object.
            if (this.__m_Document != null)
            {
                // The cached state object was created against an earlier page.hbfh. It is dropped
                // when the old document's gxhg is null or the two option values compare unequal.
                if (this.__m_Document.gxhg == null || doc.gxhg.__n522b01b73ec025083c6d953b().GetOptions() != this.__m_Document.gxhg.__n522b01b73ec025083c6d953b().GetOptions())
                {
                    ResetExtGState();
                }
            }

            this.__m_Document = doc;
        }

        internal virtual void ResetExtGState()
        {
            // The base class only drops the cached state object, so the next addExtGState call
            // creates a new one.
            _formXObj = null;
        }

        /// <summary>
        /// Graphics-state object created once by addExtGState and registered on every page that
        /// needs a new entry. Opacity, OutlineOpacity, OutlineWidth and ResetExtGState set it back
        /// to null.
        /// </summary>
        private IContentNode _formXObj;

        internal IAttributeMap4 FindResourceInChain(IAttributeMap4 pageResources)
        {
            IAttributeMap4 ext = null;
            // Walks up the Parent links and returns the first Resources found. It returns null if
            // the chain ends without one or pageResources is null from the start.
            while (pageResources != null)
            {
                if (pageResources.ContainsKey("Resources"))
                {
                    ext = pageResources["Resources"].__n6dbbe2eebf78226b9dd674f4();
                    break;
                }
                else if (pageResources.ContainsKey("Parent"))
                    pageResources = pageResources["Parent"].__n6dbbe2eebf78226b9dd674f4();
                else
                    break;
            }

            return ext;
        }

        internal IAttributeMap4 GetOrCreateResources(Page page)
        {
            var pageResources = page.hbfh.GetOwner() as IAttributeMap4;

            IAttributeMap4 ext = null;
            if (pageResources.ContainsKey("Resources"))
                ext = pageResources["Resources"].__n6dbbe2eebf78226b9dd674f4();
            else
                ext = FindResourceInChain(pageResources);

            // When neither the page nor any ancestor has Resources, an empty dictionary is created
            // on the page itself. Inherited resources are returned as the ancestor's dictionary,
            // so later additions land in that shared dictionary.
            if (ext == null)
            {
                var dict = new DictionaryObject(page.hbfh);
                pageResources.__nbabc70586068ea2e0cc5be28("Resources", dict);
                ext = dict;
            }
            return ext;
        }

        /// <summary>
        /// Returns name of ExtGState dictionary key with specified properties
        /// </summary>
        protected internal string addExtGState(Page page)
        {
            IAttributeMap4 resources = GetOrCreateResources(page);
            // Creates an empty ExtGState dictionary when missing, so the lookup below always finds
            // one.
            if (!resources.ContainsKey("ExtGState"))
            {
                var extGStateDict = new DictionaryObject(page.hbfh);
                resources.__nbabc70586068ea2e0cc5be28("ExtGState", extGStateDict);
            }
            var eds = resources["ExtGState"].__n6dbbe2eebf78226b9dd674f4();

            // find already defined extgstate dict
            int key0 = 0;
            string key = string.Empty;
            // Looks for an entry to reuse: it must have exactly the keys CA, ca and LW, with
            // values equal to Opacity, OutlineOpacity and OutlineWidth. The comparison is exact,
            // so 0.5 against 0.5000001 adds a new entry.
            foreach (string k in eds.Keys())
            {
                var dict = eds[k].__n6dbbe2eebf78226b9dd674f4();
                if (dict == null)
                    continue;
                if (dict.Keys().Count != 3
                    || !dict.ContainsKey("CA")
                    || !dict.ContainsKey("ca")
                    || !dict.ContainsKey("LW"))
                    continue;
                var va = dict["CA"];
                var vb = dict["ca"];
                var vc = dict["LW"];
                if (!va.__na00dd0804e5145b681639334()
                    || va.__nb0f8f71776a1f22eea3757c3().__n9d8532d67ee3bd78e734db87() != Opacity
                    || vb.__nb0f8f71776a1f22eea3757c3().__n9d8532d67ee3bd78e734db87() != OutlineOpacity
                    || vc.__nb0f8f71776a1f22eea3757c3().__n9d8532d67ee3bd78e734db87() != OutlineWidth
                )
                    continue;

                return k;
            }

            // Picks the first unused name: if GS0 and GS1 exist, key becomes GS2.
            while (eds.ContainsKey(key = "GS" + key0))
                key0++;
            // Built once and then reused for later pages until ResetExtGState or an opacity or width change clears it.
            if (_formXObj == null)
            {
                var doc = page.hbfh;
                var xObjDict = new DictionaryObject(doc);
                // LW, ca and CA here mirror the three keys the search above compares, so a later
                // call on the same page finds this entry and reuses it.
                xObjDict.__nbabc70586068ea2e0cc5be28("LW", new NumberObject(OutlineWidth));
                xObjDict.__nbabc70586068ea2e0cc5be28("ca", new NumberObject(OutlineOpacity));
                xObjDict.__nbabc70586068ea2e0cc5be28("CA", new NumberObject(Opacity));
                _formXObj = PdfObjectFactory.bqqy(doc, doc.GetOptions().__nac7cea6fac524d8ed3d7960f(), 0, xObjDict);
            }
            // The same cached object is registered under the new key, so it can appear in the
            // ExtGState dictionaries of several pages.
            eds.__nbabc70586068ea2e0cc5be28(key, _formXObj);

            return key;
        }

        internal virtual Matrix GetTransformMatrix(Page page)
        {
            Matrix rotationMatrix = GetRotationMatrix();

            GetContentBox();

            // getPoint runs twice here, once for X and once for Y. The second call reuses the
            // bounding box cached by the first.
            var moveMatrix = new Matrix(1.0, 0.0, 0.0, 1.0, getPoint(page).X, getPoint(page).Y);
            Matrix scaleMatrix = getScaleMatrix();
            Matrix pageRotateMatrix = getPageRotationMatrix(page).Reverse();

            // Chains identity, scale, the stamp rotation (already shifted so the rotated box
            // starts at the origin), the move to the aligned point, and last the reversed page
            // rotation. The placement was computed in the rotated page frame, so that reversal
            // maps it back.
            return CreateIdentityMatrix().Multiply(scaleMatrix).Multiply(rotationMatrix).Multiply(moveMatrix).Multiply(pageRotateMatrix);
        }

        internal virtual Matrix GetRotationMatrix()
        {
            if (_rotationMatrix == null)
            {
                // Converts degrees to radians: 90 becomes PI / 2.
                _rotationMatrix = Matrix.Rotation(System.Math.PI * RotateAngle / 180.0);
                var boundingBox = _rotationMatrix.Transform(GetContentBox());
                // Lowers the translation by the rotated content box's lower-left corner, so the
                // rotated box starts at the origin. A rotated box spanning x from -100 to 0 raises
                // E by 100.
                _rotationMatrix.E -= boundingBox.LLX;
                _rotationMatrix.F -= boundingBox.LLY;
            }

            return _rotationMatrix;
        }

        /// <summary>
        /// Returns matrix combining page rotation and cropbox.
        /// </summary>
        protected internal virtual Matrix getPageRotationMatrix(Page page)
        {
            return page.RotationMatrix;
        }

        /// <summary>
        /// Returns matrix of stamp scaling.
        /// </summary>
        protected internal virtual Matrix getScaleMatrix()
        {
            // Pure scaling: ZoomX and ZoomY on the diagonal, with no shear and no translation.
            return new Matrix(ZoomX, 0, 0, ZoomY, 0, 0);
        }

        internal virtual Matrix CreateIdentityMatrix()
        {
            return new Matrix();
        }

        internal virtual void DrawXObject(Page page, string xObjectName, double offsetX, double offsetY)
        {
            ContentWriter stream = page.hbhv();
            if (!Background)
            {
                // Any GSave already present anywhere in the page operators suppresses the wrapper.
                // Repeated foreground stamps therefore add the GSave and GRestore pair at most
                // once.
                if (!HasGSave(page))
                {
                    stream.dwll(new GSave());
                    stream.dwlk(new GRestore());
                }
            }
            
            List<Operator> operator1 = new List<Operator>();
            // With _mcid set, BDC carries a property dictionary holding MCID. Otherwise it gets
            // only the Artifact tag.
            if (_mcid != null)
            {
                IAttributeMap4 props = PdfObjectFactory.bqrd(page.Resources.hcdb(), null);
                props.Put("MCID", new NumberObject(_mcid.Value));
                operator1.Add(new BDC("Artifact", props));
            }
            else
            {
                operator1.Add(new BDC("Artifact"));
            }

            // The stamp's own GSave and GRestore pair sits inside BDC and EMC. It keeps the
            // graphics-state name and matrix from affecting operators written after the stamp.
            operator1.Add(new GSave());
            operator1.Add(new GS(addExtGState(page)));
            var matrix = GetTransformMatrix(page);
            // The offset translation is multiplied after the full transform only when the comparer
            // rejects at least one offset against 0.0 at a 0.001 tolerance.
            if (!FloatComparer.fwke(offsetX, 0.0, 0.001) || !FloatComparer.fwke(offsetY, 0.0, 0.001))
            {
                matrix = matrix.Multiply(new Matrix(1.0, 0.0, 0.0, 1.0, offsetX, offsetY));
            }
            operator1.Add(new ConcatenateMatrix(matrix));
            operator1.Add(new Do(xObjectName));
            operator1.Add(new GRestore());
            operator1.Add(new EMC());

            // Background stamps use the same writer call as the GSave wrapper above. Foreground
            // stamps use the one used for GRestore.
            if (Background)
            {
                stream.dwll(operator1);
            }
            else
            {
                stream.dwlk(operator1);
            }
            stream.dwlp();
        }

        /// <summary>
        /// Sets the unique identifier in the PDF for an DraneZo.Stamp object.
        /// </summary>
        /// <param name="value">The identifier to set.</param>
        public void setStampId(int value)
        {
            // Zero and negative values are rejected because 0 is the unset default, which
            // AddStampIdAttribute writes as null.
            if (value <= 0)
            {
                throw new System.Exception("Stamp identifier cannot be less or equal to zero.");
            }
            _stampId = value;
        }

        /// <summary>
        /// Sets the unique identifier in the PDF for an DraneZo.Stamp object.
        /// </summary>
        /// <returns>The identifier of the stamp.</returns>
        public int getStampId()
        {
            return _stampId;
        }

        internal void AddStampIdAttribute(PdfObject obj)
        {
            IAttributeMap4 dict = null;
            if (obj.__nf67900000b42595eb9fda91f())
            {
                obj = obj.__ned39dfaaac3d6a5ffd920386().GetOwner();
            }

            if (obj.__na2f8ad9b5e9ec4df4ded5988())
            {
                dict = obj.__n6dbbe2eebf78226b9dd674f4();
            }

            if (obj.__nef876280f9e2c476776c1434())
            {
                dict = obj.__n9341910811851e1f3803af4c();
            }

            // A positive identifier is written as a number, and the unset 0 as null, so ATID is
            // present in both cases.
            if (getStampId() > 0)
                dict.__nbabc70586068ea2e0cc5be28("ATID", new NumberObject(getStampId()));
            else
                dict.__nbabc70586068ea2e0cc5be28("ATID", new PdfNull());
        }

        /// <summary>
        /// Normalizes the given angle so that it falls between 0 (inclusive) and 360 (exclusive) degrees.
        /// </summary>
        private double NormalizeAngle(double angle)
        {
            // Keeps the fractional part of angle / 360. For -90: -0.25, floor -1, fraction 0.75,
            // result 270. For 450: 1.25, fraction 0.25, result 90. For 360: result 0.
            angle /= 360.0;
            angle -= System.Math.Floor(angle);
            return angle * 360.0;
        }

        private bool HasGSave(Page page)
        {
            ContentWriter cs = page.hbhv();
            // Scans every operator already on the page and stops at the first GSave.
            for (int i = 0; i < cs.dwle().Count; i++)
            {
                if (cs.dwle()[i] is GSave)
                    return true;
            }
            return false;
        }
    }
}
