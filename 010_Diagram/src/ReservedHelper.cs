/// <summary>
/// Class with only a public parameterless constructor and no other members.
/// </summary>
internal sealed class ReservedHelper {

    public ReservedHelper() {
    }
}
