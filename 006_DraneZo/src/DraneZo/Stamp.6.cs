using System;
using System.Collections.Generic;

using DraneZo.Operators;

namespace DraneZo
{
    /// <summary>
    /// Abstract class that specifies basic stamp functionalities.
    /// </summary>
    public abstract class Stamp
    {
        #region fields
        private double opacity = 1.0;
        private double outlineOpacity = 1.0;
        private double outlineWidth = 1.0;
        private bool background = false;
        private double rotate = 0;
        private double xIndent = 0;
        private double yIndent = 0;
        private double leftMargin = 0;
        private double rightMargin = 0;
        private double bottomMargin = 0;
        private double topMargin = 0;
        private double zoom_x = 1.0;
        private double zoom_y = 1.0;
        private Matrix rotate_matrix;
        private Rectangle scaledBox;
        protected System.Nullable<int> _mcid = null;

        /// <summary>
        /// Indented horizontal alignment.
        /// </summary>
        protected internal HorizontalAlignment _horizontalAlignment;

        /// <summary>
        /// Indented vertical alignment.
        /// </summary>
        protected internal VerticalAlignment _verticalAlignment;

        private int stampId = 0;
        private IListNode extState;
        private Document parentDocument;
        #endregion fields

        #region abstract members
        /// <summary>
        /// When overridden in a derived class, applies stamp to PDF document page.
        /// </summary>
        /// <param name="page">PDF document to watermark page.</param>
        public abstract void Put(Page page);

        /// <summary>
        /// When overridden in a derived class, gets the size of the stamp.
        /// </summary>
        /// <returns>Stamp size.</returns>
        internal abstract Rectangle GetContentBounds();
        #endregion abstract members

        #region properties
        /// <summary>
        /// Gets or sets a value indicating whether this instance is background.
        /// <example><code>
        /// Document doc = new Document(dataDir + "Background.pdf");
        /// TextStamp textStamp = new TextStamp(“Sample Stamp added to the document background.”);
        /// textStamp.Background = true;
        /// </code></example>
        /// </summary>
        /// <value>
        /// <c>true</c> if background; otherwise, <c>false</c>.
        /// </value>
        public bool Background
        {
            get { return background; }
            set { background = value; }
        }

        /// <summary>
        /// Gets or sets the opacity.
        /// </summary>
        /// <value>
        /// The opacity.
        /// </value>
        public double Opacity
        {
            get { return opacity; }
            set
            {
                // Clamped to [0, 1]; for example, 1.5 becomes 1 and -0.2 becomes 0.
                opacity = value;
                extState = null;
                if (opacity < 0)
                {
                    opacity = 0;
                }
                else
                {
                    if (opacity > 1)
                    {
                        opacity = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the outline opacity.
        /// </summary>
        /// <value>
        /// The outline opacity.
        /// </value>
        public double OutlineOpacity
        {
            get { return outlineOpacity; }
            set
            {
                // Clamped to [0, 1] like Opacity.
                outlineOpacity = value;
                extState = null;
                if (outlineOpacity < 0)
                {
                    outlineOpacity = 0;
                }
                else
                {
                    if (outlineOpacity > 1)
                    {
                        outlineOpacity = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of the outline.
        /// </summary>
        /// <value>
        /// The width of the outline.
        /// </value>
        public double OutlineWidth
        {
            get { return outlineWidth; }
            set
            {
                // Negative widths become 0; there is no upper bound.
                outlineWidth = value;
                extState = null;
                if (outlineWidth < 0)
                {
                    outlineWidth = 0;
                }
            }
        }

        /// <summary>
        /// Gets or sets the rotate.
        /// </summary>
        /// <value>
        /// The rotate.
        /// </value>
        public Rotation Rotate
        {
            get
            {
                Rotation tmp = Rotation.None;
                // Uses exact comparison, so angles that are not multiples of 90 report
                // Rotation.None.
                if (this.RotateAngle == 90.0)
                    tmp = Rotation.on90;
                else
                    if (this.RotateAngle == 180.0)
                        tmp = Rotation.on180;
                    else
                        if (this.RotateAngle == 270.0)
                            tmp = Rotation.on270;
                return tmp;
            }
            set
            {
                switch (value)
                {
                    case Rotation.None:
                        this.rotate = 0;
                        break;
                    case Rotation.on90:
                        this.rotate = 90;
                        break;
                    case Rotation.on180:
                        this.rotate = 180;
                        break;
                    case Rotation.on270:
                        this.rotate = 270;
                        break;
                    // An unknown value keeps the current angle, but the cached matrix and box are
                    // still cleared.
                    default:
                        break;
                }
                this.rotate_matrix = null;
                this.scaledBox = null;
            }
        }

        /// <summary>
        /// Gets or sets the indent in page units to upper left corner of stamp bounding box.
        /// </summary>
        /// <value>
        /// The indent by X axis.
        /// </value>
        public virtual double XIndent
        {
            get { return xIndent; }
            set { xIndent = value; }
        }

        /// <summary>
        /// Gets or sets the indent in page units to upper left corner of stamp bounding box.
        /// </summary>
        /// <value>
        /// The indent by Y axis.
        /// </value>
        public virtual double YIndent
        {
            get { return yIndent; }
            set { yIndent = value; }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment.
        /// </summary>
        /// <value>
        /// The horizontal alignment.
        /// </value>
        public HorizontalAlignment HorizontalAlignment { get { return _horizontalAlignment; } set { _horizontalAlignment = value; } }

        /// <summary>
        /// Gets or sets the vertical alignment.
        /// </summary>
        /// <value>
        /// The vertical alignment.
        /// </value>
        public VerticalAlignment VerticalAlignment { get { return _verticalAlignment; } set { _verticalAlignment = value; } }

        /// <summary>
        /// Gets or sets the left margin in page units for HorizontalAlignment.Left.
        /// </summary>
        /// <value>
        /// The left margin by X axis.
        /// </value>
        public double LeftMargin
        {
            get { return leftMargin; }
            set { leftMargin = value; }
        }

        /// <summary>
        /// Gets or sets the right margin in page units for HorizontalAlignment.Right.
        /// </summary>
        /// <value>
        /// The right margin by X axis.
        /// </value>
        public double RightMargin
        {
            get { return rightMargin; }
            set { rightMargin = value; }
        }

        /// <summary>
        /// Gets or sets the bottom margin in page units for VerticalAlignment.Bottom.
        /// </summary>
        /// <value>
        /// The bottom margin by Y axis.
        /// </value>
        public double BottomMargin
        {
            get { return bottomMargin; }
            set { bottomMargin = value; }
        }

        /// <summary>
        /// Gets or sets the top margin in page units for VerticalAlignment.Top.
        /// </summary>
        /// <value>
        /// The top margin by Y axis.
        /// </value>
        public double TopMargin
        {
            get { return topMargin; }
            set { topMargin = value; }
        }

        /// <summary>
        /// Gets or sets the zoom by X axis.
        /// </summary>
        /// <value>
        /// The zoom by X axis.
        /// </value>
        public double ZoomX
        {
            get { return zoom_x; }
            set
            {
                zoom_x = value;
                scaledBox = null;
            }
        }

        /// <summary>
        /// Gets or sets the width of the stamp.
        /// </summary>
        /// <value>
        /// The width of the stamp.
        /// </value>
        public virtual double Width
        {
            get { return this.GetContentBounds().Width * ZoomX; }
            // Converts the requested width into a zoom factor. For example, content width 200 and
            // Width 100 give ZoomX 0.5.
            set { ZoomX = value / GetContentBounds().Width; }
        }

        /// <summary>
        /// Gets or sets the height of the stamp.
        /// </summary>
        /// <value>
        /// The height of the stamp.
        /// </value>
        public virtual double Height
        {
            get { return this.GetContentBounds().Height * ZoomY; }
            // Converts the requested height into ZoomY, in the same way as Width.
            set { ZoomY = value / GetContentBounds().Height; }
        }

        /// <summary>
        /// Gets or sets the zoom by Y axis.
        /// </summary>
        /// <value>
        /// The zoom by Y axis.
        /// </value>
        public double ZoomY
        {
            get { return zoom_y; }
            set
            {
                zoom_y = value;
                scaledBox = null;
            }
        }

        /// <summary>
        /// Gets or sets the zoom by both axes.
        /// </summary>
        /// <value>
        /// The zoom.
        /// </value>
        public double Zoom
        {
            // Returns ZoomX only, so it differs from ZoomY after the two are set separately.
            get { return zoom_x; }
            set
            {
                zoom_x = value;
                zoom_y = value;
                scaledBox = null;
            }
        }

        /// <summary>
        /// Gets or sets the rotate angle in degree.
        /// </summary>
        /// <value>
        /// The rotate angle.
        /// </value>
        public double RotateAngle
        {
            get
            {
                return  CurveNormalize(rotate);
            }
            set
            {
                rotate = CurveNormalize(value);
                rotate_matrix = null;
                scaledBox = null;
            }
        }
        #endregion properties

        #region Methods

        /// <summary>
        /// Returns the position that stamp should be applied by stamp parameters and page size.
        /// </summary>
        /// <param name="page">Instance of stamping pdf document page.</param>
        /// <returns>Point of referencepoint to put stamp.</returns>
        protected internal DraneZo.Point getPoint(DraneZo.Page page)
        {
            Point res;
            double x_indent = 0, y_indent = 0;
            // Alignment is measured against the page as displayed, so the page rectangle goes
            // through the page rotation first.
            Rectangle visRect = getPageRotationMatrix(page).Transform(page.Rect);
            // The box is cached and rebuilt only while null. The zoom setters and the Rotate and
            // RotateAngle setters reset it.
            if (scaledBox == null)
            {
                double minx, miny, maxx, maxy;
                Rectangle box = getScaleMatrix().Transform(GetContentBounds());
                minx = 0;
                miny = 0;
                maxx = 0;
                maxy = 0;
                bool flag = true;
                Matrix cm = GetRotationMatrix();
                // Transforms the four corners of the scaled content box by the rotation and keeps
                // their extremes. The result is the axis-aligned box the rotated stamp covers,
                // which alignment uses as the stamp size.
                foreach (double x in new double[2] { 0.0, box.Width })
                    foreach (double y in new double[2] { 0.0, box.Height })
                    {
                        {
                            res = new Point(x, y);
                            res = cm.Transform(res);
                            if (flag)
                            {
                                minx = maxx = res.X;
                                miny = maxy = res.Y;
                                flag = false;
                            }
                            else
                            {
                                minx = Math.Min(minx, res.X);
                                maxx = Math.Max(maxx, res.X);
                                miny = Math.Min(miny, res.Y);
                                maxy = Math.Max(maxy, res.Y);
                            }
                        }

                    }

                scaledBox = new Rectangle(minx, miny, maxx, maxy, true);
            }

            switch (HorizontalAlignment)
            {
                case HorizontalAlignment.None:
                    x_indent = XIndent;
                    break;
                case HorizontalAlignment.Left:
                    x_indent = LeftMargin;
                    break;
                case HorizontalAlignment.Center:
                    // Centres the stamp between the margins. For example, page width 612, box
                    // width 200 and margins 10 and 30 give 10 + (612 - 200 - 10 - 30) / 2 = 196.
                    x_indent = LeftMargin + ((visRect.Width - scaledBox.Width - LeftMargin - RightMargin) / 2);
                    break;
                case HorizontalAlignment.Right:
                    x_indent = visRect.Width - scaledBox.Width - RightMargin;
                    break;
                default:
                    break;
            }
            switch (VerticalAlignment)
            {
                case VerticalAlignment.None:
                    y_indent = YIndent;
                    break;
                case VerticalAlignment.Bottom:
                    y_indent = BottomMargin;
                    break;
                case VerticalAlignment.Center:
                    // Centres the stamp between the bottom and top margins, in the same way as the
                    // horizontal case.
                    y_indent = BottomMargin + ((visRect.Height - scaledBox.Height - TopMargin - BottomMargin) / 2);
                    break;
                case VerticalAlignment.Top:
                    y_indent = visRect.Height - scaledBox.Height - TopMargin;
                    break;
                default:
                    break;
            }
            // Subtracts the box's lower-left corner so the rotated box's corner lands exactly at
            // the indent, measured from the visible page's lower-left corner.
            return new DraneZo.Point(visRect.LLX + x_indent - scaledBox.LLX, visRect.LLY + y_indent - scaledBox.LLY);
        }

        internal void SetOwningDocument(Document doc)
        {
            if (parentDocument != null)
            {
                // A cached graphics state belongs to the old document's object table. When the
                // stamp moves to a document with a different table, the cache is dropped.
                if ((parentDocument.coreDocument == null) || (doc.coreDocument.GetRootNode().XrefTable() != parentDocument.coreDocument.GetRootNode().XrefTable()))
                    ClearCachedForm();
            }
            this.parentDocument = doc;
        }

        internal virtual void ClearCachedForm()
        {
            this.extState = null;
        }

        /// <summary>
        /// Walks up the parent chain of a dictionary and returns the first inherited entry found.
        /// </summary>
        /// <param name="node">Dictionary to start from.</param>
        /// <returns>Inherited dictionary or null.</returns>
        internal IDictionaryNode FindInheritedDictionary(IDictionaryNode node)
        {
            IDictionaryNode result = null;
            for (; node != null; node = node[StringDecoder.Decode(-1297997333)].GetParent())
            {
                if (node.ContainsKey(StringDecoder.Decode(-1298003160)))
                {
                    result = node[StringDecoder.Decode(-1298003160)].GetParent();
                    break;
                }
                // The walk ends at the first node without the parent link, returning null if no
                // ancestor held the entry.
                if (!node.ContainsKey(StringDecoder.Decode(-1297997333)))
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the resources dictionary of the page, creating it when the page has none.
        /// </summary>
        /// <param name="page">Page whose resources are requested.</param>
        /// <returns>Resources dictionary of the page.</returns>
        internal IDictionaryNode GetOrCreateResources(DraneZo.Page page)
        {
            IDictionaryNode pageDictionary = page.PageNode.GetObject() as IDictionaryNode;
            IDictionaryNode resDict = null;
            if (pageDictionary.ContainsKey(StringDecoder.Decode(-1298003160)))
                resDict = pageDictionary[StringDecoder.Decode(-1298003160)].GetParent();
            else
                resDict = FindInheritedDictionary(pageDictionary);
            // When neither the page nor its ancestors hold a resources dictionary, an empty one is
            // created directly on the page.
            if (resDict == null)
            {
                ContentStream created = new ContentStream(page.PageNode);
                pageDictionary.AddByName(StringDecoder.Decode(-1298003160), created);
                resDict = created;
            }
            return resDict;
        }

        /// <summary>
        /// Creates the reference to gs from Resources of page's dictionary
        /// </summary>
        /// <param name="page">Page, in resources dictionary of which,
        /// dictionary of extended graphic states will be added.</param>
        /// <returns>Name of extended graphic states dictionary.</returns>
        protected internal string addExtGState(DraneZo.Page page)
        {
            IDictionaryNode resDict = GetOrCreateResources(page);
            // Creates the graphics-state dictionary in the resources when it is missing, so the
            // lookup below always finds it.
            if (!resDict.ContainsKey(StringDecoder.Decode(-1297908936)))
            {
                ContentStream extGStates = new ContentStream(page.PageNode);
                resDict.AddByName(StringDecoder.Decode(-1297908936), extGStates);
            }
            IDictionaryNode gsDict = resDict[StringDecoder.Decode(-1297908936)].GetParent();

            foreach (string gsKey in gsDict.GetKeys())
            {
                IDictionaryNode gsKeyValue = gsDict[gsKey].GetParent();
                // Reuses an existing graphics state with exactly ca, CA and LW as its three keys.
                // The values are compared with exact double equality against the current settings.
                if (gsKeyValue != null && gsKeyValue.GetKeys().Count == 3)
                {
                    if (gsKeyValue.ContainsKey("ca") && gsKeyValue.ContainsKey("CA") && gsKeyValue.ContainsKey("LW"))
                    {
                        IPdfObject fillAlpha = gsKeyValue["ca"];
                        IPdfObject strokeAlpha = gsKeyValue["CA"];
                        IPdfObject lineWidth = gsKeyValue["LW"];
                        if (fillAlpha.IsDefault() && fillAlpha.GetFilter().GetDouble() == Opacity
                            && strokeAlpha.GetFilter().GetDouble() == OutlineOpacity && lineWidth.GetFilter().GetDouble() == OutlineWidth)
                            return gsKey;
                    }
                }
            }

            int x = 0;
            string gsName = string.Empty;
            // Picks the first unused name of the form "ca0", "ca1", and so on.
            while (gsDict.ContainsKey(gsName = "ca" + x))
            {
                x++;
            }

            // The state object is built once per stamp and cached. Later pages get the same
            // indirect object under a new name; the opacity, outline opacity and width setters
            // drop the cache so changes are picked up.
            if (extState == null)
            {
                INodeInfo owner = page.PageNode;
                ContentStream resExtGS = new ContentStream(owner);
                resExtGS.AddByName("LW", new NumberValue(OutlineWidth));
                resExtGS.AddByName("CA", new NumberValue(OutlineOpacity));
                resExtGS.AddByName("ca", new NumberValue(Opacity));

                // The object number comes from the next free number in the page owner's
                // cross-reference table.
                extState = PdfObjectFactory.CreateIndirectObject(owner, owner.XrefTable().GetNextObjectNumber(), 0, resExtGS);
            }

            gsDict.AddByName(gsName, extState);

            return gsName;

        }

        /// <summary>
        /// Builds the full transformation of the stamp content on the page.
        /// </summary>
        /// <param name="page">Page the stamp is placed on.</param>
        /// <returns>Transformation matrix.</returns>
        internal virtual Matrix ComputeTransform(Page page)
        {
            Matrix rotation = GetRotationMatrix();
            GetContentBounds();
            Point point = getPoint(page);
            Matrix translation = new Matrix(1, 0, 0, 1, point.X, point.Y);
            Matrix scaleMatrix = getScaleMatrix();
            Matrix pageRotation = getPageRotationMatrix(page).Reverse();
            // Composed as scale, rotation, translation, then inverse page rotation, matching how
            // getPoint sized the box. The translation was found in the rotated page frame, so the
            // reversed page rotation maps it back to unrotated page space.
            return CreateIdentityMatrix().Multiply(scaleMatrix).Multiply(rotation).Multiply(translation).Multiply(pageRotation);
        }

        /// <summary>
        /// Creates the rotate matrix.
        /// </summary>
        /// <returns>Matrix to rotate given number of radians around it's (x,y) point.</returns>
        internal virtual Matrix GetRotationMatrix()
        {
            if (rotate_matrix == null)
            {
                // Rotating about the origin can push the content box into negative coordinates.
                // Shifting by its lower-left corner puts the rotated box back at (0,0). For
                // example, if the rotated box spans x from -50 to 0, E grows by 50.
                rotate_matrix = Matrix.Rotation(Math.PI * this.RotateAngle / 180);
                Rectangle transformedStampBox = rotate_matrix.Transform(GetContentBounds());

                // Displacement is calculated because of rotation to (0, 0) point position
                // And we just should transform it to the 'null' position
                rotate_matrix.E -= transformedStampBox.LLX;
                rotate_matrix.F -= transformedStampBox.LLY;
            }
            return rotate_matrix;
        }

        protected internal virtual Matrix getPageRotationMatrix(Page page)
        {
            Matrix pm = page.RotationMatrix;
            return pm;
        }

        /// <summary>
        /// Creates the scale matrix.
        /// </summary>
        /// <returns>Matrix to scale by ZoomX and ZoomY.</returns>
        protected internal virtual Matrix getScaleMatrix()
        {
            Matrix sm = new Matrix(ZoomX, 0, 0, ZoomY, 0, 0);
            return sm;
        }

        /// <summary>
        /// Creates the base transformation matrix.
        /// </summary>
        internal virtual Matrix CreateIdentityMatrix()
        {
            return new Matrix();
        }

        internal virtual void WriteStampContent(Page page, string xObjectName, double x_shift, double y_shift)
        {
            List<Operator> cached_operators;
            ContentStream2 oper = page.GetOperatorCollection();
            // For a foreground stamp, the existing content is wrapped in q/Q so its graphics-state
            // changes cannot alter the appended stamp. Content that already contains a GSave
            // anywhere is left alone.
            if (!this.Background)
            {
                if (!this.StampPathCheck(page))
                {
                    oper.Prepend(new GSave());
                    oper.Append(new GRestore());
                }
            }

            cached_operators = new List<Operator>();

            if (_mcid != null)
            {
                IDictionaryNode resDict = PdfObjectFactory.CreateDictionary((INodeInfo)page.Resources.GetEngineDictionary(), null);
                resDict.SetItem("MCID", new NumberValue((double)_mcid));
                // Marks the stamp as an Artifact so it is not treated as real page content. An
                // MCID is attached only when one has been set.
                cached_operators.Add(new BDC("Artifact", resDict));
            }
            else
            {
                cached_operators.Add(new BDC("Artifact"));
            }
            // The inner q/Q confines the ExtGState and the cm matrix to the stamp drawing.
            cached_operators.Add(new GSave());            
            cached_operators.Add(new GS(addExtGState(page)));

            Matrix cm = ComputeTransform(page);

            {
                // The extra shift is applied only when either component differs from zero by more
                // than 0.001.
                if (!ByteMatcher.AreClose(x_shift, 0, 0.001) || !ByteMatcher.AreClose(y_shift, 0, 0.001))
                    cm = cm.Multiply(new Matrix(1, 0, 0, 1, x_shift, y_shift));
                cached_operators.Add(new ConcatenateMatrix(cm));
                cached_operators.Add(new Do(xObjectName));
            }

            cached_operators.Add(new GRestore());
            cached_operators.Add(new EMC());

            // A background stamp is prepended so the page content draws over it. A foreground
            // stamp is appended and draws on top.
            if (this.Background)
            {
                oper.Prepend(cached_operators);
            }
            else
            {
                oper.Append(cached_operators);
            }
            // Writes the changed operator list back to the page contents.
            oper.UpdateContents();
        }

        #endregion Methods

        public void setStampId(int value)
        {
            // The id must be positive. All fragments of one long text share an id, and different
            // stamps use different ids.
            if (value <= 0)
                throw new Exception("Stamp id shold be greater than zero. Stamp id should be unique in the different stamp object. But all fragments of long text should have the same stamp id");
            stampId = value;
        }

        public int getStampId()
        {
            return stampId;
        }

        internal void WriteStampIdEntry(IPdfObject obj)
        {
            IDictionaryNode resDict = null;
            if (obj.IsVisibleOnScreen())
            {
                obj = obj.GetDefaultColorSpace().GetPrevious();
            }
            if (obj.IsLocked())
            {
                resDict = obj.GetParent();
            }
            if (obj.IsReadOnly())
            {
                resDict = obj.GetStreamDictionary();
            }
            // When no id has been set, the value 0 writes a null StampId entry.
            if (this.getStampId() > 0)
            {
                resDict.AddByName("StampId", new NumberValue(this.getStampId()));
            }
            else
            {
                resDict.AddByName("StampId", new PdfNull());
            }
        }

        private double CurveNormalize(double angle)
        {
            // Maps any angle into [0, 360). For example, -90 gives -0.25 - floor(-0.25) = 0.75,
            // which is 270, and 450 gives 90.
            angle = angle / 360;
            angle = angle - Math.Floor(angle);
            angle = angle * 360;
            return angle;
        }

        private bool StampPathCheck(Page page)
        {
            ContentStream2 oper = page.GetOperatorCollection();
            for (int index = 0; index < oper.GetOperators().Count; index++)
            {
                if (oper.GetOperators()[index] is GSave)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
