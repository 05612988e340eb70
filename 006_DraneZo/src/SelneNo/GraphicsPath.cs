/*
 * Holds an ordered list of figures plus a fill mode and applies path-level operations across them.
 * Bounds are built by asking each figure for its rectangle and merging them with
 * RectangleHelper.CreateUnion. Transform and Reverse change each figure in place. Figures are
 * stored by reference, so a figure passed in, returned or appended from another path is the same
 * object in both places. The hit-test overloads convert their coordinates to PointF and delegate.
 */
using System;
using System.Collections.Generic;

namespace SelneNo
{
    [Serializable]
    internal sealed partial class GraphicsPath : ObjectWithBounds
    {
        #region Constructor

        public GraphicsPath()
        {
        }

        /// <summary>
        /// Uses FillMode.Alternate, the same mode Reset restores.
        /// </summary>
        public GraphicsPath(Figure[] figures) : this(figures, FillMode.Alternate)
        {
        }

        public GraphicsPath(Figure[] figures, FillMode fillMode)
        {
            if (figures == null)
            {
                throw new ArgumentNullException("Parameter 'figures' can't be null.");
            }

            // The array's elements are copied into the list, so later changes to the array don't
            // affect the path. Null elements are not rejected here, unlike in AddFigure.
            this.figures.AddRange(figures);
            this.fillMode = fillMode;
        }

        #endregion



        #region Public Methods

        #region GetFillMode
        public FillMode GetFillMode()
        {
            return this.fillMode;
        }
        #endregion

        #region SetFillMode
        public void SetFillMode(FillMode fillMode)
        {
            this.fillMode = fillMode;
        }
        #endregion

        #region GetFigures
        public Figure[] GetFigures()
        {
            // Returns a new array on each call, so replacing its entries leaves the path
            // unchanged, but the Figure objects themselves are shared.
            return figures.ToArray();
        }
        #endregion

        #region Bounds
        public override RectangleF GetBounds()
        {
            // Holds one rectangle per figure, in list order, for the union below; with no figures
            // the array is empty.
            var boundsStack = new RectangleF[this.figures.Count];
            for (int index = 0; index < figures.Count; ++index)
            {
                boundsStack[index] = figures[index].GetBounds();
            }
            return RectangleHelper.CreateUnion(boundsStack);
        }
        #endregion

        #region Reset
        public void Reset()
        {
            this.figures.Clear();
            this.fillMode = FillMode.Alternate;
        }
        #endregion

        #region Reverse
        public void Reverse()
        {
            // Each figure is reversed first, then the list order is reversed, so the path runs
            // from end to start: figures A then B become B reversed then A reversed.
            foreach (Figure figure in this.figures)
            {
                figure.Reverse();
            }
            figures.Reverse();
        }
        #endregion

        #region Outline operations

        #region IsOutlineVisible
        public bool IsOutlineVisible(float x, float y, Pen pen)
        {
            return IsOutlineVisible(new PointF(x, y), pen);
        }

        public bool IsOutlineVisible(float x, float y, Pen pen, IGraphics2D graphics)
        {
            return IsOutlineVisible(new PointF(x, y), pen, graphics);
        }

        public bool IsOutlineVisible(int x, int y, Pen pen)
        {
            return IsOutlineVisible(new PointF(x, y), pen);
        }

        /// <summary>
        /// The explicit cast turns the integer Point into a PointF so every overload ends in the
        /// PointF form.
        /// </summary>
        public bool IsOutlineVisible(Point point, Pen pen)
        {
            return IsOutlineVisible((PointF)point, pen);
        }

        public bool IsOutlineVisible(int x, int y, Pen pen, IGraphics2D graphics)
        {
            return IsOutlineVisible(new PointF(x, y), pen, graphics);
        }

        public bool IsOutlineVisible(Point point, Pen pen, IGraphics2D graphics)
        {
            return IsOutlineVisible((PointF)point, pen, graphics);
        }

        #endregion IsOutlineVisible

        #region IsVisible
        public bool IsVisible(int x, int y, IGraphics2D graphics)
        {
            return this.IsVisible(new PointF(x, y), graphics);
        }

        public bool IsVisible(Point point, IGraphics2D graphics)
        {
            return IsVisible((PointF)point, graphics);
        }

        public bool IsVisible(float x, float y, IGraphics2D graphics)
        {
            return this.IsVisible(new PointF(x, y), graphics);
        }

        public bool IsVisible(int x, int y)
        {
            return this.IsVisible(new PointF(x, y));
        }

        public bool IsVisible(Point point)
        {
            return IsVisible((PointF)point);
        }

        public bool IsVisible(float x, float y)
        {
            return this.IsVisible(new PointF(x, y));
        }
        #endregion IsVisible

        #endregion

        #region Transform
        #region Transform
        /// <summary>
        /// Same as GetBounds() except that each figure computes its rectangle under the matrix.
        /// </summary>
        public override RectangleF GetBounds(Matrix matrix)
        {
            var boundsStack = new RectangleF[this.figures.Count];
            for (int index = 0; index < this.figures.Count; ++index)
            {
                boundsStack[index] = figures[index].GetBounds(matrix);
            }
            return RectangleHelper.CreateUnion(boundsStack);
        }

        /// <summary>
        /// Passes both the matrix and the pen to each figure before taking the union.
        /// </summary>
        public override RectangleF GetBounds(Matrix matrix, Pen pen)
        {
            var boundsStack = new RectangleF[this.figures.Count];
            for (int index = 0; index < figures.Count; ++index)
            {
                boundsStack[index] = figures[index].GetBounds(matrix, pen);
            }
            return RectangleHelper.CreateUnion(boundsStack);
        }
        #endregion
        #endregion

        #region Insert
        public void AddFigure(Figure figure)
        {
            if (figure == null)
            {
                throw new ArgumentNullException("Parameter 'figure' can't be null");
            }
            figures.Add(figure);
        }

        public void AddFigures(Figure[] figures)
        {
            if (figures == null)
            {
                throw new ArgumentNullException("Parameter 'figures' can't be null");
            }
            this.figures.AddRange(figures);
        }

        public void RemoveFigure(Figure figure)
        {
            if (figure == null)
            {
                throw new ArgumentNullException("Parameter 'figures' can't be null");
            }
            // List.Remove drops only the first matching occurrence, and a figure that isn't in the
            // path is ignored without error.
            figures.Remove(figure);
        }

        public void RemoveFigures(Figure[] figures)
        {
            if (figures == null)
            {
                throw new ArgumentNullException("Parameter 'figures' can't be null");
            }
            // Each array element removes at most one occurrence, so a figure listed twice removes
            // two copies.
            foreach (Figure figure in figures)
            {
                this.figures.Remove(figure);
            }
        }

        public void AddPath(GraphicsPath addingPath, bool connect)
        {
            if (addingPath == null)
            {
                throw new ArgumentNullException("Parameter 'addingPath' can't be null");
            }
            if (addingPath.figures.Count > 0)
            {
                // Enumerates a copy of the source list, so adding a path to itself does not modify
                // the list being enumerated.
                List<Figure>.Enumerator enumerator = new List<Figure>(addingPath.figures).GetEnumerator();
                // Connecting needs a last figure here; if this path is empty, connect is ignored
                // and every figure is appended.
                if (connect && figures.Count > 0)
                {
                    var firstFigure = addingPath.figures[0];
                    var lastFigure = this.figures[this.figures.Count - 1];
                    // The first incoming figure's segments are appended to this path's last
                    // figure. For example, this [A, B] plus [C, D] with connect gives [A, B+C, D].
                    lastFigure.AddSegments(firstFigure.GetSegments());
                    // Skips the first incoming figure, since its segments were already merged and
                    // it must not be added again.
                    enumerator.MoveNext();
                }
                while (enumerator.MoveNext())
                {
                    // Adds the same Figure objects, not copies, so later changes through either
                    // path show up in both.
                    figures.Add(enumerator.Current);
                }
            }
        }

        public void AddPath(GraphicsPath addingPath)
        {
            this.AddPath(addingPath, false);
        }

        #endregion

        #endregion

        public GraphicsPath Clone()
        {
            // Relies on ObjectCloner.DeepClone, which is why the class is marked Serializable.
            return (GraphicsPath)ObjectCloner.DeepClone(this);
        }

        public override void Transform(Matrix matrix)
        {
            // Changes each figure in place; paths or callers sharing these Figure objects see the
            // new coordinates too.
            foreach (Figure figure in this.figures)
            {
                figure.Transform(matrix);
            }
        }

        private FillMode fillMode;
        /// <summary>
        /// Readonly only fixes the list reference; its contents change through the Add, Remove and
        /// Reset methods.
        /// </summary>
        private readonly List<Figure> figures = new List<Figure>();
    }
}
