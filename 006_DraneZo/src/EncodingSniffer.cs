/// <summary>
/// Scans markup one character at a time for a meta tag that declares a character encoding, skipping
/// comments and reading past other tags and their attributes. Within each meta tag, ReadAttribute
/// yields name/value pairs with ASCII capitals lowercased, and only the first occurrence of a name
/// counts. One attribute's value goes straight to EncodingFactory.bgzv, while another's is parsed
/// by GetEncodingFromLabel and is kept only if a third attribute has a set value. Two particular
/// encodings are replaced by a third before returning, and null means the input ended without a
/// match.
/// </summary>
internal sealed class EncodingSniffer {
    private djk reader;
    public EncodingSniffer(djk a) {
        reader = a;
    }
    public System.Text.Encoding FindCharset() {
        int current;
        while ((current = reader.__n492cbcc37c63970ac1131bc9()) != -1) {
            if (current != '<') {
                continue;
            }
            current = reader.__n492cbcc37c63970ac1131bc9();
            if (current == '!') {
                if (reader.__n492cbcc37c63970ac1131bc9() == '-' && reader.__n492cbcc37c63970ac1131bc9() == '-') {
                    reader.bbte(StringTable5.Lookup(-844677307));
                    continue;
                }
            } else if (current == 'M' || current == 'm') {
                bool isMeta = false;
                int next = reader.__n492cbcc37c63970ac1131bc9();
                if (next == 'E' || next == 'e') {
                    next = reader.__n492cbcc37c63970ac1131bc9();
                    if (next == 'T' || next == 't') {
                        next = reader.__n492cbcc37c63970ac1131bc9();
                        isMeta = next == 'A' || next == 'a';
                    }
                }
                if (isMeta) {
                    do {
                        current = reader.__n492cbcc37c63970ac1131bc9();
                    } while (current != -1 && current != 9 && current != 10 && current != 12 && current != 13 && current != 32 && current != 47);
                    bool hasPragma = false;
                    System.Nullable<bool> fromContent = null;
                    System.Text.Encoding encoding = null;
                    System.Collections.Generic.Dictionary<string, string> seen = new System.Collections.Generic.Dictionary<string, string>();
                    EncodingSniffer.HtmlAttribute attribute;
                    while ((attribute = ReadAttribute()) != null) {
                        if (seen.ContainsKey(attribute.Name)) {
                            continue;
                        }
                        seen.Add(attribute.Name, attribute.Value);
                        string name = attribute.Name ?? string.Empty;
                        if (name == StringTable5.Lookup(-844737534)) {
                            if (StringTable5.Lookup(-844745349).Equals(attribute.Value)) {
                                hasPragma = true;
                            }
                        } else if (name == StringTable5.Lookup(-844737519)) {
                            if (encoding == null) {
                                encoding = GetEncodingFromLabel(attribute.Value);
                                fromContent = true;
                            }
                        } else if (name == StringTable5.Lookup(-844737424)) {
                            if (!string.IsNullOrEmpty(attribute.Value)) {
                                encoding = EncodingFactory.bgzv(attribute.Value);
                                fromContent = false;
                            }
                        }
                    }
                    if (!fromContent.HasValue || fromContent.GetValueOrDefault() && !hasPragma || encoding == null) {
                        continue;
                    }
                    if (object.Equals(EncodingFactory.bgyu(), encoding) || object.Equals(EncodingFactory.bgyv(), encoding)) {
                        encoding = EncodingFactory.bgyt();
                    }
                    return encoding;
                }
            }
            if (current == '/') {
                current = reader.__n492cbcc37c63970ac1131bc9();
            }
            if ((current >= 'A' && current <= 'Z') || (current >= 'a' && current <= 'z')) {
                while ((current = reader.__n86cd73b5ba38abcfc391d56a()) != -1 && current != 9 && current != 10 && current != 13 && current != 12 && current != 32 && current != 62) {
                    reader.__n492cbcc37c63970ac1131bc9();
                }
                while (ReadAttribute() != null) {
                }
            } else if (current == '!' || current == '/' || current == '?') {
                do {
                    current = reader.__n492cbcc37c63970ac1131bc9();
                } while (current != -1 && current != '>');
            }
        }
        return null;
    }
    private EncodingSniffer.HtmlAttribute ReadAttribute() {
        int current;
        while ((current = reader.__n86cd73b5ba38abcfc391d56a()) != -1 && (current == 9 || current == 10 || current == 13 || current == 12 || current == 32 || current == 47)) {
            reader.__n492cbcc37c63970ac1131bc9();
        }
        if (reader.__n86cd73b5ba38abcfc391d56a() == 62) {
            return null;
        }
        System.Text.StringBuilder name = StringBuilderPool.funb();
        System.Text.StringBuilder value = StringBuilderPool.funb();
        try {
            byte state = 0;
            while ((current = reader.__n86cd73b5ba38abcfc391d56a()) != -1) {
                if (current == 62) {
                    return new EncodingSniffer.HtmlAttribute(name.ToString(), string.Empty);
                }
                reader.__n492cbcc37c63970ac1131bc9();
                switch (current) {
                case 61:
                    if (name.Length > 0) {
                        state = 1;
                    }
                    break;
                case 9:
                case 10:
                case 12:
                case 13:
                case 32:
                    state = 2;
                    break;
                case 47:
                case 62:
                    return new EncodingSniffer.HtmlAttribute(name.ToString(), string.Empty);
                default:
                    if (current >= 65 && current <= 90) {
                        name.Append(char.ToLower((char)current));
                    } else {
                        name.Append((char)current);
                    }
                    break;
                }
                if (state != 0) {
                    break;
                }
            }
            if (state == 2) {
                while ((current = reader.__n86cd73b5ba38abcfc391d56a()) != -1 && (current == 9 || current == 10 || current == 13 || current == 12 || current == 32 || current == 47)) {
                    reader.__n492cbcc37c63970ac1131bc9();
                }
                if (reader.__n86cd73b5ba38abcfc391d56a() != 61) {
                    return new EncodingSniffer.HtmlAttribute(name.ToString(), string.Empty);
                }
                reader.__n492cbcc37c63970ac1131bc9();
            }
            while ((current = reader.__n86cd73b5ba38abcfc391d56a()) != -1 && (current == 9 || current == 10 || current == 13 || current == 12 || current == 32 || current == 47)) {
                reader.__n492cbcc37c63970ac1131bc9();
            }
            while ((current = reader.__n86cd73b5ba38abcfc391d56a()) != -1) {
                if (current == 62) {
                    return new EncodingSniffer.HtmlAttribute(name.ToString(), value.ToString());
                }
                reader.__n492cbcc37c63970ac1131bc9();
                switch (current) {
                case 34:
                case 39:
                    int quote = current;
                    while ((current = reader.__n492cbcc37c63970ac1131bc9()) != -1) {
                        if (current == quote) {
                            return new EncodingSniffer.HtmlAttribute(name.ToString(), value.ToString());
                        }
                        if (current >= 65 && current <= 90) {
                            value.Append(char.ToLower((char)current));
                        } else {
                            value.Append((char)current);
                        }
                    }
                    break;
                case 9:
                case 10:
                case 12:
                case 13:
                case 32:
                case 62:
                    return new EncodingSniffer.HtmlAttribute(name.ToString(), value.ToString());
                default:
                    if (current >= 65 && current <= 90) {
                        value.Append(char.ToLower((char)current));
                    } else {
                        value.Append((char)current);
                    }
                    break;
                }
            }
            return null;
        } finally {
            StringBuilderPool.func(name);
            StringBuilderPool.func(value);
        }
    }
    public static System.Text.Encoding GetEncodingFromLabel(string a) {
        if (string.IsNullOrEmpty(a)) {
            return null;
        }
        ITextSink2 sink = new xat();
        try {
            sink.SetTitle(a);
            djk labelReader = new djk(sink);
            try {
                int current;
                while (labelReader.__n86cd73b5ba38abcfc391d56a() != -1) {
                    if (!labelReader.bbte(StringTable5.Lookup(-844737424))) {
                        return null;
                    }
                    labelReader.bbtb(StringTable5.Lookup(-844737424));
                    while ((current = labelReader.__n86cd73b5ba38abcfc391d56a()) != -1 && (current == 9 || current == 10 || current == 13 || current == 12 || current == 32)) {
                        labelReader.__n492cbcc37c63970ac1131bc9();
                    }
                    if (labelReader.__n86cd73b5ba38abcfc391d56a() == 61) {
                        labelReader.__n492cbcc37c63970ac1131bc9();
                        while ((current = labelReader.__n86cd73b5ba38abcfc391d56a()) != -1 && (current == 9 || current == 10 || current == 13 || current == 12 || current == 32)) {
                            labelReader.__n492cbcc37c63970ac1131bc9();
                        }
                        System.Text.StringBuilder value = StringBuilderPool.funb();
                        try {
                            current = labelReader.__n492cbcc37c63970ac1131bc9();
                            if (current == 34 || current == 39) {
                                int quote = current;
                                while ((current = labelReader.__n492cbcc37c63970ac1131bc9()) != -1) {
                                    if (current == quote) {
                                        return EncodingFactory.bgzv(value.ToString());
                                    }
                                    value.Append((char)current);
                                }
                                return null;
                            }
                            value.Append((char)current);
                            while ((current = labelReader.__n492cbcc37c63970ac1131bc9()) != -1 && current != 9 && current != 10 && current != 13 && current != 12 && current != 32 && current != 59) {
                                value.Append((char)current);
                            }
                            return EncodingFactory.bgzv(value.ToString());
                        } finally {
                            StringBuilderPool.func(value);
                        }
                    }
                }
                return null;
            } finally {
                ((System.IDisposable)labelReader).Dispose();
            }
        } finally {
            if (sink != null) {
                sink.Dispose();
            }
        }
    }
    private static long FindSequence(byte[] a, byte[] b) {
        for (int c = System.Array.IndexOf<byte>(a, b[0]); c >= 0 && c <= a.Length - b.Length; c = System.Array.IndexOf<byte>(a, b[0], c + 1)) {
            if (System.Linq.Enumerable.SequenceEqual(System.Linq.Enumerable.Take(System.Linq.Enumerable.Skip(a, c), b.Length), b)) {
                return c;
            }
        }
        return -1L;
    }
    private static bool StartsWith(byte[] a, byte[] b) {
        for (int c = 0; c < b.Length; c++) {
            if (a[c] != b[c]) {
                return false;
            }
        }
        return true;
    }
    private static class Utf8Validator {
        private static bool IsContinuationByte(byte a) {
            return (a & 192) == 128;
        }
        public static bool IsValidUtf8(byte[] a) {
            int index = 0;
            while (index < a.Length) {
                byte lead = a[index++];
                if ((lead & 128) != 0) {
                    if ((lead & 224) == 192) {
                        if (index >= a.Length || !IsContinuationByte(a[index++])) {
                            return false;
                        }
                    } else if ((lead & 240) == 224) {
                        if (index >= a.Length || !IsContinuationByte(a[index++])) {
                            return false;
                        }
                        if (index >= a.Length || !IsContinuationByte(a[index++])) {
                            return false;
                        }
                    } else if ((lead & 248) == 240) {
                        if (index >= a.Length || !IsContinuationByte(a[index++])) {
                            return false;
                        }
                        if (index >= a.Length || !IsContinuationByte(a[index++])) {
                            return false;
                        }
                        if (index >= a.Length || !IsContinuationByte(a[index++])) {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
    }
    private sealed class HtmlAttribute {
        public string Name;
        public string Value;
        public HtmlAttribute(string a, string b) {
            Name = a;
            Value = b;
        }
    }
}
