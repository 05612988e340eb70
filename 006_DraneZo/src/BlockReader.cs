/*
 * Builds a BlockResult from a token stream by checking the current element name and, for either of
 * two recognized names, walking that section and sending child elements to the readers for values,
 * definitions and properties, which all add to the shared result. For the second name, a reference
 * attribute is first recorded on the result and its resolved content is read as a temporary
 * stream; the outer section is read only if that load succeeds. The stream and result fields are
 * replaced on each call to the entry method.
 */
using System.Collections.Generic;

/// <summary>
/// Reads blocks of values, properties and definitions from a token stream.
/// </summary>
internal sealed class BlockReader : ReaderBase
{
    /// <summary>
    /// Result being filled; the entry method replaces it on every call, so earlier results are not
    /// touched after they are returned.
    /// </summary>
    private BlockResult result;

    /// <summary>
    /// Stream the section readers pull from; LoadReference points it at the resolved content for a
    /// while and then restores it.
    /// </summary>
    private TokenStream stream;

    /// <summary>
    /// Turns a reference string into content text; it can be replaced through SetResolver.
    /// </summary>
    private IStringTransformer resolver = new DefaultResolver();

    public BlockReader()
    {
    }

    public BlockResult __n3aea80c91c8b0d71bcce0c95(TokenStream source)
    {
        stream = source;
        result = new BlockResult();
        string name = source.bfdb();
        if (name == StringTable.bjbg(391852202))
        {
            ReadSection(StringTable.bjbg(391852202));
        }
        else if (name == StringTable.bjbg(391160442))
        {
            // A missing reference attribute yields the empty string, which is still recorded and
            // passed to LoadReference.
            string reference = source.bfco(StringTable.bjbg(391159024), string.Empty);
            result.cfwz(reference);
            if (LoadReference(reference))
            {
                ReadSection(StringTable.bjbg(391160442));
            }
        }
        else
        {
            // Any other element name goes to bfcm, and the returned result stays empty.
            stream.bfcm();
        }
        return result;
    }

    private bool LoadReference(string reference)
    {
        // The outer stream is saved so that the finally block restores it even if reading the
        // referenced content throws, and the outer section can then be read from where it stopped.
        TokenStream saved = stream;
        try
        {
            string content = resolver.Transform(reference);
            // When the cfkk check fails, false is returned and the caller skips the outer section.
            if (!BinaryHelpers.cfkk(content))
            {
                return false;
            }
            if (reference == StringTable.bjbg(391278498))
            {
                // For this one reference, five characters are cut from each end before the content
                // is wrapped in fixed table strings. For example, 20 characters keep those at
                // indexes 5 to 14; content shorter than 10 characters makes Substring throw.
                content = StringTable.bjbg(391852197) + content.Substring(5, content.Length - 10) + StringTable.bjbg(391852214);
                reference = StringTable.bjbg(391852227);
            }
            // The temporary stream starts with an empty dictionary of its own.
            stream = new TokenStream(content, new Dictionary<string, string>());
            ReadSection(reference);
            return true;
        }
        finally
        {
            stream = saved;
        }
    }

    private void ReadSection(string tag)
    {
        // Child elements are read while bfck(tag) returns true, and any name that is not
        // recognized is handed to bfcm.
        while (stream.bfck(tag))
        {
            string name = stream.bfdb();
            if (name == StringTable.bjbg(391852255))
            {
                ReadValues();
            }
            else if (name == StringTable.bjbg(391160591))
            {
                ReadDefinitions();
            }
            else if (name == StringTable.bjbg(391852265))
            {
                ReadProperties();
            }
            else
            {
                stream.bfcm();
            }
        }
    }

    private void ReadProperties()
    {
        while (stream.bfck(StringTable.bjbg(391852265)))
        {
            if (stream.bfdb() == StringTable.bjbg(391585121))
            {
                ReadEntry(false);
            }
            else
            {
                stream.bfcm();
            }
        }
    }

    private void ReadEntry(bool isDefinition)
    {
        // Both attributes default to empty, and the entry is dropped if either one is empty.
        // Definitions go to ewyt and properties go to ewyu on the same cfwx object.
        string name = stream.bfco(StringTable.bjbg(391521014), string.Empty);
        string value = stream.bfco(StringTable.bjbg(391853826), string.Empty);
        if (value.Length == 0 || name.Length == 0)
        {
            return;
        }
        if (isDefinition)
        {
            result.cfwx().ewyt(name, value);
            return;
        }
        result.cfwx().ewyu(name, value);
    }

    private void ReadDefinitions()
    {
        while (stream.bfck(StringTable.bjbg(391160591)))
        {
            if (stream.bfdb() == StringTable.bjbg(391585121))
            {
                ReadEntry(true);
            }
            else
            {
                stream.bfcm();
            }
        }
    }

    private void ReadValues()
    {
        // One ValueReader2 is reused for every item in the section, and each item it reads is
        // appended to the result.
        ValueReader2 reader = new ValueReader2();
        while (stream.bfck(StringTable.bjbg(391852255)))
        {
            if (stream.bfdb() == StringTable.bjbg(391276877))
            {
                ValueItem item = reader.ehti(stream);
                result.cfws(item);
            }
            else
            {
                stream.bfcm();
            }
        }
    }

    public IStringTransformer GetResolver()
    {
        return resolver;
    }

    public void SetResolver(IStringTransformer value)
    {
        resolver = value;
    }
}
