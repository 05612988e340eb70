/*
 * Dynamic member that produces a text stamp containing the current local time. BuildStamp formats
 * DateTime.Now once and concatenates fixed strings around that formatted time and
 * SlideShowHost.lookupLabel, each appearing twice. GetFlags and Invoke both dispatch on member id
 * 589990625. For that id, GetFlags returns a binding to this object and Invoke runs BuildStamp.
 * Other ids fall through to the base class.
 */
using System;

internal sealed class DynamicStamp : DynamicMemberBase
{
    public DynamicStamp()
    {
        InitializeBase(this);
    }

    protected static void InitializeBase(DynamicStamp stamp)
    {
    }

    public string BuildStamp()
    {
        // The time is formatted once, so both places in the stamp show the identical value.
        string text = ObfuscatedFormatterBase.FormatMessage(new DualTimeValue(DateTime.Now), StringDecoder2.GetString(1579408521));
        return StringDecoder2.GetString(1579364541) + StringDecoder2.GetString(1580713986) + StringDecoder2.GetString(1579365126) + StringDecoder2.GetString(1580714233) + StringDecoder2.GetString(1579365139) + StringDecoder2.GetString(1580714838) + StringDecoder2.GetString(1579365179) + StringDecoder2.GetString(1580462755) + StringDecoder2.GetString(1579365314) + StringDecoder2.GetString(1580714760) + StringDecoder2.GetString(1579365358) + SlideShowHost.lookupLabel + StringDecoder2.GetString(1579365365) + SlideShowHost.lookupLabel + StringDecoder2.GetString(1579365266) + text + StringDecoder2.GetString(1579364968) + text + StringDecoder2.GetString(1579364903);
    }

    public override object GetFlags(string name, int id, bool option1, bool option2, bool option3)
    {
        if (id == 589990625)
        {
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579400993), 589990625);
        }
        return base.GetFlags(name, id, option1, option2, option3);
    }

    public override object Invoke(string name, int id, object[] args)
    {
        if (id == 589990625)
        {
            return BuildStamp();
        }
        return base.Invoke(name, id, args);
    }
}
