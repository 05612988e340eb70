/*
 * Holds two integer settings, a retry count and a timeout, and exposes them through the numeric
 * member ids of the dynamic-member base. In each override, the id 996960205 maps to maxRetries and
 * 1060178401 to timeoutSeconds. The id 589990625 maps to BuildStamp: GetFlags returns a binding to
 * it and Invoke runs it. Any other id is passed to the base implementation. SetHandler adds two
 * names before the base adds its own.
 */
using System;

internal sealed class ExportMetadata : DynamicMemberBase
{
    public int timeoutSeconds;
    public int maxRetries;

    public ExportMetadata() : base()
    {
        // The defaults are 8 retries and 2 seconds, set before any dynamic setter can change them.
        ApplyDefaults(this);
    }

    protected static void ApplyDefaults(ExportMetadata target)
    {
        target.maxRetries = 8;
        target.timeoutSeconds = 2;
    }

    public string BuildStamp()
    {
        // The current local time is formatted once and used twice, so both places in the stamp
        // show the same instant.
        string timestamp = ObfuscatedFormatterBase.FormatMessage(new DualTimeValue(DateTime.Now), StringDecoder2.GetString(1579408521));
        // The pieces are passed through ahhf in this order: decoded text, the time, the time
        // again, timeoutSeconds, maxRetries and SlideShowHost.lookupLabel, with decoded text
        // between them.
        string text = StringOps.ahhf(StringDecoder2.GetString(1579408529), timestamp);
        text = StringOps.ahhf(text, StringDecoder2.GetString(1579408986));
        text = StringOps.ahhf(text, timestamp);
        text = StringOps.ahhf(text, StringDecoder2.GetString(1579409009));
        text = StringOps.ahhf(text, StringOps.ahhb((object)timeoutSeconds));
        text = StringOps.ahhf(text, StringDecoder2.GetString(1579409047));
        text = StringOps.ahhf(text, StringOps.ahhb((object)maxRetries));
        text = StringOps.ahhf(text, StringDecoder2.GetString(1579409081));
        text = StringOps.ahhf(text, SlideShowHost.lookupLabel);
        return StringOps.ahhf(text, StringDecoder2.GetString(1579407721));
    }

    /// <summary>
    /// This override stores the value. The int cast truncates toward zero, so 2.9 becomes 2, while
    /// the unchanged double is returned.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
    {
        switch (id)
        {
            case 996960205:
                maxRetries = (int)value;
                return value;
            case 1060178401:
                timeoutSeconds = (int)value;
                return value;
            default:
                return base.GetDoubleWithFlag(name, id, value, flag);
        }
    }

    public override object __nded4f19be9a3bc56d01cb514(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 996960205:
                // The object is converted with ahgp before storing; the original object, not the
                // int, is returned.
                maxRetries = StringOps.ahgp(value);
                return value;
            case 1060178401:
                timeoutSeconds = StringOps.ahgp(value);
                return value;
            default:
                return base.__nded4f19be9a3bc56d01cb514(name, id, value, flag);
        }
    }

    public override object GetFlags(string name, int id, bool first, bool second, bool third)
    {
        switch (id)
        {
            case 589990625:
                // For the stamp's id, a binding of this instance, a decoded name and the same id
                // is returned rather than a value.
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579400993), 589990625);
            case 996960205:
                return maxRetries;
            case 1060178401:
                return timeoutSeconds;
            default:
                return base.GetFlags(name, id, first, second, third);
        }
    }

    public override double GetNumberWithFlags(string name, int id, bool first, bool second)
    {
        switch (id)
        {
            case 996960205:
                return maxRetries;
            case 1060178401:
                return timeoutSeconds;
            default:
                return base.GetNumberWithFlags(name, id, first, second);
        }
    }

    public override object Invoke(string name, int id, object[] args)
    {
        switch (id)
        {
            // Only the stamp's id runs code here, and it ignores args.
            case 589990625:
                return BuildStamp();
            default:
                return base.Invoke(name, id, args);
        }
    }

    /// <summary>
    /// Registers the names of the accessible members.
    /// </summary>
    public override void SetHandler(DynamicArray<string> names)
    {
        // These two names are added before the base class adds its own.
        names.Add(StringDecoder2.GetString(1579447532));
        names.Add(StringDecoder2.GetString(1579407660));
        base.SetHandler(names);
    }
}
