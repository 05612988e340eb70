/// <summary>
/// Helpers for scanning markup text: whitespace tests, trimming of StringBuilder ranges, and a
/// lookup from element names to ElementKind2 values. The char arrays hold closing-tag text for
/// elements whose content is raw text. LookupEntity builds its name map from two parallel tables on
/// first use.
/// </summary>
internal sealed class MarkupTokens {
    public MarkupTokens() {
    }
    /// <summary>
    /// Each array spells a closing tag without its leading '&lt;', for example /script&gt;.
    /// </summary>
    internal static char[] ScriptEndChars = new char[]{'/', 's', 'c', 'r', 'i', 'p', 't', '>'};
    internal static char[] StyleEndChars = new char[]{'/', 's', 't', 'y', 'l', 'e', '>'};
    internal static char[] XmlEndChars = new char[]{'/', 'x', 'm', 'l', '>'};
    internal static char[] SvgEndChars = new char[]{'/', 's', 'v', 'g', '>'};
    /// <summary>
    /// Parallel to ElementKindValues: the name resolved from the id at position i maps to the kind
    /// at position i, so both arrays must keep the same length (129) and the same order.
    /// </summary>
    private static readonly int[] ElementNameIds = new int[]{
        -231471656, -231471664, -231471701, -231471687, -231471729, -231471716, -231471721, -231472027,
        -231472007, -231431674, -231472051, -231472036, -231472045, -231472091, -231472065, -231472079,
        -231471341, -231472126, -231472101, -231471896, -231471875, -231427615, -231471885, -231471930,
        -231471911, -231471917, -231471966, -231415997, -231471952, -231471993, -231471976, -231471982,
        -231469974, -231431537, -231472288, -231472262, -231472305, -231472320, -231469837, -231472295,
        -231472339, -231472324, -231472371, -231470953, -231472382, -231472361, -231472150, -231472130,
        -231472179, -231472186, -231472161, -231472176, -231472215, -231472222, -231472197, -231472242,
        -231472253, -231430876, -231431650, -231472236, -231472535, -231472541, -231472521, -231472567,
        -231472545, -231472559, -231429066, -231472602, -231472581, -231430189, -231472628, -231472633,
        -231472615, -231472404, -231472409, -231472394, -231472439, -231472419, -231472425, -231472474,
        -231472459, -231472506, -231472481, -231472786, -231472797, -231472784, -231472824, -231472804,
        -231472810, -231472859, -231472835, -231472842, -231472881, -231431442, -231472894, -231472875,
        -231472662, -231472648, -231471532, -231430564, -231471440, -231472691, -231472702, -231430618,
        -231431668, -231472681, -231431622, -231442493, -231429005, -231472731, -231468213, -231472711,
        -231472760, -231472737, -231472749, -231473052, -231473032, -231439739, -231469585, -231473037,
        -231473081, -231431658, -231473064, -231470798, -231473071, -231473115, -231473089, -231414481,
        -231473103
    };
    private static readonly int[] ElementKindValues = new int[]{
        4353, 2, 3, 4, 5, 6, 7, 8,
        9, 4362, 11, 12, 13, 14, 4367, 16,
        4369, 4114, 19, 20, 4373, 22, 23, 24,
        4121, 4122, 27, 28, 29, 30, 4383, 32,
        33, 4386, 35, 36, 37, 38, 4391, 40,
        41, 42, 43, 4396, 4397, 46, 47, 48,
        4401, 4402, 4403, 4404, 4405, 4406, 4407, 4408,
        65593, 4410, 4411, 60, 4157, 62, 63, 64,
        65, 66, 67, 68, 4421, 65606, 71, 72,
        73, 74, 75, 65612, 77, 4430, 79, 80,
        81, 4434, 83, 84, 85, 4438, 87, 88,
        89, 90, 91, 92, 93, 4446, 95, 96,
        97, 98, 4451, 100, 4453, 4454, 4455, 104,
        4457, 106, 4459, 4204, 4461, 4462, 4463, 112,
        113, 4466, 4467, 4468, 117, 4470, 4471, 120,
        121, 4474, 4475, 124, 125, 126, 127, 129,
        128
    };
    /// <summary>
    /// Null until the first LookupEntity call fills it.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, int> elementNameIndex;
    /// <summary>
    /// Besides tab, LF, CR and space, this accepts next line, no-break space and ideographic space;
    /// form feed and vertical tab are not whitespace here.
    /// </summary>
    public static bool IsWhitespace(char value) {
        switch (value) {
        case '\t':
        case '\n':
        case '\r':
        case ' ':
        case '\u0085':
        case '\u00A0':
        case '\u3000':
            return true;
        default:
            return false;
        }
    }
    /// <summary>
    /// start and end are inclusive, and end must be a valid index. For example, "  ab  " with 0 and
    /// 5 moves start to 2 and end to 3 and returns "ab". An all-blank range or a crossed range
    /// returns empty.
    /// </summary>
    internal static string TrimRange(System.Text.StringBuilder builder, int start, int end) {
        for (; start < builder.Length; start++) {
            if (!IsWhitespace(builder[start])) {
                break;
            }
        }
        if (start == builder.Length || start > end) {
            return string.Empty;
        }
        while (end >= start && IsWhitespace(builder[end])) {
            end--;
        }
        return builder.ToString(start, end - start + 1);
    }
    internal static string TrimBuilder(System.Text.StringBuilder builder) {
        int start = 0;
        int end = builder.Length - 1;
        for (; start < builder.Length; start++) {
            if (!IsWhitespace(builder[start])) {
                break;
            }
        }
        if (start == builder.Length) {
            return string.Empty;
        }
        while (end >= start && IsWhitespace(builder[end])) {
            end--;
        }
        // A leading comment opener is removed along with the last three characters, which are
        // dropped without checking that they close the comment. For "  <!-- a -->", start becomes
        // 6 and end 8, and the second trim returns "a".
        if (builder.Length > 6 && start + 3 < builder.Length && builder[start] == '<' && builder[start + 1] == '!' && builder[start + 2] == '-' && builder[start + 3] == '-') {
            start += 4;
            end -= 3;
        }
        return TrimRange(builder, start, end);
    }
    /// <summary>
    /// Returns kind 0 for null or unknown names.
    /// </summary>
    internal static ElementKind2 LookupEntity(string name) {
        if (name == null) {
            return (ElementKind2)0;
        }
        if (elementNameIndex == null) {
            System.Collections.Generic.Dictionary<string, int> map = new System.Collections.Generic.Dictionary<string, int>(129);
            for (int index = 0; index < ElementNameIds.Length; index++) {
                // Dictionary.Add throws if two ids resolve to the same name.
                map.Add(StringTable.GetString2(ElementNameIds[index]), index);
            }
            elementNameIndex = map;
        }
        int found;
        if (elementNameIndex.TryGetValue(name, out found)) {
            return (ElementKind2)ElementKindValues[found];
        }
        return (ElementKind2)0;
    }
}
