/*
 * Creates a byte sequence, preferring a SecureStringBuffer that passes a write-and-read-back
 * self-test. It falls back to a plain ByteBuffer when that test fails or construction throws.
 */
using System;
internal static class ProviderFactory {
public static ByteSequenceBase Create() {
ByteSequenceBase buffer = TryCreateSecureBuffer();
if (buffer == null) {
buffer = new ByteBuffer();
}
return buffer;
}
private static ByteSequenceBase TryCreateSecureBuffer() {
try {
SecureStringBuffer buffer = new SecureStringBuffer();
if (Verify(buffer)) {
return buffer;
}
buffer.Dispose();
return null;
} catch (System.Exception ex) when (!IsCritical(ex)) {
return null;
}
}
private static bool IsCritical(System.Exception ex) {
return ex is System.Threading.ThreadAbortException || ex is System.Threading.ThreadInterruptedException;
}
private static bool Verify(ByteSequenceBase buffer) {
byte[] sample = new byte[]{0, 130, 255};
for (int i = 0; i < sample.Length; i++) {
byte value = sample[i];
buffer.__n34adece1f43970130a8cefe7(i, ref value);
}
// After the three writes at indexes 0 to 2, the no-argument call must report 3, and each value
// read back must match.
if (buffer.__ne2c296856810b0c4b8fcbd4d() != sample.Length) {
return false;
}
for (int i = 0; i < sample.Length; i++) {
byte actual;
buffer.__ne2c296856810b0c4b8fcbd4d(i, out actual);
if (actual != sample[i]) {
return false;
}
}
// One more no-argument call must leave the count at 0 for the buffer to pass.
buffer.__ne2c296856810b0c4b8fcbd4d();
if (buffer.__ne2c296856810b0c4b8fcbd4d() != 0) {
return false;
}
return true;
}
}
