/*
 * Represents a setting on a report element that starts inactive and disabled. Evaluate sets its
 * value to a fixed decoded key, or to the setting's own name when the stored condition string
 * contains that name.
 */
using System;

internal sealed class ConditionalSetting : ModelBase
{
    private string condition = StringDecoder2.GetString(1580633970);

    public ConditionalSetting(string settingName, ReportElement element)
    {
        name = settingName;
        target = element;
        isActive = false;
        key = StringDecoder2.GetString(1580717535);
        isEnabled = false;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    /// <summary>
    /// The value is first reset to the key, so a failed match on one call never keeps a name set by
    /// an earlier call.
    /// </summary>
    public override void Evaluate()
    {
        value = key;
        // The same decoded string is placed on both sides of the name before searching the
        // condition.
        if (UtilityHelpers.Contains(condition, StringDecoder2.GetString(1580709144) + name + StringDecoder2.GetString(1580709144), true))
        {
            value = name;
        }
    }
}
