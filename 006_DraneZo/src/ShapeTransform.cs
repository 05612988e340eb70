/// <summary>
/// Tracks how a shape's geometry is placed under a parent state: size factors, flip signs,
/// rotation, a base matrix and a model matrix. CreateChild derives a child from a parent in four
/// fixed steps, and each step reads values that earlier steps set. BuildPivotMatrix and
/// ComputeOffset turn the state into matrices. The target starts as a clone of the source, so the
/// source keeps the first geometry while the target is moved and scaled.
/// </summary>
internal sealed class ShapeTransform {
    private double rotation;
    private ElementGeometry sourceShape;
    private ElementGeometry targetShape;
    /// <summary>
    /// These hold flip signs, not magnitudes: ApplyMatrices multiplies the parent's value by -1 for
    /// each flipped axis.
    /// </summary>
    private double scaleX = 1;
    private double scaleY = 1;
    private TransformMatrix4 baseMatrix = new TransformMatrix4();
    private TransformMatrix4 modelMatrix = new TransformMatrix4();
    private double sizeY = 1;
    private double sizeX = 1;
    private ShapeTransform(ElementGeometry source) {
        SetSourceShape(source);
        SetTargetShape(source.Clone());
    }
    public TransformMatrix4 ComputeOffset() {
        System.Drawing.PointF sourceScalePoint = GetSourceShape().GetCenter();
        System.Drawing.PointF targetScalePoint = GetTargetShape().GetCenter();
        // Maps the target center through the base matrix. The first translation goes from the
        // source center to that point, and the second from the source origin to the source center.
        System.Drawing.PointF tempPoint = GetBaseMatrix().TransformPoint(targetScalePoint);
        var t = new TransformMatrix4();
        t.Translate(tempPoint.X - sourceScalePoint.X, tempPoint.Y - sourceScalePoint.Y);
        System.Drawing.PointF textOffset = GetSourceShape().GetOrigin();
        t.Translate(sourceScalePoint.X - textOffset.X, sourceScalePoint.Y - textOffset.Y);
        return t;
    }
    public TransformMatrix4 BuildPivotMatrix() {
        System.Drawing.PointF pointNoZoom = GetSourceShape().GetOrigin();
        float a = pointNoZoom.X;
        float b = pointNoZoom.Y;
        var result = new TransformMatrix4();
        // Every step is appended, so points move the source origin to zero, are scaled by the
        // sizes and then by the flip signs, rotate by the converted rotation, and move back, so
        // the whole change pivots on the source origin.
        result.Translate(-a, -b, System.Drawing.Drawing2D.MatrixOrder.Append);
        result.Scale((float)GetSizeX(), (float)GetSizeY(), System.Drawing.Drawing2D.MatrixOrder.Append);
        result.Scale((float)GetScaleX(), (float)GetScaleY(), System.Drawing.Drawing2D.MatrixOrder.Append);
        result.Rotate((float)AngleConverter.ToDegrees(GetRotation()), System.Drawing.Drawing2D.MatrixOrder.Append);
        result.Translate(a, b, System.Drawing.Drawing2D.MatrixOrder.Append);
        return result;
    }
    public ShapeTransform CreateChild(ElementGeometry source) {
        var state = new ShapeTransform(source);
        // The order matters: ApplyTextPosition uses the sizes that ApplySizes just set, and
        // ApplyMatrices reads the target's matrix after the target has been moved and scaled.
        state.ApplyTargetPosition(this);
        state.ApplySizes(this);
        state.ApplyTextPosition();
        state.ApplyMatrices(this);
        return state;
    }
    private void ApplySizes(ShapeTransform source) {
        // On a quarter turn the parent's axes swap: with parent sizes 2 and 3 and a source X scale
        // of 0.5, the new X size is 3 × 0.5 = 1.5.
        if (IsQuarterTurn(GetSourceShape().GetRotation())) {
            SetSizeX(source.GetSizeY() * GetSourceShape().GetScaleX());
            SetSizeY(source.GetSizeX() * GetSourceShape().GetScaleY());
        } else {
            SetSizeX(source.GetSizeX() * GetSourceShape().GetScaleX());
            SetSizeY(source.GetSizeY() * GetSourceShape().GetScaleY());
        }
    }
    private void ApplyTargetPosition(ShapeTransform source) {
        // Moves the target so its center lands where the parent's model matrix maps it, then
        // scales the target by the parent's sizes, swapped on a quarter turn.
        System.Drawing.PointF point = GetTargetShape().GetCenter();
        System.Drawing.PointF pointNoZoom = source.GetModelMatrix().TransformPoint(point);
        GetTargetShape().Translate(pointNoZoom.X - point.X, pointNoZoom.Y - point.Y);
        if (IsQuarterTurn(GetSourceShape().GetRotation())) {
            GetTargetShape().Scale(source.GetSizeY(), source.GetSizeX());
        } else {
            GetTargetShape().Scale(source.GetSizeX(), source.GetSizeY());
        }
    }
    public static bool IsQuarterTurn(Angle2 angle) {
        // Compares the GetCosine value with bounds on a 0 to 360 scale, where [45,135) and
        // [225,315) count, so 90 gives true and 180 gives false.
        double normalizedAngle = angle.GetCosine();
        return normalizedAngle >= 45 && normalizedAngle < 135 || normalizedAngle >= 225 && normalizedAngle < 315;
    }
    private void ApplyMatrices(ShapeTransform source) {
        TransformMatrix4 tempMatrix = GetTargetShape().GetMatrix();
        SetBaseMatrix(source.GetBaseMatrix().Clone());
        // Starts from the parent's base matrix through Clone and prepends the target's own matrix.
        GetBaseMatrix().Multiply(tempMatrix, System.Drawing.Drawing2D.MatrixOrder.Prepend);
        SetRotation(source.GetRotation() + GetSourceShape().GetRotation().GetSine());
        // Flip signs compound: a parent scale of -1 and a flipped source give 1.
        SetScaleX(source.GetScaleX() * (GetSourceShape().IsFlippedX() ? -1 : 1));
        SetScaleY(source.GetScaleY() * (GetSourceShape().IsFlippedY() ? -1 : 1));
    }
    private void ApplyTextPosition() {
        ScalableShape sourceTextState = GetTargetShape() as ScalableShape;
        // Only a ScalableShape target gets a text offset, and then the source is cast to
        // ScalableShape too.
        if (sourceTextState == null) {
            return;
        }
        ScalableShape targetTextState = (ScalableShape)GetSourceShape();
        System.Drawing.PointF pos = sourceTextState.GetCenter2();
        float deltaX = pos.X - targetTextState.GetCenter2().X;
        float deltaY = pos.Y - targetTextState.GetCenter2().Y;
        // Scales the target about its center by the current sizes, with the center difference
        // between target and source prepended as a translation.
        SetModelMatrix(sourceTextState.ScaleAboutCenter(GetSizeX(), GetSizeY()));
        GetModelMatrix().Translate(deltaX, deltaY, System.Drawing.Drawing2D.MatrixOrder.Prepend);
        sourceTextState.CaptureState();
    }
    public double GetSizeX() {
        return sizeX;
    }
    public void SetSizeX(double zoomX) {
        sizeX = zoomX;
    }
    public double GetSizeY() {
        return sizeY;
    }
    public void SetSizeY(double zoomY) {
        sizeY = zoomY;
    }
    public double GetScaleX() {
        return scaleX;
    }
    public void SetScaleX(double angleCos) {
        scaleX = angleCos;
    }
    public double GetScaleY() {
        return scaleY;
    }
    public void SetScaleY(double angleSin) {
        scaleY = angleSin;
    }
    public double GetRotation() {
        return rotation;
    }
    public void SetRotation(double angle) {
        rotation = angle;
    }
    public ElementGeometry GetSourceShape() {
        if (sourceShape == null) {
            sourceShape = new ElementGeometry();
        }
        return sourceShape;
    }
    public void SetSourceShape(ElementGeometry gs) {
        sourceShape = gs;
    }
    public ElementGeometry GetTargetShape() {
        if (targetShape == null) {
            targetShape = new ElementGeometry();
        }
        return targetShape;
    }
    public void SetTargetShape(ElementGeometry value) {
        targetShape = value;
    }
    public TransformMatrix4 GetModelMatrix() {
        return modelMatrix;
    }
    public void SetModelMatrix(TransformMatrix4 tempMatrix) {
        modelMatrix = tempMatrix;
    }
    public TransformMatrix4 GetBaseMatrix() {
        return baseMatrix;
    }
    public void SetBaseMatrix(TransformMatrix4 tempMatrix) {
        baseMatrix = tempMatrix;
    }
}
