/*
 * Provides a lookup from name strings to DetectedFormat codes that lowercases each query, plus
 * helpers for streams. The static constructor fills the table once, before first use, with keys
 * produced by StringResolver. FindCode returns -1 cast to DetectedFormat when a name is absent.
 * The stream helpers copy a stream's bytes into memory as a byte array, a ReadOnlyMemoryStream or
 * a BufferedStreamWriter, and close wrappers while ignoring any failure.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;

internal static class TagCodes
{
    /// <summary>
    /// Written only in the static constructor and only read afterwards. Queries are lowercased with
    /// the invariant culture, so a key can only match if it is stored in lower case.
    /// </summary>
    private static readonly Dictionary<string, DetectedFormat> codes;

    /// <summary>
    /// Pairs each resolved string with a code cast from a long literal. Dictionary.Add throws on a
    /// repeated key, and an exception thrown here fails type initialization, so every later use of
    /// TagCodes throws TypeInitializationException. Insertion order has no effect on lookups.
    /// </summary>
    static TagCodes() {
        TagCodes.codes = new Dictionary<string, DetectedFormat>();
        // Codes are not added in numeric order and some numbers never appear. FindCode returns
        // only codes held here, so an unlisted number is never produced by a lookup.
        TagCodes.codes.Add(StringResolver.Resolve(-1069069908), (DetectedFormat)0L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069070003), (DetectedFormat)1L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069069894), (DetectedFormat)2L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159499), (DetectedFormat)174L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069069897), (DetectedFormat)3L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069069993), (DetectedFormat)4L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069069990), (DetectedFormat)5L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069069972), (DetectedFormat)6L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069067156), (DetectedFormat)7L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069069958), (DetectedFormat)8L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069069968), (DetectedFormat)10L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069079655), (DetectedFormat)65L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159613), (DetectedFormat)109L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159590), (DetectedFormat)110L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159599), (DetectedFormat)116L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159569), (DetectedFormat)117L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159578), (DetectedFormat)118L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159556), (DetectedFormat)119L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159670), (DetectedFormat)120L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069076651), (DetectedFormat)121L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159678), (DetectedFormat)125L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159656), (DetectedFormat)122L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159660), (DetectedFormat)123L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069085446), (DetectedFormat)124L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159646), (DetectedFormat)126L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159617), (DetectedFormat)127L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159627), (DetectedFormat)128L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159744), (DetectedFormat)129L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159720), (DetectedFormat)130L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159723), (DetectedFormat)131L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159700), (DetectedFormat)132L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069067151), (DetectedFormat)133L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159687), (DetectedFormat)134L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159690), (DetectedFormat)135L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159796), (DetectedFormat)136L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159804), (DetectedFormat)137L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159791), (DetectedFormat)139L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069067142), (DetectedFormat)138L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069049560), (DetectedFormat)140L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159768), (DetectedFormat)141L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159770), (DetectedFormat)142L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069073619), (DetectedFormat)143L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159747), (DetectedFormat)144L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159756), (DetectedFormat)145L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159869), (DetectedFormat)146L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159847), (DetectedFormat)147L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159850), (DetectedFormat)148L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159838), (DetectedFormat)149L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069091178), (DetectedFormat)150L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159816), (DetectedFormat)151L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159817), (DetectedFormat)152L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159923), (DetectedFormat)153L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159909), (DetectedFormat)154L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159919), (DetectedFormat)155L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069068235), (DetectedFormat)11L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069067303), (DetectedFormat)12L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069067306), (DetectedFormat)13L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069067293), (DetectedFormat)14L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069067444), (DetectedFormat)15L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159890), (DetectedFormat)16L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069067371), (DetectedFormat)9L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069067357), (DetectedFormat)162L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159880), (DetectedFormat)67L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069067272), (DetectedFormat)84L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069067275), (DetectedFormat)85L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069067325), (DetectedFormat)115L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069067430), (DetectedFormat)105L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069067390), (DetectedFormat)158L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069067336), (DetectedFormat)163L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159882), (DetectedFormat)168L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069064841), (DetectedFormat)17L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069064937), (DetectedFormat)18L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069064947), (DetectedFormat)19L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069064915), (DetectedFormat)20L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069065001), (DetectedFormat)21L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158976), (DetectedFormat)22L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069064979), (DetectedFormat)64L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069064905), (DetectedFormat)113L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069065011), (DetectedFormat)80L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069064998), (DetectedFormat)81L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069064934), (DetectedFormat)82L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069064902), (DetectedFormat)83L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069065961), (DetectedFormat)23L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069079658), (DetectedFormat)28L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158947), (DetectedFormat)68L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158933), (DetectedFormat)93L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158942), (DetectedFormat)94L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158920), (DetectedFormat)104L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069067361), (DetectedFormat)24L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069067201), (DetectedFormat)25L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069087602), (DetectedFormat)26L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158922), (DetectedFormat)27L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159038), (DetectedFormat)161L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069065939), (DetectedFormat)29L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069198382), (DetectedFormat)30L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069198563), (DetectedFormat)31L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069199337), (DetectedFormat)32L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069198465), (DetectedFormat)33L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069199316), (DetectedFormat)34L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069199312), (DetectedFormat)35L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159009), (DetectedFormat)178L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069199302), (DetectedFormat)36L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159020), (DetectedFormat)177L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069198386), (DetectedFormat)37L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159006), (DetectedFormat)175L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158983), (DetectedFormat)38L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158985), (DetectedFormat)170L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159091), (DetectedFormat)60L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069198396), (DetectedFormat)61L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159078), (DetectedFormat)172L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069198353), (DetectedFormat)62L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069198549), (DetectedFormat)173L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159088), (DetectedFormat)63L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159058), (DetectedFormat)66L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159045), (DetectedFormat)69L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069087481), (DetectedFormat)56L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159055), (DetectedFormat)169L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159154), (DetectedFormat)86L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159164), (DetectedFormat)166L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159151), (DetectedFormat)87L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159121), (DetectedFormat)88L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159131), (DetectedFormat)89L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159117), (DetectedFormat)156L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159223), (DetectedFormat)90L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159225), (DetectedFormat)91L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159203), (DetectedFormat)92L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159189), (DetectedFormat)97L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159199), (DetectedFormat)108L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159169), (DetectedFormat)111L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159179), (DetectedFormat)112L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159293), (DetectedFormat)159L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159271), (DetectedFormat)165L);
        // Code 157 is paired with a second key further down, so two names map to it. Repeated
        // values are allowed; only repeated keys are not.
        TagCodes.codes.Add(StringResolver.Resolve(-1069159273), (DetectedFormat)157L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159250), (DetectedFormat)40L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159260), (DetectedFormat)39L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159246), (DetectedFormat)114L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159352), (DetectedFormat)41L);
        // Second key that maps to code 157.
        TagCodes.codes.Add(StringResolver.Resolve(-1069159354), (DetectedFormat)157L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159341), (DetectedFormat)42L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159319), (DetectedFormat)43L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159321), (DetectedFormat)160L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159299), (DetectedFormat)179L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069078873), (DetectedFormat)44L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069078884), (DetectedFormat)45L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069078933), (DetectedFormat)176L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069078870), (DetectedFormat)46L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069078947), (DetectedFormat)95L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159413), (DetectedFormat)96L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069078969), (DetectedFormat)106L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159423), (DetectedFormat)107L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159395), (DetectedFormat)47L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159381), (DetectedFormat)167L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159391), (DetectedFormat)48L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159361), (DetectedFormat)49L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069159372), (DetectedFormat)50L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158462), (DetectedFormat)51L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158440), (DetectedFormat)52L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158442), (DetectedFormat)53L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158420), (DetectedFormat)54L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158406), (DetectedFormat)55L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158416), (DetectedFormat)71L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158515), (DetectedFormat)72L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158502), (DetectedFormat)74L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158505), (DetectedFormat)75L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158484), (DetectedFormat)76L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158471), (DetectedFormat)57L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158480), (DetectedFormat)58L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158578), (DetectedFormat)59L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158588), (DetectedFormat)164L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158574), (DetectedFormat)70L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158552), (DetectedFormat)77L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158554), (DetectedFormat)171L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158541), (DetectedFormat)78L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158647), (DetectedFormat)79L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158649), (DetectedFormat)98L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158627), (DetectedFormat)99L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158613), (DetectedFormat)101L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158623), (DetectedFormat)102L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158594), (DetectedFormat)103L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069084306), (DetectedFormat)100L);
        TagCodes.codes.Add(StringResolver.Resolve(-1069158604), (DetectedFormat)73L);
    }

    /// <summary>
    /// Copies the whole stream into a byte array by ToByteArray's rules, then wraps that array.
    /// </summary>
    public static ReadOnlyMemoryStream CreateBuffer(Stream stream) {
        return new ReadOnlyMemoryStream(TagCodes.ToByteArray(stream));
    }

    /// <summary>
    /// Needs a seekable stream. It rewinds to the start, so the copy holds every byte whatever the
    /// current position, then reads 16 KB blocks until Read returns 0. The source is left
    /// positioned at its end and is not closed.
    /// </summary>
    public static BufferedStreamWriter ReadToMemory(Stream stream) {
        byte[] buffer = new byte[16384];
        BufferedStreamWriter writer = new BufferedStreamWriter();
        stream.Seek(0L, SeekOrigin.Begin);
        int read;
        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
        {
            writer.Write(buffer, 0, read);
        }
        return writer;
    }

    /// <summary>
    /// MemoryStream.ToArray copies all contents regardless of Position, and the general branch
    /// rewinds first, so both start from byte 0.
    /// </summary>
    public static byte[] ToByteArray(Stream stream) {
        if (stream is MemoryStream) {
            return ((MemoryStream)stream).ToArray();
        }
        if (stream is BufferedStreamWriter) {
            return ((BufferedStreamWriter)stream).ToBytes();
        }

        byte[] buffer = new byte[16384];
        using (MemoryStream memoryStream = new MemoryStream()) {
            // Seek throws NotSupportedException on a stream that cannot seek.
            stream.Seek(0L, SeekOrigin.Begin);
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                memoryStream.Write(buffer, 0, read);
            }
            return memoryStream.ToArray();
        }
    }

    /// <summary>
    /// A null array throws before the loop starts. A null element fails inside CloseQuietly, where
    /// the exception is swallowed, so the loop carries on.
    /// </summary>
    public static void CloseAll(StreamWrapper[] streams) {
        foreach (StreamWrapper stream in streams) {
            TagCodes.CloseQuietly(stream);
        }
    }

    /// <summary>
    /// The empty catch discards every exception from Close, so one failing wrapper never stops
    /// CloseAll from closing the rest.
    /// </summary>
    public static void CloseQuietly(StreamWrapper stream) {
        try {
            stream.Close();
        } catch {
        }
    }

    /// <summary>
    /// Only null and "" count as blank; a string of spaces does not.
    /// </summary>
    public static bool IsBlank(string value) {
        return string.IsNullOrEmpty(value);
    }

    /// <summary>
    /// Example: FindCode("ABC") looks up "abc". A null name throws NullReferenceException from
    /// ToLower. The name is lowercased twice, once for the check and once for the read.
    /// </summary>
    public static DetectedFormat FindCode(string name) {
        if (!TagCodes.codes.ContainsKey(name.ToLower(CultureInfo.InvariantCulture))) {
            return (DetectedFormat)(-1L);
        }

        return TagCodes.codes[name.ToLower(CultureInfo.InvariantCulture)];
    }
}
