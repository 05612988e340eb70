using System;
using System.Collections;

internal sealed class StringLengthComparer : IComparer {
    public StringLengthComparer() {
    }

    int IComparer.Compare(object l, object r) {
        string left = (string)l;
        string text = (string)r;
        int length = left.Length;
        int result = length.CompareTo(text.Length);
        if (result == 0) {
            return string.CompareOrdinal(left.ToUpper(), text.ToUpper());
        }
        return result;
    }
}
