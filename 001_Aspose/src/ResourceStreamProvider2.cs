/*
 * Opens the file at options.InternalPath with default resource loading when a stream is requested,
 * and has the options release that stream on close.
 */
using Aspose.Cells;

internal sealed class ResourceStreamProvider2 : IStreamProvider {
  internal ResourceStreamProvider2() {
  }

  public void InitStream(StreamProviderOptions options) {
    options.ResourceLoadingType = ResourceLoadingType.Default;
    options.InternalStream = StreamUtilities.OpenFile(options.InternalPath);
  }

  public void CloseStream(StreamProviderOptions options) {
    options.ReleaseStream();
  }
}
