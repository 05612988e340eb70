/*
 * Declares a byte-array holder class and a predicate delegate that tests a string against a
 * character.
 */
using System.Drawing.Drawing2D;

internal sealed class PayloadHolder {
    public byte[] Data;
}
internal delegate bool MatchPredicate(string text, char character);
