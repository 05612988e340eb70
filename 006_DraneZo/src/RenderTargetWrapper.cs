internal sealed partial class RenderTargetWrapper : LayerBase {
  internal RenderTargetWrapper(LayerBase source, int targetWidth, int targetHeight) {
    // Width and height are stored before CreateTarget runs, because it reads them to size the
    // native surface.
    width = targetWidth;
    height = targetHeight;
    CreateTarget(source);
  }
  private void CreateTarget(LayerBase source) {
    Surface surface = null;
    try {
      // The factory object is held in surface first, so if CreateSurface throws, the catch
      // disposes the factory when it is disposable.
      surface = new NativeSurfaceFactory(width, height, GetPixelFormat());
      surface = ((NativeSurfaceFactory)surface).CreateSurface(source);
      nativeTarget = surface;
      // The surface is attached only after nativeTarget is set, and a source is copied only after
      // attaching.
      AttachSurface(nativeTarget);
      if (source != null) {
        CopyContent(source);
      }
    } catch {
      // Any failure disposes whatever surface is held at that point and rethrows the original
      // exception unchanged.
      if (surface is System.IDisposable) {
        ((System.IDisposable)surface).Dispose();
      }
      throw;
    }
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override int Width() {
    return width;
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override int Height() {
    return height;
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override int BitsPerPixel() {
    // The pixel depth is fixed at 32 whatever the source's depth.
    return 32;
  }
  protected override void Read(ImageRegion region, int[] pixels) {
    nativeTarget.ReadPixels(region, pixels);
  }
  protected override void CopyRegion(ActionOwner source, ActionOwner target) {
    // The native target is readied for the target before the base class performs the copy.
    nativeTarget.PrepareCopy(target);
    base.CopyRegion(source, target);
  }
  private void CopyContent(DataSource source) {
  }
}
