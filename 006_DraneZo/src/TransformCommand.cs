/*
 * Parses a space-separated directive string into a CommandBase2 result that collects parsed items.
 * Each token is split at a looked-up marker into a name and a comma-separated list of one or two
 * arguments. The lowercased name picks a kind from a shared, lazily built table, and each kind
 * adds one or two items with numeric item types from 315 to 321. Tokens that fail any step are
 * skipped rather than reported.
 */
using System;
using System.Collections.Generic;

internal sealed class TransformCommand : CommandBase2
{
    internal sealed class TransformParser : CommandBase2.ParserBase
    {
        public override IBlendResult ParseDirectives(ChainedScope scope, string value, ElementBase4 element)
        {
            string[] parts;
            IBlendResult result = new CommandBase2();
            // Null, empty, or a value matching the looked-up keyword case-insensitively yields an
            // empty result.
            if (string.IsNullOrEmpty(value) || value.Equals(StringTable5.Lookup(-844747028), StringComparison.OrdinalIgnoreCase))
            {
                return result;
            }

            char[] separator = new char[1] { ' ' };

            string[] tokens = value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            foreach (string token in tokens)
            {
                int index;
                // Tokens without the marker are ignored; the name is everything before the
                // marker's first occurrence.
                if ((index = token.IndexOf(StringTable5.Lookup(-844758401), StringComparison.InvariantCultureIgnoreCase)) < 0)
                {
                    continue;
                }

                string name = token.Substring(0, index);
                // The argument text is the remainder with both marker strings removed and
                // whitespace trimmed.
                string arguments = token.Substring(index).Replace(StringTable5.Lookup(-844758401), string.Empty)
                    .Replace(StringTable5.Lookup(-844758521), string.Empty)
                    .Trim();
                char[] separator2 = new char[1] { ',' };
                parts = arguments.Split(separator2, StringSplitOptions.RemoveEmptyEntries);
                // Only one or two arguments are accepted; three or more, or none, skip the token.
                if (parts.Length > 2)
                {
                    continue;
                }

                switch (parts.Length)
                {
                    case 0:
                        continue;
                }

                bool hasSecond = parts.Length == 2;
                string lowerName;
                if ((lowerName = name.ToLower()) == null)
                {
                    continue;
                }

                // Built on the first call and stored in a static field, so later calls and other
                // parser instances reuse the same ten-entry table.
                if (EncodingTables.EncodingTable01 == null)
                {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(10);
                    dictionary.Add(StringTable5.Lookup(-844952790), 0);
                    dictionary.Add(StringTable5.Lookup(-844952769), 1);
                    dictionary.Add(StringTable5.Lookup(-844952637), 2);
                    dictionary.Add(StringTable5.Lookup(-844994412), 3);
                    dictionary.Add(StringTable5.Lookup(-844994432), 4);
                    dictionary.Add(StringTable5.Lookup(-844952812), 5);
                    dictionary.Add(StringTable5.Lookup(-844952793), 6);
                    dictionary.Add(StringTable5.Lookup(-844994393), 7);
                    dictionary.Add(StringTable5.Lookup(-844952617), 8);
                    dictionary.Add(StringTable5.Lookup(-844952602), 9);
                    EncodingTables.EncodingTable01 = dictionary;
                }

                if (!EncodingTables.EncodingTable01.TryGetValue(lowerName, out var kind))
                {
                    continue;
                }

                // Kinds 0, 4 and 7 take an optional second argument for a second item type, while
                // the other kinds use only the first argument and ignore any second one. For
                // example, kind 0 with "a,b" adds type 318 with "a" and 319 with "b", but kind 1
                // with "a,b" adds only 318 with "a".
                switch (kind)
                {
                    case 0:
                        AddTransform(result, 318, scope, element, parts[0]);
                        if (!hasSecond)
                        {
                            continue;
                        }

                        AddTransform(result, 319, scope, element, parts[1]);
                        continue;
                    case 1:
                        AddTransform(result, 318, scope, element, parts[0]);
                        continue;
                    case 2:
                        AddTransform(result, 319, scope, element, parts[0]);
                        continue;
                    case 3:
                        AddTransform(result, 315, scope, element, parts[0]);
                        continue;
                    case 4:
                        AddTransform(result, 316, scope, element, parts[0]);
                        if (!hasSecond)
                        {
                            continue;
                        }

                        AddTransform(result, 317, scope, element, parts[1]);
                        continue;
                    case 5:
                        AddTransform(result, 316, scope, element, parts[0]);
                        continue;
                    case 6:
                        AddTransform(result, 317, scope, element, parts[0]);
                        continue;
                    case 7:
                        AddTransform(result, 320, scope, element, parts[0]);
                        if (!hasSecond)
                        {
                            continue;
                        }

                        AddTransform(result, 321, scope, element, parts[1]);
                        continue;
                    case 8:
                        AddTransform(result, 320, scope, element, parts[0]);
                        continue;
                    case 9:
                        // Kind 9 leaves the switch and reaches the call below, adding type 321
                        // with the first argument.
                        break;
                    default:
                        continue;
                }

                AddTransform(result, 321, scope, element, parts[0]);
            }

            return result;
        }

        private void AddTransform(IBlendResult result, int itemType, ChainedScope scope, ElementBase4 element, string argument)
        {
            // Item types that do not produce an ekc.ParsedItem are dropped silently, so such a
            // type adds nothing to the result.
            FactoryBase2 factory = ElementBase4.bnrp(itemType);
            ekc.ParsedItem item = factory as ekc.ParsedItem;
            if (item == null)
            {
                return;
            }

            // The raw argument is handed to bicy before the item parses itself. What gets added is
            // the item's own parse result, not the item.
            item.bicy(argument);
            result.__n7915ba854e82950c19689507().Add(item.ParseDirectives(scope, argument, element));
        }
    }
}
