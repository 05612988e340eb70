namespace DraneZo
{
    using System;
    using System.Collections.Generic;
    using DraneZo;
    using DraneZo.Facades;
    using DraneZo.Operators;
    using DraneZo.Structure;
    using DraneZo.Text;
    /// <summary>
    /// Base for stamps. Subclasses supply Put and the unscaled bounding box. Rotation and placement
    /// results are cached in _rotMatrix and _bBox, and setters reset them.
    /// </summary>
    public abstract class Stamp
    {
        private int _stampId;
        private bool _background = false;
        private double _opacity = 1.0;
        private double _outlineOpacity = 1.0;
        private double _outlineWidth = 1.0;
        private double _rotateAngle = 0;
        private double _xIndent = 0;
        private double _yIndent = 0;
        protected int? _mcid;
        protected internal HorizontalAlignment _horizontalAlignment;
        protected internal VerticalAlignment _verticalAlignment;
        private double _leftMargin = 0;
        private double _rightMargin = 0;
        private double _bottomMargin = 0;
        private double _topMargin = 0;
        private double _zoomX = 1.0;
        private double _zoomY = 1.0;
        private Matrix _rotMatrix = null; // матрица поворота штампа с учетом bbox
        private Rectangle _bBox = null; // результат применения матриц трансформации на bbox без учета поворота страницы
        private IMutableNode _extGStateObject = null;
        private Document _document = null;
        protected Stamp()
        {
        }
        /// <summary>
        /// Sets the id of the stamp.
        /// </summary>
        public void setStampId(int value)
        {
            // Zero is kept for "no id", so only positive ids are accepted.
            if (value <= 0)
                throw new System.Exception(StringTable.Get(1814248452));
            _stampId = value;
        }
        /// <summary>
        /// Returns id of the stamp, or 0 if no id was set.
        /// </summary>
        public int getStampId()
        {
            return _stampId;
        }
        /// <summary>
        /// Writes the stamp id (or a null value when no id is set) into the dictionary of the given object.
        /// </summary>
        internal void SetStampIdEntry(IPdfNode node)
        {
            IMutableDictionary res = null;
            if (node.IsEmpty() == true)
                node = node.GetOwner().GetScale();
            // Later checks override earlier ones, so a hidden node wins over a selected one.
            if (node.IsSelected() == true)
                res = node.GetRoot();
            if (node.IsHidden() == true)
                res = node.GetResources();
            // The key is written in both cases, with a null value when no id is set.
            if (getStampId() > 0)
                res.Add(StringTable.Get(1814376381), new PdfNumber(getStampId()));
            else
                res.Add(StringTable.Get(1814376381), new PdfNull());
        }
        /// <summary>
        /// Gets or sets if watermark should be put in front of all page content or on background.
        /// </summary>
        public bool Background
        {
            get { return _background; }
            set { _background = value; }
        }
        /// <summary>
        /// Gets or sets opacity
        /// </summary>
        public double Opacity
        {
            get { return _opacity; }
            set
            {
                // Clamped to the range 0 to 1. For example, 1.5 becomes 1 and -0.2 becomes 0. NaN
                // passes through unchanged because both comparisons are false.
                _opacity = value;
                _extGStateObject = null;
                if (_opacity < 0)
                {
                    _opacity = 0;
                }
                else if (_opacity > 1)
                {
                    _opacity = 1;
                }
            }
        }
        /// <summary>
        /// Gets or sets opacity of the stamp outline.
        /// </summary>
        public double OutlineOpacity
        {
            get { return _outlineOpacity; }
            set
            {
                _outlineOpacity = value;
                _extGStateObject = null;
                if (_outlineOpacity < 0)
                {
                    _outlineOpacity = 0;
                }
                else if (_outlineOpacity > 1)
                {
                    _outlineOpacity = 1;
                }
            }
        }
        /// <summary>
        /// Gets or sets width of the stamp's outline.
        /// </summary>
        public double OutlineWidth
        {
            get { return _outlineWidth; }
            set
            {
                // Only the lower bound is clamped, so any width of zero or more is kept as given.
                _outlineWidth = value;
                _extGStateObject = null;
                if (_outlineWidth < 0)
                {
                    _outlineWidth = 0;
                }
            }
        }
        /// <summary>
        /// Gets or sets value by which stamp should be rotated to.
        /// </summary>
        public Rotation Rotate
        {
            get
            {
                Rotation res = Rotation.None;
                // Exact comparisons on the normalized angle. -90 maps to on270, while 45 or 90.5
                // report None.
                if (RotateAngle == 90) { res = Rotation.on90; }
                else if (RotateAngle == 180) { res = Rotation.on180; }
                else if (RotateAngle == 270) { res = Rotation.on270; }
                return res;
            }
            set
            {
                switch (value)
                {
                    case Rotation.None: _rotateAngle = 0; break;
                    case Rotation.on90: _rotateAngle = 90; break;
                    case Rotation.on180: _rotateAngle = 180; break;
                    case Rotation.on270: _rotateAngle = 270; break;
                }
                // A Rotation value outside the four cases leaves the angle as it was, but the
                // caches are still cleared.
                _rotMatrix = null;
                _bBox = null;
            }
        }
        /// <summary>
        /// Gets or sets indent of the stamp from left border of the page.
        /// </summary>
        public virtual double XIndent
        {
            get { return _xIndent; }
            set { _xIndent = value; }
        }
        /// <summary>
        /// Gets or sets indent of the stamp from top border of the page.
        /// </summary>
        public virtual double YIndent
        {
            get { return _yIndent; }
            set { _yIndent = value; }
        }
        /// <summary>
        /// Gets or sets value specifying which horizontal alignment will be used to align stamp in PDF document.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            get { return _horizontalAlignment; }
            set { _horizontalAlignment = value; }
        }
        /// <summary>
        /// Gets or sets value specifying which vertical alignment will be used to align stamp in PDF document.
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get { return _verticalAlignment; }
            set { _verticalAlignment = value; }
        }
        /// <summary>
        /// Gets or sets value specifying left margin for the stamp. The value may differ from XIndent depending on HorizontalAlignment (HorizontalAlignment = Left, Center or Right).
        /// </summary>
        public double LeftMargin
        {
            get { return _leftMargin; }
            set { _leftMargin = value; }
        }
        /// <summary>
        /// Gets or sets value specifying right margin for the stamp.
        /// </summary>
        public double RightMargin
        {
            get { return _rightMargin; }
            set { _rightMargin = value; }
        }
        /// <summary>
        /// Gets or sets value specifying bottom margin for the stamp.
        /// </summary>
        public double BottomMargin
        {
            get { return _bottomMargin; }
            set { _bottomMargin = value; }
        }
        /// <summary>
        /// Gets or sets value specifying top margin for the stamp. The value may differ from YIndent depending on VerticalAlignment (HorizontalAlignment = Bottom, Center or Top).
        /// </summary>
        public double TopMargin
        {
            get { return _topMargin; }
            set { _topMargin = value; }
        }
        /// <summary>
        /// Gets or sets zoom value for stamp content by x axis
        /// </summary>
        public double ZoomX
        {
            get { return _zoomX; }
            set { _zoomX = value; _bBox = null; }
        }
        /// <summary>
        /// Gets or sets width of stamp
        /// </summary>
        public virtual double Width
        {
            get { return getBBox().Width * ZoomX; }
            // Scales against the unscaled box. A box width of 200 with Width set to 100 gives
            // ZoomX 0.5. A zero-width box gives an infinite or NaN zoom, since this is double
            // division.
            set { ZoomX = value / getBBox().Width; }
        }
        /// <summary>
        /// Gets or sets height of stamp
        /// </summary>
        public virtual double Height
        {
            get { return getBBox().Height * ZoomY; }
            set { ZoomY = value / getBBox().Height; }
        }
        /// <summary>
        /// Gets or sets zoom value for stamp content by y axis
        /// </summary>
        public double ZoomY
        {
            get { return _zoomY; }
            set { _zoomY = value; _bBox = null; }
        }
        /// <summary>
        /// Gets or sets zoom value for stamp content
        /// </summary>
        public double Zoom
        {
            // Reports ZoomX only, so after ZoomY is set to a different value this shows the x
            // factor.
            get { return _zoomX; }
            set { _zoomX = value; _zoomY = value; _bBox = null; }
        }
        /// <summary>
        /// Gets or sets angle by which stamp should be rotated to.
        /// </summary>
        public double RotateAngle
        {
            get { return getRotateAngle(_rotateAngle); }
            set
            {
                _rotateAngle = getRotateAngle(value);
                _rotMatrix = null;
                _bBox = null;
            }
        }
        /// <summary>
        /// Returns stamp's left below point.
        /// </summary>
        protected internal Point getPoint(Page page)
        {
            var rotMatr = getPageRotationMatrix(page);
            Point res;
            double xind = 0;
            double yind = 0;
            Rectangle pageBox;
            // Alignment is measured against the page box after page rotation, so Left and Top
            // follow the page as displayed.
            pageBox = rotMatr.Transform(page.Rect);
            // вычисляем bbox штампа с учетом примененных трансформаторов (без поворота страницы)
            if (_bBox == null)
            {
                double minX, minY, maxX, maxY;
                // Bounding box after scale and transformation
                Rectangle bbox = getScaleMatrix().Transform(getBBox());
                minX = 0;
                minY = 0;
                maxX = 0;
                maxY = 0;
                bool firstIter = true;
                Matrix tM = GetRotationMatrix();
                // Only the box size is used, with the box anchored at the origin. Its four corners
                // are rotated, and their min and max give the axis-aligned extent of the rotated
                // stamp.
                foreach (double x in new[] { 0.0, bbox.Width })
                {
                    foreach (double y in new[] { 0.0, bbox.Height })
                    {
                        res = new Point(x, y);
                        res = tM.Transform(res);
                        if (firstIter)
                        {
                            minX = maxX = res.X;
                            minY = maxY = res.Y;
                            firstIter = false;
                        }
                        else
                        {
                            minX = Math.Min(minX, res.X);
                            maxX = Math.Max(maxX, res.X);
                            minY = Math.Min(minY, res.Y);
                            maxY = Math.Max(maxY, res.Y);
                        }
                    }
                }
                _bBox = new Rectangle(minX, minY, maxX, maxY, true);
            }
            switch (this.HorizontalAlignment)
            {
                case HorizontalAlignment.None:
                    xind = XIndent;
                    break;
                case HorizontalAlignment.Left:
                    xind = LeftMargin;
                    break;
                case HorizontalAlignment.Center:
                    // Example: page width 600, stamp width 200, LeftMargin 10, RightMargin 30
                    // gives 10 + (600 - 200 - 10 - 30) / 2 = 190.
                    xind = LeftMargin + (pageBox.Width - _bBox.Width - LeftMargin - RightMargin) / 2;
                    break;
                case HorizontalAlignment.Right:
                    // With the same numbers, Right gives 600 - 200 - 30 = 370. LeftMargin is
                    // ignored here, and XIndent is used only with None.
                    xind = pageBox.Width - _bBox.Width - RightMargin;
                    break;
            }
            switch (this.VerticalAlignment)
            {
                case VerticalAlignment.None:
                    yind = YIndent;
                    break;
                case VerticalAlignment.Bottom:
                    yind = BottomMargin;
                    break;
                case VerticalAlignment.Center:
                    yind = BottomMargin + (pageBox.Height - _bBox.Height - TopMargin - BottomMargin) / 2;
                    break;
                case VerticalAlignment.Top:
                    yind = pageBox.Height - _bBox.Height - TopMargin;
                    break;
            }
            // Subtracting the box's lower-left moves the rotated stamp's corner, not its origin,
            // to the indent.
            return new Point(pageBox.LLX + xind - _bBox.LLX, pageBox.LLY + yind - _bBox.LLY);
        }
        internal void SetDocument(Document newDoc)
        {
            if (_document != null)
            {
                // A change of container invalidates cached objects that belong to the previous
                // document. A missing FontUtilities on the old document also forces clearing.
                if (_document.FontUtilities == null || newDoc.FontUtilities.GetDocument().GetContainer() !=
                        _document.FontUtilities.GetDocument().GetContainer())
                {
                    clearCache();
                }
            }
            _document = newDoc;
        }
        internal virtual void clearCache()
        {
            _extGStateObject = null;
        }
        internal IMutableDictionary FindInheritedDictionary(IMutableDictionary dictionary)
        {
            IMutableDictionary res = null;
            // Walks up the chain of linked dictionaries, starting with the given one. Returns the
            // first dictionary found under the looked-up key, or null when the chain ends without
            // it.
            for (; dictionary != null; dictionary = dictionary[StringTable.Get(1814579818)].GetRoot())
            {
                if (dictionary.ContainsKey(StringTable.Get(1814589654)))
                {
                    res = dictionary[StringTable.Get(1814589654)].GetRoot();
                    break;
                }
                if (!dictionary.ContainsKey(StringTable.Get(1814579818)))
                {
                    break;
                }
            }
            return res;
        }
        internal IMutableDictionary GetOrCreateResources(Page page)
        {
            IMutableDictionary pageDictionary = page.EngineObject.GetScale() as IMutableDictionary;
            IMutableDictionary res = null;
            // When the dictionary comes from an ancestor, the caller adds entries to that shared
            // dictionary. This makes them visible to every page that inherits it.
            if (pageDictionary.ContainsKey(StringTable.Get(1814589654)))
                res = pageDictionary[StringTable.Get(1814589654)].GetRoot();
            else
                res = FindInheritedDictionary(pageDictionary);
            // A new dictionary is attached to the page itself only when neither the page nor any
            // ancestor has one.
            if (res == null)
            {
                PdfDictionary resources = new PdfDictionary(page.EngineObject);
                pageDictionary.Add(StringTable.Get(1814589654), resources);
                res = resources;
            }
            return res;
        }
        /// <summary>
        /// Adds the transparency ExtendedGraphicState object to the <paramref name="page"/>
        /// </summary>
        /// <param name="page">Page of the document where the transparent watermark should be added</param>
        /// <returns>The name of the Extended Graphics State object added to the page</returns>
        protected internal string addExtGState(Page page)
        {
            IMutableDictionary res = GetOrCreateResources(page);
            if (!res.ContainsKey(StringTable.Get(1814626346)))
            {
                PdfDictionary extGStateRes = new PdfDictionary(page.EngineObject);
                res.Add(StringTable.Get(1814626346), extGStateRes);
            }
            IMutableDictionary extGState = res[StringTable.Get(1814626346)].GetRoot();
            int cExtGState = 0;
            string key = string.Empty;
            foreach (string stKGStateName in extGState.GetKeys())
            {
                var ext = extGState[stKGStateName].GetRoot();
                // An existing entry is reused only if it has exactly these three keys and all
                // three values equal the current Opacity, OutlineOpacity and OutlineWidth. The
                // comparison uses exact double equality, so 0.5 and 0.50000001 produce a new
                // entry.
                if (ext != null && ext.GetKeys().Count == 3 && ext.ContainsKey(StringTable.Get(1815013576)) && ext.ContainsKey(StringTable.Get(1814589625)) && ext.ContainsKey(StringTable.Get(1814495098)))
                {
                    IPdfNode ca = ext[StringTable.Get(1815013576)], CA = ext[StringTable.Get(1814589625)], LW = ext[StringTable.Get(1814495098)];

                    // только если все совпадают, то не создаем еще один ExtGState
                    if (ca.IsNumber() && ca.GetOptions().ToDouble() == Opacity && CA.GetOptions().ToDouble() == OutlineOpacity && LW.GetOptions().ToDouble() == OutlineWidth)
                    {
                        return stKGStateName;
                    }
                }
            }
            // Picks the first free name made of the fixed prefix plus a counter. With names ending
            // in 0 and 1 already present, the new key ends in 2. The condition assigns key on
            // every test, so it is set even when the counter starts free.
            while (extGState.ContainsKey(key = StringTable.Get(1814626362) + cExtGState))
            {
                ++cExtGState;
            }

            // The indirect object is built once and then shared by every page this stamp is added
            // to. clearCache drops it, which SetDocument calls when the target document's
            // container changes, and so do the Opacity, OutlineOpacity and OutlineWidth setters.
            if (_extGStateObject == null)
            {
                IDocumentNode document = page.EngineObject;
                PdfDictionary state = new PdfDictionary(document);
                state.Add(StringTable.Get(1814495098), new PdfNumber(OutlineWidth));
                state.Add(StringTable.Get(1814589625), new PdfNumber(OutlineOpacity));
                state.Add(StringTable.Get(1815013576), new PdfNumber(Opacity));
                _extGStateObject = PdfObjectFactory.CreateIndirect(document, document.GetContainer().AllocateObjectNumber(), 0, state);

            }
            extGState.Add(key, _extGStateObject);
            return key;
        }
        internal virtual Matrix ComputeTransform(Page page)
        {
            Matrix rotMatrix = GetRotationMatrix();
            getBBox();
            var coord = getPoint(page);
            Matrix move = new Matrix(1.0, 0.0, 0.0, 1.0, coord.X, coord.Y);
            Matrix scaleMatrix = getScaleMatrix();
            Matrix pageRotationMatrix = getPageRotationMatrix(page).Reverse();
            // Order of the product: scale, rotation, move to the computed point, then the reversed
            // page rotation. The point is computed in the rotated page's frame, so the last factor
            // maps it back to unrotated page space.
            return GetIdentityMatrix().Multiply(scaleMatrix).Multiply(rotMatrix).Multiply(move).Multiply(pageRotationMatrix);
        }
        internal virtual Matrix GetRotationMatrix()
        {
            if (_rotMatrix == null)
            {
                // Rotates about the origin, then shifts by the rotated box's lower-left so the
                // rotated content starts at (0,0). Example: rotating a 100x50 box at the origin by
                // 90 degrees gives x from -50 to 0, so E grows by 50.
                _rotMatrix = Matrix.Rotation(Math.PI * RotateAngle / 180);
                var rotatedBox = _rotMatrix.Transform(getBBox());
                _rotMatrix.E -= rotatedBox.LLX;
                _rotMatrix.F -= rotatedBox.LLY;
            }

            return _rotMatrix;
        }
        /// <summary>
        /// Returns stamp's rotation matrix relative to the passed page.
        /// </summary>
        protected internal virtual Matrix getPageRotationMatrix(Page page)
        {
            return page.RotationMatrix;
        }
        /// <summary>
        /// Returns stamp's scale matrix.
        /// </summary>
        protected internal virtual Matrix getScaleMatrix()
        {
            // Zoom only, with no offset. Rotation and placement are separate factors in
            // ComputeTransform.
            return new Matrix(ZoomX, 0, 0, ZoomY, 0, 0);
        }
        internal virtual Matrix GetIdentityMatrix()
        {
            return new Matrix();
        }
        internal virtual void DrawStamp(Page page, string resName, double x, double y)
        {
            ContentStream2 content = page.GetContentStream();
            if (!Background)
            {
                // Any GSave anywhere in the stream counts. When there is none, the existing
                // content is wrapped in save/restore so its leftover graphics state does not
                // change how the stamp is drawn.
                if (!hasGSave(page))
                {
                    content.Insert(new DraneZo.Operators.GSave());
                    content.Add(new DraneZo.Operators.GRestore());
                }
            }
            List<Operator> operators = new List<Operator>();
            // With a marked-content id, the BDC carries it in a property dictionary. Without one,
            // a bare BDC is written.
            if (this._mcid != null)
            {
                Dictionary<string, PdfOperand> res = new Dictionary<string, PdfOperand>();
                res.Add(StringTable.Get(1814456490), new PdfOperand((int)this._mcid));
                operators.Add(new DraneZo.Operators.BDC(StringTable.Get(1814504761), new PdfOperand(res)));
            }
            else
            {
                operators.Add(new DraneZo.Operators.BDC(StringTable.Get(1814504761)));
            }

            operators.Add(new DraneZo.Operators.GSave());
            operators.Add(new DraneZo.Operators.GS(addExtGState(page)));

            // Mandatory to pass rotation angle and other values so that translated value can be used
            // when stamp is placed
            Matrix matrix = ComputeTransform(page);

            // The extra offset is applied only when x or y differs from zero by more than 0.001.
            if (!DefaultColors.AreClose(x, 0.0, 0.001) || !DefaultColors.AreClose(y, 0.0, 0.001))
            {
                // Construct matrix for translation
                matrix = matrix.Multiply(new Matrix(1.0, 0.0, 0.0, 1.0, x, y));
            }

            operators.Add(new DraneZo.Operators.ConcatenateMatrix(matrix));
            operators.Add(new DraneZo.Operators.Do(resName));
            operators.Add(new DraneZo.Operators.GRestore());
            operators.Add(new DraneZo.Operators.EMC());

            // Background stamps go at the start of the stream, so page content paints over them.
            // Foreground stamps are appended after everything else.
            if (Background)
                content.Insert(operators);
            else
                content.Add(operators);
            content.OptimizeResources();
        }
        /// <summary>
        /// Normalizes to the range [0, 360). For example, -90 gives -0.25 - floor(-0.25) = 0.75,
        /// which is 270. 450 gives 90, and 360 gives 0.
        /// </summary>
        private double getRotateAngle(double degrees)
        {
            degrees = degrees / 360;
            degrees = degrees - Math.Floor(degrees);
            return degrees * 360;
        }
        private bool hasGSave(Page page)
        {
            ContentStream2 content = page.GetContentStream();

            for (int i = 0; i < content.GetOperators().Count; i++)
            {
                var op = content.GetOperators()[i];
                if (op is DraneZo.Operators.GSave)
                {
                    return true;
                }
            }

            return false;
        }
        public abstract void Put(Page page);
        internal abstract Rectangle getBBox();
    }
}
