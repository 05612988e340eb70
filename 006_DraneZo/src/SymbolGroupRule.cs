/*
 * Expands a non-inherited GridArea shorthand into four longhand lists. BuildParameterMap splits
 * the value's tokens into groups at every token whose GetInt16() is 4 and accepts one to four
 * groups. It fills missing positions with new tokens made from lone type-35 labels or with a fixed
 * default token, returning the lists under the keys from GetDependencyKeys.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class SymbolGroupRule : DependencyResolver
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379166);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.GridArea;
    }

    public override bool IsInherited()
    {
        return false;
    }

    /// <summary>
    /// The key order matches BuildParameterMap's output: first, second, third, fourth.
    /// </summary>
    public override List<string> GetDependencyKeys()
    {
        return new List<string>()
        {
            StringDecoder2.GetString(1580379182),
            StringDecoder2.GetString(1580379189),
            StringDecoder2.GetString(1580379357),
            StringDecoder2.GetString(1580379374)
        };
    }

    protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement value)
    {
        IMeasurement[] tokens = TokenSplitter.dlsn(value).ToArray();
        List<List<IMeasurement>> groups = new List<List<IMeasurement>>();
        int consumed = 0;
        // Each group is the run before the next separator, and consumed skips the run plus the
        // separator: tokens a b SEP c give groups [a b] and [c]. A trailing separator adds no
        // empty group, but a leading one yields an empty first group.
        for (; tokens.Length != 0; tokens = tokens.Skip(consumed).ToArray())
        {
            List<IMeasurement> group = tokens.TakeWhile(token => token.GetInt16() != 4).ToList();
            consumed = group.Count + 1;
            groups.Add(group);
        }
        // Zero groups or more than four is an error built from the value's label.
        if (groups.Count > 4 || groups.Count == 0)
        {
            throw PropertyHandlerBase.CreateIdent(value.GetLabel());
        }
        List<IMeasurement> first = new List<IMeasurement>();
        List<IMeasurement> third = new List<IMeasurement>();
        List<IMeasurement> second = new List<IMeasurement>();
        List<IMeasurement> fourth = new List<IMeasurement>();
        switch (groups.Count)
        {
            case 4:
                first.AddRange(groups[0]);
                second.AddRange(groups[1]);
                third.AddRange(groups[2]);
                fourth.AddRange(groups[3]);
                break;
            // With three groups, a lone type-35 second group is replaced by a new token from its
            // label and fourth stays empty. Any other second group is used as is, and fourth gets
            // the default token.
            case 3:
                first.AddRange(groups[0]);
                third.AddRange(groups[2]);
                if (groups[1].Count == 1 && groups[1][0].GetInt16() == 35)
                {
                    second.Add(TokenSplitter.dlsa(null, groups[1][0].GetLabel()));
                    break;
                }
                second.AddRange(groups[1]);
                fourth.Add(TokenSplitter.dlsa(null, StringDecoder2.GetString(1580722351)));
                break;
            // With two groups, second always takes the second group. A lone type-35 first group
            // yields a new token for first, and also for third unless its label ends with the
            // fixed suffix. Fourth gets one only when the second group is a lone type-35 token
            // without that suffix. Any other first group is used as is, and third gets the default
            // token.
            case 2:
                List<IMeasurement> tail = groups[1];
                second.AddRange(tail);
                IMeasurement head = groups[0][0];
                if (groups[0].Count == 1 && groups[0][0].GetInt16() == 35)
                {
                    first.Add(TokenSplitter.dlsa(null, head.GetLabel()));
                    if (!head.GetLabel().EndsWith(StringDecoder2.GetString(1580718625)))
                    {
                        third.Add(TokenSplitter.dlsa(null, head.GetLabel()));
                    }
                    if (tail.Count != 1 || tail[0].GetInt16() != 35 || tail[0].GetLabel().EndsWith(StringDecoder2.GetString(1580718625)))
                    {
                        break;
                    }
                    fourth.Add(TokenSplitter.dlsa(null, tail[0].GetLabel()));
                    break;
                }
                first.AddRange(groups[0]);
                third.Add(TokenSplitter.dlsa(null, StringDecoder2.GetString(1580722351)));
                break;
            // A single group fills all four lists with one shared new token, and only when its
            // first token is type 35; otherwise all four lists are returned empty.
            case 1:
                if (groups[0][0].GetInt16() != 35)
                {
                    break;
                }
                IMeasurement single = TokenSplitter.dlsa(null, groups[0][0].GetLabel());
                first.Add(single);
                third.Add(single);
                second.Add(single);
                fourth.Add(single);
                break;
        }
        return new Dictionary<string, IList<IMeasurement>>()
        {
            { StringDecoder2.GetString(1580379182), first },
            { StringDecoder2.GetString(1580379189), second },
            { StringDecoder2.GetString(1580379357), third },
            { StringDecoder2.GetString(1580379374), fourth }
        };
    }
}
