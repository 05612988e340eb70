/// <summary>
/// Selection condition that tests whether a path or an archive entry is a directory ('D') or a file
/// ('F'). Any operator other than EqualTo inverts the result.
/// </summary>
internal sealed class ExistenceCondition : SelectorBase {
    private char mode;
    internal DescribedValue.ComparisonOperator comparisonOperator;
    internal string GetModeText() {
        return mode.ToString();
    }
    internal void SetMode(string value) {
        // Only a one-character string of D or F is accepted; anything else, including an empty
        // string, throws.
        if (value.Length != 1 || value[0] != 'D' && value[0] != 'F') {
            throw new System.ArgumentException(StringTable.GetTagName(-510160700));
        }
        mode = value[0];
    }
    public override string ToString() {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StringTable.GetTagName(-510160716));
        builder.Append(EnumFormatter.GetDescription(comparisonOperator)).Append(' ').Append(GetModeText());
        return builder.ToString();
    }
    internal override bool MatchesName(string path) {
        // Mode D tests Directory.Exists and every other mode tests File.Exists, so before SetMode
        // the '\0' default falls to the file branch. Example: mode F on an existing directory
        // gives false with EqualTo and true with any other operator.
        bool result = mode == 'D' ? System.IO.Directory.Exists(path) : System.IO.File.Exists(path);
        if (comparisonOperator != DescribedValue.ComparisonOperator.EqualTo) {
            result = !result;
        }
        return result;
    }
    internal override bool MatchesItem(ArchiveEntryHeader entry) {
        // For entries, F is simply the negation of D, so each entry matches exactly one mode.
        bool result = mode == 'D' ? entry.hhl() : !entry.hhl();
        if (comparisonOperator != DescribedValue.ComparisonOperator.EqualTo) {
            result = !result;
        }
        return result;
    }
}
