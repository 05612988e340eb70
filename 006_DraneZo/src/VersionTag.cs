/*
 * Holds an integer under the key "CheckDigit", parses it from text, passes it to the image's
 * channel in Accept, and writes it back out as "/CheckDigit " followed by the number.
 */
using System;
internal sealed class VersionTag : FlaggedTextBase {
    private int number;
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey() {
        return "CheckDigit";
    }
    public int GetNumber() {
        return number;
    }
    public void SetNumber(int value) {
        number = value;
    }
    public override int __nffe9dc188f2578eaab895e81(string val) {
        // Drops the first two characters and the last one before parsing: "ab17c" gives
        // Substring(2, 2) = "17", so number becomes 17. Input shorter than two characters makes
        // Substring throw ArgumentOutOfRangeException, and an empty or non-numeric middle makes
        // int.Parse throw FormatException.
        number = int.Parse(val.Substring(2, val.Length - 1 - 2));
        return 0;
    }
    public override void Accept(IGraphicsContext3 ims) {
        ims.GetImage().SetChannel(number);
    }
    public override string ToString() {
        return "/CheckDigit " + number.ToString().Replace("\\", "\\\\");
    }
}
