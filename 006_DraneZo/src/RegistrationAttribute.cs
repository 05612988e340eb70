/*
 * Holds a target type, member names and an enabled flag on a class; since these are set only
 * through methods, applying it as [Registration] leaves them null, null and false.
 */
using System;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class RegistrationAttribute : System.Attribute
{
    private System.Type targetType;
    private string[] memberNames;
    private bool enabled;

    internal System.Type GetTargetType()
    {
        return targetType;
    }

    internal void SetTargetType(System.Type value)
    {
        targetType = value;
    }

    internal string[] GetMemberNames()
    {
        return memberNames;
    }

    /// <summary>
    /// Keeps the caller's array itself, so later edits to it show through here.
    /// </summary>
    internal void SetMemberNames(string[] value)
    {
        memberNames = value;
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
