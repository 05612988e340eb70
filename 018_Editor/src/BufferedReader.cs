internal sealed partial class BufferedReader : IBlockTransform, System.IDisposable {
    private DisposableWrapper transform;
    private byte[] buffer;
    private readonly int inputBlockSize;
    private readonly int outputBlockSize;

    public BufferedReader(DisposableWrapper transform) {
        if (transform == null) {
            throw new System.ArgumentNullException();
        }
        // Construction is refused with NotSupportedException when ftt returns true on the
        // transform.
        if (transform.ftt()) {
            throw new System.NotSupportedException();
        }
        this.transform = transform;
        // The work buffer holds exactly one OutputSize of the transform.
        buffer = new byte[transform.OutputSize()];
        inputBlockSize = this.ddm();
        outputBlockSize = ddn();
    }

    public void Dispose() {
        if (transform != null) {
            transform.Dispose();
            // Clearing the field after disposing turns a second Dispose call into a no-op.
            transform = null;
        }
    }
}
