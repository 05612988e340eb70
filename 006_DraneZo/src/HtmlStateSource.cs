/*
 * Defines a resolver keyed by one name that depends on three other keys and has no root keys.
 * BuildParameterMap splits a value into tokens and sorts each token by its Int16 code into one or
 * more of three lists, one per dependency key. Labelled tokens are placed using the keyword
 * registries of three other properties.
 */
using System.Collections.Generic;

internal sealed class HtmlStateSource : DependencyResolver
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580726033);
    }

    public override ValueKind2 GetValueType()
    {
        return (ValueKind2)50;
    }

    public override bool IsUsingInnerProperties()
    {
        return false;
    }

    public override List<string> GetDependencyKeys()
    {
        return new List<string>
        {
            StringDecoder2.GetString(1580692177), StringDecoder2.GetString(1580692378), StringDecoder2.GetString(1580692319)
        };
    }

    public override List<string> GetRootKeys()
    {
        return new List<string>();
    }

    protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(
        StyleEngine document, IMeasurement svgNode)
    {
        short num;
        List<IMeasurement> list;
        List<IMeasurement> list2;
        List<IMeasurement> list3;
        string key;
        // These are the keyword registries for the first, second and third lists; a labelled token
        // joins a list only if that list's registry knows its label.
        Registry2<CssValue3> hashtable = ((NamedValueParser)document.GetProperty((ValueKind2)62)).GetEntries();
        Registry2<CssValue3> hashtable2 = ((NamedValueParser)document.GetProperty((ValueKind2)65)).GetEntries();
        Registry2<CssValue3> hashtable3 = ((ResolverBase4)document.GetProperty((ValueKind2)66)).GetEntries();
        list = new List<IMeasurement>();
        list2 = new List<IMeasurement>();
        list3 = new List<IMeasurement>();
        foreach (IMeasurement item2 in TokenSplitter.Split(svgNode))
        {
            // Codes 12 and 51 go to every list, 27 and 50 only to the first, and 13 to 23 and 66
            // only to the third. Any other code is dropped.
            num = item2.GetInt16();
            switch (num)
            {
                case 12:
                case 51:
                    list.Add(item2);
                    list2.Add(item2);
                    list3.Add(item2);
                    break;
                case 35:
                    // Labels are matched lower-cased, and one label may land in several lists or
                    // in none.
                    key = item2.GetLabel().ToLowerInvariant();
                    if (hashtable.Find(key) != null)
                    {
                        list.Add(item2);
                    }

                    if (hashtable2.Find(key) != null)
                    {
                        list2.Add(item2);
                    }

                    if (hashtable3.Find(key) != null)
                    {
                        list3.Add(item2);
                    }

                    break;
                case 27:
                case 50:
                    list.Add(item2);
                    break;
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                case 66:
                    list3.Add(item2);
                    break;
            }
        }

        // Each list is stored under a key from GetDependencyKeys in reverse order: list3 under the
        // first key and list under the last.
        return new Dictionary<string, IList<IMeasurement>>
        {
            {
                StringDecoder2.GetString(1580692319),
                list
            },
            {
                StringDecoder2.GetString(1580692378),
                list2
            },
            {
                StringDecoder2.GetString(1580692177),
                list3
            }
        };
    }
}
