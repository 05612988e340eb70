/*
 * Holds a label, a data text and a rank read from a scope, reports a fixed kind string and the
 * code 11, and passes one particular command on to bpcn while ignoring every other command.
 */
using System;

internal sealed class ConfigEntry : ElementBase4
{
    private string label;

    private string dataText;

    private int rank;

    public override void __n19edaee0f04be08430b5e527(ChainedScope scope)
    {
        // The three fields come from scope entries 232, 73 and 204; rank is read through a
        // different accessor from the two strings.
        label = scope.Lookup(232).__n98cb7c69fdf47356fbd786d7();
        dataText = scope.Lookup(73).__n98cb7c69fdf47356fbd786d7();
        rank = scope.Lookup(204).__n840e4bc5f268a8b62d3903bc();
    }

    internal override void HandleCommand(IRange range, string command, string argument)
    {
        if (StringTable5.Lookup(-844714396).Equals(command))
        {
            bpcn(range, command, argument);
        }
    }

    public string GetDataText()
    {
        return dataText;
    }

    public override string GetKind()
    {
        return StringTable5.Lookup(-844699977);
    }

    public override int GetCode()
    {
        return 11;
    }

    public string GetLabel()
    {
        return label;
    }

    public int GetRank()
    {
        return rank;
    }
}
