/*
 * Defines which compression-format pairs this converter offers and wires three step sources into
 * the ConversionPipeline2 base, which receives the settings through the constructor unchanged. The
 * static Conversions field is computed once, when the type is initialized. It passes three things
 * to ConversionPair.SupportedWithExclusions: the excluded source types and the excluded target
 * types, each resolved by FileType.GetFromArray<CompressionFileType>, and an explicit array of
 * type pairs grouped by their first type. Most groups pair with either the nine types Bz2, Gz,
 * Gzip, Zst, Z, Xz, Lz, Lzma and Uue, or the five types SevenZ, Cpio, Tar, Zip and Iso. Lz pairs
 * with those five plus Uue, Cab pairs only with Zst, Lzma and Uue, no type is paired with itself,
 * and Gzip appears only as a second element.
 */
using System.Collections.Generic;

using GalnoRas.Conversion;

using GalnoRas.Conversion.FileTypes;

internal sealed partial class CompressionConverter3 : ConversionPipeline2 {
    /// <summary>
    /// Initializes a new instance of the <see cref="CompressionConverter3"/> class.
    /// </summary>
    /// <param name="settings">The settings.</param>
    public CompressionConverter3(ConverterSettings settings) : base(settings) {
    }

    /// <summary>
    /// Gets the conversions.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedWithExclusions(
        FileType.GetFromArray<CompressionFileType>(CompressionFileType.ExcludedSourceTypes),
        FileType.GetFromArray<CompressionFileType>(CompressionFileType.ExcludedTargetTypes),
        new KeyValuePair<FileType, FileType>[] {
        new KeyValuePair<FileType, FileType>(CompressionFileType.SevenZ, CompressionFileType.Bz2),
        new KeyValuePair<FileType, FileType>(CompressionFileType.SevenZ, CompressionFileType.Gz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.SevenZ, CompressionFileType.Gzip),
        new KeyValuePair<FileType, FileType>(CompressionFileType.SevenZ, CompressionFileType.Zst),
        new KeyValuePair<FileType, FileType>(CompressionFileType.SevenZ, CompressionFileType.Z),
        new KeyValuePair<FileType, FileType>(CompressionFileType.SevenZ, CompressionFileType.Xz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.SevenZ, CompressionFileType.Lz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.SevenZ, CompressionFileType.Lzma),
        new KeyValuePair<FileType, FileType>(CompressionFileType.SevenZ, CompressionFileType.Uue),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Bz2, CompressionFileType.SevenZ),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Bz2, CompressionFileType.Cpio),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Bz2, CompressionFileType.Tar),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Bz2, CompressionFileType.Zip),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Bz2, CompressionFileType.Iso),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Cab, CompressionFileType.Zst),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Cab, CompressionFileType.Lzma),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Cab, CompressionFileType.Uue),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Cpio, CompressionFileType.Bz2),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Cpio, CompressionFileType.Gz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Cpio, CompressionFileType.Gzip),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Cpio, CompressionFileType.Zst),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Cpio, CompressionFileType.Z),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Cpio, CompressionFileType.Xz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Cpio, CompressionFileType.Lz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Cpio, CompressionFileType.Lzma),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Cpio, CompressionFileType.Uue),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Gz, CompressionFileType.SevenZ),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Gz, CompressionFileType.Cpio),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Gz, CompressionFileType.Tar),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Gz, CompressionFileType.Zip),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Gz, CompressionFileType.Iso),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Rar, CompressionFileType.Bz2),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Rar, CompressionFileType.Gz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Rar, CompressionFileType.Gzip),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Rar, CompressionFileType.Zst),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Rar, CompressionFileType.Z),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Rar, CompressionFileType.Xz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Rar, CompressionFileType.Lz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Rar, CompressionFileType.Lzma),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Rar, CompressionFileType.Uue),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Tar, CompressionFileType.Bz2),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Tar, CompressionFileType.Gz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Tar, CompressionFileType.Gzip),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Tar, CompressionFileType.Zst),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Tar, CompressionFileType.Z),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Tar, CompressionFileType.Xz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Tar, CompressionFileType.Lz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Tar, CompressionFileType.Lzma),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Tar, CompressionFileType.Uue),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Z, CompressionFileType.SevenZ),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Z, CompressionFileType.Cpio),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Z, CompressionFileType.Tar),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Z, CompressionFileType.Zip),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Z, CompressionFileType.Iso),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Zip, CompressionFileType.Bz2),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Zip, CompressionFileType.Gz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Zip, CompressionFileType.Gzip),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Zip, CompressionFileType.Zst),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Zip, CompressionFileType.Z),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Zip, CompressionFileType.Xz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Zip, CompressionFileType.Lz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Zip, CompressionFileType.Lzma),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Zip, CompressionFileType.Uue),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lz, CompressionFileType.SevenZ),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lz, CompressionFileType.Cpio),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lz, CompressionFileType.Tar),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lz, CompressionFileType.Zip),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lz, CompressionFileType.Iso),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lz, CompressionFileType.Uue),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Zst, CompressionFileType.SevenZ),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Zst, CompressionFileType.Cpio),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Zst, CompressionFileType.Tar),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Zst, CompressionFileType.Zip),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Zst, CompressionFileType.Iso),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lzma, CompressionFileType.SevenZ),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lzma, CompressionFileType.Cpio),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lzma, CompressionFileType.Tar),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lzma, CompressionFileType.Zip),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lzma, CompressionFileType.Iso),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Xz, CompressionFileType.SevenZ),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Xz, CompressionFileType.Cpio),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Xz, CompressionFileType.Tar),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Xz, CompressionFileType.Zip),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Xz, CompressionFileType.Iso),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Iso, CompressionFileType.Bz2),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Iso, CompressionFileType.Gz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Iso, CompressionFileType.Gzip),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Iso, CompressionFileType.Zst),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Iso, CompressionFileType.Z),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Iso, CompressionFileType.Xz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Iso, CompressionFileType.Lz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Iso, CompressionFileType.Lzma),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Iso, CompressionFileType.Uue),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Uue, CompressionFileType.SevenZ),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Uue, CompressionFileType.Cpio),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Uue, CompressionFileType.Tar),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Uue, CompressionFileType.Zip),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Uue, CompressionFileType.Iso),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lha, CompressionFileType.Bz2),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lha, CompressionFileType.Gz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lha, CompressionFileType.Gzip),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lha, CompressionFileType.Zst),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lha, CompressionFileType.Z),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lha, CompressionFileType.Xz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lha, CompressionFileType.Lz),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lha, CompressionFileType.Lzma),
        new KeyValuePair<FileType, FileType>(CompressionFileType.Lha, CompressionFileType.Uue)
        });

    /// <summary>
    /// Gives the base pipeline its ConversionStep sequence. Each call constructs a new
    /// EmptyTableFieldEnumerator, so two calls, or two callers, never receive the same enumerator
    /// object. Whatever that object yields reaches the base already typed as ConversionStep,
    /// because the declared return type is IEnumerable&lt;ConversionStep&gt;.
    /// </summary>
    protected override IEnumerable<ConversionStep> GetFirstSteps() {
        // The constant -2 is passed to the enumerator exactly as written. All three providers in
        // this class pass the same -2, so changing it here alone makes the first-step source the
        // only one built with a different argument. The compiler accepts this return only because
        // EmptyTableFieldEnumerator converts to IEnumerable<ConversionStep>. Any replacement type
        // must convert as well.
        return new EmptyTableFieldEnumerator(-2);
    }

    /// <summary>
    /// This override follows the same pattern as GetFirstSteps, but its element type is
    /// ContentSegment. The base therefore gets segments from this provider, not steps or handlers,
    /// and code that consumes the result must treat each item as a ContentSegment. Because the
    /// override signature is fixed by the base, changing the element type here also means changing
    /// ConversionPipeline2.
    /// </summary>
    protected override IEnumerable<ContentSegment> GetSecondSteps() {
        // A new EmptyTableEntryEnumerator is built on every call, with the same -2 argument the
        // other two providers use. Substituting another enumerator class requires one that
        // converts to IEnumerable<ContentSegment>. For example, reusing EmptyTableFieldEnumerator
        // here would only compile if that class also converts to this element type.
        return new EmptyTableEntryEnumerator(-2);
    }

    /// <summary>
    /// This is the third provider, and it supplies ConversionHandler items to the base. Like the
    /// other two, it reads no instance state, including the settings passed to the constructor, and
    /// takes no parameters. Its result therefore depends only on the enumerator class and the
    /// constant it is given, and it is the same for every instance of this converter.
    /// </summary>
    protected override IEnumerable<ConversionHandler> GetThirdSteps() {
        // A fresh EmptyTableRecordEnumerator is returned on each call, again constructed with -2.
        // Every provider in this class builds its enumerator from a different class but with that
        // same argument. Keep the argument in step with the other two unless a deliberate
        // difference is wanted. Any change of class must still convert to
        // IEnumerable<ConversionHandler>.
        return new EmptyTableRecordEnumerator(-2);
    }
}
