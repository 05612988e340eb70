using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

using DraneZo.Operators;

namespace DraneZo
{
    /// <summary>
    /// Encapsulates properties and methods regarding watermark or other stamps
    /// that can be applied to PDF page.
    /// </summary>
    public abstract class Stamp
    {
        bool isBackground = false;

        /// <summary>
        /// When this has a value, Draw writes it into the property dictionary of the opening BDC.
        /// Otherwise a bare BDC is written.
        /// </summary>
        protected System.Nullable<int> _mcid;

        double opacity = 1;
        double outlineOpacity = 1;
        double outlineWidth = 1;

        double rotateAngle;
        double xIndent;
        double yIndent;
        /// <summary>
        /// Cache filled by GetRotationMatrix and cleared by the Rotate and RotateAngle setters.
        /// </summary>
        Matrix rotationMatrix;
        /// <summary>
        /// Cache filled by getPoint and cleared by Rotate, RotateAngle and the zoom setters. It depends only on
        /// the stamp rectangle, zoom and angle, so it is reused across pages.
        /// </summary>
        Rectangle stampBounds;

        protected internal HorizontalAlignment _horizontalAlignment = HorizontalAlignment.None;
        protected internal VerticalAlignment _verticalAlignment = VerticalAlignment.None;

        double leftMargin;
        double rightMargin;
        double topMargin;
        double bottomMargin;

        double zoomX = 1;
        double zoomY = 1;

        /// <summary>
        /// Adds the stamp to the page.
        /// </summary>
        /// <param name="page">PDF page.</param>
        public abstract void Put(Page page);

        /// <summary>
        /// Gets or sets a Boolean value determining whether a stamp is
        /// placed on top or at the bottom of page contents.
        /// </summary>
        public bool Background
        {
            get
            {
                return isBackground;
            }
            set
            {
                isBackground = value;
            }
        }

        /// <summary>
        /// Gets or sets the opacity value.
        /// </summary>
        public Double Opacity
        {
            get
            {
                return opacity;
            }
            set
            {
                // Clamped to the range 0 to 1, for example 1.5 becomes 1 and -0.2 becomes 0.
                opacity = value;
                extGStateObject = null;
                if (opacity < 0)
                {
                    opacity = 0;
                }
                else if (opacity > 1)
                {
                    opacity = 1;
                }
            }
        }

        /// <summary>
        /// Gets or sets the outline opacity value.
        /// </summary>
        public Double OutlineOpacity
        {
            get
            {
                return outlineOpacity;
            }
            set
            {
                outlineOpacity = value;
                extGStateObject = null;
                if (outlineOpacity < 0)
                {
                    outlineOpacity = 0;
                }
                else if (outlineOpacity > 1)
                {
                    outlineOpacity = 1;
                }
            }
        }

        /// <summary>
        /// Gets or sets the outline width value.
        /// </summary>
        public Double OutlineWidth
        {
            get
            {
                return outlineWidth;
            }
            set
            {
                // Negative widths become 0, and there is no upper bound.
                outlineWidth = value;
                extGStateObject = null;
                if (outlineWidth < 0)
                {
                    outlineWidth = 0;
                }
            }
        }

        /// <summary>
        /// Gets or sets the rotate value.
        /// </summary>
        public Rotation Rotate
        {
            get
            {
                Rotation rotate = Rotation.None;
                // Exact comparison on the normalized angle. 450 reads as on90, while 45 or 89.9
                // read as None.
                if (RotateAngle == 90)
                {
                    rotate = Rotation.on90;
                }
                else if (RotateAngle == 180)
                {
                    rotate = Rotation.on180;
                }
                else if (RotateAngle == 270)
                {
                    rotate = Rotation.on270;
                }
                return rotate;
            }
            set
            {
                // Values outside the four listed cases leave the angle unchanged, but both caches
                // are still cleared.
                switch (value)
                {
                    case Rotation.None:
                        rotateAngle = 0;
                        break;
                    case Rotation.on90:
                        rotateAngle = 90;
                        break;
                    case Rotation.on180:
                        rotateAngle = 180;
                        break;
                    case Rotation.on270:
                        rotateAngle = 270;
                        break;
                }
                rotationMatrix = null;
                stampBounds = null;
            }
        }

        /// <summary>
        /// Gets or sets the x indent value.
        /// </summary>
        public virtual Double XIndent
        {
            get
            {
                return xIndent;
            }
            set
            {
                xIndent = value;
            }
        }

        /// <summary>
        /// Gets or sets the y indent value.
        /// </summary>
        public virtual Double YIndent
        {
            get
            {
                return yIndent;
            }
            set
            {
                yIndent = value;
            }
        }

        /// <summary>
        /// Gets or sets stamp position on page, must not be specified together with YIndent and XIndent values.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return _horizontalAlignment;
            }
            set
            {
                _horizontalAlignment = value;
            }
        }

        /// <summary>
        /// Gets or sets stamp position on page, must not be specified together with YIndent and XIndent values.
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get
            {
                return _verticalAlignment;
            }
            set
            {
                _verticalAlignment = value;
            }
        }

        /// <summary>
        /// Gets or sets the left margin for the stamp, if corresponding Alignment property is not None.
        /// </summary>
        public double LeftMargin
        {
            get
            {
                return leftMargin;
            }
            set
            {
                leftMargin = value;
            }
        }

        /// <summary>
        /// Gets or sets the right margin for the stamp, if corresponding Alignment property is not None.
        /// </summary>
        public double RightMargin
        {
            get
            {
                return rightMargin;
            }
            set
            {
                rightMargin = value;
            }
        }

        /// <summary>
        /// Gets or sets the bottom margin for the stamp, if corresponding Alignment property is not None.
        /// </summary>
        public double BottomMargin
        {
            get
            {
                return bottomMargin;
            }
            set
            {
                bottomMargin = value;
            }
        }

        /// <summary>
        /// Gets or sets the top margin for the stamp, if corresponding Alignment property is not None.
        /// </summary>
        public double TopMargin
        {
            get
            {
                return topMargin;
            }
            set
            {
                topMargin = value;
            }
        }

        /// <summary>
        /// Gets or sets the zoom x value.
        /// </summary>
        public double ZoomX
        {
            get
            {
                return zoomX;
            }
            set
            {
                zoomX = value;
                stampBounds = null;
            }
        }

        /// <summary>
        /// Gets width of stamp (should be set before putting stamp, by default width is taken from image or PDF).
        /// </summary>
        public virtual double Width
        {
            get
            {
                return GetStampRectangle().Width * ZoomX;
            }
            set
            {
                // Width is turned into a zoom factor. A rectangle 200 wide with Width = 100 gives
                // ZoomX 0.5. A zero-width rectangle produces an infinite or NaN zoom.
                ZoomX = value / GetStampRectangle().Width;
            }
        }

        /// <summary>
        /// Gets height of stamp (should be set before putting stamp, by default width is taken from image or PDF).
        /// </summary>
        public virtual double Height
        {
            get
            {
                return GetStampRectangle().Height * ZoomY;
            }
            set
            {
                ZoomY = value / GetStampRectangle().Height;
            }
        }

        /// <summary>
        /// Gets or sets the zoom y value.
        /// </summary>
        public double ZoomY
        {
            get
            {
                return zoomY;
            }
            set
            {
                zoomY = value;
                stampBounds = null;
            }
        }

        /// <summary>
        /// Gets or sets the zoom value.
        /// </summary>
        public double Zoom
        {
            get
            {
                // Only the X factor is reported. After ZoomX and ZoomY are set differently, this
                // does not show ZoomY.
                return zoomX;
            }
            set
            {
                // The fields are written directly, bypassing the ZoomX and ZoomY setters, so the
                // bounds cache has to be cleared here as well.
                zoomX = value;
                zoomY = value;
                stampBounds = null;
            }
        }

        /// <summary>
        /// Gets or sets the angle in degrees.
        /// </summary>
        public double RotateAngle
        {
            get
            {
                return NormalizeAngle(rotateAngle);
            }
            set
            {
                // The stored angle always lies in the range 0 up to, but not including, 360. For
                // example -90 becomes 270 and 450 becomes 90.
                rotateAngle = NormalizeAngle(value);
                rotationMatrix = null;
                stampBounds = null;
            }
        }

        /// <summary>
        /// Gets position of stamp on page.
        /// </summary>
        /// <param name="page">PDF page.</param>
        /// <returns>Point of stamp position on page.</returns>
        protected internal DraneZo.Point getPoint(Page page)
        {
            DraneZo.Point start = new Pdf.Point();
            DraneZo.Rectangle pageRect;

            double left = 0;
            double bottom = 0;

            // Alignment is measured in the rotated page's space, so a landscape-rotated page
            // aligns against its displayed width.
            pageRect = getPageRotationMatrix(page).Transform(page.Rect);

            // The stamp's bounding box after scaling and rotation is found from its four corners.
            // A 100 by 50 stamp turned 90 degrees gives a box 50 wide and 100 high.
            if (stampBounds == null) {
                Rectangle stampRect = getScaleMatrix().Transform(GetStampRectangle());

                double d_rect_llx = 0;
                double d_rect_lly = 0;
                double d_rect_urx = 0;
                double d_rect_ury = 0;

                bool is_first = true;

                Matrix rotation_matrix = GetRotationMatrix();
                foreach (double x_coord in new double[] { 0, stampRect.Width })
                {
                    foreach (double y_coord in new double[] { 0, stampRect.Height })
                    {

                        start = new Point(x_coord, y_coord);
                        start = rotation_matrix.Transform(start);
                        if (is_first)
                        {
                            d_rect_llx = d_rect_urx = start.X;
                            d_rect_lly = d_rect_ury = start.Y;
                            is_first = false;
                        }
                        else
                        {
                            d_rect_llx = System.Math.Min(d_rect_llx, start.X);
                            d_rect_urx = System.Math.Max(d_rect_urx, start.X);
                            d_rect_lly = System.Math.Min(d_rect_lly, start.Y);
                            d_rect_ury = System.Math.Max(d_rect_ury, start.Y);
                        }
                    }
                }
                
                stampBounds = new Rectangle(d_rect_llx, d_rect_lly, d_rect_urx, d_rect_ury, true);
            }

            switch (this.HorizontalAlignment)
            {
                case HorizontalAlignment.None:
                    // With no alignment the indent is used and the margins are ignored. The same
                    // holds for YIndent below.
                    left = this.XIndent;
                    break;

                case HorizontalAlignment.Left:
                    left = this.LeftMargin;
                    break;

                case HorizontalAlignment.Center:
                    // The stamp is centred between the margins. With page width 600, stamp width
                    // 200, LeftMargin 50 and RightMargin 10, left is 50 + (600 - 200 - 60) / 2 =
                    // 220.
                    left = this.LeftMargin + (pageRect.Width - stampBounds.Width - this.LeftMargin - this.RightMargin) / 2;
                    break;

                case HorizontalAlignment.Right:
                    left = pageRect.Width - stampBounds.Width - this.RightMargin;
                    break;
            }

            switch (this.VerticalAlignment)
            {
                case VerticalAlignment.None:
                    bottom = this.YIndent;
                    break;

                case VerticalAlignment.Bottom:
                    bottom = this.BottomMargin;
                    break;

                case VerticalAlignment.Center:
                    bottom = this.BottomMargin + (pageRect.Height - stampBounds.Height - this.TopMargin - this.BottomMargin) / 2;
                    break;

                case VerticalAlignment.Top:
                    bottom = pageRect.Height - stampBounds.Height - this.TopMargin;
                    break;
            }

            // Subtracting the box's lower-left offsets the rotated box so its corner lands at the
            // computed position. Adding the page's LLX and LLY handles pages whose origin is not
            // zero.
            return new Point(pageRect.LLX + left - stampBounds.LLX, pageRect.LLY + bottom - stampBounds.LLY);
        }

        Document document;
        IGraphicsNode extGStateObject;

        /// <summary>
        /// Is methos to attach PDF document to stamp.
        /// </summary>
        /// <param name="value"> PDF document.</param>
        internal void SetDocument(Document value)
        {
            // A stamp moved to another document drops its cached graphics-state object, because
            // that object was numbered through the previous document's GetStyle(). The first
            // attachment never resets anything.
            if (document != null)
            {
                if (document.EngineDocument == null || (object)value.EngineDocument.GetCatalog().GetStyle() != (object)document.EngineDocument.GetCatalog().GetStyle())
                {
                    ResetGraphicsState();
                }
            }
            document = value;
        }

        internal virtual void ResetGraphicsState()
        {
            extGStateObject = null;
        }

        /// <summary>
        /// Find Resources in stream-object or in page-object (Resources - inheritable attribute)
        /// </summary>
        /// <param name="stream_object">Stream object</param>
        /// <returns>Resources</returns>
        internal INamedNodeCollection FindInheritedResources(INamedNodeCollection stream_object)
        {
            // Resources are inheritable, so this walks up the parent chain and the first
            // dictionary holding Resources wins. A dictionary with neither Resources nor a parent
            // link ends the walk with null.
            INamedNodeCollection res = null;
            while (stream_object != null)
            {
                if (stream_object.Contains(StringTable.GetString(516297965)))
                {
                    res = (INamedNodeCollection)stream_object[StringTable.GetString(516297965)].GetOwner2();
                    break;
                }
                if (!stream_object.Contains(StringTable.GetString(516312701)))
                {
                    break;
                }
                stream_object = (INamedNodeCollection)stream_object[StringTable.GetString(516312701)].GetOwner2();
            }
            return (res);
        }
        /// <summary>
        /// Add Resources object to page
        /// </summary>
        /// <param name="page">Page</param>
        /// <returns>Resources object</returns>
        internal INamedNodeCollection GetOrCreateResources(Page page)
        {
            //  Если имеется in-line stream-object, то используем его словарь Resources, если его нет, используем Page-object Resources (inheritable attribute)
            //  Если и там нет, то создаем
            INamedNodeCollection obj = page.EngineObject.GetNext() as INamedNodeCollection;
            INamedNodeCollection Resources = FindInheritedResources(obj);
            if (Resources == null)
            {
                Resources = new ExtGStateDictionary(page.EngineObject);
                (obj).Put(StringTable.GetString(516297965), Resources);
            }
            return (Resources);
        }

        /// <summary>
        /// Use exists-name. If not found - creates. Retrieves names like GS0, GS1, etc.
        /// </summary>
        /// <param name="page">Page.</param>
        /// <returns>Name of GS</returns>
        protected internal string addExtGState(Page page)
        {
            INamedNodeCollection page_res = GetOrCreateResources(page);        //  Page Resource
            if (!page_res.Contains(StringTable.GetString(516326798)))        //  ExtGState
            {
                var anm = new ExtGStateDictionary(page.EngineObject);
                page_res.Put(StringTable.GetString(516326798), anm);

            }
            var ExtGState_local_dictionary = page_res[StringTable.GetString(516326798)].GetOwner2();
            var num = 0;
            string val_name = string.Empty;
            // An existing entry is reused only when it has exactly these three keys, passes
            // IsActive, and all three numbers equal the current Opacity, OutlineOpacity and
            // OutlineWidth exactly. Stamping again with the same settings therefore adds no new
            // entry.
            foreach (var item in ExtGState_local_dictionary.GetKeys())
            {
                var obj_GSx = ExtGState_local_dictionary[item].GetOwner2();
                if (obj_GSx != null && obj_GSx.GetKeys().Count == 3 && obj_GSx.Contains(StringTable.GetString(515938441)) && obj_GSx.Contains(StringTable.GetString(516297950)) && obj_GSx.Contains(StringTable.GetString(516464405)))
                {
                    IDocumentNode valCA = obj_GSx[StringTable.GetString(515938441)];
                    IDocumentNode valCA_ = obj_GSx[StringTable.GetString(516297950)];
                    IDocumentNode valLW = obj_GSx[StringTable.GetString(516464405)];

                    if (valCA.IsActive() && valCA.ToNumber().ToDouble() == this.Opacity && valCA_.ToNumber().ToDouble() == this.OutlineOpacity
                        && valLW.ToNumber().ToDouble() == this.OutlineWidth)
                    {
                        return (item);
                    }
                }
            }

            // Picks the first unused numbered name. If suffixes 0 and 1 are taken, 2 is used.
            while (ExtGState_local_dictionary.Contains(val_name = StringTable.GetString(516326814) + num.ToString()))
            {
                num++;
            }

            // The object is built once and cached. Each later page registers that same indirect
            // object under its own local name, until ResetGraphicsState or a change of Opacity,
            // OutlineOpacity or OutlineWidth clears it.
            if (extGStateObject == null)
            {

                var host = page.EngineObject;

                var Dict = new ExtGStateDictionary(host);

                Dict.Put(StringTable.GetString(516464405), new PdfNumber(this.OutlineWidth));
                Dict.Put(StringTable.GetString(516297950), new PdfNumber(this.OutlineOpacity));
                Dict.Put(StringTable.GetString(515938441), new PdfNumber(this.Opacity));

                // Made indirect so that every page's dictionary can reference one shared object.
                extGStateObject = (IGraphicsNode)FontLoader.CreateIndirectObject(host, host.GetStyle().GetNextObjectNumber(), 0, Dict);

            }

            ExtGState_local_dictionary.Put(val_name, extGStateObject);

            return (val_name);
        }

        internal virtual Matrix GetTransformMatrix(DraneZo.Page page)
        {
            Matrix matrix_0 = GetRotationMatrix();
            GetStampRectangle();
            Point position_0 = getPoint(page);
            Matrix matrix = new Matrix(1, 0, 0, 1, position_0.X, position_0.Y);
            Matrix scale_ = getScaleMatrix();
            DraneZo.Matrix matrix2 = getPageRotationMatrix(page).Reverse();
            // Composed as base, then scale, then rotation with its shift, then translation to the
            // position, then the inverse page rotation. Reordering these steps moves or distorts
            // the stamp.
            Matrix matrix1_ = CreateBaseMatrix().Multiply(scale_).Multiply(matrix_0).Multiply(matrix).Multiply(matrix2);
            return matrix1_;
        }

        internal virtual Matrix GetRotationMatrix()
        {
            if (rotationMatrix == null)
            {
                // After rotation the matrix is shifted so the rotated, unscaled rectangle starts
                // at the origin. A 100 by 50 rectangle turned 180 degrees spans -100 to 0 and -50
                // to 0, so E grows by 100 and F by 50.
                rotationMatrix = Matrix.Rotation(Math.PI * RotateAngle / 180);
                Rectangle rect_0 = rotationMatrix.Transform(GetStampRectangle());
                rotationMatrix.E -= rect_0.LLX;
                rotationMatrix.F -= rect_0.LLY;
            }
            return rotationMatrix;
        }

        protected internal virtual Matrix getPageRotationMatrix(Page page)
        {
            return page.RotationMatrix;
        }

        protected internal virtual Matrix getScaleMatrix()
        {
            return new Matrix(ZoomX, 0, 0, ZoomY, 0, 0);
        }

        internal abstract Rectangle GetStampRectangle();

        internal virtual Matrix CreateBaseMatrix()
        {
            return new Matrix();
        }

        internal virtual void Draw(Page page, string formName, double point_x, double point_y)
        {
            ContentStream contents = page.GetContents();
            // The page's existing content is wrapped only once. Any GSave already present anywhere
            // in the page counts, and the wrap is then skipped.
            if (!Background)
            {
                //  When adding move content on foreground, to prevent is't view affects appearing from 
                //  the shape fill, line width, transparency, etc.
                //  Add operators (before add content)
                if (!this.HasGraphicsSave(page))
                {
                    contents.Prepend(new GSave());
                    contents.Append(new GRestore());
                }
            }
            var _operators = new List<Operator>();
            if (_mcid != null)
            {
                Dictionary<string, OperatorOperand> d = new Dictionary<string, OperatorOperand>();
                d.Add(StringTable.GetString(516433708), new OperatorOperand(_mcid.Value));
                _operators.Add(new DraneZo.Operators.BDC(StringTable.GetString(516514825), new OperatorOperand(d)));
            }
            else
            {
                _operators.Add(new DraneZo.Operators.BDC(StringTable.GetString(516514825)));
            }
            // The stamp's own save and restore keep its opacity, line width and matrix from
            // leaking into content that follows.
            _operators.Add(new DraneZo.Operators.GSave());
            _operators.Add(new GS(this.addExtGState(page)));
            var matrix = this.GetTransformMatrix(page);
            // The extra translation is applied only when an offset differs from zero by more than
            // 0.001.
            if (!AngleHelper.AreClose(point_x, 0, 0.001) || !AngleHelper.AreClose(point_y, 0, 0.001))
            {
                matrix = matrix.Multiply(new DraneZo.Matrix(1, 0, 0, 1, point_x, point_y));
            }
            _operators.Add(new DraneZo.Operators.ConcatenateMatrix(matrix));
            _operators.Add(new DraneZo.Operators.Do(formName));
            _operators.Add(new DraneZo.Operators.GRestore());
            _operators.Add(new DraneZo.Operators.EMC());
            // Background stamps go before the page content so the page paints over them.
            // Foreground stamps go after it.
            if (Background)
            {
                contents.Prepend(_operators);
            }
            else
            {
                contents.Append(_operators);
            }
            contents.UpdateContents();

        }

        /// <summary>
        /// Sets stamp Id. Use Id to overwrite it or to remove it later.
        /// </summary>
        /// <param name="value"></param>
        public void setStampId(int value)
        {
            // Ids must be positive. The default 0 means no id, and SetStampIdEntry writes it as a
            // null entry.
            if (value <= 0) throw new Exception(StringTable.GetString(516773716));
            stampId = value;
        }

        /// <summary>
        /// Gets stamp Id. Use Id to overwrite it or to remove it later.
        /// </summary>
        /// <returns>Id.</returns>
        public int getStampId()
        {
            return stampId;
        }

        int stampId = 0;

        /// <summary>
        /// Sets Id to watermark support dict passed by reference.
        /// </summary>
        /// <param name="base_object">Base object reference.</param>
        internal void SetStampIdEntry(IDocumentNode base_object)
        {
            INamedNodeCollection d = null;
            // A default node is first followed through GetAttributeSet().GetNext(). When both
            // IsSealed and IsReadOnly hold, the GetState dictionary wins.
            if (base_object.IsDefault()) base_object = base_object.GetAttributeSet().GetNext();

            if (base_object.IsSealed())
                d = base_object.GetOwner2();
            if (base_object.IsReadOnly())
                d = base_object.GetState();

            if (this.getStampId() > 0)
                d.Put(StringTable.GetString(516648094), new PdfNumber((double)this.getStampId()));
            else d.Put(StringTable.GetString(516648094), new PdfNull());
        }

        private double NormalizeAngle(double angle)
        {
            // Takes the fractional part of the angle measured in turns. For -30: -30 / 360 is
            // -0.0833, minus floor(-1) gives 0.9167, and times 360 gives 330.
            angle /= 360.0;
            angle -= System.Math.Floor(angle);
            return angle * 360.0;
        }

        private bool HasGraphicsSave(Page page)
        {
            var content = page.GetContents();
            for (int i = 0; i < content.GetOperators().Count; i++)
            {
                if ((content.GetOperators())[i] is GSave)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
