/*
 * Extends the base parser with extra primitives and a compact literal drawing language.
 * ExecuteOperator, ProcessTokens, HandleOperandChar and similar overrides switch on the current
 * code in dctw and hand every code they don't list to the base class. Literal text is fed back as
 * inserted input and read by ParseLiteral, which gathers operands until an operator name and turns
 * them into path, color, transform and line commands. Those commands go into activeCommand when
 * one is open and into ahtj.ettk otherwise. Other primitives compare strings, convert hex, and
 * read a file's size, MD5 or bytes. They also report a timer started by StartParsing, draw random
 * numbers, and cache loaded images by stream key, numbering references from 1.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Each override falls through to the base class for the codes it does not handle, so adding a case
/// here changes behaviour only for that code.
/// </summary>
internal class ContentStreamParser : nfl
{
    /// <summary>
    /// Seeded in Initialize and reseeded by operator 33; HandleOperandChar cases 29 and 30 draw
    /// numbers from it.
    /// </summary>
    private rbe randomGenerator;
    /// <summary>
    /// Last seed given to randomGenerator; ProcessTokens code 18 reports it.
    /// </summary>
    private int randomSeed;
    /// <summary>
    /// Set by the first RefreshSignature call and compared against on every later call.
    /// </summary>
    private int cachedSignature;
    /// <summary>
    /// While non-null, AddCommand stores commands inside it instead of the top-level list;
    /// ParseLiteral sets it back to null when its loop ends.
    /// </summary>
    private RenderCommand activeCommand;

    /// <summary>
    /// Each IncludeImage call pre-increments it, so image ids start at 1 and this always equals the
    /// newest id, which ProcessTokens code 9 reports.
    /// </summary>
    private int imageCount = 0;
    /// <summary>
    /// Maps the key taw.faqm gives for a stream to shapes by page; int.MinValue holds the shape
    /// cached for the whole file, other keys hold pages loaded one at a time.
    /// </summary>
    private readonly Dictionary<string, Dictionary<int, ShapeDefinitions>> imageCache = new Dictionary<string, Dictionary<int, ShapeDefinitions>>();
    /// <summary>
    /// Image id to the reference IncludeImage recorded; operator 12 looks ids up here.
    /// </summary>
    private readonly Dictionary<int, plh> imageReferences = new Dictionary<int, plh>();

    /// <summary>
    /// Decoder for LoadImage's last attempt, after the other loaders have failed.
    /// </summary>
    private readonly xhi fallbackDecoder = new jf();
    /// <summary>
    /// Started by StartParsing and restarted by operator 31; GetElapsedTime reads it.
    /// </summary>
    private Stopwatch elapsedTimer = new Stopwatch();

    private bool signatureInitialized = false;
    /// <summary>
    /// True only while ReadWithSuppressedOutput runs the base read; TryMatchToken code 20 tests it.
    /// </summary>
    private bool suppressOutput = false;
    /// <summary>
    /// Path under construction; literal operators add segments to it, and PaintPath or the 'n'
    /// operator replace it with a new empty one.
    /// </summary>
    private PathParameter currentPath = new PathParameter();
    private int storedValue = 0;

    /// <summary>
    /// Unlike the public constructors, this one skips Initialize, so randomGenerator and randomSeed
    /// keep their default values here.
    /// </summary>
    protected ContentStreamParser(rxo source, GraphicsState state, afg options)
        : base(source, state, options)
    {
    }

    public ContentStreamParser(GraphicsState state, afg options)
        : base(state, options)
    {
        Initialize();
    }

    public ContentStreamParser(string sourcePath, GraphicsState state, afg options)
        : base(sourcePath, state, options)
    {
        Initialize();
    }

    public ContentStreamParser(Stream sourceStream, GraphicsState state, afg options)
        : base(sourceStream, state, options)
    {
        Initialize();
    }

    /// <summary>
    /// Writes a fixed value to both seed slots when cbfp() holds, then derives randomSeed from the
    /// local clock and seeds a new generator with it.
    /// </summary>
    private void Initialize()
    {
        if (dcuk().cbfp())
        {
            WriteSeedPrimary(4736287);
            WriteSeedSecondary(4736287);
        }

        // DateTime.Now is local time, so the span depends on the time zone as well as the clock.
        TimeSpan sinceEpoch = DateTime.Now - new DateTime(1970, 1, 1);
        int seconds = (int) Math.Truncate(sinceEpoch.TotalSeconds);
        int microseconds = (int) (sinceEpoch.Ticks / 10 - seconds * 1000000);
        // The sub-second count is scaled by 1000 and the low six decimal digits of the seconds are
        // added; seconds 1,700,123,456 contribute 123,456.
        randomSeed = microseconds * 1000 + seconds % 1000000;

        // The generator is built with dcuk() and then seeded, so each parser made through a public
        // constructor starts from a clock-based sequence.
        randomGenerator = new rbe(dcuk());
        randomGenerator.enqs(randomSeed);
    }

    protected override agg CreateFactory()
    {
        agg result = new fmb();
        return result;
    }

    protected override zns CreatePalette()
    {
        zns result = new DrawCommandRenderer();
        return result;
    }

    /// <summary>
    /// Casts ahur() to DrawCommandRenderer, the type CreatePalette builds; any other type there
    /// throws InvalidCastException.
    /// </summary>
    protected override void ApplyBlackColor()
    {
        ((DrawCommandRenderer) ahur()).InitializeRootState(Color.Black);
    }

    protected override naf CreateHandler()
    {
        naf result = new xpa();
        return result;
    }

    /// <summary>
    /// Reads the value for LayoutKey.bxaz anew on every call; RefreshSignature compares it to the
    /// cached copy.
    /// </summary>
    private int ComputeSignature()
    {
        int hash = dcuk().cblz(LayoutKey.bxaz);
        return hash;
    }

    internal int GetCachedSignature()
    {
        int staticHash = cachedSignature;
        return staticHash;
    }

    internal void WriteSeedPrimary(int staticHash)
    {
        dcuk().cbmf(LayoutKey.bxba, staticHash);
    }

    internal void WriteSeedSecondary(int staticHash)
    {
        dcuk().cbmf(LayoutKey.bxbb, staticHash);
    }

    internal int GetStoredValue()
    {
        int length2 = storedValue;
        return length2;
    }

    internal void SetStoredValue(int length)
    {
        storedValue = length;
    }

    /// <summary>
    /// The first call only records the value; every later call recomputes it and reports through
    /// gixx when it no longer matches.
    /// </summary>
    internal void RefreshSignature()
    {
        if (signatureInitialized == false)
        {
            cachedSignature = ComputeSignature();
            signatureInitialized = true;
        }
        else
        {
            if (cachedSignature != ComputeSignature())
            {
                dcuk().gixx(StringTable.gqox(-1694741751), StringTable.gqox(-1694741635), false);
            }
        }
    }

    /// <summary>
    /// For step 1 it inspects the token stored at dctw.dcwr: none returns true; a kind above 100 is
    /// loaded into dctw and false is returned; any other kind is pushed back with giyw and 4095 +
    /// cbgo() is put at the front of givi(). Other steps return true and change nothing.
    /// </summary>
    protected override bool TryAdvanceToken(int step)
    {
        if (step == 1)
        {
            jir token = dcuk().cbkr(dctw.dcwr);
            if (token == null)
            {
                return true;
            }

            if ((int) token.dpnr() > 100)
            {
                dctw.dcwp = token.dpnr();
                dctw.dcwq = (char) token.cqbj();
                // Packs kind and character into one code: kind 120 with character 65 gives 256 *
                // 120 + 65 = 30785.
                dctw.dcws = 256 * (int) dctw.dcwp + dctw.dcwq;
                dctw.dcwr = 0;
                return false;
            }

            dcuk().giyw(dctw.dcws);
            dcuk().givi().Insert(0, 4095 + dcuk().cbgo());
        }

        return true;
    }

    /// <summary>
    /// Always returns true. dcws is 4095 plus a position in both branches: dcwr when a token is
    /// stored there, otherwise cbgk(), which also becomes the new dcwr while kind and character are
    /// cleared.
    /// </summary>
    protected override bool ReadNextToken()
    {
        dcvy();
        jir token = dcuk().cbkr(dctw.dcwr);
        if (token != null)
        {
            dctw.dcwp = token.dpnr();
            dctw.dcwq = (char) token.cqbj();
            dctw.dcws = 4095 + dctw.dcwr;
            return true;
        }
        else
        {
            dctw.dcwp = default(hpp);
            dctw.dcwq = '\0';
            dctw.dcws = 4095 + dcuk().cbgk();
            dctw.dcwr = dcuk().cbgk();
            return true;
        }
    }

    /// <summary>
    /// The previous flag value is saved and put back rather than cleared, so a nested call leaves
    /// an outer call's true in place.
    /// </summary>
    protected override string ReadWithSuppressedOutput()
    {
        var ssSave = suppressOutput;
        suppressOutput = true;
        string result = base.ReadWithSuppressedOutput();
        suppressOutput = ssSave;
        return result;
    }

    /// <summary>
    /// Loops only to skip IgnoreSpaces tokens whose character is 1; any other IgnoreSpaces token
    /// ends the loop and goes to ahwi. Kinds other than LastItem, and LastItem characters not
    /// listed, go to the base method, which then also does the ahwi step.
    /// </summary>
    protected override void ProcessTokens(odb mode, bool flag)
    {
        while (true)
        {
            hpp currScanResult = dctw.dcwp;
            if (currScanResult == hpp.IgnoreSpaces)
            {
                if (dctw.dcwq == 1)
                {
                    ReadNextToken();
                    continue;
                }

                break;
            }

            if (currScanResult != hpp.LastItem)
            {
                base.ProcessTokens(mode, flag);
                return;
            }

            // Each listed character writes one integer via dcut: 6 the constant 100, 9 the newest
            // image id, 16 the elapsed time, 17 dcuj().aipo(), 18 the current random seed.
            switch ((int) dctw.dcwq)
            {
                case 6:
                    dcut(100);
                    break;

                case 9:
                    dcut(imageCount);
                    break;

                case 16:
                    dcut(GetElapsedTime());
                    break;

                case 17:
                    dcut((int) dcuj().aipo());
                    break;

                case 18:
                    dcut(randomSeed);
                    break;

                default:
                    base.ProcessTokens(mode, flag);
                    return;
            }

            // Only the handled cases reach this point; they call dcuz and leave the loop so ahwi
            // runs once.
            dcuz(default(odb));
            break;
        }

        ahwi(mode, flag);
    }

    /// <summary>
    /// Returns elapsed time as a fixed-point number with 65536 per second. For 2.5 s: seconds 2,
    /// clock 500000, 500000 / 100 = 5000, 5000 * 65536 / 10000 = 32768, so 2 * 65536 + 32768 =
    /// 163840.
    /// </summary>
    private int GetElapsedTime()
    {
        TimeSpan elapsed = elapsedTimer.Elapsed;
        int seconds = (int) Math.Truncate(elapsed.TotalSeconds);
        // Microseconds within the current second; the L suffix keeps seconds * 1000000 in long
        // arithmetic.
        int clock = (int) (elapsed.Ticks / 10 - seconds * 1000000L);
        // From 32768 seconds on, seconds * 65536 would reach 2^31 and overflow int, so the result
        // is pinned at int.MaxValue instead.
        int value = seconds > 32767 ? int.MaxValue : seconds * 65536 + clock / 100 * 65536 / 10000;
        return value;
    }

    /// <summary>
    /// Code 6 reads flags.gpia() as 1 or 0; SetFlagValue sets the same flag for code 6.
    /// </summary>
    protected override int GetFlagValue(int code, zzg flags)
    {
        int result;
        if (code == 6)
        {
            result = flags.gpia() ? 1 : 0;
        }
        else
        {
            result = base.GetFlagValue(code, flags);
        }

        return result;
    }

    /// <summary>
    /// Handles a set of character codes and returns the base result for the rest. Cases that read
    /// arguments save dctx, dcty and ahtm first and restore them afterwards, so the reading leaves
    /// those values as the caller had them. The text-producing cases 20, 21, 24, 25 and 26 insert
    /// their result with giyu as kiq.Inserted and return false; 7, 18, 29 and 30 return true.
    /// </summary>
    protected override bool __n1ac2bfa13a4bfad89a4d5f14(char code)
    {
        switch ((int) code)
        {
            case 7:
                return true;

            case 18:
            {
                var nodeSave = dctx;
                var stackCountSave = dcty;
                var parametersSave = ahtm;
                // CompareStrings leaves -1, 0 or 1 via dcut before the saved fields are restored.
                CompareStrings();
                ahtm = parametersSave;
                dcty = stackCountSave;
                dctx = nodeSave;
                dcuz(default(odb));
                return true;
            }

            case 20:
            {
                var nodeSave = dctx;
                var stackCountSave = dcty;
                var parametersSave = ahtm;
                dmro();
                dcuk().giyu(acf.ahxa(EscapeHex(dmrq())), kiq.Inserted);
                ahtm = parametersSave;
                dcty = stackCountSave;
                dctx = nodeSave;
                return false;
            }

            case 21:
            {
                var nodeSave = dctx;
                var stackCountSave = dcty;
                var parametersSave = ahtm;
                dmro();
                // The text is lowercased before UnescapeHex, so upper- and lowercase letters reach
                // dcvr and dcvs alike.
                dcuk().giyu(acf.ahxa(UnescapeHex(dmrq().ToLowerInvariant())), kiq.Inserted);
                ahtm = parametersSave;
                dcty = stackCountSave;
                dctx = nodeSave;
                return false;
            }

            case 24:
            {
                var nodeSave = dctx;
                var stackCountSave = dcty;
                var parametersSave = ahtm;
                dmro();
                dcuk().giyu(acf.ahxa(GetFileSize(dmrq())), kiq.Inserted);
                ahtm = parametersSave;
                dcty = stackCountSave;
                dctx = nodeSave;
                return false;
            }

            case 25:
            {
                var nodeSave = dctx;
                var stackCountSave = dcty;
                var parametersSave = ahtm;
                // The keyword test runs before dmro reads the name, so the keyword must come
                // first; with it the file contents are hashed, without it the name text itself.
                bool readFile = ahwe(StringTable.gqox(-1695762245));
                dmro();
                dcuk().giyu(acf.ahxa(GetMd5Sum(dmrq(), readFile)), kiq.Inserted);
                ahtm = parametersSave;
                dcty = stackCountSave;
                dctx = nodeSave;
                return false;
            }

            case 26:
            {
                var nodeSave = dctx;
                var stackCountSave = dcty;
                var parametersSave = ahtm;
                // Offset and length both start at 0 and stay 0 when their keywords are absent;
                // DumpFile returns empty text for length 0.
                dcut(0);
                if (ahwe(StringTable.gqox(-1696035214)))
                {
                    ahwp();
                    // A negative value is reported through gixl, gixm and gixr and replaced by 0,
                    // so DumpFile never gets a negative offset or length from this case.
                    if (dcus() < 0)
                    {
                        dcuk().gixl(StringTable.gqox(-1694742354));
                        dcuk().gixm(StringTable.gqox(-1694742380), true).gixm(StringTable.gqox(-1694747789), false);
                        dcuk().gixr(dcus());
                        dcut(0);
                    }
                }

                int offset = dcus();
                dcut(0);
                if (ahwe(StringTable.gqox(-1695758731)))
                {
                    ahwp();
                    if (dcus() < 0)
                    {
                        dcuk().gixl(StringTable.gqox(-1694742304));
                        dcuk().gixm(StringTable.gqox(-1694742322), true).gixm(StringTable.gqox(-1694747789), false);
                        dcuk().gixr(dcus());
                        dcut(0);
                    }
                }

                int length = dcus();
                dmro();
                dcuk().giyu(acf.ahxa(DumpFile(dmrq(), offset, length)), kiq.Inserted);
                ahtm = parametersSave;
                dcty = stackCountSave;
                dctx = nodeSave;
                return false;
            }

            case 29:
                ahwp();
                return true;

            case 30:
                return true;
        }

        return base.__n1ac2bfa13a4bfad89a4d5f14(code);
    }

    /// <summary>
    /// Reads two strings with ahxc, setting dctw.dcwr back to its starting value between the reads,
    /// and leaves Math.Sign of their ordinal comparison via dcut. Ordinal order compares UTF-16
    /// code units, so "B" (66) sorts before "a" (97), and "abc" against "abd" gives -1.
    /// </summary>
    private void CompareStrings()
    {
        int position = dctw.dcwr;
        ahxc(false, true);
        string first = dmrq();
        dctw.dcwr = position;
        ahxc(false, true);
        string second = dmrq();
        dcut(Math.Sign(string.Compare(first, second, StringComparison.Ordinal)));
    }

    /// <summary>
    /// Writes values to gipg(): 7 a table string, 18 the current dcus() value, 29 and 30 numbers
    /// drawn from randomGenerator, with ahul passed by reference to both draws.
    /// </summary>
    protected override void HandleOperandChar(char code)
    {
        switch ((int) code)
        {
            case 7:
                dcuk().gipg().fstx(StringTable.gqox(-1695773861));
                break;

            case 18:
                dcuk().gipg().fsud(dcus());
                break;

            case 29:
                dcuk().gipg().fsud(randomGenerator.enqt(dcus(), ref ahul));
                break;

            case 30:
                dcuk().gipg().fsud(randomGenerator.enqu(ref ahul));
                break;

            default:
                base.HandleOperandChar(code);
                break;
        }
    }

    /// <summary>
    /// Returns the stream length as decimal text, or empty text when dcwh cannot open the name; the
    /// finally block disposes the stream even if Length throws.
    /// </summary>
    private string GetFileSize(string file)
    {
        dcvf(new qur(file, true));
        Stream stream;
        if (dcwh(out stream) == false)
        {
            return string.Empty;
        }

        try
        {
            return stream.Length.ToString();
        }
        finally
        {
            stream.Dispose();
        }
    }

    /// <summary>
    /// Hashes either the ASCII bytes of the text (readFile false) or the file's contents.
    /// Encoding.ASCII turns characters outside ASCII into '?', so such text hashes as if it held
    /// '?'. The result is BitConverter.ToString's uppercase hex pairs with the table string
    /// removed; a file that cannot be opened gives empty text.
    /// </summary>
    private string GetMd5Sum(string file, bool readFile)
    {
        if (readFile == false)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.ASCII.GetBytes(file)))
                    .Replace(StringTable.gqox(-1695763336), string.Empty);
            }
        }

        dcvf(new qur(file, true));
        Stream stream;
        if (dcwh(out stream) == false)
        {
            return string.Empty;
        }

        try
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace(StringTable.gqox(-1695763336), string.Empty);
            }
        }
        finally
        {
            stream.Dispose();
        }
    }

    /// <summary>
    /// Returns up to length bytes from offset as hex text; length 0 returns at once without opening
    /// the file.
    /// </summary>
    private string DumpFile(string file, int offset, int length)
    {
        if (length == 0)
        {
            return string.Empty;
        }

        dcvf(new qur(file, true));
        Stream stream;
        if (dcwh(out stream) == false)
        {
            return string.Empty;
        }

        try
        {
            stream.Position = offset;
            // Clamps to the bytes left: a 100-byte file with offset 90 and length 20 gives
            // available 10, so 10 bytes are read; an offset of 100 or more gives empty text.
            long available = stream.Length - offset;
            if (available <= 0)
            {
                return string.Empty;
            }

            if (length > available)
            {
                length = (int) available;
            }

            byte[] buffer = new byte[length];
            // Read can return fewer bytes than requested, so only the first read bytes are
            // converted.
            int read = stream.Read(buffer, 0, length);
            return BitConverter.ToString(buffer, 0, read).Replace(StringTable.gqox(-1695763336), string.Empty);
        }
        finally
        {
            stream.Dispose();
        }
    }

    /// <summary>
    /// Same hex form as GetMd5Sum, applied to the ASCII bytes of the text with no hashing.
    /// </summary>
    private string EscapeHex(string str)
    {
        return BitConverter.ToString(Encoding.ASCII.GetBytes(str)).Replace(StringTable.gqox(-1695763336), string.Empty);
    }

    /// <summary>
    /// Keeps only characters dcvr accepts, combines them two at a time with dcvs and drops the
    /// rest. If three characters pass dcvr, the first two form one pair and the third is paired
    /// with '0'.
    /// </summary>
    private string UnescapeHex(string str)
    {
        StringBuilder sb = new StringBuilder();
        List<char> pending = new List<char>();
        int i = 0;
        while (i < str.Length)
        {
            if (!dcvr(str[i]))
            {
                ++i;
                continue;
            }

            pending.Add(str[i]);
            if (pending.Count == 2)
            {
                sb.Append(dcvs(pending[0], pending[1]));
                pending.Clear();
            }

            ++i;
        }

        if (pending.Count > 0)
        {
            sb.Append(dcvs(pending[0], '0'));
        }

        string result = sb.ToString();
        return result;
    }

    /// <summary>
    /// Code modulo 32 picks the test and a code of 32 or more inverts it; 52 selects case 20 and
    /// yields !suppressOutput. The default case returns the base result directly, so any inversion
    /// there is left to the base method.
    /// </summary>
    protected override bool TryMatchToken(aaas condition, int code, ref bool matched)
    {
        switch (code % 32)
        {
            case 20:
            {
                matched = suppressOutput;
                break;
            }

            case 21:
            {
                // dctx is cleared during dcvn and restored after, so the read does not use the
                // caller's value.
                var nodeSave = dctx;
                dctx = default(oby);
                dcvn();
                dctx = nodeSave;
                jir token = dcuk().cbkr(dctw.dcwr);
                // True when the token just read has a defined kind and both kind and character
                // equal those stored at dctw.dcwr; with no stored token the result is false.
                matched = dctw.dcwp != hpp.UndefinedCs && token != null && dctw.dcwp == token.dpnr() && dctw.dcwq == token.cqbj();
                break;
            }

            default:
            {
                bool result = base.TryMatchToken(condition, code, ref matched);
                return result;
            }
        }

        matched = code >= 32 ? !matched : matched;
        return true;
    }

    protected override lkr.lks GetDefaultState()
    {
        lkr.lks result = base.GetDefaultState();
        return result;
    }

    /// <summary>
    /// A zero character defers to the base method. Otherwise, as in TryMatchToken case 21, one dcvn
    /// read runs with dctx cleared, then the token stored at dcwr is loaded into dctw with dcws =
    /// 4095 + dcwr; with no stored token the result is false.
    /// </summary>
    protected override bool TryAdvanceCharacter()
    {
        if (dctw.dcwq == '\0')
        {
            bool result = base.TryAdvanceCharacter();
            return result;
        }
        else
        {
            var nodeSave = dctx;
            dctx = default(oby);
            dcvn();
            dctx = nodeSave;
            jir token = dcuk().cbkr(dctw.dcwr);
            if (token == null)
            {
                return false;
            }
            else
            {
                dctw.dcwp = token.dpnr();
                dctw.dcwq = (char) token.cqbj();
                dctw.dcws = 4095 + dctw.dcwr;
                return true;
            }
        }
    }

    protected override int GetZeroValue(fhv node)
    {
        return 0;
    }

    protected override void SetFlagValue(int code, zzg flags)
    {
        if (code == 6)
        {
            flags.gpib(true);
        }
        else
        {
            base.SetFlagValue(code, flags);
        }
    }

    /// <summary>
    /// The timer starts before base parsing so elapsed time covers the whole run; Stopwatch.Start
    /// does not reset, so a repeated call continues the count.
    /// </summary>
    public override hqk StartParsing()
    {
        elapsedTimer.Start();
        hqk result = base.StartParsing();
        return result;
    }

    /// <summary>
    /// Codes below 6 go straight to the base. Codes above 256 are reduced by 256 to share a case
    /// with their base code, while CommandParameter still receives the unreduced code; 311 lands in
    /// case 55, which does nothing for extended codes. Exactly 256 is not reduced.
    /// </summary>
    protected override void ExecuteOperator()
    {
        int code = dctw.dcwq;
        if (code < 6)
        {
            base.ExecuteOperator();
            return;
        }

        int op = code;
        bool isExtended = op > 256;
        if (isExtended)
        {
            op -= 256;
        }

        switch (op)
        {
            case 6:
            {
                // The optional keyword must come before the text read by dmro; whether it was
                // present is passed to RenderCommand.
                bool direct = ahwe(StringTable.gqox(-1695751543));
                dmro();
                activeCommand = new RenderCommand(direct);
                ahtj.ettk.Add(new CommandParameter(code, activeCommand));
                // ahtm, with 4095 + cbgk() appended, is handed to giyu as kiq.Inserted;
                // ParseLiteral then reads it while activeCommand routes the parsed commands into
                // this RenderCommand.
                ahtm.Add(4095 + dcuk().cbgk());
                dcuk().giyu(ahtm, kiq.Inserted);
                ParseLiteral();
                break;
            }

            case 11:
            {
                IncludeImage();
                break;
            }

            case 12:
            {
                ahwp();
                plh reference;
                // Looks up an id assigned by IncludeImage; ids run from 1 to imageCount.
                if (!imageReferences.TryGetValue(dcus(), out reference))
                {
                    dcuk().gixx(StringTable.gqox(-1694742231), StringTable.gqox(-1694742244), true);
                }

                Dictionary<int, ShapeDefinitions> pages = imageCache[reference.eerm()];
                ShapeDefinitions shape;
                // A reference without a page (int.MinValue) looks for page 1; when that page has
                // no entry, the whole-file shape under int.MinValue is used.
                if (pages.TryGetValue(reference.eeri() == int.MinValue ? 1 : reference.eeri(), out shape))
                {
                    ahtj.ettk.Add(new eav(reference, shape));
                }
                else
                {
                    ahtj.ettk.Add(new eav(reference, pages[int.MinValue]));
                }

                break;
            }

            case 14:
            {
                // When the absolute value of ahtj.ettj is 1, the operator is reported and nothing
                // is added; case 15 makes the same check.
                if (Math.Abs(ahtj.ettj) == 1)
                {
                    dcuk().gixx(StringTable.gqox(-1694742231), StringTable.gqox(-1694740807), true);
                    break;
                }

                // Bounds come first, then an optional color keyword, an optional border keyword
                // and finally the action; the group is added only after ScanAction.
                RenderGroup group = new RenderGroup();
                group.cysw(ahwy(false));
                if (ahwe(StringTable.gqox(-1695761569)))
                {
                    group.cysy(ScanColor(group));
                }

                if (ahwe(StringTable.gqox(-1695791447)))
                {
                    ScanBorder(group);
                }

                ScanAction(group);
                ahtj.ettk.Add(new CommandParameter(code, group));
                break;
            }

            case 15:
            {
                if (Math.Abs(ahtj.ettj) == 1)
                {
                    dcuk().gixx(StringTable.gqox(-1694742231), StringTable.gqox(-1694740745), true);
                    break;
                }

                // Only the code is carried; the value is null.
                ahtj.ettk.Add(new CommandParameter(code, (ContentWriterBase) null));
                break;
            }

            case 17:
            {
                ahtj.ettk.Add(new CommandParameter(code, ScanText()));
                break;
            }

            case 31:
            {
                // Reset followed by Start restarts the count from zero, so GetElapsedTime measures
                // from this point.
                elapsedTimer.Reset();
                elapsedTimer.Start();
                break;
            }

            case 33:
            {
                ahwp();
                // A negative seed is negated before use, so -5 seeds the generator the same way as
                // 5.
                if (dcus() < 0)
                {
                    dcut(-dcus());
                }

                randomSeed = dcus();
                randomGenerator.enqs(randomSeed);
                break;
            }

            case 55:
            {
                // Only the unextended code is handled; code 311 reaches this case and does
                // nothing.
                if (!isExtended)
                {
                    // Keywords are tried in a fixed order and the first match wins; later tests
                    // are skipped once operation is no longer Init.
                    StateOperation operation = StateOperation.Init;
                    if (ahwe(StringTable.gqox(-1696569011)))
                    {
                        operation = StateOperation.Push;
                    }

                    if (operation == StateOperation.Init && ahwe(StringTable.gqox(-1695601859)))
                    {
                        operation = StateOperation.Pop;
                    }

                    if (operation == StateOperation.Init && ahwe(StringTable.gqox(-1696024706)))
                    {
                        operation = StateOperation.Set;
                    }

                    // With no keyword matched, an error is built with gixl, fstx, fsua and gixm,
                    // gixo is called, and no command is added.
                    if (operation == StateOperation.Init)
                    {
                        dcuk().gixl(StringTable.gqox(-1694742415)).fstx(StringTable.gqox(-1694742438)).fsua(StringTable.gqox(-1694742094));
                        dcuk().gixm(StringTable.gqox(-1694742114), true).gixm(StringTable.gqox(-1694742040), false);
                        dcuk().gixo();
                        break;
                    }

                    // Pop carries StateChange.gery and reads no literal text.
                    if (operation == StateOperation.Pop)
                    {
                        ahtj.ettk.Add(new CommandParameter(code, StateChange.gery));
                        break;
                    }

                    activeCommand = new StateChange(operation);
                    ahtj.ettk.Add(new CommandParameter(code, activeCommand));
                    // Push and Set read text with ahxc, append 4095 + cbgk() to ahtm, feed it back
                    // as inserted input and parse it with activeCommand set to the new
                    // StateChange.
                    ahxc(false, false);
                    ahtm.Add(4095 + dcuk().cbgk());
                    dcuk().giyu(ahtm, kiq.Inserted);
                    ParseLiteral();
                }

                break;
            }

            case 64:
            case 65:
            {
                // 64 and 65 take one scanned integer, stored unscaled in a FixedValue.
                AddCommand(code, new FixedValue(ScanIntegerArgument()));
                break;
            }

            default:
            {
                base.ExecuteOperator();
                break;
            }
        }
    }

    /// <summary>
    /// Reads literal tokens until NextLiteralToken finds none. Numbers are pushed back and
    /// rescanned as integers, '[' starts an array, and a run of letters or '*' names an operator
    /// that receives the operands gathered so far. Commands go through AddCommand, so they land in
    /// activeCommand when one is set; activeCommand is set to null at the end in every case.
    /// </summary>
    private void ParseLiteral()
    {
        List<object> parameters = new List<object>();
        StringBuilder sb = new StringBuilder();
        while (true)
        {
            if (!NextLiteralToken())
            {
                // Flushes a pending operator name; when the last token already completed an
                // operator the text is empty here, so only leftover operands are discarded.
                ExecuteLiteralOperator(sb, parameters);
                break;
            }

            if ((dctw.dcwq >= '0' && dctw.dcwq <= '9') || (dctw.dcwq == '.') || (dctw.dcwq == ',') || (dctw.dcwq == '+') || (dctw.dcwq == '-'))
            {
                // The token is pushed back with giyw so ScanInteger reads the whole number, sign
                // and separators included.
                dcuk().giyw(dctw.dcws);
                parameters.Add(ScanInteger());
            }
            else if (dctw.dcwq == '[')
            {
                ParseArray(parameters);
            }
            else
            {
                // The first character is taken even if it is no letter, so a symbol followed by a
                // space becomes a one-character name that ExecuteLiteralOperator ignores.
                do
                {
                    sb.Append(dctw.dcwq);
                    dcwa();
                } while (IsOperatorChar() && dctw.dcwp != default(hpp));

                ExecuteLiteralOperator(sb, parameters);
                // The character that ended the name is pushed back so the next pass of the loop
                // reads it.
                dcuk().giyw(dctw.dcws);
            }
        }

        activeCommand = null;
    }

    /// <summary>
    /// ASCII letters and '*' only, so a digit ends an operator name.
    /// </summary>
    private bool IsOperatorChar()
    {
        bool result = (dctw.dcwq >= 'a' && dctw.dcwq <= 'z') || (dctw.dcwq >= 'A' && dctw.dcwq <= 'Z') || dctw.dcwq == '*';
        return result;
    }

    /// <summary>
    /// Collects numbers into one List&lt;int&gt; that is added as a single operand. ']' closes the
    /// array and is consumed; end of input or any other character also closes it, and that
    /// character is pushed back.
    /// </summary>
    private void ParseArray(List<object> parameters)
    {
        List<int> values = new List<int>();
        while (true)
        {
            if (!NextLiteralToken())
            {
                parameters.Add(values);
                dcuk().giyw(dctw.dcws);
                break;
            }

            if ((dctw.dcwq >= '0' && dctw.dcwq <= '9') || (dctw.dcwq == '.') || (dctw.dcwq == ',') || (dctw.dcwq == '+') || (dctw.dcwq == '-'))
            {
                dcuk().giyw(dctw.dcws);
                values.Add(ScanInteger());
            }
            else if (dctw.dcwq == ']')
            {
                parameters.Add(values);
                break;
            }
            else
            {
                parameters.Add(values);
                dcuk().giyw(dctw.dcws);
                break;
            }
        }
    }

    /// <summary>
    /// True while dcwe yields a token whose kind is not the default one.
    /// </summary>
    private bool NextLiteralToken()
    {
        dcwe();
        bool result = dctw.dcwp != default(hpp);
        return result;
    }

    /// <summary>
    /// Dispatches on the operator name, then clears both text and operands, so operands never carry
    /// over to the next operator. Operands are fixed-point with 65536 per unit: colors divide by
    /// 65536f, so 32768 gives 0.5; integer parameters divide by 65536 with truncation; coordinates
    /// and widths stay unscaled. Unmatched names add nothing.
    /// </summary>
    private void ExecuteLiteralOperator(StringBuilder text, List<object> parameters)
    {
        if (text.Length == 0)
        {
            text.Length = 0;
            parameters.Clear();
            return;
        }

        string op = text.ToString();
        if (op.Length == 1)
        {
            switch (op[0])
            {
                case 'q':
                    AddCommand(48, new RenderCommand());
                    break;

                case 'Q':
                    AddCommand(49, new RenderCommand());
                    break;

                case 'g':
                case 'G':
                    // Missing operands are filled with 0 at the end, so 'g' with no operand sets
                    // gray 0.
                    PadParameters(parameters, 1);
                    // One of the two letters, decided by the table string, keeps code 52 and the
                    // other adds 256, the same offset ExecuteOperator strips from its own codes.
                    AddCommand(52 + (op == StringTable.gqox(-1695772479) ? 0 : 256),
                        new ColorParameter(cdk.Gray, new[] {(int) parameters[0] / 65536f}));
                    break;

                case 'k':
                case 'K':
                    PadParameters(parameters, 4);
                    AddCommand(53 + (op == StringTable.gqox(-1695776169) ? 0 : 256),
                        new ColorParameter(cdk.Cmyk,
                            new[] {(int) parameters[0] / 65536f, (int) parameters[1] / 65536f, (int) parameters[2] / 65536f, (int) parameters[3] / 65536f}));
                    break;

                case 'm':
                    PadParameters(parameters, 2);
                    // The y coordinate is negated on every path point, so operands 10 20 move to
                    // (10, -20).
                    currentPath.gfzs(new Point((int) parameters[0], -(int) parameters[1]));
                    break;

                case 'l':
                    PadParameters(parameters, 2);
                    currentPath.gfzt(new Point((int) parameters[0], -(int) parameters[1]));
                    break;

                case 'c':
                    PadParameters(parameters, 6);
                    currentPath.gfzu(new Point((int) parameters[0], -(int) parameters[1]),
                        new Point((int) parameters[2], -(int) parameters[3]),
                        new Point((int) parameters[4], -(int) parameters[5]));
                    break;

                case 'h':
                    currentPath.gfzp();
                    break;

                case 'B':
                case 'F':
                case 'S':
                case 'W':
                case 'b':
                case 'f':
                case 's':
                    PaintPath(op);
                    break;

                // Drops the current path without emitting a command.
                case 'n':
                    currentPath = new PathParameter();
                    break;

                case 'w':
                    PadParameters(parameters, 1);
                    AddCommand(57, new FixedValue((int) parameters[0]));
                    break;

                case 'j':
                    PadParameters(parameters, 1);
                    // Integer division truncates: 98304 (1.5 units) gives 1.
                    AddCommand(58, new IntegerParameter((int) parameters[0] / 65536));
                    break;

                case 'M':
                    PadParameters(parameters, 1);
                    AddCommand(59, new FixedValue((int) parameters[0]));
                    break;

                case 'd':
                {
                    PadParameters(parameters, 2);
                    int[] dashes;
                    // A first operand that is not an array, including a padded 0, yields an empty
                    // dash array; the second operand is passed on unscaled.
                    if (parameters[0] is List<int> array)
                    {
                        dashes = array.ToArray();
                    }
                    else
                    {
                        dashes = new int[0];
                    }

                    AddCommand(63, new DashParameter(dashes, (int) parameters[1]));
                    break;
                }
            }
        }
        else if (op.Length == 2)
        {
            if (op == StringTable.gqox(-1695755012))
            {
                PadParameters(parameters, 6);
                // Matrix gets the raw operand values, unlike colors, which are scaled by 65536.
                Matrix matrix = new Matrix((int) parameters[0], (int) parameters[1], (int) parameters[2],
                    (int) parameters[3], (int) parameters[4], (int) parameters[5]);
                AddCommand(50, new TransformParameter(matrix));
            }
            else if (op == StringTable.gqox(-1695913979) || op == StringTable.gqox(-1695913858))
            {
                PadParameters(parameters, 3);
                AddCommand(51 + (op == StringTable.gqox(-1695913979) ? 0 : 256),
                    new ColorParameter(cdk.Rgb,
                        new[] {(int) parameters[0] / 65536f, (int) parameters[1] / 65536f, (int) parameters[2] / 65536f}));
            }
            else if (op == StringTable.gqox(-1696235142))
            {
                PadParameters(parameters, 4);
                // Rectangle from x, y, width, height: with 10 20 30 40 the origin is (10, -20) and
                // the closed path runs (10, -60), (40, -60), (40, -20), (10, -20).
                Point origin = new Point((int) parameters[0], -(int) parameters[1]);
                Size size = new Size((int) parameters[2], (int) parameters[3]);
                currentPath.gfzs(new Point(origin.X, origin.Y - size.Height));
                currentPath.gfzt(new Point(origin.X + size.Width, origin.Y - size.Height));
                currentPath.gfzt(new Point(origin.X + size.Width, origin.Y));
                currentPath.gfzt(origin);
                currentPath.gfzp();
            }
            else if (op == StringTable.gqox(-1695872158) || op == StringTable.gqox(-1695864780) ||
                     op == StringTable.gqox(-1695864787) || op == StringTable.gqox(-1695871902))
            {
                PaintPath(op);
            }
            else if (op == StringTable.gqox(-1696324212))
            {
                PadParameters(parameters, 1);
                AddCommand(60, new IntegerParameter((int) parameters[0] / 65536));
            }
            else if (op == StringTable.gqox(-1694740948))
            {
                PadParameters(parameters, 1);
                AddCommand(61, new IntegerParameter((int) parameters[0] / 65536));
            }
            else if (op == StringTable.gqox(-1694740955))
            {
                PadParameters(parameters, 1);
                AddCommand(62, new IntegerParameter((int) parameters[0] / 65536));
            }
        }

        text.Length = 0;
        parameters.Clear();
    }

    /// <summary>
    /// The path object itself becomes the command value, so a fresh PathParameter is needed
    /// afterwards or later segments would change the emitted command.
    /// </summary>
    private void PaintPath(string op)
    {
        currentPath.gfzo(op);
        AddCommand(54, currentPath);
        currentPath = new PathParameter();
    }

    /// <summary>
    /// Appends zeros until num operands exist; extra operands stay in place and are ignored.
    /// </summary>
    private void PadParameters(List<object> parameters, int num)
    {
        while (parameters.Count < num)
        {
            parameters.Add(0);
        }
    }

    private void AddCommand(int code, ContentWriterBase value)
    {
        CommandParameter parameter = new CommandParameter(code, value);
        if (activeCommand != null)
        {
            activeCommand.ftiv(code, parameter);
        }
        else
        {
            ahtj.ettk.Add(parameter);
        }
    }

    /// <summary>
    /// Reads bounds, an optional page keyword with a number, and a file name, loads the image into
    /// imageCache when NeedsImageLoad asks for it, and records a new reference; the first call gets
    /// id 1.
    /// </summary>
    private void IncludeImage()
    {
        vct bounds = ahwy(false);
        int page = int.MinValue;
        if (ahwe(StringTable.gqox(-1695751543)))
        {
            ahwp();
            page = dcus();
        }

        dmro();
        dcvf(new qur(dmrq(), true));
        qur file = dcve();
        Stream stream;
        if (dcwh(out stream) == false)
        {
            dcuk().gixx(StringTable.gqox(-1694742231), string.Format(StringTable.gqox(-1694740962), dcve().emqj()), true);
        }

        // A file whose emqi() is empty gets the table string prefixed to emqh() for the name used
        // by the loaders; the stream already opened is kept.
        if (file.emqi() == string.Empty)
        {
            file = new qur(StringTable.gqox(-1695823681) + file.emqh(), true);
        }

        // Length is known only for seekable streams; otherwise it stays 0, which skips gizv below.
        long length = 0;
        if (stream.CanSeek)
        {
            length = stream.Length;
        }

        // The key is computed from the stream before loading, so two names whose streams give the
        // same key share one cache entry.
        string key = taw.faqm(stream);
        if (NeedsImageLoad(key, page))
        {
            // gizv is called only when LoadImage reports a new key entry and the length is known.
            if (LoadImage(file, key, ref stream, page) && length > 0)
            {
                dcuk().gizv(length);
            }
        }

        stream.Dispose();
        // Bounds equal to BoundsSize.eynp are stored as 0.
        imageReferences.Add(++imageCount, new plh(page,
            bounds.eynq == BoundsSize.eynp ? 0 : bounds.eynq,
            bounds.eynr == BoundsSize.eynp ? 0 : bounds.eynr,
            bounds.eyns == BoundsSize.eynp ? 0 : bounds.eyns,
            key));
    }

    /// <summary>
    /// Decides whether LoadImage must run, with int.MinValue standing for page 1. No entry for the
    /// key means load; an entry for that page, or a whole-file shape of the default kind, means no
    /// load; a whole-file ImageShape has its page range checked and also means no load. Only a key
    /// with pages but no whole-file entry loads again.
    /// </summary>
    private bool NeedsImageLoad(string key, int num)
    {
        bool result;
        Dictionary<int, ShapeDefinitions> pages;
        if (imageCache.TryGetValue(key, out pages) == false)
        {
            result = true;
        }
        else if (pages.ContainsKey(num == int.MinValue ? 1 : num))
        {
            result = false;
        }
        else
        {
            ShapeDefinitions shape;
            if (pages.TryGetValue(int.MinValue, out shape) == false)
            {
                result = true;
            }
            else if (shape.bwuz() == default(ShapeDefinitions.ShapeKind))
            {
                result = false;
            }
            else
            {
                ImageShape image = (ImageShape) shape;
                int pageNumber = num == int.MinValue ? 1 : num;
                // Pages count from 1: with 3 pages, 0 and 4 are reported and 1 to 3 pass.
                if (pageNumber < 1 || pageNumber > image.cwra().Count)
                {
                    dcuk().gixx(null, string.Format(StringTable.gqox(-1694740865),
                        image.__ne2b79604ae53b114cf4d3904(), image.cwra().Count), true);
                }

                result = false;
            }
        }

        return result;
    }

    /// <summary>
    /// Tries loaders in order, rewinding the stream between attempts: Image.FromStream, then bas,
    /// then qkb with the dcuj().aipv() decoder when there is one, then qkb with fallbackDecoder.
    /// Returns true when a new key entry is created; a page added to an existing key returns false,
    /// as does an urg failure.
    /// </summary>
    private bool LoadImage(qur file, string key, ref Stream stream, int num)
    {
        try
        {
            using (Image image = Image.FromStream(stream))
            {
                CacheImage(key, new bvx(file.emqh(), image, stream));
                return true;
            }
        }
        catch (ArgumentException)
        {
            // Image.FromStream throws ArgumentException when it cannot read the data as an image;
            // that case moves on to the next loader.
            RewindStream(ref stream);
        }

        try
        {
            int page = num == int.MinValue ? 1 : num;
            ImageShape shape = new bas(file.emqh(), key, stream, page);
            if (shape.cwqx())
            {
                CacheImage(key, shape);
                return true;
            }

            RewindStream(ref stream);
            shape = null;
            bool loaded = false;
            if (dcuj().aipv() != null)
            {
                qkb custom = new qkb(file.emqh(), key, stream, dcuj().aipv(), page);
                shape = custom;
                loaded = custom.cwqx();
            }

            // Shapes from the aipv decoder are stored per page, creating the key's dictionary on
            // first use; pages.Add throws ArgumentException if that page is already present.
            if (loaded)
            {
                bool created = false;
                Dictionary<int, ShapeDefinitions> pages;
                if (!imageCache.TryGetValue(key, out pages))
                {
                    pages = new Dictionary<int, ShapeDefinitions>();
                    imageCache.Add(key, pages);
                    created = true;
                }

                pages.Add(page, shape);
                return created;
            }

            // The stream is rewound only if the aipv decoder was tried and consumed it.
            if (shape != null)
            {
                RewindStream(ref stream);
            }

            shape = new qkb(file.emqh(), key, stream, fallbackDecoder, page);
            // The failure message is formatted with the file extension, dot removed and
            // uppercased; a name x.dat gives DAT.
            if (shape.cwqx() == false)
            {
                dcuk().gixx(string.Format(StringTable.gqox(-1694740921), file.emqj()),
                    string.Format(StringTable.gqox(-1694740554), Path.GetExtension(file.emqj()).TrimStart('.').ToUpperInvariant()),
                    true);
            }

            CacheImage(key, shape);
            return true;
        }
        catch (urg error)
        {
            dcuk().gixx(null, string.Format(StringTable.gqox(-1694740865), error.aqrq(), error.fksk()), true);
            return false;
        }
    }

    /// <summary>
    /// Stores the shape in the whole-file slot under int.MinValue; Dictionary.Add throws
    /// ArgumentException if the key is already cached.
    /// </summary>
    private void CacheImage(string key, ShapeDefinitions image)
    {
        Dictionary<int, ShapeDefinitions> pages = new Dictionary<int, ShapeDefinitions>();
        pages.Add(int.MinValue, image);
        imageCache.Add(key, pages);
    }

    /// <summary>
    /// Seekable streams go back to position 0; others are disposed and reopened through dcwh, and
    /// the ref parameter hands the new stream to the caller.
    /// </summary>
    private void RewindStream(ref Stream stream)
    {
        if (stream.CanSeek)
        {
            stream.Seek(0, SeekOrigin.Begin);
            return;
        }

        stream.Dispose();
        if (dcwh(out stream) == false)
        {
            dcuk().gixx(StringTable.gqox(-1694742231), string.Format(StringTable.gqox(-1694740962), dcve().emqj()), true);
        }
    }

    /// <summary>
    /// Reads one integer after ahwc, then discards tokens with dcvy until one has dcws below 768
    /// and a kind of 2 or more.
    /// </summary>
    private int ScanIntegerArgument()
    {
        ahwc();
        int value = ScanInteger();
        while (true)
        {
            dcvy();
            if (dctw.dcws < 768 && (int) dctw.dcwp >= 2)
            {
                break;
            }
        }

        return value;
    }

    private int ScanInteger()
    {
        // The table string is passed to ahwt, and the value is then read back with dcus.
        ahwt(false, false, false, StringTable.gqox(-1695774832));
        int value = dcus();
        return value;
    }

    /// <summary>
    /// Reads values until the stop test of ScanIntegerArgument succeeds, pushing back each token
    /// that fails it. Each value must lie in 0..65536 and is scaled to 0..1; out-of-range values
    /// are reported and replaced by 0. The count picks the space: 0 gives gray with no components,
    /// 1 or 2 gray from the first, 3 RGB, 4 or more CMYK from the first four. Values 65536 32768 0
    /// give RGB (1, 0.5, 0).
    /// </summary>
    private ColorParameter ScanColor(RenderGroup group)
    {
        List<float> values = new List<float>();
        ahwc();
        while (true)
        {
            ahwt(false, false, false, StringTable.gqox(-1695774832));
            if (dcus() < 0 || dcus() > 65536)
            {
                dcuk().gixl(StringTable.gqox(-1694740587));
                dcuk().gixm(StringTable.gqox(-1694740516), true).gixm(StringTable.gqox(-1694747789), false);
                dcuk().gixr(dcus());
                dcut(0);
            }

            values.Add(dcus() / 65536f);
            dcvy();
            if (dctw.dcws < 768 && (int) dctw.dcwp >= 2)
            {
                break;
            }

            dcuk().giyw(dctw.dcws);
        }

        ColorParameter color;
        switch (values.Count)
        {
            case 0:
                color = new ColorParameter(cdk.Gray, (float[]) null);
                break;
            case 1:
            case 2:
                color = new ColorParameter(cdk.Gray, values.GetRange(0, 1).ToArray());
                break;
            case 3:
                color = new ColorParameter(cdk.Rgb, values.ToArray());
                break;
            default:
                color = new ColorParameter(cdk.Cmyk, values.GetRange(0, 4).ToArray());
                break;
        }

        return color;
    }

    /// <summary>
    /// Reads one width, reporting a negative value and replacing it by 0, stores it unscaled, then
    /// skips tokens until the same stop test as ScanIntegerArgument.
    /// </summary>
    private void ScanBorder(RenderGroup group)
    {
        ahwc();
        ahwt(false, false, false, StringTable.gqox(-1695774832));
        if (dcus() < 0)
        {
            dcuk().gixl(StringTable.gqox(-1694740691));
            dcuk().gixm(StringTable.gqox(-1694740615), true).gixm(StringTable.gqox(-1694747789), false);
            dcuk().gixr(dcus());
            dcut(0);
        }

        group.cyta(new FixedValue(dcus()));
        while (true)
        {
            dcvy();
            if (dctw.dcws < 768 && (int) dctw.dcwp >= 2)
            {
                break;
            }
        }
    }

    /// <summary>
    /// One of two keywords picks iia or aagb for the text read by dmro; with neither, gixx is
    /// called with its last argument true and no action is set.
    /// </summary>
    private void ScanAction(RenderGroup group)
    {
        if (ahwe(StringTable.gqox(-1696515821)))
        {
            dmro();
            group.cytc(new iia(dmrq()));
        }
        else if (ahwe(StringTable.gqox(-1696023879)))
        {
            dmro();
            group.cytc(new aagb(dmrq()));
        }
        else
        {
            dcuk().gixx(StringTable.gqox(-1694742231), StringTable.gqox(-1694740664), true);
        }
    }

    /// <summary>
    /// Its keyword must come before the text; otherwise gixx is called and null is returned, which
    /// ExecuteOperator still adds as the command value.
    /// </summary>
    private TextRun2 ScanText()
    {
        TextRun2 result;
        if (ahwe(StringTable.gqox(-1695761600)))
        {
            dmro();
            result = new TextRun2(dmrq());
        }
        else
        {
            dcuk().gixx(StringTable.gqox(-1694742231), StringTable.gqox(-1694741326), true);
            result = null;
        }

        return result;
    }

    /// <summary>
    /// A dcus() value of 18 is returned as 18 without consulting the base.
    /// </summary>
    protected override byte ReadByteValue()
    {
        byte result = dcus() == 18 ? (byte) 18 : base.ReadByteValue();
        return result;
    }

    /// <summary>
    /// Levels below 18 use the base. Otherwise ahtm is captured as text with ginx set to NewString
    /// and split by htn.chog. The first part is written between two fstt calls, with ginx one step
    /// lower when it was TermAndLog. A second part, when present, is written with ginx capped at
    /// TermOnly, and ginx ends at the value it had on entry.
    /// </summary>
    protected override void WriteOperandText(int level)
    {
        if (level < 18)
        {
            base.WriteOperandText(level);
            return;
        }

        dsu savedSelector = dcuk().ginx;
        dcuk().ginx = dsu.NewString;
        // The buffer is emptied first so the captured text holds only ahtm.
        dcuk().gipg().fstu().Length = 0;
        dcuk().gipg().fsve(ahtm);
        string text = dcuk().gipg().fstu().ToString();
        dcuk().ginx = savedSelector;
        string[] parts = new htn(dcuj()).chog(text);
        if (dcuk().ginx == dsu.TermAndLog)
        {
            dcuk().ginx--;
        }

        dcuk().gipg().fstt();
        dcuk().gipg().fsve(acf.ahxa(parts[0]));
        dcuk().gipg().fstt();
        if (parts.Length > 1 && parts[1] != null)
        {
            if (savedSelector > dsu.TermOnly)
            {
                dcuk().ginx = dsu.TermOnly;
            }

            dcuk().gipg().fsve(acf.ahxa(parts[1]));
        }

        dcuk().ginx = savedSelector;
    }

    /// <summary>
    /// Nodes of kind PdfLiteral are cast to CommandParameter and passed to ahur().ProcessCommand
    /// when ahur() is set, and dropped otherwise; other kinds go to the base.
    /// </summary>
    internal override void HandleCommand(fhv node, bool flag)
    {
        if (node.buim() == tzy.PdfLiteral)
        {
            if (ahur() != null)
            {
                ahur().ProcessCommand((CommandParameter) node);
            }

            return;
        }

        base.HandleCommand(node, flag);
    }

    /// <summary>
    /// The clone is built through a public constructor, so it first runs Initialize with its own
    /// clock seed; its generator and seed are then replaced by this parser's, and the fssz() value
    /// and dcuf() are copied over.
    /// </summary>
    protected override acf CloneParser()
    {
        ContentStreamParser clone = new ContentStreamParser(ahuu(), ahut(), dcuj());
        clone.randomGenerator = randomGenerator;
        clone.randomSeed = randomSeed;
        clone.dcuk().gipg().fsta(dcuk().gipg().fssz());
        clone.__ne9a3ac69fb62715f3db5a1fb(dcuf());
        return clone;
    }
}
