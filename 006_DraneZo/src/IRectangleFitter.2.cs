/// <summary>
/// TryFit returns a Boolean and can change both the PointF and the SizeF, because both are passed
/// by ref.
/// </summary>
internal interface IRectangleFitter
{
    global::System.Boolean TryFit(
        ref global::System.Drawing.PointF p0,
        ref global::System.Drawing.SizeF p1);
}
