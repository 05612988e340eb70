/*
 * Codec whose base is initialized for AsposeException during construction.
 */
using Aspose.Email;

internal sealed class ExceptionGuard : ReflectiveCodecBase<ExceptionGuard> {
    public ExceptionGuard() {
        this.InitializeInstance<AsposeException>();
    }
}
