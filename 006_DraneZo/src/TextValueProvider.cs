/// <summary>
/// Holds an optional string Value. GetLabel returns it when set and otherwise calls BuildLabel,
/// which joins many StringDecoder2 pieces with StringOps.ahhf. In three places BuildLabel picks one
/// piece when the strategy is Compact or Extended and another piece otherwise, and it rebuilds the
/// label on every call. Value starts null, and AssignValue stores StringOps.ahhb of its argument.
/// The dynamic overrides dispatch on numeric ids. Invoke runs GetLabel, BuildLabel or AssignValue
/// with args[0], and GetFlags returns a TargetMethodBinding for those ids. Id 4393399 reads Value
/// through GetFlags and writes it through the setter override. Other ids fall through to the base.
/// </summary>
internal sealed class TextValueProvider : DynamicMemberBase
{
    public string Value;

    public TextValueProvider()
    {
        ClearValue(this);
    }

    protected static void ClearValue(TextValueProvider provider)
    {
        provider.Value = null;
    }

    public string AssignValue(object value)
    {
        string text = default;

        return this.Value = text = StringOps.ahhb(value);
    }

    public string GetLabel(Strategy strategy)
    {
        if (this.Value == null)
        {
            return this.BuildLabel(strategy);
        }

        return Value;
    }

    public string BuildLabel(Strategy strategy)
    {
        string label = JoinParts(
            1579362676, 1579368044, 1580272275, 1579368055, 1579367962, 1579367970,
            1579368156, 1579368089, 1579366750, 1579366671, 1579366716, 1579366885,
            1579366802, 1579366491, 1579366400, 1579366601, 1579366646, 1579366563,
            1579367274, 1579367281, 1579367186, 1579367230, 1579367414, 1579367333,
            1579366918, 1579367151, 1579367090, 1579353369, 1579353536);

        if (strategy == Strategy.Compact || strategy == Strategy.Extended)
        {
            label = StringOps.ahhf(label, StringDecoder2.GetString(1579353483));
        }
        else
        {
            label = StringOps.ahhf(label, StringDecoder2.GetString(1579353531));
        }

        label = StringOps.ahhf(label, JoinParts(
            1579353190, 1579353111, 1579353287, 1579353335, 1579353248, 1579353937,
            1579353862, 1579353904, 1579354102, 1579354042, 1579353721, 1579353640,
            1579353816, 1579353739, 1579353784, 1579352445, 1579352364, 1579352543,
            1579352456, 1579352502, 1579352185, 1579352096, 1579352298, 1579352213,
            1579352224, 1579352908, 1579367414));

        if (strategy == Strategy.Compact || strategy == Strategy.Extended)
        {
            label = StringOps.ahhf(label, StringDecoder2.GetString(1579352846));
        }
        else
        {
            label = StringOps.ahhf(label, StringDecoder2.GetString(1579353047));
        }

        label = StringOps.ahhf(label, JoinParts(
            1579366918, 1579352992, 1579367090, 1579352691, 1579352608));

        if (strategy == Strategy.Compact || strategy == Strategy.Extended)
        {
            label = StringOps.ahhf(label, StringDecoder2.GetString(1579353483));
        }
        else
        {
            label = StringOps.ahhf(label, StringDecoder2.GetString(1579352785));
        }

        label = StringOps.ahhf(label, JoinParts(
            1579353190, 1579353111, 1579353287, 1579352733, 1579353248, 1579353937,
            1579353862, 1579353904, 1579354102, 1579355471, 1579353721, 1579353640,
            1579353816, 1579353739, 1579353784, 1579352445, 1579352364, 1579352543,
            1579352456, 1579352502, 1579355507, 1579352096, 1579352298, 1579355424,
            1579355599, 1579355605, 1579355639, 1579355539, 1579355200, 1579355260,
            1579355148, 1579355163, 1579355195, 1579355352, 1579355385, 1579355293,
            1579355304, 1579355326, 1579355163, 1579355969, 1579356006, 1579355911,
            1579355293, 1579355304, 1579355947, 1579355163, 1579355969, 1579356109,
            1579356114, 1579355293, 1579355304, 1579356150, 1579356033, 1579356089,
            1579355200, 1579355260, 1579355148, 1579355717, 1579355304, 1579355326,
            1579355702, 1579355304, 1579355837, 1579356150, 1579356033, 1579356089,
            1579354416, 1579354584, 1579354599, 1579354540, 1579354552, 1579354203,
            1579354214, 1579354118, 1579354148, 1579354170, 1579354540, 1579354552,
            1579354203, 1579354214, 1579354118, 1579354148, 1579354338, 1579354910,
            1579354916, 1579355087, 1579355093, 1579355104, 1579355087, 1579355068,
            1579354696, 1579354677, 1579354850, 1579354761, 1579354774, 1579354808,
            1579357507, 1579357447, 1579355200, 1579355260, 1579355148, 1579357581,
            1579355304, 1579355326, 1579357188, 1579355304, 1579357343, 1579356150,
            1579356033, 1579356089, 1579357957, 1579357999, 1579358010, 1579358173,
            1579358183, 1579358090, 1579358101, 1579357790, 1579357842, 1579357859,
            1579356493));

        return label;
    }

    private static string JoinParts(params int[] ids)
    {
        string text = StringDecoder2.GetString(ids[0]);
        for (int i = 1; i < ids.Length; i++)
        {
            text = StringOps.ahhf(text, StringDecoder2.GetString(ids[i]));
        }

        return text;
    }

    public override object __nded4f19be9a3bc56d01cb514(string name, int id, object value, bool flag)
    {
        if (id != 4393399)
        {
            return base.__nded4f19be9a3bc56d01cb514(name, id, value, flag);
        }

        Value = StringOps.ahhb(value);
        return value;
    }

    public override object GetFlags(string name, int id, bool flagA, bool flagB, bool flagC)
    {
        switch (id)
        {
            case 589990625:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579400993), 589990625);
            }
            case 1177442722:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579397343), 1177442722);
            }
            case 1869799253:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579356508), 1869799253);
            }
            case 4393399:
            {
                return Value;
            }
            default:
            {
                return base.GetFlags(name, id, flagA, flagB, flagC);
            }
        }
    }

    public override object Invoke(string name, int id, object[] args)
    {
        switch (id)
        {
            case 589990625:
            {
                return GetLabel((Strategy)args[0]);
            }
            case 1177442722:
            {
                return BuildLabel((Strategy)args[0]);
            }
            case 1869799253:
            {
                return AssignValue(args[0]);
            }
            default:
            {
                return base.Invoke(name, id, args);
            }
        }
    }

    public override void SetHandler(DynamicArray<string> ctx)
    {
        ctx.Add(StringDecoder2.GetString(1581156906));
        base.SetHandler(ctx);
    }
}
