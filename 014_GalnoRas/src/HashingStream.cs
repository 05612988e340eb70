using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

/// <summary>
/// Class for helper methods over IO related operations.
/// </summary>
[System.Diagnostics.DebuggerNonUserCode]
internal sealed class HashingStream : Stream
{
    /// <summary>
    /// A write-only stream sink that feeds every written byte into a hash algorithm, so that
    /// objects can be hashed through BinaryFormatter without buffering them.
    /// </summary>
    protected readonly HashAlgorithm hashAlgorithm;

    protected HashingStream(HashAlgorithm algorithm)
    {
        this.hashAlgorithm = algorithm;
    }

    /// <summary>
    /// Gets a value indicating whether the current stream supports reading.
    /// </summary>
    /// <value>
    /// <c>true</c> if the stream supports reading; otherwise, <c>false</c>.
    /// </value>
    public override bool CanRead => throw new System.NotImplementedException();

    /// <summary>
    /// Gets a value indicating whether the current stream supports seeking.
    /// </summary>
    /// <value>
    /// <c>true</c> if the stream supports seeking; otherwise, <c>false</c>.
    /// </value>
    public override bool CanSeek => throw new System.NotImplementedException();

    /// <inheritdoc />
    public override bool CanWrite => true;

    /// <inheritdoc />
    public override void Flush()
    {
        // Finalizes the hash with no more input. After this the Hash property is readable and no
        // further blocks can be added.
        this.hashAlgorithm.TransformFinalBlock(System.Array.Empty<byte>(), 0, 0);
    }

    /// <summary>
    /// Computes the hash using SHA256 for a tiven type.
    /// </summary>
    /// <param name="target">The target.</param>
    /// <returns>A Hash representing the target value.</returns>
    public static string HashObjectSha256(object target)
    {
        // A new algorithm instance is created on each call, and no caller here disposes it.
        return ComputeHash(target, SHA256.Create());
    }

    /// <summary>
    /// Computes the MD5 hash for given type.
    /// </summary>
    /// <param name="target">The target to compute the hash from.</param>
    /// <returns>
    /// A MD5 Hash for the target input.
    /// </returns>
    public static string HashObjectMd5(object target)
    {
        return ComputeHash(target, MD5.Create());
    }

    /// <summary>
    /// Computes the hash using MD5 for a tiven type.
   /// </summary>
    /// <param name="target">The target.</param>
    /// <returns>A Hash representing the target value.</returns>
    public static string HashString(string target)
    {
        // ASCII encoding maps every non-ASCII character to '?', so different strings can hash the
        // same.
        using (var memoryStream = new MemoryStream(System.Text.Encoding.ASCII.GetBytes(target)))
        {
            return ComputeHash(memoryStream, MD5.Create());
        }
    }

    /// <summary>
    /// Computes the hash using a given algorithm for a tiven type.
    /// </summary>
    /// <param name="target">The target to converted to hash.</param>
    /// <param name="algorithm">The algorithm used for hash computation.</param>
    /// <returns>
    /// A Hash representing the target value.
    /// </returns>
    public static string ComputeHash(object target, HashAlgorithm algorithm)
    {
        var serializationHelper = new HashingStream(algorithm);
        if (target != null)
        {
            var binaryFormatter = new BinaryFormatter();
            // BinaryFormatter requires the object graph to be marked Serializable, and otherwise
            // throws. The result depends on the formatter's output, including type and assembly
            // names.
            binaryFormatter.Serialize(serializationHelper, target);
        }
        else
        {
            // For a null target, only the empty input is finalized, so the result is the hash of
            // zero bytes.
            serializationHelper.Flush();
        }

        // Hash is read without a final-block call on the serialize path. Dashes are stripped, so
        // the result is upper-case hex, 64 characters for SHA-256 or 32 for MD5.
        return System.BitConverter.ToString(serializationHelper.hashAlgorithm.Hash).Replace("-", string.Empty);
    }

    /// <inheritdoc />
    public override long Length => throw new System.NotImplementedException();

    /// <summary>
    /// Gets or sets the position.
    /// </summary>
    /// <value>
    /// The position.
    /// </value>
    /// <exception cref="System.NotImplementedException"></exception>
    public override long Position
    {
        get => throw new System.NotImplementedException();
        set => throw new System.NotImplementedException();
    }

    /// <summary>
    /// Reads the specified buffer.
    /// </summary>
    /// <param name="buffer">The buffer.</param>
    /// <param name="offset">The offset.</param>
    /// <param name="count">The count.</param>
    /// <returns>
    /// Nothing.
    /// </returns>
    /// <exception cref="System.NotImplementedException"></exception>
    public override int Read(byte[] buffer, int offset, int count)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Seeks the specified offset.
    /// </summary>
    /// <param name="offset">The offset.</param>
    /// <param name="origin">The origin.</param>
    /// <returns>
    /// Nothing.
    /// </returns>
    /// <exception cref="System.NotImplementedException"></exception>
    public override long Seek(long offset, System.IO.SeekOrigin origin)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Sets the length.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <exception cref="System.NotImplementedException"></exception>
    public override void SetLength(long value)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Writes a sequence of bytes from a byte array and advances the current position by that number of bytes.
    /// </summary>
    /// <param name="buffer">An array of bytes. This method copies <paramref name="count" /> bytes from <paramref name="buffer" /> to the current stream.</param>
    /// <param name="offset">The zero-based byte offset in <paramref name="buffer" /> at which to begin copying bytes to the current stream.</param>
    /// <param name="count">The number of bytes to be written to the current stream.</param>
    public override void Write(byte[] buffer, int offset, int count)
    {
        // The output buffer is the input buffer, so the data passes through unchanged. Only the
        // hash state is updated.
        this.hashAlgorithm.TransformBlock(buffer, offset, count, buffer, offset);
    }
}
