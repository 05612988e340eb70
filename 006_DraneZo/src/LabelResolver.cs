/// <summary>
/// Returns a label chosen by the builder's length. One character gives a fixed resource, two
/// characters pick a resource by the second character ('0' or '1'), and anything else returns an
/// empty string.
/// </summary>
internal static class LabelResolver {
    public static string ResolveLabel(System.Text.StringBuilder code) {
        if (code.Length == 1) {
            return StringResources.StringResource18;
        }
        if (code.Length == 2) {
            switch (code[1]) {
            case '0':
                return StringResources.StringResource71;
            case '1':
                return StringResources.StringResource72;
            }
        }
        return string.Empty;
    }
}
