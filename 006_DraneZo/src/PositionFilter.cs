/*
 * Turns a space-separated criteria string into a CompositeNode whose children come from value
 * parsers. Each token with a name, an opening marker and a value list yields one or two
 * comma-separated values, and its lowercased name selects parser ids between 315 and 321. AddValue
 * resolves each id and appends the parsed node, so children follow token order. Unknown names,
 * tokens without the marker, and tokens with zero or more than two values add nothing.
 */
using System;

internal sealed class PositionFilter : CompositeNode {
    internal sealed class PositionFilterParser : CompositeNode.NodeParser {
        public override NodeBase ParseCriteria(ParseContext context, string criteria, NodeRegistry registry)  {
            // The result is created first so that every exit, including the empty and
            // reserved-word cases, returns an empty CompositeNode rather than null.
            NodeBase result = new CompositeNode();
            // A null or empty string, or one equal to a reserved StringTable word ignoring case,
            // means there are no criteria.
            if (string.IsNullOrEmpty(criteria) || criteria.Equals(StringTable.Get(-531505996), StringComparison.OrdinalIgnoreCase))
            {
                return result;
            }
            // Splitting on the space character with RemoveEmptyEntries lets runs of spaces
            // separate tokens. Tabs and other whitespace do not split.
            string[] tokens = criteria.Split(new char[]
            {
                    ' '
            }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string token in tokens)
            {
                // The opening marker is searched for case-insensitively, and a token that lacks it
                // is skipped.
                int index = token.IndexOf(StringTable.Get(-531499252), StringComparison.InvariantCultureIgnoreCase);
                if (index >= 0)
                {
                    // The name is everything before the first marker, so it is empty when the
                    // token starts with the marker, and no branch then matches.
                    string name = token.Substring(0, index);
                    // Every occurrence of the opening and closing markers is removed from the
                    // tail, which is then trimmed and split on commas with empty pieces dropped.
                    // For example, 3,,7 left after marker removal yields 3 and 7.
                    string[] values = token.Substring(index).Replace(StringTable.Get(-531499252), string.Empty).Replace(StringTable.Get(-531499020), string.Empty).Trim().Split(new char[]
                    {
                            ','
                    }, StringSplitOptions.RemoveEmptyEntries);
                    // Only one or two values are accepted. A third value makes the whole token
                    // count for nothing rather than being truncated.
                    if (values.Length <= 2)
                    {
                        if (values.Length != 0)
                        {
                            bool hasSecond = values.Length == 2;
                            // ToLower uses the current culture, so name matching follows that
                            // culture's casing rules.
                            string key = name.ToLower();
                            if (key != null)
                            {
                                // The key's length, and for some lengths its last character, only
                                // narrow the candidates. Each branch still needs an exact match
                                // with a StringTable name, and a mismatch moves on to the next
                                // token. Lengths other than 4, 5, 6, 9 and 10 add nothing.
                                switch(key.Length)
                                {
                                    // The four-letter name sends its first value to parser 318 and
                                    // an optional second value to 319. These are the ids the
                                    // five-letter names ending in x and y use alone.
                                    case 4:
                                        if (!(key == StringTable.Get(-531304052)))
                                        {
                                            continue;
                                        }
                                        this.AddValue(result, 318, context, registry, values[0]);
                                        if (!hasSecond)
                                        {
                                            continue;
                                        }
                                        this.AddValue(result, 319, context, registry, values[1]);
                                        continue;
                                    case 5:
                                        switch (key[4])
                                        {
                                            // The five-letter name ending in e fills 316 and
                                            // optionally 317, the same ids as the six-letter names
                                            // ending in x and y.
                                            case 'e':
                                                if (!(key == StringTable.Get(-531259662)))
                                                {
                                                    continue;
                                                }
                                                this.AddValue(result, 316, context, registry, values[0]);
                                                if (!hasSecond)
                                                {
                                                    continue;
                                                }
                                                this.AddValue(result, 317, context, registry, values[1]);
                                                break;
                                            case 'x':
                                                if (!(key == StringTable.Get(-531300745)))
                                                {
                                                    continue;
                                                }
                                                this.AddValue(result, 318, context, registry, values[0]);
                                                break;
                                            case 'y':
                                                if (!(key == StringTable.Get(-531300765)))
                                                {
                                                    continue;
                                                }
                                                this.AddValue(result, 319, context, registry, values[0]);
                                                break;
                                            default:
                                                continue;
                                        }
                                        continue;
                                    case 6:
                                        switch (key[5])
                                        {
                                            // Unlike the five-letter e name, this one uses only
                                            // 315 and ignores any second value.
                                            case 'e':
                                                if (!(key == StringTable.Get(-531259650)))
                                                {
                                                    continue;
                                                }
                                                this.AddValue(result, 315, context, registry, values[0]);
                                                break;
                                            case 'x':
                                                if (!(key == StringTable.Get(-531304046)))
                                                {
                                                    continue;
                                                }
                                                this.AddValue(result, 316, context, registry, values[0]);
                                                break;
                                            case 'y':
                                                if (!(key == StringTable.Get(-531304033)))
                                                {
                                                    continue;
                                                }
                                                this.AddValue(result, 317, context, registry, values[0]);
                                                break;
                                            default:
                                                continue;
                                        }
                                        continue;
                                    // The nine-letter name fills 320 and optionally 321, the ids
                                    // the ten-letter names ending in x and y use alone.
                                    case 9:
                                        if (!(key == StringTable.Get(-531259669)))
                                        {
                                            continue;
                                        }
                                        this.AddValue(result, 320, context, registry, values[0]);
                                        if (!hasSecond)
                                        {
                                            continue;
                                        }
                                        this.AddValue(result, 321, context, registry, values[1]);
                                        continue;
                                    case 10:
                                        switch (key[9])
                                        {
                                            case 'x':
                                                if (!(key == StringTable.Get(-531300753)))
                                                {
                                                    continue;
                                                }
                                                this.AddValue(result, 320, context, registry, values[0]);
                                                break;
                                            case 'y':
                                                if (!(key == StringTable.Get(-531300800)))
                                                {
                                                    continue;
                                                }
                                                this.AddValue(result, 321, context, registry, values[0]);
                                                break;
                                            default:
                                                continue;
                                        }
                                        continue;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// The parser is found through the static NodeRegistry.GetParser, not through the registry
        /// argument. An id that yields no ValueNode.ValueParser is skipped silently, and no child
        /// is added.
        /// </summary>
        private void AddValue(NodeBase target, int parserId, ParseContext context, NodeRegistry registry, string value) {
            ValueNode.ValueParser parser = NodeRegistry.GetParser(parserId) as ValueNode.ValueParser;
            if (parser == null)
            {
                return;
            }
            // The raw text is given to the parser before it parses that same text. The node it
            // returns is appended, so a repeated name adds another child instead of replacing the
            // earlier one.
            parser.SetRawValue(value);
            target.GetChildren().Add(parser.ParseCriteria(context, value, registry));
        }
    }
}
