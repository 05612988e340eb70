/*
 * Marks classes with a target type, an array of format aliases and an enabled flag. Inherited =
 * false keeps derived classes from reporting it. The values sit behind methods rather than
 * properties, so attribute syntax cannot set them, and they start null and false.
 */
using System;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class RegisterAttribute : Attribute
{
    private Type targetType;
    private string[] formatAliases;
    private bool enabled;

    internal Type GetTargetType()
    {
        return targetType;
    }

    internal void SetTargetType(Type type)
    {
        targetType = type;
    }

    internal string[] GetFormatAliases()
    {
        return formatAliases;
    }

    internal void SetFormatAliases(string[] aliases)
    {
        formatAliases = aliases;
    }

    internal bool IsEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }
}
