/*
 * Copies one stream into another in bufferSize chunks until Read returns 0. A seekable source is
 * flushed and rewound to position 0 first, so its whole content is copied whatever its current
 * position.
 */
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.IO;
using Org.BouncyCastle.X509;

internal static class StreamCopier {
    
    public static void CopyStream(System.IO.Stream source, System.IO.Stream destination, int bufferSize) {
        if (source.CanSeek) {
            source.Flush();
            source.Position = 0;
        }
        byte[] buffer = new byte[bufferSize];
        int bytesRead;
        // A bufferSize of 0 makes each Read ask for nothing, so the loop stops at once.
        while ((bytesRead = source.Read(buffer, 0, buffer.Length)) != 0) {
            destination.Write(buffer, 0, bytesRead);
        }
    }
}
