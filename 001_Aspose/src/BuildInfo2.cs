[System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.9.50.28654")]
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal static class BuildInfo2
{
    internal static readonly System.DateTime BuildTimestamp = new System.DateTime(639209941290000000L, System.DateTimeKind.Utc);

    internal static readonly System.DateTime VersionTimestamp = new System.DateTime(639209941290000000L, System.DateTimeKind.Utc);
}
