/*
 * Passes a stream to BufferedStreamBase; on dispose, it only calls ReleaseResources with the
 * disposing flag.
 */
using System.IO;

internal sealed class ProxyStream2 : BufferedStreamBase {

  public ProxyStream2(Stream stream) : base(stream) {
  }

  protected override void Dispose(bool disposing) {
    this.ReleaseResources(disposing);
  }
}
