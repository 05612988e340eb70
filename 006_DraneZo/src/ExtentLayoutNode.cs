/// <summary>
/// After the base update, passes on bytesTransferred and bytesTransferred − segmentOffset, then
/// sets ehsi to segment.ehsh(), or ehsn() when segment is null, minus ehsj().
/// </summary>
internal sealed class ExtentLayoutNode : qqk
{
  internal override void UpdateExtents(
    qqk segment,
    int bytesTransferred,
    int segmentOffset)
  {
    base.UpdateExtents(segment, bytesTransferred, segmentOffset);
    this.ehse(bytesTransferred);
    this.ehsg(bytesTransferred - segmentOffset);
    if (segment != null)
    {
      this.ehsi(segment.ehsh() - this.ehsj());
      return;
    }
    this.ehsi(this.ehsn() - this.ehsj());
  }
}
