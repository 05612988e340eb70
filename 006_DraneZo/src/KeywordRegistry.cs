                /// <summary>
                /// Holds two fixed word sets, filled once from the string table, and answers
                /// whether a given word belongs to the reserved set or the alternate set. A single
                /// shared instance is created when the type is first used and returned by
                /// GetInstance. The constructor is also public, and every instance it builds fills
                /// its own copy of both sets. Only the keys of the maps matter: each word is stored
                /// with a null value, and the lookups test key presence only.
                /// </summary>
                internal sealed class KeywordRegistry
                {
                    private static KeywordRegistry _instance;
                    private ResourceMap<string, string> _reserved;
                    private ResourceMap<string, string> _alternate;

                    /// <summary>
                    /// Runs once before the type is first accessed, so GetInstance never returns
                    /// null.
                    /// </summary>
                    static KeywordRegistry()
                    {
                        _instance = new KeywordRegistry();
                    }

                    public KeywordRegistry()
                    {
                        _reserved = new ResourceMap<string, string>();
                        _alternate = new ResourceMap<string, string>();
                        // Both maps must exist before Initialize adds to them.
                        Initialize();
                    }

                    public static KeywordRegistry GetInstance()
                    {
                        return _instance;
                    }

                    private void Initialize()
                    {
                        // Each entry is a string table key; the resolved strings, not these
                        // numbers, become the words in the reserved set.
                        int[] reservedKeys =
                        {
                            -844160742, -844160717, -844160564, -844160543, -844160634,
                            -844160611, -844160588, -844160439, -844160402, -844160391,
                            -844160492, -844160459, -844160298, -844160267, -844160364,
                            -844160351, -844160322, -844160173, -844160152, -844160241,
                            -844160218, -844160199, -844160036, -844160013, -844160118,
                            -844160087, -844157880, -844157835, -844157934, -844157899,
                            -844157752, -844157717, -844157812, -844157779, -844157632,
                            -844157595, -844157574, -844157687, -844157672, -844157635,
                            -844882019, -844883851, -844157486, -844157455, -844157552,
                            -844157511, -844157342, -844157425, -844157396, -844157245,
                            -844157222, -844157187, -844157296, -844157251, -844157094,
                            -844157059, -844157154, -844157121, -844156962
                        };
                        int[] alternateKeys =
                        {
                            -844156931, -844157043, -844157028, -844157015
                        };

                        foreach (int key in reservedKeys)
                        {
                            _reserved.Add(StringTable5.Lookup(key), null);
                        }
                        foreach (int key in alternateKeys)
                        {
                            _alternate.Add(StringTable5.Lookup(key), null);
                        }
                    }

                    public bool IsReserved(string word)
                    {
                        return _reserved.ContainsKey(word);
                    }

                    public bool IsAlternate(string word)
                    {
                        return _alternate.ContainsKey(word);
                    }
                }
