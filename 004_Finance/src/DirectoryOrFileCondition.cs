/*
 * A selector that tests whether a path or a FileEntry is of a chosen kind, 'D' or 'F', and inverts
 * that result for any comparison other than EqualTo.
 */
using System;
using System.IO;
using System.Text;

internal sealed class DirectoryOrFileCondition : SelectorBase {
    /// <summary>
    /// Holds 'D' or 'F' once SetTargetKind has run; until then it is '\0', and both Matches methods
    /// take the non-'D' branch.
    /// </summary>
    private char targetKind;
    internal ComparisonOperator2 comparison;
    public DirectoryOrFileCondition() {
    }
    internal string GetTargetKind() {
        return targetKind.ToString();
    }
    internal void SetTargetKind(string kind) {
        if (kind.Length != 1 || kind[0] != 'D' && kind[0] != 'F') {
            throw new ArgumentException(StringTable2.fmp(1901445337));
        }
        targetKind = kind[0];
    }
    public override string ToString() {
        StringBuilder builder = new StringBuilder(StringTable2.fmp(1901445353));
        builder.Append(EnumDescriptions.GetDescription(comparison)).Append(' ').Append(GetTargetKind());
        return builder.ToString();
    }
    internal override bool Matches(string path) {
        // Example: with kind 'D' and comparison NotEqualTo, an existing directory path gives true
        // from Directory.Exists, which then becomes false.
        bool result = targetKind == 'D' ? Directory.Exists(path) : File.Exists(path);
        if (comparison != ComparisonOperator2.EqualTo) {
            result = !result;
        }
        return result;
    }
    internal override bool Matches(FileEntry entry) {
        bool result = targetKind == 'D' ? entry.mug() : !entry.mug();
        if (comparison != ComparisonOperator2.EqualTo) {
            result = !result;
        }
        return result;
    }
}
