/*
 * Holds a rectangle as four CssValue edges inside a RectangleQuad, together with four corner
 * handles, each a NumberPair. Edge and size reads go to the quad. The handles are stored and
 * replaced separately from it, and enumeration and indexing expose the quad's values. Inflate
 * builds a new box instead of changing the one passed in, so callers must use the returned value.
 * Because this is a struct, the setters change only the copy they are called on.
 */
using System;
using System.Drawing;

internal struct BoundingBox : IEntryCollection2, IHandleSet, IRectangleEnumerable<CssValue>, System.Collections.Generic.IEnumerable<CssValue>, global::System.Collections.IEnumerable {

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private NumberPair topLeftHandle;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private NumberPair topRightHandle;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private NumberPair bottomLeftHandle;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private NumberPair bottomRightHandle;

    /// <summary>
    /// Edge storage. Every edge getter, setter, the indexer and the enumerators read or write this
    /// quad, while the handle fields stay separate from it.
    /// </summary>
    private RectangleQuad quad;

    public BoundingBox(CssValue pointBottomLeft, CssValue pointBottomRight, CssValue pointTopRight, CssValue pointTopLeft, NumberPair topLeft, NumberPair topRight, NumberPair bottomLeft, NumberPair bottomRight) {
        this.quad = new RectangleQuad(pointBottomLeft, pointBottomRight, pointTopRight, pointTopLeft);
        topLeftHandle = topLeft;
        topRightHandle = topRight;
        bottomLeftHandle = bottomLeft;
        bottomRightHandle = bottomRight;
    }

    public NumberPair GetTopLeft() {
        return topLeftHandle;
    }

    public void SetTopLeft(NumberPair value) {
        topLeftHandle = value;
    }

    public NumberPair GetTopRight() {
        return topRightHandle;
    }

    public void SetTopRight(NumberPair value) {
        topRightHandle = value;
    }

    public NumberPair GetBottomLeft() {
        return bottomLeftHandle;
    }

    public void SetBottomLeft(NumberPair value) {
        bottomLeftHandle = value;
    }

    public NumberPair GetBottomRight() {
        return bottomRightHandle;
    }

    public void SetBottomRight(NumberPair value) {
        bottomRightHandle = value;
    }

    /// <summary>
    /// Returns true as soon as any one of the four handles is non-empty. A box whose handles are
    /// all empty returns false even when its edges are set.
    /// </summary>
    public bool HasDefinedHandles() {
        return !GetTopLeft().IsEmpty() || !GetTopRight().IsEmpty() || !GetBottomLeft().IsEmpty() || !GetBottomRight().IsEmpty();
    }

    public CssValue GetX() {
        return quad.X();
    }

    public CssValue GetY() {
        return quad.Y();
    }

    public CssValue GetWidth() {
        return quad.Width();
    }

    public CssValue GetHeight() {
        return quad.Height();
    }

    public CssValue GetLeft() {
        return quad.Top();
    }

    internal void SetLeft(CssValue value) {
        quad.SetTop(value);
    }

    public CssValue GetTop() {
        return quad.Right();
    }

    internal void SetTop(CssValue value) {
        quad.SetRight(value);
    }

    public CssValue GetRight() {
        return quad.Bottom();
    }

    internal void SetRight(CssValue value) {
        quad.SetBottom(value);
    }

    public CssValue GetBottom() {
        return quad.Left();
    }

    internal void SetBottom(CssValue value) {
        quad.SetLeft(value);
    }

    /// <summary>
    /// Emptiness depends only on the quad being all zero; the handles play no part here.
    /// </summary>
    public bool IsEmpty() {
        return quad.IsAllZero();
    }

    public CssValue this[Direction3 index] => quad[index];

    public System.Collections.Generic.IEnumerator<CssValue> GetEnumerator() {
        return quad.GetEnumerator();
    }

    global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() {
        return quad.GetEnumerator();
    }

    /// <summary>
    /// Each value is converted to float, so any precision beyond what float holds is lost.
    /// </summary>
    public static explicit operator RectangleF(BoundingBox bbox) {
        return new RectangleF((float)bbox.GetX(), (float)bbox.GetY(), (float)bbox.GetWidth(), (float)bbox.GetHeight());
    }

    public static BoundingBox Inflate(BoundingBox outerBounds, CssValue horizontalMargin) {
        return Inflate(outerBounds, horizontalMargin, horizontalMargin);
    }

    public static BoundingBox Inflate(BoundingBox outerBounds, CssValue horizontalMargin, CssValue verticalMargin) {
        // A handle component equal to zero stays zero and every other component is shifted by its
        // margin, so a handle (5, 0) with margins 2 and 3 becomes (7, 0).
        Func<NumberPair, NumberPair> offsetHandle = handle => new NumberPair(handle.GetFirst() == (CssValue)0 ? (CssValue)0 : handle.GetFirst() + horizontalMargin, handle.GetSecond() == (CssValue)0 ? (CssValue)0 : handle.GetSecond() + verticalMargin);
        return new BoundingBox(outerBounds.GetLeft() - verticalMargin, outerBounds.GetTop() + horizontalMargin, outerBounds.GetRight() + verticalMargin, outerBounds.GetBottom() - horizontalMargin, offsetHandle(outerBounds.topLeftHandle), offsetHandle(outerBounds.topRightHandle), offsetHandle(outerBounds.bottomLeftHandle), offsetHandle(outerBounds.bottomRightHandle));
    }

    /// <summary>
    /// Gives the same result as the single-margin Inflate: one margin applied both horizontally and
    /// vertically.
    /// </summary>
    public static BoundingBox Expand(BoundingBox outerBounds, CssValue margin) {
        return Inflate(outerBounds, margin, margin);
    }
}
