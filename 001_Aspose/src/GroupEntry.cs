/*
 * Holds a caption and a list of string-array rows, which starts out empty.
 */
using System.Collections.Generic;

internal sealed class GroupEntry {
    internal GroupEntry() {
        Rows = new List<string[]>();
    }

    internal List<string[]> Rows;

    internal string Caption;
}
