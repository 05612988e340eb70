/*
 * Decryption context exposing its engine and handler, checks on whether input can be decrypted,
 * decryption into a TextWriter2, verification and a completion flag.
 */
using System;
internal interface ICipherContext
{
    IStreamCopier GetEngine();
    qhq GetHandler();
    bool CanDecrypt(IStreamReader2 p0);
    bool CanDecrypt(global::System.Byte[] p0);
    bool Decrypt(TextWriter2 p0);
    /// <summary>
    /// Because p2 is an out parameter, any implementation that returns normally has assigned it,
    /// whether or not verification succeeds.
    /// </summary>
    bool TryVerify(global::System.Byte[] p0, IStreamReader2 p1, out IDocumentObject p2);
    bool IsComplete();
    void SetFlag(global::System.Boolean p0);
}
