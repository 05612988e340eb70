/*
 * Parses vCard text from a stream into cards, reading line by line through a single StreamReader.
 * IsVCardStart consumes the first line, so ReadCards continues from wherever the reader stopped.
 * CollectCards turns each name:value line into a record and collects records until an end line
 * builds a card. A nested card recurses into CollectCards in single-card mode, on the same reader
 * and the same name mapper. Multi-line values are folded back into one line before a record is
 * made.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.BusinessCard;

internal sealed class VCardReader
{
    private readonly StreamReader streamReader;
    /// <summary>
    /// Shared parsing state. ReadValues resets and fills it for each property, and ReadNext checks
    /// its encoding state before handling soft line breaks.
    /// </summary>
    private readonly PropertyMapper nameProvider = new PropertyMapper();

    public VCardReader(Stream stream)
    {
        this.streamReader = new StreamReader(stream);
    }

    public bool IsVCardStart()
    {
        var firstLine = this.streamReader.ReadLine();
        return StringHelpers.EqualsIgnoreCase(firstLine, StringTable.GetTagName(-510280662));
    }

    public VCardCard[] ReadCards()
    {
        return CollectCards(false);
    }

    /// <summary>
    /// Returns true for a card-begin line and false when the unit is something else. Throws when
    /// the unit matches but the text is not the expected value.
    /// </summary>
    private static bool ValidateName(string unit, string text)
    {
        if (!StringHelpers.EqualsIgnoreCase(unit, StringTable.GetTagName(-510279906)))
            return false;

        if (StringHelpers.EqualsIgnoreCase(text, StringTable.GetTagName(-510280648)))
            return true;

        throw new InvalidFormatException(StringTable.GetTagName(-510280700));
    }

    /// <summary>
    /// On an end line, moves every collected record into a new card and clears the dictionary so
    /// the next card starts empty. Returns null for any other line.
    /// </summary>
    private static VCardCard ValidateEnd(MultiValueDictionary<string, VCardRecord> records, string unit, string text)
    {
        if (StringHelpers.EqualsIgnoreCase(unit, StringTable.GetTagName(-510279958)))
        {
            // all of the card is read - build it now
            if (!StringHelpers.EqualsIgnoreCase(text, StringTable.GetTagName(-510280648)))
                throw new InvalidFormatException(StringTable.GetTagName(-510280700));

            var card = new VCardCard();

            records.ForEachGroup((name, values) =>
            {
                foreach (VCardRecord record in values)
                {
                    card.properties.Add(record);
                }
            });
            records.Clear();
            return card;
        }

        return null;
    }

    private static bool IsNestedCard(string unit, string text)
    {
        // The unit is compared case-sensitively here, while the text is compared ignoring case.
        if (unit == StringTable.GetTagName(-510280245))
        {
            return StringHelpers.EqualsIgnoreCase(text, StringTable.GetTagName(-510280662));
        }
        return false;
    }

    /// <summary>
    /// In single-card mode the loop stops after the first finished card. Multi-line folding is also
    /// skipped, and ReadPair trims leading whitespace from the unit.
    /// </summary>
    private VCardCard[] CollectCards(bool oneCard)
    {
        var result = new List<VCardCard>();
        var records = new MultiValueDictionary<string, VCardRecord>();
        while (!this.streamReader.EndOfStream)
        {
            var pair = ReadPair(oneCard);
            // ReadPair returns an empty array for a blank line or at end of stream, so those lines
            // are skipped.
            if ((pair.Length != 2))
                continue;

            var unit = pair[0];
            var text = pair[1];

            // skip the line that begins a card
            if (ValidateName(unit, text))
                continue;

            var card = ValidateEnd(records, unit, text);
            if (card != null)
            {
                result.Add(card);

                if (!oneCard)
                    continue;

                break;
            }

            string aName = unit;

            // parse name
            var units = EscapedStringHelper.SplitUnescaped(aName, ';');

            units = this.nameProvider.SplitCompositeValues(units);

            // With parameters present, the first ';' part is the property name and the rest are
            // passed to ReadValues.
            if (units.Length > 1)
            {
                aName = units[0];
            }

            // support group.property
            string aGroup = null;
            // "item1.TEL" splits into group "item1" and name "TEL". A name with more than one dot,
            // such as "a.b.c", is kept whole.
            var names = aName.Split('.');
            if (names.Length == 2)
            {
                aGroup = names[0];
                aName = names[1];
            }

            // standardize the name
            aName = aName.ToUpperInvariant();

            // read name values into an array
            var values = ReadValues(aName, units);

            // combine multi-line values unless a nested card follows
            if (!oneCard && !IsNestedCard(unit, text))
            {
                // Joins continuation lines into the value, except for a line that opens a nested
                // card.
                text = ReadNext(text);
            }

            var record = ReadRecord(aName, text);
            AddProperty(records, aName, aGroup, values, record);
        }

        return result.ToArray();
    }

    private VCardRecord ReadRecord(string unit, string text)
    {
        VCardCard card;
        VCardRecord record;
        if (IsNestedCard(unit, text))
        {
            // Reads the nested card in single-card mode and takes the first element. The nested
            // card must therefore reach its end line before the stream ends.
            card = CollectCards(true)[0];
            record = VCardRecordFactory.CreateAgentRecord(unit, card);
        }
        else
        {
            var result = EscapedStringHelper.Unescape(text);

            record = VCardRecordFactory.CreateRecord(unit, result, nameProvider);
        }

        return record;
    }

    private void AddProperty(MultiValueDictionary<string, VCardRecord> records, string name, string group, MultiValueDictionary<string, string> values, VCardRecord record)
    {
        void OnOptionsValue(string key, string[] options)
        {
            // Parameter groups with an empty key are not copied into the record's options.
            if (key.Length == 0)
                return;

            record.Options.Add(key, options);
        }

        // handle properties' options
        values.ForEachGroup(OnOptionsValue);

        if (!string.IsNullOrEmpty(group))
            record.GetFirstParameter(group);
        nameProvider.ApplyStoredValue(record);
        // Keyed by the upper-cased name, so repeated properties such as several TEL lines all
        // accumulate under one key.
        records.Add(name, record);
    }

    private string[] ReadPair(bool oneCard)
    {
        var text = ReadText();
        if (string.IsNullOrEmpty(text)) 
            return new string[0];

        var pair = EscapedStringHelper.SplitOnColon(text);
        var unit = pair[0];
        var value = pair[1];
        // A nested-card opener is returned untouched, so its unit is never trimmed.
        if (IsNestedCard(unit, value))
            return pair;

        if (oneCard)
            unit = unit.TrimStart();
        return new[] { unit, value };
    }

    /// <summary>
    /// Multiline values support
    /// </summary>
    private string ReadNext(string text)
    {
        // When the mapper's state is not encoded and the value ends in '=', the '='-ended lines
        // are joined by ReadMore. Otherwise, following lines that start with a tab or space are
        // appended by ReadArguments.
        var builder = new StringBuilder();
        // a trailing equals sign means
        // that the value continues on the next line
        if (!this.nameProvider.state.IsEncoded() && EscapedStringHelper.HasTrailingEquals(text))
        {
            var updated = ReadMore(text, builder);
            builder.Append(updated);
        }
        else
        {
            builder.Append(text);
            // read next line to check for extra arguments
            ReadArguments(builder);
        }

        return builder.ToString();
    }

    /// <summary>
    /// Skips empty lines. The result is null or empty only when the stream runs out.
    /// </summary>
    private string ReadText()
    {
        string text;
        do
        {
            text = this.streamReader.ReadLine();
            if (!string.IsNullOrEmpty(text))
                break;
        } while (!this.streamReader.EndOfStream);

        return text;
    }

    /// <summary>
    /// Appends each line that ends in '=' without that '=' and returns the first line without one,
    /// for the caller to append. "ab=", "cd=", "ef" becomes "abcd" plus "ef". An empty line makes
    /// the loop read the next line. At end of stream it returns null, and appending null adds
    /// nothing.
    /// </summary>
    private string ReadMore(string text, StringBuilder builder)
    {
        string result = text;
        while (result == null || EscapedStringHelper.HasTrailingEquals(result))
        {
            if (result != null)
                builder.Append(result, 0, result.Length - 1);
            if (this.streamReader.EndOfStream)
                return null;
            result = this.streamReader.ReadLine();
            if (string.IsNullOrEmpty(result))
                result = null;
        } 

        return result;
    }

    private void ReadArguments(StringBuilder builder)
    {
        bool shouldRead = true;
        do
        {
            // Peeks rather than reads, so a line that does not continue the value stays in the
            // stream for the next pair.
            int chr = this.streamReader.Peek();
            switch(chr)
            {
                // A leading tab (9) or space (32) marks a folded line, which is appended without
                // its first character. " world" after "hello" gives "helloworld".
                case 9:
                case 32: // space support
                    break;
                // A line break at the peek position is consumed as an empty line, and peeking
                // continues. A non-empty line here throws.
                case 10:
                case 13:
                    var text = this.streamReader.ReadLine();
                    if (string.IsNullOrEmpty(text))
                    {
                        continue;
                    }

                    throw new InvalidFormatException(StringTable.GetTagName(-510280673));
                // Any other character, or -1 at end of stream, ends the continuation.
                default:
                    shouldRead = false;
                    break;
            }

            if (shouldRead)
            {
                string line = this.streamReader.ReadLine();
                builder.Append(line, 1, line.Length - 1);
            }
        } while (shouldRead && !this.streamReader.EndOfStream);
    }

    /// <summary>
    /// Without parameters, the mapper fills in the values for the name. Otherwise the mapper is
    /// reset and each "KEY=a,b" part is stored under the upper-cased key with its comma-separated
    /// options. "type=work,pref" gives TYPE with work and pref.
    /// </summary>
    private MultiValueDictionary<string, string> ReadValues(string name, string[] units)
    {
        var values = new MultiValueDictionary<string, string>();
        if (units.Length < 2)
        {
            nameProvider.PopulateFrom(name, values);
            return values;
        }
 
        nameProvider.Reset();
        for (int i = 1; i < units.Length; i++)
        {
            // type=work,pref -> [type | work,pref]
            var pair = EscapedStringHelper.SplitUnescaped(units[i], '=');
            if (pair.Length == 2)
            {
                string type = pair[0].ToUpper(); // nice support for inconsistent names too
                var options = EscapedStringHelper.SplitUnescaped(pair[1], ',');
                nameProvider.ApplyParameter(type, options);
                values.AddRange(type, options);
            }
            else if (pair.Length == 1)
            {
                // there is an undefined type option
                values.Add(StringTable.GetTagName(-510286859), pair[0]);
            }
        }

        return values;
    }
}
