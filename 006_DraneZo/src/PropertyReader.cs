/*
 * Reads a run of named attributes from a TokenReader3 and hands each one to the parser that
 * understands it, storing the result on the target object. Both read methods loop while ejnt
 * accepts a looked-up token and take a name from ejok. They map it through a string-to-index table
 * built once and cached in CharMapTables, then switch on the index. Known names go either to one
 * of four lazily created parsers or to ejnv; unknown or null names also go to ejnv. Each parser
 * can be replaced through its setter.
 */
using System.Collections.Generic;

internal sealed class PropertyReader
{
    /// <summary>
    /// Parser instances are created on first use by their getters, so a null here means the default
    /// has not been built yet or was cleared by a setter.
    /// </summary>
    private IRecordReader secondaryFactory;
    private IFactoryProvider primaryFactory;
    private IElementFactory colorFactory;
    private IRuleResolver lengthFactory;

    public void ReadBlockAttributes(TokenReader3 a, ConfigurableBase2 b)
    {
        string text = null;
        // Each pass handles exactly one attribute: a matched case calls continue, which skips the
        // trailing ejnv, so only unmatched names reach it.
        while (a.ejnt(StringTable5.Lookup(-844397322)))
        {
            string text2 = a.ejok();
            text = text2;
            if (text2 != null)
            {
                // The table is built only while CharMapTables.CharMapTable14 is still null, and
                // every later call reuses it; its indices must stay in step with the case labels
                // below.
                Dictionary<string, int> obj = CharMapTables.CharMapTable14;
                if (obj == null)
                {
                    obj = new Dictionary<string, int>(11)
                    {
                        {
                            StringTable5.Lookup(-845109195), 0
                        },
                        {
                            StringTable5.Lookup(-845109004), 1
                        },
                        {
                            StringTable5.Lookup(-844396971), 2
                        },
                        {
                            StringTable5.Lookup(-844396954), 3
                        },
                        {
                            StringTable5.Lookup(-844396952), 4
                        },
                        {
                            StringTable5.Lookup(-844396933), 5
                        },
                        {
                            StringTable5.Lookup(-844397044), 6
                        },
                        {
                            StringTable5.Lookup(-844398330), 7
                        },
                        {
                            StringTable5.Lookup(-844398314), 8
                        },
                        {
                            StringTable5.Lookup(-845107444), 9
                        },
                        {
                            StringTable5.Lookup(-844398298), 10
                        }
                    };
                    CharMapTables.CharMapTable14 = obj;
                }

                int index;
                if (CharMapTables.CharMapTable14.TryGetValue(text, out index))
                {
                    switch (index)
                    {
                    case 0:
                        // Index 0 is the only entry sent to the length parser's Resolve, and its
                        // result goes to bief.
                        b.bief(GetLengthFactory().Resolve(a));
                        continue;
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                        b.SetContainer(GetSecondaryFactory().ReadBrush(a));
                        continue;
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                        // Names with indices 7 to 10 are recognised but handled the same as
                        // unknown names.
                        a.ejnv();
                        continue;
                    }
                }
            }

            a.ejnv();
        }
    }

    public void ReadInlineAttributes(TokenReader3 a, ElementBase3 b)
    {
        string text = null;
        // Same loop shape as ReadBlockAttributes, but with its own token, its own 15-entry table
        // and a target of type ElementBase3.
        while (a.ejnt(StringTable5.Lookup(-845109115)))
        {
            string value = a.ejok();
            text = value;
            if (value != null)
            {
                Dictionary<string, int> obj = CharMapTables.CharMapTable15;
                if (obj == null)
                {
                    // Several keys here also appear in CharMapTable14 at different indices; for
                    // example, the key at index 1 here is index 0 there. Both tables route that
                    // key to the length parser, here through ResolveAll.
                    obj = new Dictionary<string, int>(15)
                    {
                        {
                            StringTable5.Lookup(-844398455), 0
                        },
                        {
                            StringTable5.Lookup(-845109195), 1
                        },
                        {
                            StringTable5.Lookup(-845109190), 2
                        },
                        {
                            StringTable5.Lookup(-845109004), 3
                        },
                        {
                            StringTable5.Lookup(-844396971), 4
                        },
                        {
                            StringTable5.Lookup(-844396954), 5
                        },
                        {
                            StringTable5.Lookup(-844396952), 6
                        },
                        {
                            StringTable5.Lookup(-844396933), 7
                        },
                        {
                            StringTable5.Lookup(-844397044), 8
                        },
                        {
                            StringTable5.Lookup(-844686984), 9
                        },
                        {
                            StringTable5.Lookup(-844398330), 10
                        },
                        {
                            StringTable5.Lookup(-844398314), 11
                        },
                        {
                            StringTable5.Lookup(-845107444), 12
                        },
                        {
                            StringTable5.Lookup(-844398298), 13
                        },
                        {
                            StringTable5.Lookup(-844398296), 14
                        }
                    };
                    CharMapTables.CharMapTable15 = obj;
                }

                int index;
                if (CharMapTables.CharMapTable15.TryGetValue(text, out index))
                {
                    switch (index)
                    {
                    // Indices 0 and 2 share the primary parser's ResolveIdentity, whose result
                    // becomes the page style.
                    case 0:
                    case 2:
                        b.SetPageStyle(GetPrimaryFactory().ResolveIdentity(a));
                        continue;
                    case 1:
                        b.SetRenderState(GetLengthFactory().ResolveAll(a));
                        continue;
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                        b.SetContainer(GetSecondaryFactory().ReadBrush(a));
                        continue;
                    case 9:
                        // Index 9 is the only case that uses GetColorFactory.
                        b.SetMetricsProvider(GetColorFactory().CreateElement(a));
                        continue;
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                        a.ejnv();
                        continue;
                    }
                }
            }

            a.ejnv();
        }
    }

    /// <summary>
    /// Returns the cached parser or, when none is set, creates a StyleSheetParser and keeps it for
    /// later calls.
    /// </summary>
    internal IFactoryProvider GetPrimaryFactory()
    {
        if (primaryFactory == null)
        {
            primaryFactory = new StyleSheetParser();
        }

        return primaryFactory;
    }

    /// <summary>
    /// Passing null makes the next GetPrimaryFactory call create a fresh StyleSheetParser.
    /// </summary>
    internal void SetPrimaryFactory(IFactoryProvider a)
    {
        primaryFactory = a;
    }

    /// <summary>
    /// Lazily creates an ElementReader; GetLengthFactory (ElementParser) and GetColorFactory
    /// (DocumentParser) follow the same pattern.
    /// </summary>
    public IRecordReader GetSecondaryFactory()
    {
        if (secondaryFactory == null)
        {
            secondaryFactory = new ElementReader();
        }

        return secondaryFactory;
    }

    public void SetSecondaryFactory(IRecordReader a)
    {
        secondaryFactory = a;
    }

    public IRuleResolver GetLengthFactory()
    {
        if (lengthFactory == null)
        {
            lengthFactory = new ElementParser();
        }

        return lengthFactory;
    }

    public void SetLengthFactory(IRuleResolver a)
    {
        lengthFactory = a;
    }

    public IElementFactory GetColorFactory()
    {
        if (colorFactory == null)
        {
            colorFactory = new DocumentParser();
        }

        return colorFactory;
    }

    public void SetColorFactory(IElementFactory a)
    {
        colorFactory = a;
    }
}
