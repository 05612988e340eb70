/*
 * Abstract factory for script host values with a shared default instance. Its methods wrap an
 * existing object or create a value with no context, with a creation context, or with a context
 * and a time zone.
 */
#pragma warning disable CS8981
#pragma warning disable CS0169
#pragma warning disable CS0414
#pragma warning disable CS0649
#pragma warning disable CS1591

using System;

internal abstract class ObjectTypeTag
{
    public static readonly ObjectTypeTag Default = new DefaultObjectTypeTag();

    public abstract ScriptHostBase ToValue(object value);

    public abstract ScriptHostBase Create(CreationContext context);

    public abstract ScriptHostBase Create();

    public abstract ScriptHostBase Create(CreationContext context, TimeZoneInfo timeZone);
}
