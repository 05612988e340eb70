using System;
using System.Collections.Generic;
using DraneZo.Vector.Svg;

namespace DraneZo.Vector
{
    /// <summary>
    /// Represents a base class for graphic elements.
    /// </summary>
    public abstract class GraphicElement : IDisposable
    {
        #region Private Fields

        private DocumentContext _documentContext;

        #endregion

        #region Protected Fields

        /// <summary>
        /// Source page.
        /// </summary>
        protected Page _page;

        /// <summary>
        /// Graphic state of the element.
        /// </summary>
        protected GraphicState _graphicState;

        /// <summary>
        /// Operators realizing the current graphic element.
        /// </summary>
        protected List<Operator> _operators;

        /// <summary>
        /// Related collection of operators.
        /// Supposed to exist for elements existing in one only collection and null for XObject.
        /// </summary>
        protected readonly OperatorCollection _currentContent;

        /// <summary>
        /// Transform matrix for the position on the reference page.
        /// </summary>
        protected Matrix _matrix;

        private bool _disposed = false;
        private XFormPlacement _parent;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the rectangle bounding object.
        /// </summary>
        public abstract Rectangle Rectangle { get; }

        /// <summary>
        /// Gets the source page of the element.
        /// </summary>
        public Page SourcePage
        {
            get { return _page; }
        }

        /// <summary>
        /// Gets the transform matrix of the element.
        /// </summary>
        public Matrix Matrix
        {
            get { return _matrix; }
        }

        /// <summary>
        /// Gets the operators realizing the element.
        /// </summary>
        public List<Operator> Operators
        {
            get { return _operators; }
        }

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Gets initial position of an element in local space.
        /// In simulated elements the element of point(0;0) is considered rendered in position of practically the half of object - to create its position work more intuitively.
        /// </summary>
        /// <param name="x">X coorditate.</param>
        /// <param name="y">Y coordinate.</param>
        protected abstract void GetInitialPoint(out double x, out double y);

        /// <summary>
        /// Creates a copy of the element for the given placement.
        /// </summary>
        /// <param name="placement">Target placement.</param>
        /// <returns>Copied element.</returns>
        internal abstract GraphicElement CopyToPlacement(XFormPlacement placement);

        #endregion

        #region Constructors

        /// <summary>
        /// The document context is taken once from the operator collection and stays null when
        /// there is none, as for XObject elements.
        /// </summary>
        internal GraphicElement(List<Operator> operatorStrings, GraphicState elementGraphicState, OperatorCollection operatorCollection, Page page)
        {
            _documentContext = operatorCollection == null ? null : operatorCollection.GetDocumentContext();
            _graphicState = elementGraphicState;
            _operators = operatorStrings;
            _currentContent = operatorCollection;
            _page = page;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Removes the current element from XFormObject or from Page.
        /// </summary>
        public void Remove()
        {
            // Deletes the element's operators from the owning content and then drops local state;
            // the element can't be used afterwards.
            _currentContent.Delete((IList<Operator>)_operators);
            ClearResources();
        }

        /// <summary>
        /// Adds the element on given page.
        /// Since the method inserts the page directly without wrapping it in Xform dictionary, it can cause lost of functionality.
        /// </summary>
        /// <param name="destination">Destination page.</param>
        public virtual void AddOnPage(Page destination)
        {
            // Writes the operators with the element's graphic state onto the destination, taking
            // the parent placement into account.
            PageGraphicsWriter.ApplyGraphicState(destination, _graphicState, Parent, _operators);
        }

        /// <summary>
        /// Gets or sets object position.
        /// </summary>
        public virtual Point Position
        {
            get
            {
                // The initial point in local space is mapped through the matrix, so the reported
                // position moves with the element's transform.
                GetInitialPoint(out var x, out var y);
                _matrix.Transform(x, y, out var resultX, out var resultY);
                return new Point(resultX, resultY);
            }
            set { SetPosition(value); }
        }

        /// <summary>
        /// Finds change of current position in XForm coordinate space.
        /// </summary>
        /// <param name="newValue">New global position.</param>
        /// <returns></returns>
        protected Point FindDelta(Point newValue)
        {
            GetInitialPoint(out var x, out var y);
            _matrix.Transform(x, y, out var currX, out var currY);
            // The delta is current minus new, so moving from (10;10) to (4;7) gives (6;3).
            return new Point(currX - newValue.X, currY - newValue.Y);
        }

        /// <summary>
        /// Sets the position of the element's rectangle to the given point.
        /// </summary>
        /// <param name="point"></param>
        protected void SetPosition(Point point)
        {
            Matrix setClipBackup = null;
            var clipAligner = new ClipAligner();
            // Clip alignment is only attempted when more than one clip or matrix entry is on the
            // state; with one or none, only the translation below applies.
            if (_graphicState.ClipsAndMatrices != null)
            {
                if (_graphicState.ClipsAndMatrices.Count > 1)
                {
                    setClipBackup = clipAligner.BuildClipMatrix(_operators, _graphicState, _currentContent.GetClipPath(), FindDelta(point));
                }
            }
            double deltaX = 0;
            double deltaY = 0;
            // When a clip is pending, the deltas stay zero and the matrix built by the clip
            // aligner replaces the current one instead.
            if (!clipAligner.IsClipPending())
            {
                // Removes the current translation and unscales the target into local space, so the
                // delta below is in the element's own units.
                _matrix.UnScale(point.X - _matrix.E, point.Y - _matrix.F, out var partialX, out var partialY);
                GetInitialPoint(out var initialX, out var initialY);
                deltaX = partialX - initialX;
                deltaY = partialY - initialY;
            }
            clipAligner.ApplyClip(Operators, _graphicState, _currentContent, deltaX, deltaY);
            if (clipAligner.IsClipPending())
            {
                _matrix = setClipBackup;
            }
            else 
                _matrix = _matrix.Append(new Matrix(1, 0, 0, 1, deltaX, deltaY));
            // The graphic state must share the updated matrix so later writes of the element use
            // the new position.
            _graphicState.Matrix = _matrix;
        }

        /// <summary>
        /// Gets Parent
        /// </summary>
        public XFormPlacement Parent { get => _parent; protected set => _parent= value; }

        #endregion

        #region Internal methods

        internal GraphicState GetGraphicState()
        {
            return _graphicState;
        }

        internal DocumentContext GetContentSnapshot()
        {
            return _documentContext;
        }

        /// <summary>
        /// Releases resources associated with GraphicElement, if the element was not removed before release from collection.
        /// </summary>
        internal void ClearResources()
        {
            if (_operators != null)
            {
                _operators.Clear();
                _operators = null;
            }
            if (_graphicState != null)
            {
                if (_graphicState.ClipsAndMatrices != null)
                {
                    _graphicState.ClipsAndMatrices.Clear();
                }
                if (_graphicState.ColorsAndStyles != null)
                {
                    _graphicState.ColorsAndStyles.Clear();
                }
                _graphicState = null;
            }
        }

        #endregion

        #region SVG Export Methods

        /// <summary>
        /// Converts this graphic element to an SVG string.
        /// </summary>
        /// <returns>SVG markup string for this element.</returns>
        public string SaveToSvg()
        {
            var options = new SvgExtractionOptions();
            var extractor = new SvgExtractor(options);
            // The extractor works on a list, so the single element is wrapped in one of its own.
            var tempList = new System.Collections.Generic.List<GraphicElement>();
            tempList.Add(this);
            return extractor.Extract(tempList, _page);
        }

        /// <summary>
        /// Converts this graphic element to an SVG file at the specified path.
        /// </summary>
        /// <param name="svgFilePath">Destination SVG file path.</param>
        public void SaveToSvg(string svgFilePath)
        {
            var options = new SvgExtractionOptions();
            var extractor = new SvgExtractor(options);
            var tempList = new System.Collections.Generic.List<GraphicElement>();
            tempList.Add(this);
            extractor.Extract(tempList, _page, svgFilePath);
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// Releases all resources held by this element.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Protected implementation of dispose.
        /// </summary>
        /// <param name="disposing">Indicates whether disposing is called from Dispose() method.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls are ignored once the element is disposed.
            if (_disposed)
                return;

            // Managed references are released only on an explicit Dispose; a finalizer call only
            // marks the element as disposed.
            if (disposing)
            {
                ClearResources();
                Parent = null;
                _page = null;
                _matrix = null;
                _documentContext = null;
            }
            _disposed = true;
        }

        #endregion
    }
}
