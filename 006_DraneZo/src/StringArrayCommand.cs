/*
 * Command holding a string array, with a reader that builds the array from length-prefixed
 * character runs.
 */
using System.Collections.Generic;

internal sealed class StringArrayCommand : NameBase3 {
    private string[] values;

    public StringArrayCommand(string[] values) : base(1, 13) {
        this.values = values;
    }

    public string[] GetValues() {
        return values;
    }

    public static StringArrayCommand ReadStringArray(BinaryDataReader2 reader) {
        List<string> result = new List<string>();
        // Reads strings until the reader reports its end. Each is one length byte followed by that
        // many chars, and a length of 0 gives an empty string.
        while (!reader.IsAtEnd()) {
            int length = reader.ReadByte();
            char[] chars = new char[length];
            for (int i = 0; i < length; i++) {
                chars[i] = reader.ReadChar();
            }
            result.Add(new string(chars));
        }
        return new StringArrayCommand(result.ToArray());
    }
}
