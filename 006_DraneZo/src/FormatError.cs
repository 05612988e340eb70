/*
 * An action-registry entry whose only behaviour is a looked-up description.
 */
#pragma warning disable 1591
[System.Serializable]
internal sealed class FormatError : ActionRegistry2
{
    public override string GetDescription()
    {
        return StringTable5.Lookup(-844232373);
    }

}
#pragma warning restore 1591
