/*
 * Holds the placement and appearance settings shared by every stamp and turns them into page
 * content. Subclasses supply the stamp's unscaled rectangle through GetRelRect and implement Put.
 * DrawStamp registers a graphics-state entry on the page through addExtGState, builds the
 * placement matrix through getM_1_N, and writes a marked-content block that draws a named XObject
 * before or after the existing page content. getM_1_N combines the zoom, a rotation cached in
 * m_matrix, a translation from getPoint and the inverse page rotation. The rotation, zoom and
 * transparency setters clear the caches that depend on them, so later drawing picks up the new
 * values.
 */
using DraneZo.Operators;
using System;
using System.Collections.Generic;
using System.Text;

namespace DraneZo
{
    /// <summary>
    /// Keeps data about which stamp should be added and where.
    /// </summary>
    public abstract class Stamp
    {
         /// <summary>
         /// When true, DrawStamp prepends the stamp's operators to the page content so it is
         /// painted first, underneath. When false they are appended, and the existing content may
         /// first be wrapped in a save/restore pair.
         /// </summary>
         private bool p_Background = false;        
        /// <summary>
        /// Rotation angle in degrees. It is kept in [0, 360) when set through RotateAngle, while
        /// the Rotate setter writes 0, 90, 180 or 270 directly.
        /// </summary>
        private double p_RotateRadian = 0.0;
         private double p_XIndent = 0.0;
         private double p_YIndent = 0.0;
        /// <summary>
        /// Rotation matrix cached by GetRotationMatrix. The Rotate and RotateAngle setters clear it
        /// so it is rebuilt for the new angle.
        /// </summary>
        private Matrix m_matrix = null;
        /// <summary>
        /// Cached bounding box of the scaled and rotated stamp, used by getPoint. The Rotate,
        /// RotateAngle, Zoom, ZoomX and ZoomY setters clear it.
        /// </summary>
        private Rectangle p_LLTransformedMargins = null;
         /// <summary>
         /// When it has a value, DrawStamp puts it in a one-entry property dictionary on the
         /// opening BDC operator; when null, the BDC carries only its tag.
         /// </summary>
         protected int? _mcid = (int?)null;
        /// <summary>
        /// Absolute, relative to the page, horizontal alignment on the page
        /// </summary>
        protected internal HorizontalAlignment _horizontalAlignment = HorizontalAlignment.None;
        /// <summary>
        /// Absolute, relative to the page, vertical alignment on the page
        /// </summary>
        protected internal VerticalAlignment _verticalAlignment = VerticalAlignment.None;
        private double p_LeftMargin = 0.0;
         private double p_RightMargin = 0.0;
        private double p_BottomMargin = 0.0;
        private double p_TopMargin = 0.0;
        private double p_Opacity = 1.0;
        private double p_OutlineOpacity = 1.0;
        private double p_OutlineWidth = 1.0;
        private double p_Zoom = 1.0;
        private double p_ZoomY = 1.0;
        /// <summary>
        /// Zero means no id was set. setStampId accepts only positive values, and ApplyStructParent
        /// writes a different object while this is zero.
        /// </summary>
        private int p_StampId = 0;
        /// <summary>
        /// Graphics-state object built on the first addExtGState call and reused for every later
        /// page. RefreshBaseDataHook and the Opacity, OutlineOpacity and OutlineWidth setters drop it.
        /// </summary>
        private IChannelState p_ExtGState = null;
        /// <summary>
        /// Document from the previous SetDocument call, used to tell whether a newly given document
        /// differs from it.
        /// </summary>
        private Document p_Document = null;

        public abstract void Put(Page page);

        /// <summary>
        /// Unscaled, unrotated rectangle of the stamp content. Width, Height, getPoint and
        /// GetRotationMatrix derive all their sizes from it.
        /// </summary>
        internal abstract Rectangle GetRelRect();

        protected Stamp(){
        

        }
        /// <summary>
        /// Background propetry .
        /// </summary>  
        public bool Background
        {
            get { return p_Background; }
            set
            {
                p_Background = value;  
              
            }
        }
        /// <summary>
        /// property transparency.
        /// </summary>  
        public double Opacity
        {
            get{return p_Opacity;}
            set{
                // The cached graphics state is dropped before clamping, so the next addExtGState
                // builds one with the new value. Values are clamped to [0, 1]: 1.5 is stored as 1
                // and -0.2 as 0.
                p_Opacity = value;
                p_ExtGState = null;
                if(p_Opacity < 0)
                    p_Opacity = 0;
                else if(p_Opacity > 1)
                    p_Opacity = 1;
            }
        }

        /// <summary>
        /// property transparency of stroke border
        /// </summary>  
        public double OutlineOpacity
        {
            get { return p_OutlineOpacity; }
            set
            {
                // Same handling as Opacity: the cached graphics state is dropped and the value is
                // clamped to [0, 1].
                p_OutlineOpacity = value;
                p_ExtGState = null;
                if (p_OutlineOpacity < 0)
                    p_OutlineOpacity = 0;
                else if (p_OutlineOpacity > 1)
                    p_OutlineOpacity = 1;
            }
        }

        /// <summary>
        /// property maximum stroke border width
        /// </summary>  
        public double OutlineWidth
        {
            get { return p_OutlineWidth; }
            set
            {
                // Only negative widths are clamped, to 0; there is no upper bound. The cached
                // graphics state is dropped so the new width reaches the next page drawn.
                p_OutlineWidth = value;
                p_ExtGState = null;
                if (p_OutlineWidth < 0)
                    p_OutlineWidth = 0;
 
            }
        }


        /// <summary>
        /// Rotate property.
        /// </summary>  
        public Rotation Rotate
        {
            get 
            {
                // The normalized angle is compared exactly, so 450 reports on90, but 45 or 90.5
                // report None.
                Rotation retValue = Rotation.None;

                if (this.RotateAngle == 90)
                {
                    retValue = Rotation.on90;
                }
                else if (this.RotateAngle == 180)
                {
                    retValue = Rotation.on180;
                }
                else if (this.RotateAngle == 270)
                {
                    retValue = Rotation.on270;
                }

                return retValue;
            }
            set
            {
                // Any value other than the four listed leaves the angle unchanged, though both
                // caches are still cleared below.
                switch (value)
                { 
                    case Rotation.None:
                        p_RotateRadian = 0;
                        break;
                    case Rotation.on90:
                        p_RotateRadian = 90;
                        break;
                    case Rotation.on180:
                        p_RotateRadian = 180;
                        break;
                    case Rotation.on270:
                        p_RotateRadian = 270;
                        break;
                }
                // Both the rotation matrix and the cached bounding box depend on the angle, so
                // both are dropped.
                m_matrix = null;
                p_LLTransformedMargins = null;
            }
        }

        /// <summary>
        /// XIndent property.
        /// The distance from stamp to the left page boundary.
        /// </summary>  
        public virtual double XIndent
        {
            get { return p_XIndent; }
            set { p_XIndent = value; }
        }
        /// <summary>
        /// YIndent property.
        /// The distance from stamp to the bottom page boundary.
        /// </summary>  
        public virtual double YIndent
        {
            get {return p_YIndent;}
            set { p_YIndent = value; }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return this._horizontalAlignment;
            }
            set
            {
                this._horizontalAlignment = value;
            }
        }
        public VerticalAlignment VerticalAlignment
        {
            get
            {
                return this._verticalAlignment;
            }
            set
            {
                this._verticalAlignment = value;
            }
        }

        /// <summary>
        /// LeftMargin property. Absolute, relative to the page, horizontal indent from left margin of the page
        /// if HorizontalAlignment is Left or Center
        /// </summary>  
        public double LeftMargin
        {
            get { return this.p_LeftMargin; }
            set { this.p_LeftMargin = value; }
        }

        /// <summary>
        /// RightMargin property. Absolute, relative to the page, horizontal indent from right margin of the page
        /// if HorizontalAlignment is Right or Center
        /// </summary>  
        public double RightMargin
        {
            get { return this.p_RightMargin; }
            set { this.p_RightMargin = value; }
        }

        /// <summary>
        /// BottomMargin property. Absolute, relative to the page, vertical indent from bottom margin of the page
        /// if VerticalAlignment is Bottom or Center
        /// </summary>  
        public double BottomMargin
        {
            get { return this.p_BottomMargin; }
            set { this.p_BottomMargin = value; }
        }

        /// <summary>
        /// TopMargin property. Absolute, relative to the page, vertical indent from top margin of the page
        /// if VerticalAlignment is Top or Center
        /// </summary>  
        public double TopMargin
        {
            get { return this.p_TopMargin; }
            set { this.p_TopMargin = value; }
        }
        /// <summary>
        /// ZoomX property.
        /// </summary>  
        public double ZoomX
        {
            get { return p_Zoom; }
            set 
            { 
                // ZoomX shares its field with Zoom, so Zoom afterwards reads back this horizontal
                // factor. ZoomY is not changed.
                p_Zoom = value;
                p_LLTransformedMargins = null;
            }
        }


        /// <summary>
        /// Width
        /// </summary>  
        public virtual double Width
        {
            // Scaled width: a relative width of 200 with ZoomX 0.5 gives 100. The setter inverts
            // this, so setting Width to 100 on that stamp stores ZoomX 0.5 and leaves ZoomY and
            // the aspect ratio alone. A zero relative width gives an infinite or NaN zoom under
            // double division rather than an exception.
            get { return this.GetRelRect().Width * this.ZoomX; }
            set { this.ZoomX = value / this.GetRelRect().Width; }
        }

        /// <summary>
        /// Height
        /// </summary>  
        public virtual double Height
        {
            // Same as Width for the vertical axis, reading and setting only ZoomY.
            get { return this.GetRelRect().Height * this.ZoomY; }
            set { this.ZoomY = value / this.GetRelRect().Height; }
        }

        /// <summary>
        /// ZoomY property.
        /// </summary>  
        public double ZoomY
        {
            get { return p_ZoomY; }
            set 
            {
                p_ZoomY = value;
                this.p_LLTransformedMargins = null;
            }

        }
        /// <summary>
        /// Zoom property.
        /// </summary>  
        public double Zoom
        {
            get { return p_Zoom; }
            set
            {
                // Sets both axes to one factor and drops the cached bounding box. The rotation
                // matrix does not depend on zoom, so it is kept.
                p_Zoom = value;
                p_ZoomY = value;
                p_LLTransformedMargins = null;
            }

        }
       
        /// <summary>
        /// RotateAngle property.
        /// </summary>  
        public double RotateAngle
        {
            // norm folds any angle into [0, 360), so both reads and writes see a normalized value;
            // for example, -90 becomes 270.
            get { return norm(p_RotateRadian); }
            set { 
                p_RotateRadian = norm(value);
                m_matrix = null;
                p_LLTransformedMargins = null;
            }
        }



        /// <summary>
        /// Calculates the indentation point in the Page coordinate system,
        /// based on the alignment and indentation values.
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        protected internal Point getPoint(Page page)
        {
            Point retPoint;
            double dx = 0, dy = 0;
            // Page rectangle after the page's own rotation. Alignment is measured in this rotated
            // frame.
            Rectangle rectPage = this.getPageRotationMatrix(page).Transform(page.Rect);

            // The bounding box of the scaled and rotated stamp depends only on zoom, angle and
            // GetRelRect, not on the page. It is therefore computed once and reused for every page
            // until a setter clears it.
            if (this.p_LLTransformedMargins == null)
            {
                Rectangle dstRect = this.getScaleMatrix().Transform(this.GetRelRect());
                Matrix stampToPageM = this.GetRotationMatrix();
                double pMinX, pMinY, pMaxX, pMaxY;
                pMinX = pMinY = pMaxX = pMaxY = 0;
                var needSetExtremYX = true;
                // Each of the four corners of the scaled rectangle, taken from the origin, is
                // rotated, and the minimum and maximum x and y are collected. The first corner
                // seeds all four extremes.
                foreach (double x in new double[] { 0, dstRect.Width })
                {
                    foreach (double y in new double[] { 0, dstRect.Height })
                    {
                        retPoint = new Point(x, y);
                        retPoint = stampToPageM.Transform(retPoint);
                        if (needSetExtremYX)
                        {
                            pMinX = pMaxX = retPoint.X;
                            pMinY = pMaxY = retPoint.Y;
                            needSetExtremYX = false;
                        }
                        else
                        {
                            pMinX = Math.Min(pMinX, retPoint.X);
                            pMaxX = Math.Max(pMaxX, retPoint.X);
                            pMinY = Math.Min(pMinY, retPoint.Y);
                            pMaxY = Math.Max(pMaxY, retPoint.Y);
                        }
                    }
                }
                this.p_LLTransformedMargins = new Rectangle(pMinX, pMinY, pMaxX, pMaxY, true);
            }
            // dx and dy are the offsets of the box's lower-left corner from the rotated page's
            // lower-left corner. With a page 600 wide, a box 100 wide, LeftMargin 50 and
            // RightMargin 10, Center gives 50 + (600 - 100 - 60) / 2 = 270 and Right gives 600 -
            // 100 - 10 = 490.
            switch (this.HorizontalAlignment)
            {
                case HorizontalAlignment.None:
                    dx =  this.XIndent;
                    break;

                case HorizontalAlignment.Left:
                    dx =  this.LeftMargin;
                    break;

                case HorizontalAlignment.Center:
                    dx =  this.LeftMargin + (rectPage.Width - this.p_LLTransformedMargins.Width - this.LeftMargin - this.RightMargin) / 2;
                    break;

                case HorizontalAlignment.Right:
                    dx =  rectPage.Width - this.p_LLTransformedMargins.Width - this.RightMargin;
                    break;
            }

            // The vertical cases mirror the horizontal ones, with BottomMargin on the near side
            // and TopMargin on the far side. Any alignment value not listed leaves the offset at
            // 0.
            switch (this.VerticalAlignment)
            {
                case VerticalAlignment.None:
                    dy =  this.YIndent;
                    break;

                case VerticalAlignment.Bottom:
                    dy =  this.BottomMargin;
                    break;

                case VerticalAlignment.Center:
                    dy =  this.BottomMargin + (rectPage.Height - this.p_LLTransformedMargins.Height - this.TopMargin - this.BottomMargin) / 2;
                    break;

                case VerticalAlignment.Top:
                    dy =  rectPage.Height - this.p_LLTransformedMargins.Height - this.TopMargin;
                    break;
            }

            // Subtracting the box's own lower-left corner makes the transformed box, rather than
            // the transformed origin, land at the computed offset.
            return new Point(rectPage.LLX + dx - this.p_LLTransformedMargins.LLX, rectPage.LLY + dy - this.p_LLTransformedMargins.LLY);
        }

        internal void SetDocument(Document document){
            // This check runs only on a second or later call. RefreshBaseDataHook drops
            // document-bound caches when the previous document has no raw document, or when an
            // object reached through the same pair of calls on each raw document differs by
            // reference. The first call only stores the document.
            if (p_Document != null)
            {
                if (p_Document.rawDocument == null || (object)document.rawDocument.__n269fb76b3df4cc1da017bd42().__nbf4de1c10f1baece75e16c6f() != (object)p_Document.rawDocument.__n269fb76b3df4cc1da017bd42().__nbf4de1c10f1baece75e16c6f())
                {
                    RefreshBaseDataHook();
                }
            }
            p_Document = document;
        }

        internal virtual void RefreshBaseDataHook()
        {
            // The base version drops the cached graphics state so the next addExtGState builds it
            // in the current page's context. Overrides can clear more.
            p_ExtGState = null;
        }

        internal INamedValueMap FindExtGStateResources(INamedValueMap node)
        {
            INamedValueMap retValue = null;
            // Walks from the given dictionary along the entry stored under one fixed key, checking
            // each dictionary for the resources key. It returns the first match, or null when the
            // chain ends without one.
            for (; node != null; node = node[StringDecoder2.GetString(1580231945)].__na9da9eac0c02df734c1add76())
            {
                if (node.ContainsKey(StringDecoder2.GetString(1580206073)))
                {
                    retValue = node[StringDecoder2.GetString(1580206073)].__na9da9eac0c02df734c1add76();
                    break;
                }
                if (!node.ContainsKey(StringDecoder2.GetString(1580231945)))
                    break;
            }
            return retValue;
        }

        /// <summary>
        /// Gets the resources dictionary of the page. Creates it if it does not exist.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <returns>The resources dictionary.</returns>
        internal INamedValueMap GetResourceDictionary(Page page)
        {
            INamedValueMap pageCOSMap = page.hjxy.__ncb307a60288bfc4318d72642() as INamedValueMap;
            INamedValueMap retValue = null;
            // The page's own dictionary is checked first, then its chain through
            // FindExtGStateResources.
            if (pageCOSMap.ContainsKey(StringDecoder2.GetString(1580206073)))
                retValue = pageCOSMap[StringDecoder2.GetString(1580206073)].__na9da9eac0c02df734c1add76();
            else
                retValue = this.FindExtGStateResources(pageCOSMap);
            // An empty dictionary is created and attached to the page only when neither lookup
            // finds one, so a second call returns that same dictionary.
            if (retValue == null){
                var newResources = new DictionaryNode((DocumentContext)page.hjxy);
                pageCOSMap.SetChild(StringDecoder2.GetString(1580206073), (IStreamObject)newResources);
                retValue = newResources;
            }
            return retValue;
        }

        protected internal string addExtGState(Page page)
        {

            INamedValueMap resources = GetResourceDictionary(page);
            string retValue;
            
            // Creates the sub-dictionary for named graphics states when the resources lack it, so
            // the lookup below always finds a map.
            if (!resources.ContainsKey(StringDecoder2.GetString(1580250524)))
            {
                var graphicStateCos = new DictionaryNode((DocumentContext)page.hjxy);
                resources.SetChild(StringDecoder2.GetString(1580250524), (IStreamObject)graphicStateCos);
            }
            
            INamedValueMap extGState = resources[StringDecoder2.GetString(1580250524)].__na9da9eac0c02df734c1add76();
            int newIndex = 0;
            retValue = String.Empty;
            // An existing entry is reused only if it has exactly three keys, the three written
            // below, and all three values exactly equal the current Opacity, OutlineOpacity and
            // OutlineWidth. Its name is then returned and nothing is added.
            foreach (string name in extGState.Keys())
            {
                var graphicStateCosK = extGState[name].__na9da9eac0c02df734c1add76();
                if (graphicStateCosK != null && graphicStateCosK.Keys().Count == 3)
                    if (graphicStateCosK.ContainsKey(StringDecoder2.GetString(1580644808)) && graphicStateCosK.ContainsKey(StringDecoder2.GetString(1580205998)) && graphicStateCosK.ContainsKey(StringDecoder2.GetString(1581159314)))
                    {
                        var paModeNameCos = graphicStateCosK[StringDecoder2.GetString(1580644808)];
                        var laModeNameCos = graphicStateCosK[StringDecoder2.GetString(1580205998)];
                        var lwNameCos = graphicStateCosK[StringDecoder2.GetString(1581159314)];

                        if
                            (
                                !paModeNameCos.HasSm()
                                || paModeNameCos.GetSm().DoubleValue() != Opacity
                                || laModeNameCos.GetSm().DoubleValue() != OutlineOpacity
                                || lwNameCos.GetSm().DoubleValue() != OutlineWidth
                            )
                            continue; // names are not equal

                        return name;
                    }
            }

            // Otherwise the first free name built from a fixed prefix and a counter starting at 0
            // is taken. For example, if suffixes 0 and 1 are in use, the new entry gets 2.
            while (extGState.ContainsKey(retValue = string.Concat(StringDecoder2.GetString(1580250540), newIndex.ToString()))) // key name is occupied 
                newIndex++;

            // Built once per stamp and shared by every page it is drawn on, until a setter drops it.
            if (this.p_ExtGState == null)
            {
                DocumentContext context = page.hjxy;
                var asCos = new DictionaryNode(context); // ext graphics state that we will add to pages resourses

                // Three numeric entries carry OutlineWidth, OutlineOpacity and Opacity. They use
                // the same keys the reuse check above compares.
                asCos.SetChild(StringDecoder2.GetString(1581159314), (IStreamObject)new NumericValue4((double)this.OutlineWidth));
                asCos.SetChild(StringDecoder2.GetString(1580205998), (IStreamObject)new NumericValue4((double)this.OutlineOpacity));
                asCos.SetChild(StringDecoder2.GetString(1580644808), (IStreamObject)new NumericValue4((double)this.Opacity));
                this.p_ExtGState = PdfObjectFactory.CreateDictionaryWithParent(context, context.__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)asCos);
            }
            // The cached object is registered under the new name, and that name is returned for
            // the GS operator in DrawStamp.
            extGState.SetChild(retValue, (IStreamObject)this.p_ExtGState);
            return retValue;
        }

        /// <summary>
        /// Calculates the matrix that places the stamp on the page.
        /// </summary>
        internal virtual Matrix getM_1_N(Page page)
        {
            Matrix retValue = GetRotationMatrix();
            this.GetRelRect();
            Point point = getPoint(page); // We will  find first and second transforms -- translate matrixes
            var T1 = new Matrix(1, 0, 0, 1, point.X, point.Y);
            var M_0 = getScaleMatrix();
            // getPoint is measured in the rotated page frame, so reversing the page rotation maps
            // the result back to the page's unrotated content space.
            var M_Rotation_DeltarReverse = this.getPageRotationMatrix(page).Reverse();
            
            // Factors are multiplied in the order base matrix, zoom, rotation, translation to
            // getPoint, then inverse page rotation.
            return this.CreateIdentityMatrix().Multiply(M_0).Multiply(retValue).Multiply(T1).Multiply(M_Rotation_DeltarReverse);
        }
           

        /// <summary>
        /// Calculates or gets the cached rotation matrix.
        /// </summary>
        /// <returns></returns>
        internal virtual Matrix GetRotationMatrix()
        {
            if (this.m_matrix == null)
            {
                // The angle is converted from degrees to radians.
                this.m_matrix = Matrix.Rotation(System.Math.PI * this.RotateAngle / 180);
                Rectangle rectStamp = this.m_matrix.Transform(this.GetRelRect());
                // Shifting by the rotated rectangle's lower-left corner moves the rotated stamp
                // back to the origin. For a 100 by 50 rectangle at the origin rotated 180 degrees,
                // that corner is (-100, -50), so E and F gain 100 and 50.
                this.m_matrix.E -= rectStamp.LLX;
                this.m_matrix.F -= rectStamp.LLY;
            }
            return this.m_matrix;
        }
        /// <summary>
        /// Hook for the page rotation. getPoint and getM_1_N both call it, so an override keeps
        /// alignment and the final matrix consistent.
        /// </summary>
        protected internal virtual Matrix getPageRotationMatrix(Page page)
        {
            return page.RotationMatrix;
        }

       

        /// <summary>
        /// Diagonal matrix with ZoomX horizontally and ZoomY vertically. It is built fresh on each
        /// call, not cached.
        /// </summary>
        protected internal virtual Matrix getScaleMatrix()
        {
            return new Matrix(this.ZoomX, 0, 0, this.ZoomY, 0, 0);
        }

        /// <summary>
        /// Creates the base matrix of the stamp; identity by default.
        /// </summary>
        internal virtual Matrix CreateIdentityMatrix()
        {
            return new Matrix();
        }

        
        /// <summary>
        /// Draws the stamp's form XObject on the page inside an artifact marked-content sequence.
        /// </summary>
        /// <param name="page"></param>
        /// <param name="xObjectName"></param>
        internal virtual void DrawStamp(Page page, string xObjectName, double dx, double dy)
        {
            PageContentEditor operators = page.hkao();
            // For a foreground stamp, existing content is wrapped in a save/restore pair unless a
            // GSave already appears among the head operators. This undoes graphics-state changes
            // left by that content before the appended stamp draws.
            if (!this.Background)
                if (!checkForGraphicsStateOperator(page))
                {
                    operators.PrependOperator(new GSave());
                    operators.AppendOperator(new GRestore());
                }

            // The stamp block is built as BDC, save, GS with the name from addExtGState, the
            // placement matrix, Do with the XObject name, restore and EMC. This keeps the stamp's
            // own state changes inside the block.
            System.Collections.Generic.List<Operator> pageOperators = new System.Collections.Generic.List<Operator>();
            if (this._mcid.HasValue)
            {
                System.Collections.Generic.Dictionary<string, PdfValue> mcidDict = new System.Collections.Generic.Dictionary<string, PdfValue>();
                mcidDict.Add(StringDecoder2.GetString(1581149149), new PdfValue(this._mcid.Value));
                pageOperators.Add(new BDC (StringDecoder2.GetString(1581168387), new PdfValue(mcidDict)));
            }
            else
            {
                pageOperators.Add(new BDC (StringDecoder2.GetString(1581168387)));
            }
            pageOperators.Add(new GSave());
            pageOperators.Add(new GS (this.addExtGState(page)));

            Matrix matrixM = getM_1_N(page);
            // An extra translation by dx and dy is appended after the placement matrix only when
            // either differs from zero by more than the 0.001 tolerance.
            if (!PdfUtility.AreEqualWithinTolerance(dx, 0.0d, 0.001) || !PdfUtility.AreEqualWithinTolerance(dy, 0.0d, 0.001))
                matrixM = matrixM.Multiply(new Matrix(1.0d, 0.0d, 0.0d, 1.0d, dx, dy));
            
            pageOperators.Add(new ConcatenateMatrix(matrixM));

            pageOperators.Add(new DraneZo.Operators.Do(xObjectName));

            pageOperators.Add(new GRestore());
            pageOperators.Add(new EMC());
            // Prepending puts a background stamp before the existing content, and so under it;
            // appending draws the stamp on top.
            if (this.Background)
            {
                operators.PrependOperators(pageOperators);

            }
            else
            {
                operators.AppendOperators(pageOperators);
            }

            // Called last, after both the optional wrapping and the stamp block have been queued
            // on the editor.
            operators.FlushToPage();
        }

        #region Custom operators support
        public void setStampId(int value)
        {
            // Zero and negative ids throw, because zero is kept for the unset state that
            // ApplyStructParent checks.
            if (value <= 0)
                throw new Exception(StringDecoder2.GetString(1580948061));
            p_StampId = value;
        }

        public int getStampId()
        {
            return this.p_StampId;
        }
        internal void ApplyStructParent(IStreamObject operatorDropbox)
        {
            INamedValueMap kd = null;
            // A reference is resolved first, so the edit lands on the target object.
            if (operatorDropbox.HasWav())
                operatorDropbox = operatorDropbox.GetWav().Resolve();
            // The dictionary is taken from whichever form the object has; if both checks pass, the
            // second one wins.
            if(operatorDropbox.HasOsu())
                kd = operatorDropbox.__na9da9eac0c02df734c1add76();
            if (operatorDropbox.HasAbma())
                kd = operatorDropbox.GetAbma();
            // The stamp id is written under one fixed key as a number. Without an id, a
            // ValueProvider2 object is written there instead.
            if (this.getStampId() > 0)
                kd.SetChild(StringDecoder2.GetString(1581031619), (IStreamObject)new NumericValue4((double)this.getStampId()));
            else kd.SetChild(StringDecoder2.GetString(1581031619), (IStreamObject)new ValueProvider2());

        }
     

        private double norm(double p_RotateRadian)
        {
            // Folds degrees into [0, 360) using the fraction of a full turn. For -90: -90 / 360 =
            // -0.25, minus its floor of -1 gives 0.75, and times 360 gives 270. Likewise, 450
            // becomes 90 and 360 becomes 0.
            p_RotateRadian /= 360;
            p_RotateRadian -= Math.Floor(p_RotateRadian);
            return p_RotateRadian * 360;
        }
        private bool checkForGraphicsStateOperator(Page page)
            {
                PageContentEditor operators = page.hkao();
                // Scans only the head operators and reports true at the first GSave found.
                for(int i=0; i < operators.GetHeadOperators().Count; i++){
                    if(operators.GetHeadOperators()[i] is DraneZo.Operators.GSave)
                        return true;
                }
                return false;
            }
        #endregion 
    }
}
