/*
 * Expands a shorthand of one to four tokens into four named values, each a one-token list.
 * GetDependencyKeys reports the same four names. Missing positions are copied from given tokens,
 * so every key always gets a token.
 */
using System.Collections.Generic;

internal sealed class GroupSplitFunction : DependencyResolver
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580725941);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.GroupSplit;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement token)
    {
        IList<IMeasurement> tokens = TokenSplitter.Split(token);

        // Pads the list to four: a gives a,a,a,a; a,b gives a,b,a,b; a,b,c gives a,b,c,b; four
        // tokens stay as they are.
        switch (tokens.Count)
        {
            case 1:
                tokens.Add(tokens[0]);
                tokens.Add(tokens[0]);
                tokens.Add(tokens[0]);
                break;

            case 2:
                tokens.Add(tokens[0]);
                tokens.Add(tokens[1]);
                break;

            case 3:
                tokens.Add(tokens[1]);
                break;

            default:
                break;
        }

        // Five or more tokens fail, and the error is built from the fifth token.
        if (tokens.Count > 4)
        {
            throw PropertyHandlerBase.CreateFromToken(tokens[4]);
        }

        return new Dictionary<string, IList<IMeasurement>>
        {
            {StringDecoder2.GetString(1580724495), new List<IMeasurement> { tokens[0] }},
            {StringDecoder2.GetString(1580724579), new List<IMeasurement> { tokens[1] }},
            {StringDecoder2.GetString(1580724555), new List<IMeasurement> { tokens[2] }},
            {StringDecoder2.GetString(1580724566), new List<IMeasurement> { tokens[3] }},
        };
    }

    /// <summary>
    /// Returns the same four keys, in the same order, as the map built by BuildParameterMap.
    /// </summary>
    public override List<string> GetDependencyKeys()
    {
        return new List<string>
        {
            StringDecoder2.GetString(1580724495),
            StringDecoder2.GetString(1580724579),
            StringDecoder2.GetString(1580724555),
            StringDecoder2.GetString(1580724566)
        };
    }
}
