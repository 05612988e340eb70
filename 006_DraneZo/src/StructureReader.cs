/// <summary>
/// Turns a token stream into configuration objects. ParseAmount and ParseIdentity check the first
/// token, store the reader in a field, and fill a new target through ReadEntries. ReadEntries
/// dispatches key tokens to ReadValues, ReadState or ReadNested and passes the rest to ejnv. The
/// three sources are given default types on first use unless set earlier. The key dictionaries are
/// built once into static CharMapTables fields.
/// </summary>
internal sealed class StructureReader
{
    private IRecordReader valueSource;

    private TokenReader3 reader;

    private eer stateSource;

    private IRuleResolver errorSource;

    public IRecordReader GetValueSource()
    {
        // Creates an ElementReader on first use, and setting null makes the next call create a new
        // one. The other two getters work the same way.
        if (valueSource == null)
        {
            valueSource = new ElementReader();
        }

        return valueSource;
    }

    public void SetValueSource(IRecordReader value)
    {
        valueSource = value;
    }

    public eer GetStateSource()
    {
        if (stateSource == null)
        {
            stateSource = new ConfigReader();
        }

        return stateSource;
    }

    public void SetStateSource(eer value)
    {
        stateSource = value;
    }

    public IRuleResolver GetErrorSource()
    {
        if (errorSource == null)
        {
            errorSource = new ElementParser();
        }

        return errorSource;
    }

    public void SetErrorSource(IRuleResolver value)
    {
        errorSource = value;
    }

    /// <summary>
    /// Returns null, leaving the reader field unchanged, when the first token does not match the
    /// expected lookup string.
    /// </summary>
    internal amq ParseAmount(TokenReader3 tokenReader)
    {
        if (tokenReader.ejok() != StringTable5.Lookup(-844397355))
        {
            return null;
        }

        // The field must be set before ReadEntries, because every read helper uses it rather than
        // a parameter.
        reader = tokenReader;
        amq result = new amq();
        ReadEntries(result);
        return result;
    }

    internal PluginHost ParseIdentity(TokenReader3 tokenReader)
    {
        if (tokenReader.ejok() != StringTable5.Lookup(-844397342))
        {
            return null;
        }

        reader = tokenReader;
        PluginHost result = new PluginHost();
        ReadEntries(result);
        return result;
    }

    private void ReadEntries(ConfigurableBase2 target)
    {
        // The token read right after the header is passed to ejnt on every pass, and the loop runs
        // while ejnt returns true.
        string text2 = reader.ejok();
        while (reader.ejnt(text2))
        {
            string text = reader.ejok();
            if (text != null)
            {
                // Built on first use and cached in a static field, so the nine keys are set up
                // once and shared by all readers.
                if (CharMapTables.CharMapTable12 == null)
                {
                    System.Collections.Generic.Dictionary<string, int> dictionary = new System.Collections.Generic.Dictionary<string, int>(9);
                    dictionary.Add(StringTable5.Lookup(-844397322), 0);
                    dictionary.Add(StringTable5.Lookup(-844397320), 1);
                    dictionary.Add(StringTable5.Lookup(-844397425), 2);
                    dictionary.Add(StringTable5.Lookup(-844397342), 3);
                    dictionary.Add(StringTable5.Lookup(-845107444), 4);
                    dictionary.Add(StringTable5.Lookup(-844397416), 5);
                    dictionary.Add(StringTable5.Lookup(-844397387), 6);
                    dictionary.Add(StringTable5.Lookup(-845107411), 7);
                    dictionary.Add(StringTable5.Lookup(-844397421), 8);
                    CharMapTables.CharMapTable12 = dictionary;
                }

                int value2;
                if (CharMapTables.CharMapTable12.TryGetValue(text, out value2))
                {
                    // Each continue goes back to the loop test, so the ejnv below runs only for
                    // null tokens or keys not in the table. Keys 4 to 8 reach ejnv explicitly
                    // instead.
                    switch (value2)
                    {
                        case 0:
                            ReadValues(target);
                            continue;
                        case 1:
                            ReadState(target);
                            continue;
                        case 2:
                            ReadState(target);
                            continue;
                        case 3:
                            // This key is the same lookup string that ParseIdentity expects, so
                            // identities can nest through recursion on the shared reader.
                            ReadNested(target);
                            continue;
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                            reader.ejnv();
                            continue;
                    }
                }
            }

            reader.ejnv();
        }
    }

    private void ReadNested(ConfigurableBase2 target)
    {
        PluginHost nested = new PluginHost();
        ReadEntries(nested);
        target.bieg(nested);
    }

    private void ReadState(ConfigurableBase2 target)
    {
        // Keys 1 and 2 both come here. The state source reads from the shared reader, and bieg
        // attaches the result to the target.
        ScopedInterceptor obj = GetStateSource().__n64987c8181b4f8f9fea8e51c(reader);
        target.bieg(obj);
    }

    private void ReadValues(ConfigurableBase2 target)
    {
        // Loops while ejnt accepts the same lookup string that chose this method in ReadEntries.
        while (reader.ejnt(StringTable5.Lookup(-844397322)))
        {
            string key = reader.ejok();
            if (key != null)
            {
                if (CharMapTables.CharMapTable13 == null)
                {
                    System.Collections.Generic.Dictionary<string, int> dictionary = new System.Collections.Generic.Dictionary<string, int>(11);
                    dictionary.Add(StringTable5.Lookup(-845109195), 0);
                    dictionary.Add(StringTable5.Lookup(-845109004), 1);
                    dictionary.Add(StringTable5.Lookup(-844396971), 2);
                    dictionary.Add(StringTable5.Lookup(-844396954), 3);
                    dictionary.Add(StringTable5.Lookup(-844396952), 4);
                    dictionary.Add(StringTable5.Lookup(-844396933), 5);
                    dictionary.Add(StringTable5.Lookup(-844397044), 6);
                    dictionary.Add(StringTable5.Lookup(-844398330), 7);
                    dictionary.Add(StringTable5.Lookup(-844398314), 8);
                    dictionary.Add(StringTable5.Lookup(-845107444), 9);
                    dictionary.Add(StringTable5.Lookup(-844398298), 10);
                    CharMapTables.CharMapTable13 = dictionary;
                }

                int value3;
                if (CharMapTables.CharMapTable13.TryGetValue(key, out value3))
                {
                    // As in ReadEntries, continue skips the ejnv below. Key 0 adds a resolved rule
                    // through bief, keys 1 to 6 each pass a brush from the value source to
                    // SetContainer, and keys 7 to 10 are skipped.
                    switch (value3)
                    {
                        case 0:
                            target.bief(GetErrorSource().Resolve(reader));
                            continue;
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                            target.SetContainer(GetValueSource().ReadBrush(reader));
                            continue;
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                            reader.ejnv();
                            continue;
                    }
                }
            }

            reader.ejnv();
        }
    }
}
