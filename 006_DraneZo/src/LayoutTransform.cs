/*
 * Builds a chain of transforms, one per nested layout box. CreateChild makes a transform for a box
 * and derives its target box, axis factors, world matrix, local matrix, rotation and flip signs
 * from the parent transform. The source box keeps the given geometry, while the target is a clone
 * that gets moved and scaled. CreateChild runs its steps in a fixed order because each step reads
 * values an earlier one sets. BuildTransformMatrix and BuildCenteringMatrix then turn the stored
 * state into matrices.
 */
#pragma warning disable 1591


/// <summary>
/// Tracks position, scale, rotation and matrices of a box relative to its parent.
/// </summary>
internal sealed class LayoutTransform
{
    private double _rotation;
    private LayoutBox4 _source;
    private LayoutBox4 _target;
    private double _scaleX = 1.0;
    private double _scaleY = 1.0;
    private TransformMatrix2 _localMatrix = new TransformMatrix2();
    private TransformMatrix2 _worldMatrix = new TransformMatrix2();
    /// <summary>
    /// The position pair holds per-axis scale factors rather than coordinates. Both start at 1 and
    /// are multiplied into each child.
    /// </summary>
    private double _positionX = 1.0;
    private double _positionY = 1.0;

    private LayoutTransform(LayoutBox4 line)
        : base()
    {
        this.SetSource(line);
        this.SetTarget(line.Clone());
    }

    public TransformMatrix2 BuildCenteringMatrix()
    {
        System.Drawing.PointF srcStart, trgStart;
        srcStart = this.GetSource().GetLocation();
        trgStart = this.GetTarget().GetLocation();
        trgStart = this.GetLocalMatrix().TransformPoint(trgStart);

        TransformMatrix2 trgMatrix = new TransformMatrix2();
        trgMatrix.Translate(trgStart.X - srcStart.X, trgStart.Y - srcStart.Y);

        System.Drawing.PointF sp = this.GetSource().GetCenter();
        float px = sp.X, py = sp.Y;
        // Translations commute, so the result moves by the mapped target start minus the source
        // center. A target start of (30,40) with a center of (10,15) gives a shift of (20,25).
        trgMatrix.Translate(srcStart.X - px, srcStart.Y - py);
        return trgMatrix;
    }

    public TransformMatrix2 BuildTransformMatrix()
    {
        TransformMatrix2 result = new TransformMatrix2();
        System.Drawing.PointF sp = this.GetSource().GetCenter();
        // With Append each step applies after the previous one: move the source center to the
        // origin, scale by the position factors, then by the signed scales, rotate, and move back.
        // For center (10,20) and scaleX -1, point (12,20) becomes (2,0), then (-2,0), then (8,20).
        result.Translate(-sp.X, -sp.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
        result.Scale((float)this.GetPositionX(), (float)this.GetPositionY(), System.Drawing.Drawing2D.MatrixOrder.Append);
        result.Scale((float)this.GetScaleX(), (float)this.GetScaleY(), System.Drawing.Drawing2D.MatrixOrder.Append);
        result.Rotate((float)AngleHelper.RadiansToDegrees(this.GetRotation()), System.Drawing.Drawing2D.MatrixOrder.Append);
        result.Translate(sp.X, sp.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
        return result;
    }

    public LayoutTransform CreateChild(LayoutBox4 replaced)
    {
        LayoutTransform result = new LayoutTransform(replaced);
        // adjustScaleFactor uses the factors that adjustScale has just set. adjustTransform reads
        // the target's matrix after adjustSweep has moved and scaled it.
        result.adjustSweep(this);
        result.adjustScale(this);
        result.adjustScaleFactor();
        result.adjustTransform(this);
        return result;
    }

    private void adjustScale(LayoutTransform prev)
    {
        // In a quarter turn the box's axes are swapped against the parent's, so the parent's Y
        // factor feeds X and the X factor feeds Y.
        if (IsQuarterTurned(this.GetSource().GetDirection()))
        {
            this.SetPositionX(prev.GetPositionY() * this.GetSource().ScaleFactorY());
            this.SetPositionY(prev.GetPositionX() * this.GetSource().ScaleFactorX());
            return;
        }

        this.SetPositionX(prev.GetPositionX() * this.GetSource().ScaleFactorY());
        this.SetPositionY(prev.GetPositionY() * this.GetSource().ScaleFactorX());
    }

    private void adjustSweep(LayoutTransform prev)
    {
        System.Drawing.PointF prevStart = this.GetTarget().GetLocation();
        // Moves the target to where the parent's world matrix places its location, then scales it
        // by the parent's factors, swapped for a quarter turn.
        System.Drawing.PointF curStart = prev.GetWorldMatrix().TransformPoint(prevStart);
        this.GetTarget().Translate(curStart.X - prevStart.X, curStart.Y - prevStart.Y);
        if (IsQuarterTurned(this.GetSource().GetDirection()))
        {
            this.GetTarget().ScaleBy(prev.GetPositionY(), prev.GetPositionX());
            return;
        }

        this.GetTarget().ScaleBy(prev.GetPositionX(), prev.GetPositionY());
    }

    /// <summary>
    /// Gets a value indicating whether the angle lies between 45 and 135 or between 225 and 315.
    /// </summary>
    /// <param name="dir">Direction angle.</param>
    /// <returns>Returns true if the angle lies in one of these ranges.</returns>
    public static bool IsQuarterTurned(Angle dir)
    {
        double angle = dir.ToGradians();
        // Each range includes its lower bound and excludes its upper one: 45 and 90 give true,
        // while 135, 180 and 315 give false.
        return angle >= 45 && angle < 135 || angle >= 225 && angle < 315;
    }

    private void adjustTransform(LayoutTransform prev)
    {
        TransformMatrix2 trgMatrix = this.GetTarget().GetMatrix();
        // The parent's local matrix is cloned, so prepending the target matrix does not change the
        // parent.
        this.SetLocalMatrix(prev.GetLocalMatrix().Clone());
        this.GetLocalMatrix().Multiply(trgMatrix, System.Drawing.Drawing2D.MatrixOrder.Prepend);
        // Rotation accumulates in radians along the chain, and each flipped axis negates the
        // inherited scale.
        this.SetRotation(prev.GetRotation() + this.GetSource().GetDirection().ToRadians());
        this.SetScaleX(prev.GetScaleX() * (this.GetSource().IsFlippedX() ? -1 : 1));
        this.SetScaleY(prev.GetScaleY() * (this.GetSource().IsFlippedY() ? -1 : 1));
    }

    private void adjustScaleFactor()
    {
        // Only TransformedRect targets get a new world matrix; other targets keep the matrix set
        // at construction.
        TransformedRect curEffect = this.GetTarget() as TransformedRect;
        if (curEffect != null)
        {
            // The source is cast without a check, so a TransformedRect target needs a
            // TransformedRect source or the cast throws.
            TransformedRect prevEffect = (TransformedRect)this.GetSource();
            float ox = curEffect.GetCenter().X - prevEffect.GetCenter().X;
            float oy = curEffect.GetCenter().Y - prevEffect.GetCenter().Y;
            this.SetWorldMatrix(curEffect.BuildScaleMatrix(this.GetPositionX(), this.GetPositionY()));
            // The center shift between target and source is prepended to the scale matrix, and
            // SaveState then runs on the target.
            this.GetWorldMatrix().Translate(ox, oy, System.Drawing.Drawing2D.MatrixOrder.Prepend);
            curEffect.SaveState();
        }
    }

    public double GetPositionX()
    {
        return this._positionX;
    }

    public void SetPositionX(double value)
    {
        this._positionX = value;
    }

    public double GetPositionY()
    {
        return this._positionY;
    }

    public void SetPositionY(double value)
    {
        this._positionY = value;
    }

    public double GetScaleX()
    {
        return this._scaleX;
    }

    public void SetScaleX(double value)
    {
        this._scaleX = value;
    }

    public double GetScaleY()
    {
        return this._scaleY;
    }

    public void SetScaleY(double value)
    {
        this._scaleY = value;
    }

    public double GetRotation()
    {
        return this._rotation;
    }

    public void SetRotation(double value)
    {
        this._rotation = value;
    }

    public LayoutBox4 GetSource()
    {
        // An empty box is created on first access when none is set.
        if (this._source == null)
            this._source = new LayoutBox4();
        return this._source;
    }

    public void SetSource(LayoutBox4 value)
    {
        this._source = value;
    }

    public LayoutBox4 GetTarget()
    {
        if (this._target == null)
            this._target = new LayoutBox4();
        return this._target;
    }

    public void SetTarget(LayoutBox4 value)
    {
        this._target = value;
    }

    public TransformMatrix2 GetWorldMatrix()
    {
        return this._worldMatrix;
    }

    public void SetWorldMatrix(TransformMatrix2 value)
    {
        this._worldMatrix = value;
    }

    public TransformMatrix2 GetLocalMatrix()
    {
        return this._localMatrix;
    }

    public void SetLocalMatrix(TransformMatrix2 value)
    {
        this._localMatrix = value;
    }
}
