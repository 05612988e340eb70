/*
 * Recognises a date, a time or both in text and yields the value plus a matching number format
 * code such as "m/d/yyyy h:mm". Parse makes one left-to-right pass. It groups numbers into at most
 * one date part and one time part of up to three fields each, while the token inspector classifies
 * separators, typed fields, month names and AM/PM markers. As each part closes, BuildDatePart or
 * BuildTimePart assigns field roles from hints, value ranges and the locale's field order,
 * validates them and appends format codes. Rejection returns null; success leaves value and format
 * in the ParsedDateTimeInfo read by GetParsedInfo and GetFormat.
 */
using System;
using System.Text;

namespace Aspose.Cells.Format {
    /// <summary>
    /// One instance keeps all parse state in fields, so it handles one parse at a time and each
    /// ParseObject call overwrites the results of the previous one.
    /// </summary>
    internal class CellsDateParser : ICustomParser {
        /// <summary>
        /// Locale data consulted throughout: the year-month-day order, the date separator used when
        /// deciding whether to escape '/', and the decimal and group separators that act as
        /// fraction points and commas.
        /// </summary>
        readonly LocaleNumberFormatConstants _localeNFConsts;
        /// <summary>
        /// Classifies separators, suffixed and word fields, month names and AM/PM markers; the
        /// constructor falls back to a CellsParseTokenInspector when the options supply none.
        /// </summary>
        readonly IParseTokenInspector _inspector;
        /// <summary>
        /// Only StrictYmdOrder is read here; it makes a three-field date follow the locale order
        /// exactly instead of being inferred.
        /// </summary>
        readonly ParseOptions _parseOptions;
        /// <summary>
        /// True only for the culture whose LCID is 1033. It makes a two-field date whose second
        /// field is the month try its first field as the day before trying it as a year.
        /// </summary>
        readonly bool _isStandard;

        /// <summary>
        /// Count of fields stored in the current part, 0 to 3. It indexes the field arrays below
        /// and is reset to 0 when a part closes, so the date part and the time part reuse the same
        /// three slots.
        /// </summary>
        int _seqIndex;
        /// <summary>
        /// Receives value, format, result type and the set of fields seen; reset at the start of
        /// every ParseObject call and returned by GetParsedInfo.
        /// </summary>
        readonly ParsedDateTimeInfo _parsedInfo = new ParsedDateTimeInfo();
        /// <summary>
        /// Number format code built as fields are assigned. The Build*Format methods and AppendSep
        /// append to it in input order, so appending out of position order would scramble the code.
        /// </summary>
        readonly StringBuilder  _formatBuffer = new StringBuilder(50);
        /// <summary>
        /// Holds the text of the matched AM or PM marker so it can be copied into the format code.
        /// </summary>
        readonly StringBuilder _ampmBuffer = new StringBuilder(10);

        /// <summary>
        /// Per-field value for the current part, indexed by field position 0 to 2.
        /// </summary>
        readonly int[] _fieldVals = new int[3];
        /// <summary>
        /// Where each field's characters begin; for a typed word field this is the end of its
        /// prefix.
        /// </summary>
        readonly int[] _fieldStart = new int[3];
        /// <summary>
        /// Where each field's digits end and its separator begins. _sepStart minus _fieldStart is
        /// the field's character count, which picks "m" or "mm", "yy" or "yyyy" and drives the
        /// year, month and day checks.
        /// </summary>
        readonly int[] _sepStart = new int[3];
        /// <summary>
        /// Format text supplied by the inspector for a typed field, copied as it stands instead of
        /// a derived code; null for plain numbers.
        /// </summary>
        readonly string[] _fieldFmt = new string[3];

        /// <summary>
        /// Each of these is -1 when unknown. While scanning it holds the position (0 to 2) of that
        /// field within its part; BuildDatePart and BuildTimePart overwrite it with the field's
        /// actual value, so which meaning applies depends on whether the part has closed.
        /// </summary>
        int _year = -1;
        int _month = -1;
        int _day = -1;
        int _hour = -1;
        int _minute = -1;
        int _second = -1;
        /// <summary>
        /// Unlike the fields above, this always holds milliseconds directly, read from the digits
        /// after a decimal point.
        /// </summary>
        int _millsec = -1;

        /// <summary>
        /// _start and _end bound the characters to parse; _pos is the scan cursor shared by Parse
        /// and the helpers it calls.
        /// </summary>
        int _start;
        int _end;
        int _pos;
        /// <summary>
        /// Set when the last month name matched was a full name; it selects "mmmm" over "mmm" and
        /// lets a two-field date fall back to reading a day.
        /// </summary>
        bool _longMonth;

        /// <summary>
        /// Characters being parsed; the char[] overload keeps a reference to the caller's array
        /// rather than copying it.
        /// </summary>
        char[] _cs;

        internal CellsDateParser(ParseOptions parseOptions, LocaleNumberFormatConstants constLocale) {
            _parseOptions = parseOptions;
            _localeNFConsts = constLocale;
            _isStandard = constLocale.CultureInfo.LCID == 1033;
            _inspector = parseOptions.ParseTokenInspector ?? new CellsParseTokenInspector(parseOptions, constLocale);
        }

        /// <summary>
        /// Parses a whole string: null, empty or space-led input returns null, anything else
        /// returns the result of Parse.
        /// </summary>
        public object ParseObject(string value) {
            _formatBuffer.Length = 0;
            _parsedInfo.Reset();
            // A leading space is refused outright, before any scanning.
            if (string.IsNullOrEmpty(value) || value[0] == ' ')
                return null;

            _cs = value.ToCharArray();
            _start = 0;
            _end = _cs.Length;
            return Parse();
        }

        /// <summary>
        /// Parses cs from start up to but not including end by the same rules; an empty range
        /// passes this guard, but Parse then finds neither month nor minute and returns null.
        /// </summary>
        public object ParseObject(char[] cs, int start, int end) {
            _formatBuffer.Length = 0;
            _parsedInfo.Reset();
            if (cs == null || cs.Length < 1 || start < end && cs[start] == ' ')
                return null;

            _cs = cs;
            _start = start;
            _end = end;
            return Parse();
        }

        /// <summary>
        /// Single pass over the range. Digits accumulate in num; each non-digit ends a field,
        /// closes the current part, is copied as format text or refuses. Returns null on refusal,
        /// the serial number for 29 February 1900, or else the stored value.
        /// </summary>
        private object Parse() {
            _pos = _start;
            ResetSeqIndex();
            // The result type is DateTime unless the 29 February 1900 case switches it to numeric.
            _parsedInfo._type = CellValueType.IsDateTime;
            _longMonth = false;

            // All field positions are cleared so nothing from a previous call survives; the part
            // flags and AM/PM state below are locals and start fresh anyway.
            _year = -1;
            _month = -1;
            _day = -1;
            _hour = -1;
            _minute = -1;
            _second = -1;
            _millsec = -1;

            _pos = _start;

            // num is the value of the digits being read; fieldStart is where the current field
            // began and sepStart where the current part began. inTime is true while the part is a
            // time, hasD and hasT record that the date or time part has closed, hasK that the part
            // holds unrecognized text, and hasAmPm is 0 for none, 1 for AM, 2 for PM.
            int num = 0;
            int len = 0;
            char c;
            int fieldStart = 0;
            int sepStart = 0;
            bool inTime = false;
            bool hasD = false;
            bool hasT = false;
            bool hasK = false;
            byte hasAmPm = 0;

            // Each character is tried in turn as a digit, the end of a numeric field, spaces, a
            // typed word field, an AM/PM marker, a time-only character, a comma, a month name, and
            // finally as skipped text.
            while (_pos < _end) {
                c = _cs[_pos];
                if (c >= '0' && c <= '9') {
                    // A digit is refused once both parts have closed or three fields are stored.
                    // After the first field, a time field or a date field following a year may
                    // have two digits and other date fields four, so a third minute digit after an
                    // hour fails. Digits are also refused where a comma reserved the slot for a
                    // month name.
                    if (hasD && hasT || _seqIndex > 2 || (_seqIndex > 0 && _pos - fieldStart > (inTime || _year > -1 && _year < _seqIndex ? 1 : 3)) || !hasD && _month == _seqIndex)
                        return null;
                    num = num * 10 + (c - '0');
                    // The first time field is not bounded here; later time fields may reach 60 but
                    // not exceed it, and date numbers stop at 9999.
                    if (inTime) {
                        if (_seqIndex > 0 && num > 60)
                            return null;
                    }
                    else {
                        if (num > 9999)
                            return null;
                    }
                    _pos++;
                    continue;
                }

                // Digits have just ended; decide what the character after them means.
                if (fieldStart < _pos) {
                    if (!hasD || !hasT) {
                        // A typed suffix fixes the number's kind. Without one, a date separator is
                        // tried before a time separator, and each only while its part is still
                        // open.
                        ParsedDateTimeField pdtf = _inspector.CheckDateTimeFieldSuffix(_cs, _pos, num);
                        bool isDateSep = true;
                        if (pdtf != null) {
                            if ((pdtf.FieldType & DateTimeFieldType.Time) != 0)
                                isDateSep = false;
                        }
                        else {
                            if (!hasD) {
                                len = _inspector.CheckDateSeparator(_cs, _pos);
                                if (len > 0) {
                                    pdtf = new ParsedDateTimeField();
                                    pdtf.SuffixEnd = _pos + len;
                                    // A date separator with no typed suffix infers the field type
                                    // from the value. Over 100 needs four characters ("150/3"
                                    // fails, "2024/3" is a year), 32 to 100 is a two-digit year,
                                    // 13 to 31 is a day when a year slot was already seen, and
                                    // 12 or less is a year only when both year and day were already
                                    // seen. Anything else is left for BuildDatePart.
                                    if (num > 100) {
                                        if (_pos - fieldStart < 4)
                                            return null;
                                        pdtf.FieldType = DateTimeFieldType.Year;
                                    }
                                    else if (num > 31)
                                        pdtf.FieldType = DateTimeFieldType.Year;
                                    else if (num > 12) {
                                        if (_year > -1 && _year < _seqIndex)
                                            pdtf.FieldType = DateTimeFieldType.Day;
                                        else
                                            pdtf.FieldType = DateTimeFieldType.None;
                                    }
                                    else {
                                        if (_year > -1 && _year < _seqIndex && _day > -1 && _day < _seqIndex)
                                            pdtf.FieldType = DateTimeFieldType.Year;
                                        else
                                            pdtf.FieldType = DateTimeFieldType.None;
                                    }
                                }
                            }
                            // A time separator yields an untyped field whose kind BuildTimePart
                            // decides later.
                            if (pdtf == null && !hasT) {
                                len = _inspector.CheckTimeSeparator(_cs, _pos);
                                if (len > 0) {
                                    isDateSep = false;
                                    pdtf = new ParsedDateTimeField();
                                    pdtf.FieldType = DateTimeFieldType.None;
                                    pdtf.SuffixEnd = _pos + len;
                                }
                            }
                        }

                        if (pdtf != null) {
                            // A date separator met while reading a time closes the time first, so
                            // a time can come before a date. At least two time fields must be
                            // stored, and the number just read becomes field 0 of the new date
                            // part.
                            if (isDateSep) {
                                if (hasD)
                                    return null;
                                if (inTime) {
                                    if (_seqIndex > 1) {
                                        if (hasK)
                                            ParseDefaultTime(sepStart, fieldStart);
                                        else
                                            BuildTimePart(true);
                                        if (_minute < 0)
                                            return null;
                                        // Copies the text between the last time field and the
                                        // current number into the format before the new part
                                        // begins.
                                        AppendSep(_sepStart[_seqIndex - 1], fieldStart, false);
                                        inTime = false;
                                        hasT = true;
                                        ResetSeqIndex();
                                        sepStart = fieldStart;
                                        hasK = false;
                                    }
                                    else
                                        return null;
                                }
                            }
                            else {
                                // A time separator after the time part has closed is refused.
                                if (hasT)
                                    return null;
                                // A time field of three or more characters that starts with '0',
                                // like 005 before a time separator, is refused.
                                if (_pos - fieldStart > 2 && _cs[fieldStart] == '0')
                                    return null;
                                // Entering a time from a date closes the date when two or more
                                // date fields are stored; a single stored date number followed by
                                // a time separator is refused.
                                if (!inTime) {
                                    if (_seqIndex > 1) {
                                        if (hasD)
                                            return null;
                                        if (hasK)
                                            ParseDefaultDate(sepStart, fieldStart);
                                        else
                                            BuildDatePart();
                                        if (_month < 0)
                                            return null;
                                        AppendSep(_sepStart[_seqIndex - 1], fieldStart, false);
                                        hasD = true;
                                        ResetSeqIndex();
                                        sepStart = fieldStart;
                                        hasK = false;
                                    }
                                    else if (_seqIndex > 0)
                                        return null;
                                    inTime = true;
                                }
                            }

                            // A typed field pins its kind to this position; a second field of the
                            // same kind at another position refuses the input.
                            switch (pdtf.FieldType) {
                                case DateTimeFieldType.Month:
                                    if (_month < 0)
                                        _month = (byte)_seqIndex;
                                    else if (_month != _seqIndex)
                                        return null;
                                    break;
                                case DateTimeFieldType.Day:
                                    if (_day < 0)
                                        _day = (byte)_seqIndex;
                                    else if (_day != _seqIndex)
                                        return null;
                                    break;
                                case DateTimeFieldType.Year:
                                case DateTimeFieldType.G:
                                    if (_year < 0)
                                        _year = (byte)_seqIndex;
                                    else if (_year != _seqIndex)
                                        return null;
                                    break;
                                case DateTimeFieldType.Hour:
                                    if (_hour < 0)
                                        _hour = (byte)_seqIndex;
                                    else if (_hour != _seqIndex)
                                        return null;
                                    break;
                                case DateTimeFieldType.Minute:
                                    if (_minute < 0)
                                        _minute = (byte)_seqIndex;
                                    else if (_minute != _seqIndex)
                                        return null;
                                    break;
                                case DateTimeFieldType.Second:
                                    if (_second < 0)
                                        _second = (byte)_seqIndex;
                                    else if (_second != _seqIndex)
                                        return null;
                                    break;
                            }

                            // Store the field, then resume after the suffix or separator, which
                            // may be longer than one character.
                            _fieldVals[_seqIndex] = num;
                            _fieldStart[_seqIndex] = fieldStart;
                            _sepStart[_seqIndex] = _pos;
                            _seqIndex++;
                            _pos = pdtf.SuffixEnd;
                            fieldStart = _pos;
                            num = 0;
                            continue;
                        }
                    }

                    // A number followed by some other character is stored as a plain field without
                    // moving _pos, so the same character goes on to the branches below. fieldStart
                    // is left behind, which lets later checks see that digits came right before.
                    if (_seqIndex > 2 || (hasD && hasT))
                        return null;
                    _fieldVals[_seqIndex] = num;
                    _fieldStart[_seqIndex] = fieldStart;
                    _sepStart[_seqIndex] = _pos;
                    _seqIndex++;
                }

                // A run of spaces is consumed as one separator; whether it closes the current part
                // depends on how many fields are stored.
                if (c == ' ') {
                    int oldSepStart = _pos;
                    _pos++;
                    while (_pos < _end && _cs[_pos] == ' ')
                        _pos++;

                    bool hasSep = false;
                    switch (_seqIndex) {
                        // With no fields yet, the spaces are leading literal text and go straight
                        // into the format.
                        case 0:
                            AppendSep(oldSepStart, _pos, !inTime);
                            break;
                        // One field, digits right before the spaces and a digit after them is
                        // refused.
                        case 1:
                            if (oldSepStart > fieldStart && _pos < _end && (_cs[_pos] >= '0' && _cs[_pos] <= '9'))
                                return null;
                            break;
                        // Two fields followed by spaces and another number close the part, as do
                        // spaces after a third field. Otherwise the spaces only separate fields,
                        // such as a month name and a day.
                        case 2:
                            if (oldSepStart > fieldStart && _pos < _end && (_cs[_pos] >= '0' && _cs[_pos] <= '9'))
                                hasSep = true;
                            break;
                        case 3:
                            hasSep = true;
                            break;
                    }

                    if (hasSep) {
                        // Parts with skipped text go to the default parsers; otherwise the time or
                        // date builder runs, chosen by inTime.
                        if (hasK) {
                            if (!inTime) {
                                if (hasD) {
                                    if (hasT)
                                        return null;
                                    inTime = true;
                                }
                                else {
                                    // While the date is open and no date field is typed, this part
                                    // may still be a time, so a failed date attempt falls through
                                    // to the time attempt.
                                    inTime = !hasT && _month < 0 && _day < 0 && _year < 0;
                                    ParseDefaultDate(sepStart, _pos);
                                    if (_month < 0) {
                                        if (!inTime)
                                            return null;
                                    }
                                    else {
                                        hasD = true;
                                        inTime = false;
                                    }
                                }
                            }
                            if (inTime) {
                                ParseDefaultTime(sepStart, _pos);
                                if (_minute < 0)
                                    return null;

                                inTime = false;
                                hasT = true;
                            }
                        }
                        else {
                            if (inTime) {
                                BuildTimePart(true);
                                if (_minute < 0)
                                    return null;
                                inTime = false;
                                hasT = true;
                            }
                            else {
                                BuildDatePart();
                                if (_month < 0)
                                    return null;

                                hasD = true;
                            }
                        }

                        // The separator after the last field of the closed part is copied here,
                        // because the builders only copy separators that lie between fields of the
                        // part.
                        AppendSep(_sepStart[_seqIndex - 1], _pos, false);
                        ResetSeqIndex();
                        sepStart = _pos;
                        hasK = false;
                    }

                    fieldStart = _pos;
                    num = 0;
                    continue;
                }

                // Word or prefixed tokens whose kind the inspector recognises, tried only while a
                // part remains open.
                if (!hasD || !hasT) {
                    ParsedDateTimeField pdtf = _inspector.CheckDateTimeField(_cs, _pos);
                    if (pdtf != null) {
                        switch (pdtf.FieldType) {
                            case DateTimeFieldType.Year:
                            case DateTimeFieldType.Month:
                            case DateTimeFieldType.Day:
                            case DateTimeFieldType.G:
                                // A date token first closes a running time part, which needs at
                                // least two time fields, then claims the current position; a
                                // second token of the same kind refuses.
                                if (hasD)
                                    return null;
                                if (inTime) {
                                    if (_seqIndex > 1) {
                                        if (hasK)
                                            ParseDefaultTime(sepStart, _pos);
                                        else
                                            BuildTimePart(true);
                                        if (_minute < 0)
                                            return null;

                                        AppendSep(_sepStart[_seqIndex - 1], _pos + len, false);
                                        inTime = false;
                                        hasT = true;
                                        ResetSeqIndex();
                                        sepStart = _pos;
                                        hasK = false;
                                    }
                                    else
                                        return null;
                                }
                                if (pdtf.FieldType == DateTimeFieldType.Month) {
                                    if (_month > -1)
                                        return null;

                                    _month = _seqIndex;
                                }
                                else if (pdtf.FieldType == DateTimeFieldType.Day) {
                                    if (_day > -1)
                                        return null;
                                    _day = _seqIndex;
                                }
                                else {
                                    if (_year > -1)
                                        return null;
                                    _year = _seqIndex;
                                }
                                break;
                            // A time token first closes a running date part of two or more fields;
                            // with exactly one date field stored it refuses.
                            case DateTimeFieldType.Hour:
                            case DateTimeFieldType.Minute:
                            case DateTimeFieldType.Second:
                                if (hasT)
                                    return null;
                                if (!inTime) {
                                    if (_seqIndex > 1) {
                                        if (hasK)
                                            ParseDefaultDate(sepStart, _pos);
                                        else
                                            BuildDatePart();
                                        if (_month < 0)
                                            return null;
                                        AppendSep(_sepStart[_seqIndex - 1], _pos + len, false);
                                        hasD = true;
                                        ResetSeqIndex();
                                        sepStart = _pos;
                                        hasK = false;
                                    }
                                    else {
                                        if (_seqIndex > 0)
                                            return null;
                                        AppendSep(_pos, _pos + len, false);
                                    }
                                    inTime = true;
                                }

                                if (pdtf.FieldType == DateTimeFieldType.Hour) {
                                    if (_hour > -1)
                                        return null;
                                    _hour = _seqIndex;
                                }
                                else if (pdtf.FieldType == DateTimeFieldType.Minute) {
                                    if (_minute > -1)
                                        return null;
                                    _minute = _seqIndex;
                                }
                                else {
                                    if (_second > -1)
                                        return null;
                                    _second = _seqIndex;
                                }

                                break;
                            // Tokens of other kinds are skipped as text without becoming fields.
                            default:
                                _pos = pdtf.SuffixEnd;
                                continue;
                        }

                        // A token carries its own value and format text. Storing the format here
                        // makes the Build*Format methods copy it instead of deriving one from
                        // character counts.
                        _fieldStart[_seqIndex] = pdtf.PrefixEnd;
                        _fieldVals[_seqIndex] = pdtf.Value;
                        _fieldFmt[_seqIndex] = pdtf.Format;
                        _seqIndex++;
                        _pos = pdtf.SuffixEnd;
                        fieldStart = _pos;
                        num = 0;
                        continue;
                    }
                }

                // Only the first AM or PM marker is looked for; any later one falls through to the
                // branches below.
                if (hasAmPm == 0) {
                    _ampmBuffer.Length = 0;
                    len = _inspector.CheckAm(_cs, _pos, _ampmBuffer);
                    if (len > 0)
                        hasAmPm = 1;
                    else {
                        len = _inspector.CheckPm(_cs, _pos, _ampmBuffer);
                        if (len > 0)
                            hasAmPm = 2;
                    }
                    if (len > 0) {
                        // The marker closes the current part when it holds two or more fields; a
                        // single stored field refuses. The hour is adjusted for AM or PM after the
                        // scan.
                        if (_seqIndex > 1) {
                            if (hasK) {
                                if (!hasD && !inTime) {
                                    inTime = !hasT && _month < 0 && _day < 0 && _year < 0;
                                    ParseDefaultDate(sepStart, _pos);
                                    if (_month < 0) {
                                        if (!inTime)
                                            return null;
                                    }
                                    else {
                                        hasD = true;
                                        inTime = false;
                                    }
                                }
                                if (inTime) {
                                    ParseDefaultTime(sepStart, _pos);
                                    if (_minute < 0)
                                        return null;

                                    inTime = false;
                                    hasT = true;
                                }
                            }
                            else {
                                if (inTime) {
                                    BuildTimePart(true);
                                    if (_minute < 0)
                                        return null;
                                    inTime = false;
                                    hasT = true;
                                }
                                else {
                                    BuildDatePart();
                                    if (_month < 0)
                                        return null;

                                    hasD = true;
                                }
                            }

                            // The text from the last field's end up to the marker goes into the
                            // format before the marker text itself.
                            AppendSep(_sepStart[_seqIndex - 1], _pos, false);
                            ResetSeqIndex();
                            // The next part begins after the marker.
                            sepStart = _pos + len;
                            hasK = false;
                        }
                        else if (_seqIndex > 0)
                            return null;

                        _formatBuffer.Append(_ampmBuffer);
                        _parsedInfo.SetHasField(DateTimeFieldType.AmPm);
                        _pos += len;
                        fieldStart = _pos;
                        num = 0;
                        continue;
                    }
                }

                // Inside a time, a decimal point starts fractional seconds and any other character
                // marks the part as holding unrecognized text.
                if (inTime) {
                    if (c == '.' || c == _localeNFConsts.NumberDecimalSeparator) {
                        // At least two time fields must be stored, digits must come right before
                        // the point, and the last value must not exceed 60.
                        if (_seqIndex < 2 || _pos == fieldStart || num > 60)
                            return null;
                        // BuildTimePart(false) reads two fields as minute and second, so 5 and 30
                        // before the point mean 5 minutes 30 seconds; three fields stay hour,
                        // minute, second.
                        if (hasK)
                            ParseDefaultTime(sepStart, _pos);
                        else
                            BuildTimePart(false);
                        if (_minute < 0)
                            return null;
                        inTime = false;
                        hasT = true;
                        _formatBuffer.Append('.');
                        ResetSeqIndex();
                        _pos++;
                        fieldStart = _pos;
                        num = 0;
                        // Up to four fraction digits are kept and any more are skipped. One digit
                        // is tenths, two hundredths, three milliseconds; four are rounded on the
                        // last digit, so 1234 gives 123 and 1235 gives 124. The format gets one
                        // '0' per kept digit, at most three.
                        if (_pos < _end && _cs[_pos] >= '0' && _cs[_pos] <= '9') {
                            num = _cs[_pos] - '0';
                            _pos++;
                            while (_pos < _end) {
                                c = _cs[_pos];
                                if (c >= '0' && c <= '9') {
                                    if (num < 1000)
                                        num = num * 10 + (c - '0');
                                    _pos++;
                                }
                                else
                                    break;
                            }
                            switch (_pos - fieldStart) {
                                case 1:
                                    num *= 100;
                                    _formatBuffer.Append('0');
                                    break;
                                case 2:
                                    num *= 10;
                                    _formatBuffer.Append("00");
                                    break;
                                case 3:
                                    _formatBuffer.Append("000");
                                    break;
                                default:
                                    num = (num + 5) / 10;
                                    _formatBuffer.Append("000");
                                    break;
                            }
                            _millsec = num;
                            num = 0;
                            fieldStart = _pos;
                        }
                        // The time part is closed, so the next part, if any, starts after the
                        // fraction.
                        sepStart = _pos;
                        hasK = false;
                    }
                    else {
                        // Any other character in a time is skipped as text; the part can then only
                        // close through ParseDefaultTime.
                        hasK = true;
                        _pos++;
                        fieldStart = _pos;
                        num = 0;
                    }
                    continue;
                }

                // Once the date is complete, an unknown character outside a time refuses the
                // input.
                if (hasD)
                    return null;
                // A comma or group separator is allowed only after one or two fields. With two,
                // the month must be a field of three or more characters and the other field
                // becomes the day: month at 0 gives day 1 - 0 = 1.
                if (c == ',' || c == _localeNFConsts.NumberGroupSeparator) {
                    if (_seqIndex == 2) {
                        if (_month < 0 || _month >= _seqIndex || _sepStart[_month] - _fieldStart[_month] < 3)
                            return null;
                        _day = 1 - _month;
                    }
                    else if (_seqIndex == 1) {
                        // After a single number with no month, that number becomes the day and the
                        // next slot is reserved for a month name, which the digit check and the
                        // month-name check then enforce.
                        if (_month < 0) {
                            _day = 0;
                            _month = 1;
                        }
                        else if (_month != 0)
                            return null;
                    }
                    else return null;
                    // Everything between stored fields must be spaces, so a hyphen between a month
                    // name and the day before a comma refuses. A known day must be 1 to 31.
                    _fieldStart[_seqIndex] = _pos;
                    for (int i = 0; i < _seqIndex; i++) {
                        for (int j = _sepStart[i]; j < _fieldStart[i + 1]; j++) {
                            if (_cs[j] != ' ')
                                return null;
                        }
                    }
                    if (_day > -1 && _day < _seqIndex && (_fieldVals[_day] < 1 || _fieldVals[_day] > 31)) {
                        return null;
                    }
                    _pos++;
                    fieldStart = _pos;
                    num = 0;
                    continue;
                }

                // Month names are tried only while fewer than three fields are stored and the
                // month slot is free or reserved here. The inspector packs value, length and
                // full-name flag into one int, unpacked by the static helpers.
                if (_seqIndex < 3 && (_month < 0 || _month == _seqIndex)) {
                    len = _inspector.CheckTextMonth(_cs, _pos);
                    if (len != 0) {
                        _fieldVals[_seqIndex] = CellsParseTokenInspector.GetMonthFromParsedTextMonth(len);
                        _fieldStart[_seqIndex] = _pos;
                        _longMonth = CellsParseTokenInspector.CheckLongFromParsedTextMonth(len);
                        len = CellsParseTokenInspector.GetLengthFromParsedTextMonth(len);
                        _pos += len;
                        _sepStart[_seqIndex] = _pos;
                        
                        // Spaces after the name are skipped, but if what follows is not a
                        // separator the cursor steps back one so that the last space serves as the
                        // separator.
                        if (_pos < _end && _cs[_pos] == ' ') {
                            while (true) {
                                _pos++;
                                if (_pos >= _end || _cs[_pos] != ' ') {
                                    if (_pos < _end && !IsMMMSeparator(_cs[_pos]))
                                        _pos--;
                                    break;
                                }
                            }
                        }
                        // A name is accepted when it ends the input, is followed by a separator,
                        // or is followed directly by a digit; otherwise the cursor returns to the
                        // name's start and the characters are handled as text below.
                        if (_pos == _end) {
                            _month = _seqIndex;
                            _seqIndex++;
                            fieldStart = _pos;
                            num = 0;
                            break;
                        }
                        else if (_pos < _end) {
                            if (IsMMMSeparator(_cs[_pos])) {
                                _month = _seqIndex;
                                _seqIndex++;
                                if (_cs[_pos] != ' ')
                                    _pos++;
                                fieldStart = _pos;
                                num = 0;
                                continue;
                            }
                            if (_cs[_pos] >= '0' && _cs[_pos] <= '9') {
                                _month = _seqIndex;
                                _seqIndex++;
                                fieldStart = _pos;
                                num = 0;
                                continue;
                            }
                        }

                        _pos -= len;
                    }

                    // A slot reserved by a comma but not filled by a month name refuses the input.
                    if (_month == _seqIndex)
                        return null;
                }

                // Other characters become skipped text; a text run reaching more than 20
                // characters past the last field's end, or past the start when no field is stored,
                // is refused.
                if (hasK) {
                    if (_pos - (_seqIndex > 0 ? _sepStart[_seqIndex - 1] : _start) > 20)
                        return null;
                }
                else
                    hasK = true;
                _pos++;
                fieldStart = _pos;
                num = 0;
            }

            // After the scan the trailing number becomes the last field and the open part is
            // closed as inside the loop. With no fields stored, leftover characters refuse, so a
            // bare 123 is not a date.
            if (_seqIndex > 0) {
                if (hasD && hasT)
                    return null;

                if (_pos > fieldStart) {
                    _fieldVals[_seqIndex] = num;
                    _fieldStart[_seqIndex] = fieldStart;
                    _sepStart[_seqIndex] = _pos;
                    _seqIndex++;
                }
                // The open part needs at least two fields, so a trailing separator after a single
                // number, or a lone month name, is refused.
                if (_seqIndex < 2)
                    return null;

                if (hasK) {
                    if (!hasD && !inTime) {
                        inTime = !hasT && _month < 0 && _day < 0 && _year < 0;
                        ParseDefaultDate(sepStart, _pos);
                        if (_month < 0) {
                            if (!inTime)
                                return null;
                        }
                        else {
                            hasD = true;
                            inTime = false;
                        }
                    }
                    if (inTime) {
                        ParseDefaultTime(sepStart, _pos);
                        if (_minute < 0)
                            return null;

                        inTime = false;
                        hasT = true;
                    }
                }
                else {
                    if (inTime) {
                        BuildTimePart(true);
                        if (_minute < 0)
                            return null;
                        inTime = false;
                        hasT = true;
                    }
                    else {
                        if (hasD)
                            return null;
                        // With no year known, a comma or group separator after the last field is
                        // refused.
                        if (_year < 0) {
                            for (int i = _sepStart[_seqIndex - 1]; i < _pos; i++) {
                                if (_cs[i] == ',' || _cs[i] == _localeNFConsts.NumberGroupSeparator)
                                    return null;
                            }
                        }
                        BuildDatePart();
                        if (_month < 0)
                            return null;

                        hasD = true;
                    }
                }

                // Copies any text left after the last field into the format.
                AppendSep(_sepStart[_seqIndex - 1], _pos, false);
            }
            else if (_pos > fieldStart)
                return null;

            // AM/PM needs hour and minute with the hour at most 12: 12 AM becomes 0, 3 PM becomes
            // 15, 12 PM stays 12.
            if (hasAmPm > 0) {
                if (_minute < 0 || _hour < 0 || _hour > 12)
                    return null;
                if (hasAmPm == 1) {
                    if (_hour == 12)
                        _hour = 0;
                }
                else {
                    if (_hour < 12)
                        _hour += 12;
                }
            }

            // Without a month the result is a time alone, taken as a fraction of a day: 10:30:15
            // gives (10 + 30/60 + 15/3600) / 24, about 0.4377.
            if (_month < 0) {
                if (_minute < 0)
                    return null;
                double dval = 0;
                if (_hour > -1)
                    dval = _hour;
                dval += _minute / 60d;
                if (_second > -1)
                    dval += _second / 3600d;
                if (_millsec > -1)
                    dval += _millsec / 3600000d;
                _parsedInfo.SetValue(TransformHelper.GetDateTimeFromDouble(dval / 24d, false));
            }
            else {
                // DateTime cannot hold 29 February 1900, so that date returns the serial number 60
                // plus the time as a day fraction, typed as numeric. An hour past 23 instead moves
                // it to 1 March with 24 hours removed.
                if (_year == 1900) {
                    if (_month == 2 && _day == 29) {
                        if (_hour > 23) {
                            _month = 3;
                            _day = 1;
                            _hour -= 24;
                        }
                        else {
                            _parsedInfo._type = CellValueType.IsNumeric;
                            double dval = 60;
                            if (_hour > -1)
                                dval += _hour / 24d;
                            if (_minute > -1)
                                dval += _minute / (24d * 60);
                            if (_second > -1)
                                dval += _second / (24d * 60 * 60);
                            if (_millsec > -1)
                                dval += _millsec / (24d * 60 * 60 * 1000);
                            _parsedInfo.SetValue(dval);
                            _parsedInfo.SetFormat(_formatBuffer.ToString());
                            return dval;
                        }
                    }
                }
                // Out-of-range hours or a minute or second of 60 are added to midnight so they roll
                // over. For example, 1/1/2024 25:10 becomes 2 Jan 01:10.
                if (_hour > 23 || _minute > 59 || _second > 59) {
                    DateTime dt = new DateTime(_year, _month, _day > -1 ? _day : 1, 0, 0, 0);
                    if (_millsec > -1)
                        dt = dt.AddMilliseconds(_millsec);
                    if (_minute > -1)
                        dt = dt.AddMinutes(_minute);
                    if (_hour > -1)
                        dt = dt.AddHours(_hour);
                    if (_second > -1)
                        dt = dt.AddSeconds(_second);
                    _parsedInfo.SetValue(dt);
                }
                else {
                    // A missing day defaults to the first, and missing time fields to zero.
                    DateTime dt = new DateTime(_year, _month, _day > -1 ? _day : 1, _hour > -1 ? _hour : 0, _minute > -1 ? _minute : 0, _second > -1 ? _second : 0);
                    if (_millsec > -1)
                        dt = dt.AddMilliseconds(_millsec);
                    _parsedInfo.SetValue(dt);
                }
            }
            // Every successful path stores the format here except the numeric one above, which
            // stores it itself.
            _parsedInfo.SetFormat(_formatBuffer.ToString());
            return _parsedInfo.Value;
        }

        /// <summary>
        /// Exposes the info filled by the last parse; it is the same object each time and is reset
        /// by the next ParseObject.
        /// </summary>
        internal ParsedDateTimeInfo GetParsedInfo() {
            return _parsedInfo;
        }

        /// <summary>
        /// Starts a new part: fields are numbered from 0 again and typed formats from the previous
        /// part are cleared so they cannot leak into it.
        /// </summary>
        void ResetSeqIndex() {
            _seqIndex = 0;
            _fieldFmt[0] = null;
            _fieldFmt[1] = null;
            _fieldFmt[2] = null;
        }

        /// <summary>
        /// Copies _cs from startPos up to endPos into the format. Spaces, commas, hyphens, points
        /// and colons are copied bare; other characters are wrapped in double quotes, so copying "
        /// at " gives a bare space, "at" in quotes, and a bare space.
        /// </summary>
        void AppendSep(int startPos, int endPos, bool datePart) {
            if (startPos == endPos)
                return;
            // If the buffer ends with a closing quote, that quote is removed so new literal text
            // joins the same quoted run: "ab" followed by c becomes "abc".
            bool inSpan = _formatBuffer.Length > 0 && _formatBuffer[_formatBuffer.Length - 1] == '"';
            if (inSpan)
                _formatBuffer.Length -= 1;
            while (startPos < endPos) {
                switch (_cs[startPos]) { 
                    case ' ':
                    case ',':
                    case '-':
                    case '.':
                    case ':':
                        if (inSpan) {
                            _formatBuffer.Append('\"');
                            inSpan = false;
                        }
                        break;
                    // In a date part, a '/' that differs from the locale date separator is escaped
                    // with a backslash unless it is inside quotes; otherwise it ends any quoted
                    // run.
                    case '/':
                        if (datePart && _cs[startPos] != _localeNFConsts.YmdSeparator) {
                            if (!inSpan)
                                _formatBuffer.Append('\\');
                        }
                        else if (inSpan) {
                            _formatBuffer.Append('\"');
                            inSpan = false;
                        }
                        break;
                    default:
                        if (!inSpan) {
                            _formatBuffer.Append('\"');
                            inSpan = true;
                        }
                        break;
                }
                _formatBuffer.Append(_cs[startPos]);
                startPos++;
            }
            if (inSpan)
                _formatBuffer.Append('\"');
        }

        /// <summary>
        /// Copies the separator between field seqIndex and the next one; nothing is copied after
        /// the last field, which the callers in Parse handle.
        /// </summary>
        void AppendSeqSep(int seqIndex, bool datePart) {
            if (seqIndex < _seqIndex - 1)
                AppendSep(_sepStart[seqIndex], _fieldStart[seqIndex + 1], datePart);
        }

        /// <summary>
        /// Assigns hour, minute and second positions for the current time part, writes their codes
        /// and replaces positions with values. On failure it sets _minute to -1, which every caller
        /// checks. hm chooses hour:minute (true) or minute:second (false) for two untyped fields.
        /// </summary>
        void BuildTimePart(bool hm) {
            // Three untyped fields are hour, minute, second. A typed hour needs typed minute and
            // second, and a typed minute or second without a typed hour is refused.
            if (_seqIndex > 2) {
                if (_hour < 0) {
                    if (_minute > -1 || _second > -1) {
                        _minute = -1;
                        return;
                    }
                    _hour = 0;
                    _minute = 1;
                    _second = 2;
                }
                else {
                    if (_minute < 0 || _second < 0) {
                        _minute = -1;
                        return;
                    }
                }
            }
            else if (_seqIndex > 1) {
                if (_minute < 0) {
                    if (_hour < 0) {
                        if (_second < 0) {
                            if (hm) {
                                _hour = 0;
                                _minute = 1;
                            }
                            else {
                                _minute = 0;
                                _second = 1;
                            }
                        }
                        else {
                            _minute = -1;
                            return;
                        }
                    }
                    else {
                        _minute = -1;
                        return;
                    }
                }
                else {
                    if (_hour < 0 && _second < 0) {
                        _minute = -1;
                        return;
                    }
                }
            }
            else {
                _minute = -1;
                return;
            }

            // BuildHMS checks the layout and writes codes; then positions become values. One field
            // equal to 60 is kept for roll-over later, but two are refused, so hour 10 with minute
            // 60 passes while 60 and 60 do not.
            BuildHMS();
            if (_minute < 0)
                return;

            int overflows = 0;
            _minute = _fieldVals[_minute];
            if (_minute == 60)
                overflows++;
            if (_hour > -1) {
                _hour = _fieldVals[_hour];
                if (_hour == 60)
                    overflows++;
            }
            if (_second > -1) {
                _second = _fieldVals[_second];
                if (_second == 60)
                    overflows++;
            }
            if (overflows > 1)
                _minute = -1;
        }

        /// <summary>
        /// Accepts only layouts where the known positions form a permutation, then calls the format
        /// builders in position order so each appends the separator that follows it. Hour at 0
        /// allows h m s or h s m, hour at 1 allows m h s or s h m, and otherwise m s h or s m h,
        /// with the hour optional there.
        /// </summary>
        void BuildHMS() {
            if (_hour == 0) {
                if (_minute == 1) {
                    if (_second > -1 && _second != 2) {
                        _minute = -1;
                        return;
                    }
                    BuildHourFormat();
                    BuildMinuteFormat();
                    BuildSecondFormat();
                    return;
                }
                if (_minute == 2) {
                    if (_second != 1) {
                        _minute = -1;
                        return;
                    }
                    BuildHourFormat();
                    BuildSecondFormat();
                    BuildMinuteFormat();
                    return;
                }
            }
            else if (_hour == 1) {
                if (_minute == 0) {
                    if (_second > -1 && _second != 2) {
                        _minute = -1;
                        return;
                    }
                    BuildMinuteFormat();
                    BuildHourFormat();
                    BuildSecondFormat();
                    return;
                }
                if (_minute == 2) {
                    if (_second != 0) {
                        _minute = -1;
                        return;
                    }
                    BuildSecondFormat();
                    BuildHourFormat();
                    BuildMinuteFormat();
                    return;
                }
            }
            else {
                if (_minute == 0) {
                    if (_second != 1) {
                        _minute = -1;
                        return;
                    }
                    BuildMinuteFormat();
                    BuildSecondFormat();
                    BuildHourFormat();
                    return;
                }
                if (_minute == 1) {
                    if (_second != 0) {
                        _minute = -1;
                        return;
                    }
                    BuildSecondFormat();
                    BuildMinuteFormat();
                    BuildHourFormat();
                    return;
                }
            }
            // Any other combination, such as two kinds at the same position, is refused.
            _minute = -1;
        }

        /// <summary>
        /// Uses the typed format if there is one; otherwise a value over 23 gives "[h]", a
        /// zero-padded value such as 09 gives "hh", and anything else gives "h".
        /// </summary>
        void BuildHourFormat() {
            if (_hour < 0)
                return;
            _parsedInfo.SetHasField(DateTimeFieldType.Hour);
            if (_fieldFmt[_hour] != null) {
                _formatBuffer.Append(_fieldFmt[_hour]);
            }
            else {
                if (_fieldVals[_hour] > 23)
                    _formatBuffer.Append("[h]");
                else if (_fieldVals[_hour] < 10 && _sepStart[_hour] - _fieldStart[_hour] > 1)
                    _formatBuffer.Append("hh");
                else
                    _formatBuffer.Append('h');
                AppendSeqSep(_hour, false);
            }
        }

        /// <summary>
        /// "mm" is written for a two-character minute below 10 or when the second is zero-padded,
        /// so fields 10, 30, 07 give h:mm:ss; a one-character minute always gives "m".
        /// </summary>
        void BuildMinuteFormat() {
            _parsedInfo.SetHasField(DateTimeFieldType.Minute);
            if (_fieldFmt[_minute] != null) {
                _formatBuffer.Append(_fieldFmt[_minute]);
            }
            else {
                if (_sepStart[_minute] - _fieldStart[_minute] > 1 && (_fieldVals[_minute] < 10 || (_second > -1 && _fieldVals[_second] < 10 && _sepStart[_second] - _fieldStart[_second] > 1)))
                    _formatBuffer.Append("mm");
                else
                    _formatBuffer.Append('m');
                AppendSeqSep(_minute, false);
            }
        }

        /// <summary>
        /// Mirrors BuildMinuteFormat: "ss" for a two-character second below 10 or when the minute
        /// is zero-padded.
        /// </summary>
        void BuildSecondFormat() {
            if (_second < 0)
                return;
            _parsedInfo.SetHasField(DateTimeFieldType.Second);
            if (_fieldFmt[_second] != null) {
                _formatBuffer.Append(_fieldFmt[_second]);
            }
            else {
                if (_sepStart[_second] - _fieldStart[_second] > 1 && (_fieldVals[_second] < 10 || (_minute > -1 && _fieldVals[_minute] < 10 && _sepStart[_minute] - _fieldStart[_minute] > 1)))
                    _formatBuffer.Append("ss");
                else
                    _formatBuffer.Append('s');
                AppendSeqSep(_second, false);
            }
        }

        /// <summary>
        /// Assigns year, month and day positions for the current date part, writes their codes in
        /// position order and replaces positions with values. On failure it sets _month to -1,
        /// which every caller checks. Fewer than two fields leaves everything unchanged.
        /// </summary>
        void BuildDatePart() {
            if (_seqIndex < 2)
                return;
            // In strict mode a three-field date must follow the locale order exactly: missing
            // positions are filled from the order, a typed field elsewhere refuses, and all three
            // values must pass their checks. For dmy, fields 3, 5, 2024 give 3 May 2024.
            if (_seqIndex > 2 && _parseOptions.StrictYmdOrder) {
                switch (_localeNFConsts.YMDOrder) {
                    case YMDOrder.ydm:
                        if (_year < 0)
                            _year = 0;
                        else if (_year != 0) {
                            _month = -1;
                            return;
                        }
                        if (_day < 0)
                            _day = 1;
                        else if (_day != 1) {
                            _month = -1;
                            return;
                        }
                        if (_month < 0)
                            _month = 2;
                        else if (_month != 2) {
                            _month = -1;
                            return;
                        }
                        if (CheckYear() && CheckMonth() && CheckDay()) {
                            BuildYearFormat();
                            BuildDayFormat();
                            BuildMonthFormat();
                        }
                        else {
                            _month = -1;
                            return;
                        }
                        break;
                    case YMDOrder.ymd:
                        if (_year < 0)
                            _year = 0;
                        else if (_year != 0) {
                            _month = -1;
                            return;
                        }
                        if (_month < 0)
                            _month = 1;
                        else if (_month != 1) {
                            _month = -1;
                            return;
                        }
                        if (_day < 0)
                            _day = 2;
                        else if (_day != 2) {
                            _month = -1;
                            return;
                        }
                        if (CheckYear() && CheckMonth() && CheckDay()) {
                            BuildYearFormat();
                            BuildMonthFormat();
                            BuildDayFormat();
                        }
                        else {
                            _month = -1;
                            return;
                        }
                        break;
                    case YMDOrder.myd:
                        if (_month < 0)
                            _month = 0;
                        else if (_month != 0) {
                            _month = -1;
                            return;
                        }
                        if (_year < 0)
                            _year = 1;
                        else if (_year != 1) {
                            _month = -1;
                            return;
                        }
                        if (_day < 0)
                            _day = 2;
                        else if (_day != 2) {
                            _month = -1;
                            return;
                        }
                        if (CheckYear() && CheckMonth() && CheckDay()) {
                            BuildMonthFormat();
                            BuildYearFormat();
                            BuildDayFormat();
                        }
                        else {
                            _month = -1;
                            return;
                        }
                        break;
                    case YMDOrder.dym:
                        if (_day < 0)
                            _day = 0;
                        else if (_day != 0) {
                            _month = -1;
                            return;
                        }
                        if (_year < 0)
                            _year = 1;
                        else if (_year != 1) {
                            _month = -1;
                            return;
                        }
                        if (_month < 0)
                            _month = 2;
                        else if (_month != 2) {
                            _month = -1;
                            return;
                        }
                        if (CheckYear() && CheckMonth() && CheckDay()) {
                            BuildDayFormat();
                            BuildYearFormat();
                            BuildMonthFormat();
                        }
                        else {
                            _month = -1;
                            return;
                        }
                        break;
                    case YMDOrder.dmy:
                        if (_day < 0)
                            _day = 0;
                        else if (_day != 0) {
                            _month = -1;
                            return;
                        }
                        if (_month < 0)
                            _month = 1;
                        else if (_month != 1) {
                            _month = -1;
                            return;
                        }
                        if (_year < 0)
                            _year = 2;
                        else if (_year != 2) {
                            _month = -1;
                            return;
                        }
                        if (CheckYear() && CheckMonth() && CheckDay()) {
                            BuildDayFormat();
                            BuildMonthFormat();
                            BuildYearFormat();
                        }
                        else {
                            _month = -1;
                            return;
                        }
                        break;
                    case YMDOrder.mdy:
                        if (_month < 0)
                            _month = 0;
                        else if (_month != 0) {
                            _month = -1;
                            return;
                        }
                        if (_day < 0)
                            _day = 1;
                        else if (_day != 1) {
                            _month = -1;
                            return;
                        }
                        if (_year < 0)
                            _year = 2;
                        else if (_year != 2) {
                            _month = -1;
                            return;
                        }
                        if (CheckYear() && CheckMonth() && CheckDay()) {
                            BuildMonthFormat();
                            BuildDayFormat();
                            BuildYearFormat();
                        }
                        else {
                            _month = -1;
                            return;
                        }
                        break;
                    default:
                        _month = -1;
                        return;
                }
                // On this path every position is set, so the day is read directly.
                _month = _fieldVals[_month];
                _day = _fieldVals[_day];
                _year = GetYear();
            }
            else {
                // Without strict order, a value over 31 marks the year, and once a year is known a
                // value over 12 at another position marks the day, so fields 5, 13, 2024 give May
                // 13.
                if (_year < 0) {
                    for (int i = 0; i < _seqIndex; i++) {
                        if (_fieldVals[i] > 31) {
                            _year = i;
                            break;
                        }
                    }
                }
                if (_day < 0 && _year > -1) {
                    for (int i = 0; i < _seqIndex; i++) {
                        if (i != _year && _fieldVals[i] > 12) {
                            _day = i;
                            break;
                        }
                    }
                }
                // Two fields: a year claims one and the month the other, leaving no day, so fields
                // 2024 and 3 give March 2024; otherwise month and day are sorted out below.
                if (_seqIndex == 2) {
                    if (_year == 0) {
                        _month = 1;
                        if (!CheckYear() || !CheckMonth()) {
                            _month = -1;
                            return;
                        }
                        BuildYearFormat();
                        BuildMonthFormat();
                    }
                    else if (_year == 1) {
                        _month = 0;
                        if (!CheckYear() || !CheckMonth()) {
                            _month = -1;
                            return;
                        }
                        BuildMonthFormat();
                        BuildYearFormat();
                    }
                    else {
                        // Month known at position 0. With a known day it is month then day.
                        // Otherwise a month-before-day locale tries a day first and a year second,
                        // while other locales try a year first and fall back to a day only for a
                        // month of three or more characters or a full name. Fields Feb and 30
                        // become February 1930, since 30 is not a February day.
                        if (_month == 0) {
                            if (!CheckMonth()) {
                                _month = -1;
                                return;
                            }
                            if (_day > -1) {
                                if (!CheckDay()) {
                                    _month = -1;
                                    return;
                                }
                                BuildMonthFormat();
                                BuildDayFormat();
                            }
                            else if (IsMonthPriorToDay()) {
                                _day = 1;
                                if (CheckDay()) {
                                    BuildMonthFormat();
                                    BuildDayFormat();
                                }
                                else {
                                    _year = 1;
                                    if (CheckYear()) {
                                        _day = -1;
                                        BuildMonthFormat();
                                        BuildYearFormat();
                                    }
                                    else {
                                        _month = -1;
                                        return;
                                    }
                                }
                            }
                            else {
                                _year = 1;
                                if (CheckYear()) {
                                    _day = -1;
                                    BuildMonthFormat();
                                    BuildYearFormat();
                                }
                                else if (_longMonth || _sepStart[_month] - _fieldStart[_month] > 2) {
                                    _day = 1;
                                    if (CheckDay()) {
                                        _year = -1;
                                        BuildMonthFormat();
                                        BuildDayFormat();
                                    }
                                    else {
                                        _month = -1;
                                        return;
                                    }
                                }
                                else {
                                    _month = -1;
                                    return;
                                }
                            }
                        }
                        else if (_month == 1) {
                            if (!CheckMonth()) {
                                _month = -1;
                                return;
                            }
                            if (_day > -1) {
                                if (!CheckDay()) {
                                    _month = -1;
                                    return;
                                }
                                BuildDayFormat();
                                BuildMonthFormat();
                            }
                            else if (_isStandard || !IsMonthPriorToDay()) {
                                _day = 0;
                                if (CheckDay()) {
                                    BuildDayFormat();
                                    BuildMonthFormat();
                                }
                                else {
                                    _year = 0;
                                    if (CheckYear()) {
                                        _day = -1;
                                        BuildYearFormat();
                                        BuildMonthFormat();
                                    }
                                    else {
                                        _month = -1;
                                        return;
                                    }
                                }
                            }
                            else {
                                _year = 0;
                                if (CheckYear()) {
                                    _day = -1;
                                    BuildYearFormat();
                                    BuildMonthFormat();
                                }
                                else if (_longMonth || _sepStart[_month] - _fieldStart[_month] > 2) {
                                    _day = 0;
                                    if (CheckDay()) {
                                        _year = -1;
                                        BuildDayFormat();
                                        BuildMonthFormat();
                                    }
                                    else {
                                        _month = -1;
                                        return;
                                    }
                                }
                                else {
                                    _month = -1;
                                    return;
                                }
                            }
                        }
                        else {
                            // Neither year nor month known: a known day decides; otherwise the
                            // locale order picks the month and the two swap if that value is not a
                            // month. If the day then fails it becomes a year: in a month-first
                            // locale 5 and 13 give May 13, 13 and 5 swap to 13 May, and 2 and 30
                            // give February 1930.
                            if (_day == 0) {
                                _month = 1;
                                if (!CheckMonth() || !CheckDay()) {
                                    _month = -1;
                                    return;
                                }
                                BuildDayFormat();
                                BuildMonthFormat();
                            }
                            else if (_day == 1) {
                                _month = 0;
                                if (!CheckMonth() || !CheckDay()) {
                                    _month = -1;
                                    return;
                                }
                                BuildMonthFormat();
                                BuildDayFormat();
                            }
                            else {
                                _month = IsMonthPriorToDay() ? 0 : 1;
                                _day = 1 - _month;
                                if (!CheckMonth()) {
                                    _day = _month;
                                    _month = 1 - _day;
                                    if (!CheckMonth()) {
                                        _month = -1;
                                        return;
                                    }
                                }
                                if (CheckDay()) {
                                    if (_month == 0) {
                                        BuildMonthFormat();
                                        BuildDayFormat();
                                    }
                                    else {
                                        BuildDayFormat();
                                        BuildMonthFormat();
                                    }
                                }
                                else {
                                    _year = _day;
                                    _day = -1;
                                    if (!CheckYear()) {
                                        _month = -1;
                                        return;
                                    }
                                    if (_month == 0) {
                                        BuildMonthFormat();
                                        BuildYearFormat();
                                    }
                                    else
                                    {
                                        BuildYearFormat();
                                        BuildMonthFormat();
                                    }
                                }
                            }
                        }
                    }
                }
                else  {
                    // Year first gives year, month, day unless the day is known to be second,
                    // so "2024-3-5" gives "yyyy-m-d".
                    if (_year == 0) {
                        if (!CheckYear()) {
                            _month = -1;
                            return;
                        }
                        // Positions sum to 0 + 1 + 2 = 3, so with the year at 0 the day takes 3
                        // minus the month. Fields 2024, 13, 5 have the day marked at 1 during the
                        // scan, giving month 5 and format yyyy-d-m.
                        _month = _day == 1 ? 2 : 1;
                        _day = 3 - _month;
                        if (!CheckMonth() || !CheckDay()) {
                            _month = -1;
                            return;
                        }
                        BuildYearFormat();
                        if (_month == 1) {
                            BuildMonthFormat();
                            BuildDayFormat();
                        }
                        else {
                            BuildDayFormat();
                            BuildMonthFormat();
                        }
                    }
                    else if (_year == 1) {
                        // Year in the middle: month and day take positions 0 and 2 (2 minus one
                        // gives the other), by locale order unless one is known, swapping once if
                        // the chosen month fails.
                        if (!CheckYear()) {
                            _month = -1;
                            return;
                        }
                        bool needCheck = true;
                        if (_month < 0) {
                            if (_day < 0) {
                                _month = IsMonthPriorToDay() ? 0 : 2;
                                _day = 2 - _month;
                                if (!CheckMonth()) {
                                    _day = _month;
                                    _month = 2 - _day;
                                    if (!CheckMonth()) {
                                        _month = -1;
                                        return;
                                    }
                                }
                                if (!CheckDay()) {
                                    _month = -1;
                                    return;
                                }
                                needCheck = false;
                            }
                            else
                                _month = 2 - _day;
                        }
                        else if (_day < 0)
                            _day = 2 - _month;
                        if (needCheck) {
                            if (!CheckMonth() || !CheckDay()) {
                                _month = -1;
                                return;
                            }
                        }
                        if (_month == 0) {
                            BuildMonthFormat();
                            BuildYearFormat();
                            BuildDayFormat();
                        }
                        else {
                            BuildDayFormat();
                            BuildYearFormat();
                            BuildMonthFormat();
                        }
                    }
                    else if (_year == 2) {
                        // Year last: the same approach over positions 0 and 1, so fields 3, 5,
                        // 2024 give March 5 for mdy and 3 May for dmy.
                        if (!CheckYear()) {
                            _month = -1;
                            return;
                        }
                        bool needCheck = true;
                        if (_month < 0) {
                            if (_day < 0) {
                                _month = IsMonthPriorToDay() ? 0 : 1;
                                _day = 1 - _month;
                                if (!CheckMonth()) {
                                    _day = _month;
                                    _month = 1 - _day;
                                    if (!CheckMonth()) {
                                        _month = -1;
                                        return;
                                    }
                                }
                                if (!CheckDay()) {
                                    _month = -1;
                                    return;
                                }
                                needCheck = false;
                            }
                            else
                                _month = 1 - _day;
                        }
                        else if (_day < 0)
                            _day = 1 - _month;
                        if (needCheck) {
                            if (!CheckMonth() || !CheckDay()) {
                                _month = -1;
                                return;
                            }
                        }
                        if (_month == 0) {
                            BuildMonthFormat();
                            BuildDayFormat();
                        }
                        else {
                            BuildDayFormat();
                            BuildMonthFormat();
                        }
                        BuildYearFormat();
                    }
                    else {
                        // No year found, month first: the day goes last when the last field has
                        // one character or the locale is myd, otherwise in the middle, swapping
                        // with the year if that day fails. Fields Mar, 24, 5 give 5 March 2024.
                        if (_month == 0) {
                            if (!CheckMonth()) {
                                _month = -1;
                                return;
                            }
                            bool needCheck = true;
                            if (_day < 0) {
                                if (_fieldVals[2] < 10 && _sepStart[2] - _fieldStart[2] == 1 || _localeNFConsts.YMDOrder == YMDOrder.myd)
                                    _day = 2;
                                else
                                    _day = 1;
                                // Positions sum to 3, so with the month at 0 the year sits at 3
                                // minus the day.
                                _year = 3 - _day;
                                if (!CheckYear()) {
                                    _month = -1;
                                    return;
                                }
                                if (CheckDay())
                                    needCheck = false;
                                else {
                                    _day = _year;
                                    _year = 3 - _day;
                                }
                            }
                            else
                                _year = 3 - _day;
                            if (needCheck) {
                                if (!CheckYear() || !CheckDay()) {
                                    _month = -1;
                                    return;
                                }
                            }
                            BuildMonthFormat();
                            if (_day == 1) {
                                BuildDayFormat();
                                BuildYearFormat();
                            }
                            else {
                                BuildYearFormat();
                                BuildDayFormat();
                            }
                        }
                        else if (_month == 1) {
                            if (!CheckMonth()) {
                                _month = -1;
                                return;
                            }
                            bool needCheck = true;
                            if (_day < 0) {
                                if (_fieldVals[2] < 10 && _sepStart[2] - _fieldStart[2] == 1)
                                    _day = 2;
                                else
                                    _day = !IsDayPriorToYear() && _sepStart[1] - _fieldStart[1] <= 2 ? 2 : 0;
                                _year = 2 - _day;
                                if (!CheckYear()) {
                                    _month = -1;
                                    return;
                                }
                                if (CheckDay())
                                    needCheck = false;
                                else {
                                    _day = _year;
                                    _year = 2 - _day;
                                }
                            }
                            else
                                _year = 2 - _day;
                            if (needCheck) {
                                if (!CheckYear() || !CheckDay()) {
                                    _month = -1;
                                    return;
                                }
                            }
                            if (_day == 0) {
                                BuildDayFormat();
                                BuildMonthFormat();
                                BuildYearFormat();
                            }
                            else {
                                BuildYearFormat();
                                BuildMonthFormat();
                                BuildDayFormat();
                            }
                        }
                        else if (_month == 2) {
                            if (!CheckMonth()) {
                                _month = -1;
                                return;
                            }
                            bool needCheck = true;
                            if (_day < 0) {
                                _day = IsDayPriorToYear() ? 0 : 1;
                                _year = 1 - _day;
                                if (!CheckYear()) {
                                    _month = -1;
                                    return;
                                }
                                if (CheckDay())
                                    needCheck = false;
                                else {
                                    _day = _year;
                                    _year = 1 - _day;
                                }
                            }
                            else
                                _year = 1 - _day;
                            if (needCheck) {
                                if (!CheckYear() || !CheckDay()) {
                                    _month = -1;
                                    return;
                                }
                            }
                            if (_day == 0) {
                                BuildDayFormat();
                                BuildYearFormat();
                            }
                            else {
                                BuildYearFormat();
                                BuildDayFormat();
                            }
                            BuildMonthFormat();
                        }
                        else {
                            // Day known at 0: the month goes last when the last field has one
                            // character or the locale is dym, otherwise in the middle, swapping
                            // with the year if the month fails.
                            if (_day == 0) {
                                if (_fieldVals[2] < 10 && _sepStart[2] - _fieldStart[2] == 1 || _localeNFConsts.YMDOrder == YMDOrder.dym)
                                    _month = 2;
                                else
                                    _month = 1;
                                _year = 3 - _month;
                                if (!CheckYear()) {
                                    _month = -1;
                                    return;
                                }
                                if (!CheckMonth()) {
                                    _year = _month;
                                    _month = 3 - _year;
                                    if (!CheckYear() || !CheckMonth()) {
                                        _month = -1;
                                        return;
                                    }
                                }
                                BuildDayFormat();
                                if (_month == 1) {
                                    BuildMonthFormat();
                                    BuildYearFormat();
                                }
                                else {
                                    BuildYearFormat();
                                    BuildMonthFormat();
                                }
                            }
                            else if (_day == 1) {
                                if (_fieldVals[2] < 10 && _sepStart[2] - _fieldStart[2] == 1 || _localeNFConsts.YMDOrder == YMDOrder.ydm)
                                    _month = 2;
                                else
                                    _month = 1;
                                _year = 2 - _month;
                                if (!CheckYear()) {
                                    _month = -1;
                                    return;
                                }
                                if (!CheckMonth()) {
                                    _year = _month;
                                    _month = 2 - _year;
                                    if (!CheckYear() || !CheckMonth()) {
                                        _month = -1;
                                        return;
                                    }
                                }
                                if (_month == 0) {
                                    BuildMonthFormat();
                                    BuildDayFormat();
                                    BuildYearFormat();
                                }
                                else {
                                    BuildYearFormat();
                                    BuildDayFormat();
                                    BuildMonthFormat();
                                }
                            }
                            else if (_day == 2) {
                                if (_fieldVals[0] < 10 && _sepStart[0] - _fieldStart[0] == 1 || _localeNFConsts.YMDOrder == YMDOrder.myd)
                                    _month = 0;
                                else
                                    _month = 1;
                                _year = 1 - _month;
                                if (!CheckYear()) {
                                    _month = -1;
                                    return;
                                }
                                if (!CheckMonth()) {
                                    _year = _month;
                                    _month = 1 - _year;
                                    if (!CheckYear() || !CheckMonth()) {
                                        _month = -1;
                                        return;
                                    }
                                }
                                if (_month == 0) {
                                    BuildMonthFormat();
                                    BuildYearFormat();
                                }
                                else {
                                    BuildYearFormat();
                                    BuildMonthFormat();
                                }
                                BuildDayFormat();
                            }
                            else {
                                // Nothing identified, so whole layouts are tried in turn.
                                BuildYMDDefault();
                                if (_month < 0) {
                                    return;
                                }
                            }
                        }
                    }
                }

                // Positions become values; a missing day defaults to 1, and GetYear supplies the
                // current year when none was found.
                if (_month < 0)
                    return;
                _month = _fieldVals[_month];
                if (_day < 0)
                    _day = 1;
                else
                    _day = _fieldVals[_day];
                _year = GetYear();
            }
        }

        /// <summary>
        /// Writes the three date codes in position order once year and month positions are set; the
        /// remaining position is treated as the day.
        /// </summary>
        void BuildYMD() {
            for (int i = 0; i < 3; i++) {
                if (_year == i)
                    BuildYearFormat();
                else if (_month == i)
                    BuildMonthFormat();
                else
                    BuildDayFormat();
            }
        }

        /// <summary>
        /// True for mdy, ymd and myd, the orders where the month precedes the day.
        /// </summary>
        bool IsMonthPriorToDay() {
            switch (_localeNFConsts.YMDOrder) {
                case YMDOrder.dmy:
                case YMDOrder.ydm:
                case YMDOrder.dym:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// True for mdy, dmy and myd, the orders where the month precedes the year.
        /// </summary>
        bool IsMonthPriorToYear() {
            switch (_localeNFConsts.YMDOrder) {
                case YMDOrder.ymd:
                case YMDOrder.ydm:
                case YMDOrder.dym:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// True for mdy, dmy and dym, the orders where the day precedes the year.
        /// </summary>
        bool IsDayPriorToYear() {
            switch (_localeNFConsts.YMDOrder) {
                case YMDOrder.ymd:
                case YMDOrder.myd:
                case YMDOrder.ydm:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Days in the month at _month, with February using GetYear. The bit test gives 31 for odd
        /// months up to July and even months from August: April is 30 + 0, July 30 + 1, September
        /// 31 - 1.
        /// </summary>
        int GetLastDayOfMonth() {
            int month = _fieldVals[_month];
            if (month == 2)
                return DateTime.IsLeapYear(GetYear()) ? 29 : 28;
            return month < 8 ? 30 + (month & 1) : 31 - (month & 1);
        }

        /// <summary>
        /// A missing year is the current year. An untyped year of one or two characters is widened
        /// with a pivot of 30: 29 becomes 2029 and 30 becomes 1930. Typed years and longer numbers
        /// are kept as read.
        /// </summary>
        int GetYear() {
            int year;
            if (_year < 0)
                year = DateTime.Today.Year;
            else {
                year = _fieldVals[_year];
                if (_fieldFmt[_year] == null && _sepStart[_year] - _fieldStart[_year] < 3) {
                    if (year < 30)
                        year += 2000;
                    else
                        year += 1900;
                }
            }
            return year;
        }

        /// <summary>
        /// Two characters accept any value, four need 1899 or later, and any other length passes
        /// only for a typed field, so 202 is refused.
        /// </summary>
        bool CheckYear() {
            var len = _sepStart[_year] - _fieldStart[_year];
            if (len == 2)
                return _fieldVals[_year] > -1;
            else if (len == 4)
                return _fieldVals[_year] > 1898;
            else if (_fieldFmt[_year] == null)
                return false;
            return true;
        }

        /// <summary>
        /// Accepts 1 to 12; a field of three or more characters starting with '0', such as 012, is
        /// refused unless typed.
        /// </summary>
        bool CheckMonth() {
            return _fieldVals[_month] > 0 && _fieldVals[_month] < 13 && (_sepStart[_month] - _fieldStart[_month] < 3
                || _cs[_fieldStart[_month]] != '0' || _fieldFmt[_month] != null);
        }

        /// <summary>
        /// Accepts 29 February 1900, which Parse handles specially; otherwise 1 to the month's last
        /// day with at most two characters unless typed. It reads the month value, so the month
        /// position must already be set.
        /// </summary>
        bool CheckDay() {
            int i = _fieldVals[_day];
            if (i == 29) {
                if (GetYear() == 1900 && _fieldVals[_month] == 2) {
                    return true;
                }
            }
            return _fieldVals[_day] > 0 && _fieldVals[_day] <= GetLastDayOfMonth() && (_sepStart[_day] - _fieldStart[_day] < 3 || _fieldFmt[_day] != null);
        }

        /// <summary>
        /// "yyyy" for three or more characters, "yy" otherwise, followed by the separator after the
        /// field.
        /// </summary>
        void BuildYearFormat() {
            _parsedInfo.SetHasField(DateTimeFieldType.Year);
            if (_fieldFmt[_year] != null) {
                _formatBuffer.Append(_fieldFmt[_year]);
            }
            else {
                if (_sepStart[_year] - _fieldStart[_year] > 2)
                    _formatBuffer.Append("yyyy");
                else
                    _formatBuffer.Append("yy");
                AppendSeqSep(_year, true);
            }
        }

        /// <summary>
        /// One character gives "m"; two give "mm" when below 10 or when the day is zero-padded,
        /// else "m"; three or more, a month name, give "mmmm" for a full name or "mmm". Each case
        /// records a different month flag in the parsed info.
        /// </summary>
        void BuildMonthFormat() {
            if (_fieldFmt[_month] != null) {
                _formatBuffer.Append(_fieldFmt[_month]);
            }
            else {
                switch (_sepStart[_month] - _fieldStart[_month]) {
                    case 1:
                        _formatBuffer.Append('m');
                        _parsedInfo.SetHasField(DateTimeFieldType.MonthDigit);
                        break;
                    case 2:
                        if (_fieldVals[_month] < 10 || (_day > -1 && _fieldVals[_day] < 10 && _sepStart[_day] - _fieldStart[_day] > 1))
                            _formatBuffer.Append("mm");
                        else
                            _formatBuffer.Append('m');
                        _parsedInfo.SetHasField(DateTimeFieldType.Month);
                        break;
                    default:
                        if (_longMonth) {
                            _formatBuffer.Append("mmmm");
                            _parsedInfo.SetHasField(DateTimeFieldType.MonthLong);
                        }
                        else {
                            _formatBuffer.Append("mmm");
                            _parsedInfo.SetHasField(DateTimeFieldType.MonthShort);
                        }
                        break;
                }
                AppendSeqSep(_month, true);
            }
        }

        /// <summary>
        /// One character gives "d"; two give "dd" when below 10 or when the month is a
        /// two-character value below 10, so day 15 with month 03 gives "dd" but with month 3 gives
        /// "d".
        /// </summary>
        void BuildDayFormat() {
            _parsedInfo.SetHasField(DateTimeFieldType.Day);
            if (_fieldFmt[_day] != null) {
                _formatBuffer.Append(_fieldFmt[_day]);
            }
            else {
                if (_sepStart[_day] - _fieldStart[_day] == 1)
                    _formatBuffer.Append('d');
                else if (_fieldVals[_day] < 10 || (_month > -1 && _fieldVals[_month] < 10 && _sepStart[_month] - _fieldStart[_month] == 2))
                    _formatBuffer.Append("dd");
                else
                    _formatBuffer.Append('d');
                AppendSeqSep(_day, true);
            }
        }

        /// <summary>
        /// Tries the locale's own layout, then a fixed fallback list for that locale, stopping at
        /// the first layout whose year, month and day all pass. The myd and dym layouts are tried
        /// only when the locale order is one of those two. With mdy, fields 13, 5, 24 fail as mdy
        /// and succeed as dmy, giving 13 May 2024.
        /// </summary>
        void BuildYMDDefault() {
            BuildYMDDefault(_localeNFConsts.YMDOrder);
            if (_month > -1)
                return;
            switch (_localeNFConsts.YMDOrder) { 
                case YMDOrder.mdy:
                    BuildYMDDefault(YMDOrder.dmy);
                    if (_month > -1)
                        break;
                    BuildYMDDefault(YMDOrder.ymd);
                    if (_month > -1)
                        break;
                    BuildYMDDefault(YMDOrder.ydm);
                    break;
                case YMDOrder.dmy:
                    BuildYMDDefault(YMDOrder.mdy);
                    if (_month > -1)
                        break;
                    BuildYMDDefault(YMDOrder.ymd);
                    if (_month > -1)
                        break;
                    BuildYMDDefault(YMDOrder.ydm);
                    break;
                case YMDOrder.ymd:
                    BuildYMDDefault(YMDOrder.mdy);
                    if (_month > -1)
                        break;
                    BuildYMDDefault(YMDOrder.dmy);
                    if (_month > -1)
                        break;
                    BuildYMDDefault(YMDOrder.ydm);
                    break;
                case YMDOrder.ydm:
                    BuildYMDDefault(YMDOrder.dmy);
                    if (_month > -1)
                        break;
                    BuildYMDDefault(YMDOrder.ymd);
                    if (_month > -1)
                        break;
                    BuildYMDDefault(YMDOrder.mdy);
                    break;
                case YMDOrder.dym:
                    BuildYMDDefault(YMDOrder.myd);
                    if (_month > -1)
                        break;
                    BuildYMDDefault(YMDOrder.dmy);
                    if (_month > -1)
                        break;
                    BuildYMDDefault(YMDOrder.mdy);
                    if (_month > -1)
                        break;
                    BuildYMDDefault(YMDOrder.ymd);
                    if (_month > -1)
                        break;
                    BuildYMDDefault(YMDOrder.ydm);
                    break;
                case YMDOrder.myd:
                    BuildYMDDefault(YMDOrder.dym);
                    if (_month > -1)
                        break;
                    BuildYMDDefault(YMDOrder.dmy);
                    if (_month > -1)
                        break;
                    BuildYMDDefault(YMDOrder.mdy);
                    if (_month > -1)
                        break;
                    BuildYMDDefault(YMDOrder.ymd);
                    if (_month > -1)
                        break;
                    BuildYMDDefault(YMDOrder.ydm);
                    break;
            }
        }
        /// <summary>
        /// Sets all three positions for the given layout and writes codes only when every check
        /// passes, so a failed attempt leaves the format buffer untouched and just sets _month to
        /// -1.
        /// </summary>
        void BuildYMDDefault(YMDOrder order) {
            switch (order) { 
                case YMDOrder.mdy:
                    _month = 0;
                    _day = 1;
                    _year = 2;
                    if (!CheckYear() || !CheckMonth() || !CheckDay()) {
                        _month = -1;
                        break;
                    }
                    BuildMonthFormat();
                    BuildDayFormat();
                    BuildYearFormat();
                    break;
                case YMDOrder.dmy:
                    _day = 0;
                    _month = 1;
                    _year = 2;
                    if (!CheckYear() || !CheckMonth() || !CheckDay()) {
                        _month = -1;
                        break;
                    }
                    BuildDayFormat();
                    BuildMonthFormat();
                    BuildYearFormat();
                    break;
                case YMDOrder.ymd:
                    _year = 0;
                    _month = 1;
                    _day = 2;
                    if (!CheckYear() || !CheckMonth() || !CheckDay()) {
                        _month = -1;
                        break;
                    }
                    BuildYearFormat();
                    BuildMonthFormat();
                    BuildDayFormat();
                    break;
                case YMDOrder.ydm:
                    _year = 0;
                    _day = 1;
                    _month = 2;
                    if (!CheckYear() || !CheckMonth() || !CheckDay()) {
                        _month = -1;
                        break;
                    }
                    BuildYearFormat();
                    BuildDayFormat();
                    BuildMonthFormat();
                    break;
                case YMDOrder.dym:
                    _day = 0;
                    _year = 1;
                    _month = 2;
                    if (!CheckYear() || !CheckMonth() || !CheckDay()) {
                        _month = -1;
                        break;
                    }
                    BuildDayFormat();
                    BuildYearFormat();
                    BuildMonthFormat();
                    break;
                case YMDOrder.myd:
                    _month = 0;
                    _year = 1;
                    _day = 2;
                    if (!CheckYear() || !CheckMonth() || !CheckDay()) {
                        _month = -1;
                        break;
                    }
                    BuildMonthFormat();
                    BuildYearFormat();
                    BuildDayFormat();
                    break;
            }
        }

        /// <summary>
        /// Separators accepted after a month name: space, comma, hyphen, slash and the locale group
        /// separator; a point counts only when it is that group separator.
        /// </summary>
        bool IsMMMSeparator(char c) {
            switch (c) {
                case ' ':
                case ',':
                case '-':
                case '/':
                    return true;
                case '.':
                    break;
            }
            if (c == _localeNFConsts.NumberGroupSeparator)
                return true;
            return false;
        }

        /// <summary>
        /// Only sets _month to -1, so a date part routed here is always refused by its caller.
        /// </summary>
        void ParseDefaultDate(int startPos, int endPos) {
            _month = -1;
        }

        /// <summary>
        /// Only sets _minute to -1, so a time part routed here is always refused by its caller.
        /// </summary>
        void ParseDefaultTime(int startPos, int endPos) {
            _minute = -1;
        }
        
        /// <summary>
        /// With the second's position known, puts hour and minute in the other two: second first
        /// gives s m h, second in the middle gives m s h, anything else gives h m s, each written
        /// in position order.
        /// </summary>
        void BuildHMSForSameHM() {
            if (_second == 0) {
                _minute = 1;
                _hour = 2;
                BuildSecondFormat();
                BuildMinuteFormat();
                BuildHourFormat();
            }
            else if (_second == 1) {
                _minute = 0;
                _hour = 2;
                BuildMinuteFormat();
                BuildSecondFormat();
                BuildHourFormat();
            }
            else {
                _hour = 0;
                _minute = 1;
                _second = 2;
                BuildHourFormat();
                BuildMinuteFormat();
                BuildSecondFormat();
            }
        }

        void BuildHMSForSameHS() {
            if (_minute == 0) {
                _second = 1;
                _hour = 2;
                BuildMinuteFormat();
                BuildSecondFormat();
                BuildHourFormat();
            }

            if (_minute == 2) {
                _second = 0;
                _hour = 1;
                BuildSecondFormat();
                BuildHourFormat();
                BuildMinuteFormat();
            }
            else {
                _hour = 0;
                _minute = 1;
                _second = 2;
                BuildHourFormat();
                BuildMinuteFormat();
                BuildSecondFormat();
            }
        }

        /// <summary>
        /// With the month position known, compares the other field values with _day and, through
        /// FieldEqualsYear, with a year to place day and year, writing codes in position order.
        /// Three fields use all positions; two fields handle only a month at 0 or 1. When no
        /// arrangement matches it sets _month to -1.
        /// </summary>
        void BuildFixedMonth() {
            if (_seqIndex > 2) {
                if (_month == 0) {
                    if (_fieldVals[1] == _day) {
                        if (_fieldVals[2] == _day) {
                            if (FieldEqualsYear(_day))
                                BuildYMDForSameYD();
                            else
                                _month = -1;
                        }
                        else if (FieldEqualsYear(_fieldVals[2])) {
                            _day = 1;
                            _year = 2;
                            BuildMonthFormat();
                            BuildDayFormat();
                            BuildYearFormat();
                        }
                        else
                            _month = -1;
                    }
                    else {
                        if (_fieldVals[2] == _day) {
                            if (FieldEqualsYear(_fieldVals[1])) {
                                _year = 1;
                                _day = 2;
                                BuildMonthFormat();
                                BuildYearFormat();
                                BuildDayFormat();
                            }
                            else
                                _month = -1;
                        }
                        else
                            _month = -1;
                    }
                }
                else if (_month == 1) {
                    if (_fieldVals[0] == _day) {
                        if (_fieldVals[2] == _day) {
                            if (FieldEqualsYear(_day))
                                BuildYMDForSameYD();
                            else
                                _month = -1;
                        }
                        else if (FieldEqualsYear(_fieldVals[2])) {
                            _day = 0;
                            _year = 2;
                            BuildDayFormat();
                            BuildMonthFormat();
                            BuildYearFormat();
                        }
                        else
                            _month = -1;
                    }
                    else {
                        if (_fieldVals[2] == _day) {
                            if (FieldEqualsYear(_fieldVals[0])) {
                                _year = 0;
                                _day = 2;
                                BuildYearFormat();
                                BuildMonthFormat();
                                BuildDayFormat();
                            }
                            else
                                _month = -1;
                        }
                        else
                            _month = -1;
                    }
                }
                else if (_month == 2) {
                    if (_fieldVals[0] == _day) {
                        if (_fieldVals[1] == _day) {
                            if (FieldEqualsYear(_day))
                                BuildYMDForSameYD();
                            else
                                _month = -1;
                        }
                        else if (FieldEqualsYear(_fieldVals[1])) {
                            _day = 0;
                            _year = 1;
                            BuildDayFormat();
                            BuildYearFormat();
                            BuildMonthFormat();
                        }
                        else
                            _month = -1;
                    }
                    else {
                        if (_fieldVals[1] == _day) {
                            if (FieldEqualsYear(_fieldVals[0])) {
                                _year = 0;
                                _day = 1;
                                BuildYearFormat();
                                BuildDayFormat();
                                BuildMonthFormat();
                            }
                            else
                                _month = -1;
                        }
                        else
                            _month = -1;
                    }
                }
            }
            else {
                if (_month == 0) {
                    if (_fieldVals[1] == _day) {
                        if (_day == 1 && FieldEqualsYear(_day) && _sepStart[1] - _fieldStart[1] > 2) {
                            _year = 1;
                            _day = -1;
                            BuildMonthFormat();
                            BuildYearFormat();
                        }
                        else {
                            _day = 1;
                            _year = -1;
                            BuildMonthFormat();
                            BuildDayFormat();
                        }
                    }
                    else if (FieldEqualsYear(_fieldVals[1])) {
                        _year = 1;
                        _day = -1;
                        BuildMonthFormat();
                        BuildYearFormat();
                    }
                    else
                        _month = -1;
                }
                else if (_month == 1) {
                    if (_fieldVals[0] == _day) {
                        if (_day == 1 && FieldEqualsYear(_day) && _sepStart[0] - _fieldStart[0] > 2) {
                            _year = 0;
                            _day = -1;
                            BuildYearFormat();
                            BuildMonthFormat();
                        }
                        else {
                            _day = 0;
                            _year = -1;
                            BuildDayFormat();
                            BuildMonthFormat();
                        }
                    }
                    else if (FieldEqualsYear(_fieldVals[0])) {
                        _year = 0;
                        _day = -1;
                        BuildYearFormat();
                        BuildMonthFormat();
                    }
                    else
                        _month = -1;
                }
            }
        }

        /// <summary>
        /// True when the value equals _year, or equals _year less 2000 (for _year above 1999) or
        /// less 1900, so 24 matches 2024 and 99 matches 1999.
        /// </summary>
        bool FieldEqualsYear(int fieldVal) {
            if (fieldVal == _year) {
                return true;
            }
            else {
                if (_year > 1999) {
                    if (fieldVal == _year - 2000)
                        return true;
                }
                else {
                    if (fieldVal == _year - 1900)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With the year's position known, month and day fill the other two positions in locale
        /// order; an unknown year falls back to BuildYMDDefault.
        /// </summary>
        void BuildYMDForSameMD() {
            if (_year == 0) {
                BuildYearFormat();
                if (IsMonthPriorToDay()) {
                    _month = 1;
                    _day = 2;
                    BuildMonthFormat();
                    BuildDayFormat();
                }
                else {
                    _day = 1;
                    _month = 2;
                    BuildDayFormat();
                    BuildMonthFormat();
                }
            }
            else if (_year == 1) {
                if (IsMonthPriorToDay()) {
                    _month = 0;
                    _day = 2;
                    BuildMonthFormat();
                    BuildYearFormat();
                    BuildDayFormat();
                }
                else {
                    _day = 0;
                    _month = 2;
                    BuildDayFormat();
                    BuildYearFormat();
                    BuildMonthFormat();
                }
            }
            else if (_year == 2) {
                if (IsMonthPriorToDay()) {
                    _month = 0;
                    _day = 1;
                    BuildMonthFormat();
                    BuildDayFormat();
                }
                else {
                    _day = 0;
                    _month = 1;
                    BuildDayFormat();
                    BuildMonthFormat();
                }
                BuildYearFormat();
            }
            else {
                BuildYMDDefault();
            }
        }

        /// <summary>
        /// Keeps the month and looks for the year among the other fields. If exactly one has three
        /// or more characters, it is the year and the day takes the last position, 3 - year -
        /// month: month 0 and year 2 leave day 1. Otherwise the month's position and the locale
        /// order decide.
        /// </summary>
        void BuildYMDForSameYD() {
            _year = -1;
            _day = -1;
            for (int i = 0; i < 3; i++) {
                if (i != _month && _sepStart[i] - _fieldStart[i] > 2) {
                    if (_year < 0)
                        _year = i;
                    else {
                        _year = -1;
                        break;
                    }
                }
            }
            if (_year > -1) {
                _day = 3 - _year - _month;
                BuildYMD();
            }
            else {
                if (_month == 0) {
                    BuildMonthFormat();
                    if (_localeNFConsts.YMDOrder == YMDOrder.myd) {
                        _year = 1;
                        _day = 2;
                        BuildYearFormat();
                        BuildDayFormat();
                    }
                    else {
                        _day = 1;
                        _year = 2;
                        BuildDayFormat();
                        BuildYearFormat();
                    }
                }
                else if (_month == 1) {
                    switch (_localeNFConsts.YMDOrder) {
                        case YMDOrder.ymd:
                        case YMDOrder.ydm:
                        case YMDOrder.myd:
                            _year = 0;
                            _day = 2;
                            BuildYearFormat();
                            BuildMonthFormat();
                            BuildDayFormat();
                            break;
                        default:
                            _day = 0;
                            _year = 2;
                            BuildDayFormat();
                            BuildMonthFormat();
                            BuildYearFormat();
                            break;
                    }
                }
                else if (_month == 2) {
                    switch (_localeNFConsts.YMDOrder) {
                        case YMDOrder.dym:
                        case YMDOrder.mdy:
                        case YMDOrder.dmy:
                            _day = 0;
                            _year = 1;
                            BuildDayFormat();
                            BuildYearFormat();
                            break;
                        default:
                            _year = 0;
                            _day = 1;
                            BuildYearFormat();
                            BuildDayFormat();
                            break;
                    }
                    BuildMonthFormat();
                }
            }
        }

        /// <summary>
        /// Same approach with the day fixed: a single field of three or more characters becomes the
        /// year and the month takes 3 - year - day; otherwise the day's position and the locale
        /// order decide.
        /// </summary>
        void BuildYMDForSameYM() {
            _year = -1;
            _month = -1;
            for (int i = 0; i < 3; i++) {
                if (i != _day && _sepStart[i] - _fieldStart[i] > 2) {
                    if (_year < 0)
                        _year = i;
                    else {
                        _year = -1;
                        break;
                    }
                }
            }
            if (_year > -1) {
                _month = 3 - _year - _day;
                BuildYMD();
            }
            else {
                if (_day == 0) {
                    BuildDayFormat();
                    if (_localeNFConsts.YMDOrder == YMDOrder.dym) {
                        _year = 1;
                        _month = 2;
                        BuildYearFormat();
                        BuildMonthFormat();
                    }
                    else {
                        _month = 1;
                        _year = 2;
                        BuildMonthFormat();
                        BuildYearFormat();
                    }
                }
                else if (_day == 1) {
                    if (_localeNFConsts.YMDOrder == YMDOrder.ydm) {
                        _year = 0;
                        _month = 2;
                        BuildYearFormat();
                        BuildDayFormat();
                        BuildMonthFormat();
                    }
                    else {
                        _month = 0;
                        _year = 2;
                        BuildMonthFormat();
                        BuildDayFormat();
                        BuildYearFormat();
                    }
                }
                else if (_day == 2) {
                    if (_localeNFConsts.YMDOrder == YMDOrder.myd) {
                        _month = 0;
                        _year = 1;
                        BuildMonthFormat();
                        BuildYearFormat();
                    }
                    else {
                        _year = 0;
                        _month = 1;
                        BuildYearFormat();
                        BuildMonthFormat();
                    }
                    BuildDayFormat();
                }
            }
        }

        /// <summary>
        /// Returns the format code stored by the last successful parse.
        /// </summary>
        public string GetFormat() {
            return _parsedInfo.Format ;
        }
    }
}
