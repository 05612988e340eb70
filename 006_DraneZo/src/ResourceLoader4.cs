/*
 * Loads rule sets from resources embedded in the assembly that defines DraneZo.Document, and
 * caches them in the shared registry by name. A rule set whose CreateBuilder() is 0 is parsed by
 * ToUnicodeMapLoader; any other is parsed by CmapTableReader. The class can also serialize a rule
 * set through one CMapWriter, copy parser entries from one rule set to another, and check whether
 * a resource is present.
 */
using System;
using System.IO;
using System.Reflection;

internal sealed class ResourceLoader4 : NameIndex, IStreamWriter2, IDataSerializer
{
    private readonly CMapWriter writer;

    public ResourceLoader4()
    {
        this.writer = new CMapWriter();
    }

    /// <summary>
    /// Parses the stream into the given rule set using the reader that matches its kind.
    /// </summary>
    public void __n4deed728285d7e8fddd012cd(RuleSetBase image, Stream outStream)
    {
        RuleSetBase rawImage = image;
        var imageScanner = CreateReader(rawImage);
        imageScanner.Parse(outStream);
    }

    public void __n4deed728285d7e8fddd012cd(RuleSetBase rawImg, string fileName)
    {
        using (Stream bitmapFileStream = __nc7223cf15a2e03c6edbd2c2d(fileName))
        {
            // The resource lookup returns null for a missing name, and the using block accepts
            // that, so this check is what reports the absence.
            if (bitmapFileStream == null)
                throw new ArgumentException(string.Format("Image \"{0}\" not found", fileName));

            var imageScanner = CreateReader(rawImg);
            imageScanner.Parse(bitmapFileStream);
        }
    }

    public byte[] Serialize(RuleSetBase cachedImage)
    { return writer.Serialize(cachedImage, cachedImage.GetDescription(), cachedImage.GetIsActive(), cachedImage.GetSource()); }

    /// <summary>
    /// Opens the resource and disposes it right away, only to check that it exists.
    /// </summary>
    public bool Exists(string fileName)
    {
        using (Stream bitmapFileStream = __nc7223cf15a2e03c6edbd2c2d(fileName))
            return (bitmapFileStream != null);
    }

    /// <summary>
    /// Registers each source key in the destination, taking the value from the source parser.
    /// Index-map parsers are walked through indexById, and all others through CodeToUnits.
    /// </summary>
    public void CopyEntries(RuleSetBase src, RuleSetBase dst)
    {
        IObjectIdPool srcPal = src.BuildParser();
        if (srcPal is IUintIndexMap)
        {
            var srcIndexedPalette = (ReferenceIndex)srcPal;
            uint itemIndex = 0;
            foreach (uint ii in srcIndexedPalette.indexById.Keys)
            {
                itemIndex = ii;
                dst.BuildParser().Register(itemIndex, srcPal.__n04f178638bdab36ebcb2aa58(itemIndex));
            }
        }
        else
        {
            var srcColorPalette = (CodeMap2)srcPal;
            foreach (var ii in srcColorPalette.CodeToUnits.Keys)
                dst.BuildParser().Register(ii, srcPal.__n04f178638bdab36ebcb2aa58(ii));
        }
    }

    public void ResetAndLoad(RuleSetBase rawImage, Stream outStream)
    {
        // Clearing first leaves the rule set with only what this stream supplies.
        rawImage.BuildParser().Clear();
        __n4deed728285d7e8fddd012cd(rawImage, outStream);
    }

    public RuleSetBase __nc7223cf15a2e03c6edbd2c2d(string sourceName, RuleSetBase.Builder2 type)
    {
        RuleSetBase result;
        // A cached entry under the same name is returned before any resource is opened.
        if (ResourceRegistry.GetShared().GetPredefinedCMaps().__nc7632b049fb7ba6c806e6306(sourceName, out result))
            return result;

        string alterName = sourceName.ToLower();
        // Names beginning with "nozzle" in any case are built directly. The flag records whether
        // the last character is 'h': "Nozzle-H" gives true.
        if (alterName.IndexOf("nozzle") == 0)
        {
            result = new dqc(alterName[alterName.Length - 1] == 'h');
        }
        else
        {
            using (Stream bitmapFileStream = __nc7223cf15a2e03c6edbd2c2d(sourceName))
            {
                if (bitmapFileStream == null)
                    throw new ArgumentException(string.Format("Image \"{0}\" not found", sourceName));

                result = CMapFactory.Create(type, bitmapFileStream);
            }
        }

        // Cached under the name as passed rather than in lower case, so a differently cased name
        // misses the cache and loads again.
        ResourceRegistry.GetShared().GetPredefinedCMaps().__nf1cc5f0375f120d584a2227d(sourceName, result);
        return result;
    }

    public Stream __nc7223cf15a2e03c6edbd2c2d(string imageName)
    {
        Assembly myAssembly = IntrospectionExtensions.GetTypeInfo(typeof(DraneZo.Document)).Assembly;
        // Resource names take a fixed prefix: "Foo" is opened as "DraneZo.EmbeddedResources.Foo".
        Stream rstream = Environment2.OpenResource(string.Format("DraneZo.EmbeddedResources.{0}", imageName),
                                    "DraneZo", myAssembly);
        return rstream;
    }

    private KeyMatcher CreateKeyMatcher(RuleSetBase rawImg)
    {
        // Uses the same kind test as CreateReader: kind 0 checks keys in a FontBase index map, and
        // any other kind checks keys in a ChartHost code map.
        if (rawImg.CreateBuilder() == 0)
            return new AablKeyMatcher(rawImg as FontBase);

        return new PcgKeyMatcher(rawImg as ChartHost);
    }

    private RtfParserBase CreateReader(RuleSetBase rawImg)
    {
        if (rawImg.CreateBuilder() == 0)
            return new ToUnicodeMapLoader(rawImg);

        return new CmapTableReader(rawImg);
    }

    private sealed class PcgKeyMatcher : KeyMatcher
    {
        private readonly ChartHost chart;

        public PcgKeyMatcher(ChartHost bitmap)
        {
            chart = bitmap;
        }

        /// <summary>
        /// Looks up the key in the chart parser's CodeToUnits map.
        /// </summary>
        public override bool ContainsKey(uint index) => (chart.BuildParser() as CodeMap2).CodeToUnits.ContainsKey(index);
    }

    private sealed class AablKeyMatcher : KeyMatcher
    {
        private readonly FontBase font;

        public AablKeyMatcher(FontBase bitmap)
        {
            font = bitmap;
        }

        /// <summary>
        /// Looks up the key in the font parser's indexById map.
        /// </summary>
        public override bool ContainsKey(uint index) => (font.BuildParser() as ReferenceIndex).indexById.ContainsKey(index);
    }

    private abstract class KeyMatcher
    {
        public abstract bool ContainsKey(uint index);
    }
}
