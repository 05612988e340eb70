/*
 * Adjusts vCard parameters and values while a record is parsed and passes what it learns to the
 * record through a shared ValueState. PopulateFrom adds default parameter values for known
 * components. ApplyParameter and NormalizeValue inspect parameters and values and record a Base64
 * flag, a preference and the property name, and ApplyStoredValue copies the preference onto the
 * record. Reset clears that state, and nothing else here does.
 */
using GalnoRas.Metadata.Formats.BusinessCard;
using System;
using System.Collections.Generic;

/// <summary>
/// vCard records processor.
/// </summary>
internal sealed partial class PropertyMapper
{
    /// <summary>
    /// Record processors.
    /// </summary>
    private static readonly Dictionary<string, Dictionary<string, string[]>> componentParameters = new Dictionary<string, Dictionary<string, string[]>>
    {
        [StringTable.GetTagName(-510280103)] = new Dictionary<string, string[]>
        {
            [StringTable.GetTagName(-510281634)] = new string[] { StringTable.GetTagName(-510286898) }
        }
    };

    /// <summary>
    /// After-parsing state of processors.
    /// </summary>
    public readonly ValueState state = new ValueState();

    /// <summary>
    /// Performs parse processing for the specified component.
    /// </summary>
    public void PopulateFrom(string component, MultiValueDictionary<string, string> addAction)
    {
        // Components not in componentParameters get no defaults, and addAction is left untouched.
        if (!componentParameters.ContainsKey(component))
        {
            return;
        }

        // Each parameter name is added with all its default values; the one listed name is the
        // same name that ApplyParameter upper-cases.
        foreach (KeyValuePair<string, string[]> kv in componentParameters[component])
        {
            addAction.AddRange(kv.Key, kv.Value);
        }
    }

    /// <summary>
    /// Resets the after-parsing state.
    /// </summary>
    public void Reset()
    {
        this.state.Clear();
    }


    /// <summary>
    /// Loads value from the specified input.
    /// </summary>
    public string[] SplitCompositeValues(string[] input)
    {
        // The list stays null until a string needs splitting, so when nothing is split the same
        // input array is returned without copying.
        List<string> values = null;

        for (int i = 0; i < input.Length; i++)
        {
            string str = input[i];
            int loc = str.IndexOf(',');
            if (loc != -1)
            {
                foreach (string mediaType in ValueSeparators.MediaTypes)
                {
                    // A split needs the same media type both before the first comma and at or
                    // after it, and the string is then cut at that first comma. All original
                    // elements are kept and the halves are appended after them: {x, y} with y
                    // split gives {x, y, left part of y, right part of y}.
                    int locType = str.IndexOf(mediaType, 0, loc);
                    int locBin = str.IndexOf(mediaType, loc);
                    if (locType != -1 && locBin != -1)
                    {
                        string param = str.Substring(0, loc);
                        string value = str.Substring(loc + 1);

                        if (values == null)
                        {
                            values = new List<string>();
                            values.AddRange(input);
                        }

                        values.Add(param);
                        values.Add(value);
                    }
                }
            }
        }

        if (values != null)
        {
            return values.ToArray();
        }

        return input;
    }

    /// <summary>
    /// Processes method (gets action delegat by name).
    /// </summary>
    public void ApplyParameter(string name, string[] value)
    {
        EscapedStringHelper.UnescapeAll(value);

        if (name == StringTable.GetTagName(-510281634))
        {
            EscapedStringHelper.ToUpperAll(value);
        }
        else if (name == StringTable.GetTagName(-510281669))
        {
            // The Base64 flag is only touched when exactly one value is given; with several values
            // it keeps its current setting.
            if (value.Length == 1)
            {
                this.state.SetBase64(StringHelpers.EqualsIgnoreCase(value[0], StringTable.GetTagName(-510286886)) || StringHelpers.EqualsIgnoreCase(value[0], StringTable.GetTagName(-510286942)));
            }
        }
        else if (name == StringTable.GetTagName(-510281659))
        {
            long i;

            // Only the first value is read, and text that does not parse as a long leaves the
            // preference as it was.
            if (long.TryParse(value[0], out i))
            {
                this.state.SetPreference(i);
            }
        }
    }

    /// <summary>
    /// Processes the value string loaded from the file.
    /// </summary>
    public string NormalizeValue(string name, VCardContentType contentType, string value)
    {
        // The name is stored before any early return, so it is recorded for every value.
        this.state.SetName(name);

        if (name == StringTable.GetTagName(-510279992))
        {
            return value.ToLower();
        }

        // For binary content starting with the prefix, the payload after the comma is returned and
        // the Base64 flag is set. The first comma must sit exactly 6 characters after the marker's
        // start: a marker at 10 needs the comma at 16. Otherwise the value is returned whole.
        if (contentType == VCardContentType.Binary && StringHelpers.StartsWithIgnoreCase(value, StringTable.GetTagName(-510286931)))
        {
            int locBin = value.IndexOf(StringTable.GetTagName(-510286942));
            if (locBin == -1)
            {
                return value;
            }

            int locType = value.IndexOf(',');
            if (locType == -1 || locType != locBin + 6)
            {
                return value;
            }

            this.state.SetBase64(true);
            return value.Substring(locType + 1);
        }

        return value;
    }

    /// <summary>
    /// Processes the value record (applying of the filtering rules for loaded from the file values).
    /// </summary>
    public void ApplyStoredValue(VCardRecord record)
    {
        // A preference is applied only when one was parsed, and it is narrowed from long to int.
        long? itemId = this.state.GetPreference();

        if (itemId != null)
        {
            record.SetPrefParameter((int)itemId);
        }
    }


    /// <summary>
    /// Use-cases result filter class.
    /// </summary>
    public sealed partial class ValueState
    {
        /// <summary>
        /// Filled by ApplyParameter and NormalizeValue and read back through ValueState's
        /// accessors.
        /// </summary>
        private bool isBase64;
        private long? preference;
        private string name;
    }
}
