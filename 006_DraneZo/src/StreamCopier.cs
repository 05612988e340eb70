/*
 * Implements IStreamFilter with a DecodingStream. CreateDecodingStream rewinds the input and takes
 * up to five integer options from an optional settings dictionary in the first parameter. It then
 * wraps the decoder in a 4096-byte BufferedStream. CopyStream reads that stream to the end and
 * writes every chunk to the output; the explicit interface methods forward to the public ones.
 * isEnabled is static, so it sets IsReversible for all instances at once.
 */
using System;
using System.IO;

internal sealed class StreamCopier : IStreamFilter {
    private object syncRoot = new object();

    public StreamCopier() {
    }

    internal static bool isEnabled = true;

    [System.Runtime.CompilerServices.SpecialName]
    public DecodeMode Mode() {
        return DecodeMode.Stream;
    }

    public void CopyStream(Stream input, Stream output, int index, params object[] parameters) {
        // An empty input returns before any decoding, leaving the output unchanged.
        if (input.Length == 0) {
            return;
        }

        // Only the first parameter counts, and only when it is an IObjectDictionary; anything else
        // leaves settings null.
        IObjectDictionary settings;
        if (parameters != null && parameters.Length != 0) {
            settings = parameters[0] as IObjectDictionary;
        }
        else {
            settings = null;
        }

        // Disposing the BufferedStream also disposes the DecodingStream it wraps.
        using (Stream decoded = CreateDecodingStream(input, index, parameters)) {
            try {
                byte[] buffer = new byte[4096];
                int read;
                while ((read = decoded.Read(buffer, 0, buffer.Length)) > 0) {
                    output.Write(buffer, 0, read);
                }
            }
            catch (OutOfMemoryException) {
                if (settings != null && BitmapFactory.csbh(settings.GetSettings()).csbl()) {
                    throw;
                }
            }
        }
    }

    public Stream CreateDecodingStream(Stream input, int index, params object[] parameters) {
        // Rewinds first, so the decoder sees the whole input wherever an earlier reader left the
        // position.
        input.Seek(0, SeekOrigin.Begin);
        IObjectDictionary settings;

        // Defaults of 1, 1, 1, 8 and 1 apply when there are no settings. Each key that is present
        // overrides only its own value.
        int firstOption = 1;
        int secondOption = 1;
        int thirdOption = 1;
        int fourthOption = 8;
        int fifthOption = 1;

        if (parameters != null && parameters.Length != 0) {
            settings = parameters[0] as IObjectDictionary;
        }
        else {
            settings = null;
        }

        if (settings != null) {
            // All five lookups use the result of KeyFactory.avpk for this index rather than the
            // dictionary passed in.
            settings = KeyFactory.avpk(settings, index);

            // Each key is checked with __n3b2ca6e350c2d64c9ff84e18 before it is fetched, so a
            // missing key keeps its default instead of failing.
            if (settings.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1500181277))) {
                firstOption = settings.__ne5957f675142a9bfb8d7407a(StringTable2.GetString2(-1500181277)).__nd499ca1fdf4ddedc001debff().__n2b107d2000f561a40b3398dd();
            }

            if (settings.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1500185067))) {
                secondOption = settings.__ne5957f675142a9bfb8d7407a(StringTable2.GetString2(-1500185067)).__nd499ca1fdf4ddedc001debff().__n2b107d2000f561a40b3398dd();
            }

            if (settings.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1500181357))) {
                thirdOption = settings.__ne5957f675142a9bfb8d7407a(StringTable2.GetString2(-1500181357)).__nd499ca1fdf4ddedc001debff().__n2b107d2000f561a40b3398dd();
            }

            if (settings.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499780919))) {
                fourthOption = settings.__ne5957f675142a9bfb8d7407a(StringTable2.GetString2(-1499780919)).__nd499ca1fdf4ddedc001debff().__n2b107d2000f561a40b3398dd();
            }

            if (settings.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1500182174))) {
                fifthOption = settings.__ne5957f675142a9bfb8d7407a(StringTable2.GetString2(-1500182174)).__nd499ca1fdf4ddedc001debff().__n2b107d2000f561a40b3398dd();
            }
        }

        DecodingStream decoder = new DecodingStream(input, firstOption, secondOption, thirdOption, fourthOption, fifthOption);
        // Called before the decoder is wrapped, so whatever it does happens before the first Read.
        decoder.iYjdDAqoZAXwfHoUNESOf();

        return new BufferedStream(decoder, 4096);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabled() {
        return isEnabled;
    }

    void IStreamFilter.Filter(Stream input, Stream output, int index, params object[] parameters) => CopyStream(input, output, index, parameters);

    DecodeMode IStreamFilter.GetFilterParams() => Mode();

    bool IStreamFilter.IsReversible() => IsEnabled();

    Stream IStreamFilter.Decode(Stream input, int index, params object[] parameters) => CreateDecodingStream(input, index, parameters);
}
