/*
 * Keeps one shared registry from enum type to a converter object, so ParseEnum and FormatEnum can
 * turn drawing and presentation enum values into text and back. Both entry points find the
 * converter by the enum's runtime type and hand the work to the two abstract members that each
 * converter overrides. The registry is built once, on the first lookup, under a lock, and later
 * calls only read it. Asking for a type that was never registered raises an ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

internal abstract class EnumMapperBase
{
    /// <summary>
    /// Null until the first GetMapper call fills it, and never cleared or extended after that.
    /// </summary>
    private static volatile Dictionary<Type, EnumMapperBase> mappers;

    private static object mappersLock = new object();

    public static Enum ParseEnum(Type enumType, string text)
    {
        return GetMapper(enumType).__ne7733eacfadf630037341979(text);
    }

    public static string FormatEnum(Enum value)
    {
        return GetMapper(value.GetType()).__nc6b3125e2f4cabef0cac2e6c(value);
    }

    private static EnumMapperBase GetMapper(Type enumType)
    {
        // Double-checked creation: the outer test skips the lock once the registry exists, and the
        // inner test stops a second waiting thread from building it again.
        if (mappers == null)
        {
            bool lockTaken = false;
            try
            {
                object obj = mappersLock;
                Monitor.Enter(obj, ref lockTaken);
                if (mappers == null)
                {
                    Dictionary<Type, EnumMapperBase> table = new Dictionary<Type, EnumMapperBase>();
                    table.Add(typeof(System.Drawing.FontStyle), new EnumConverter<System.Drawing.FontStyle>());
                    table.Add(typeof(System.Drawing.Drawing2D.FillMode), new EnumConverter<System.Drawing.Drawing2D.FillMode>());
                    table.Add(typeof(System.Drawing.Drawing2D.WrapMode), new EnumConverter<System.Drawing.Drawing2D.WrapMode>());
                    table.Add(typeof(System.Drawing.Drawing2D.DashCap), new EnumConverter<System.Drawing.Drawing2D.DashCap>());
                    table.Add(typeof(System.Drawing.Drawing2D.DashStyle), new EnumConverter<System.Drawing.Drawing2D.DashStyle>());
                    table.Add(typeof(System.Drawing.Drawing2D.LineCap), new EnumConverter<System.Drawing.Drawing2D.LineCap>());
                    table.Add(typeof(System.Drawing.Drawing2D.LineJoin), new EnumConverter<System.Drawing.Drawing2D.LineJoin>());
                    table.Add(typeof(System.Drawing.Drawing2D.HatchStyle), new EnumConverter<System.Drawing.Drawing2D.HatchStyle>());
                    // These keys come from GetType on a member, so each key is that member's enum
                    // type, which is what FormatEnum passes in.
                    table.Add(SlideJumpType.NoJump.GetType(), new JumpTargetConverter());
                    table.Add(BoxAlignment.Center.GetType(), new AlignmentConverter());
                    table.Add(FontVariant.Gray.GetType(), new LineSpacingConverter());
                    mappers = table;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(mappersLock);
                }
            }
        }
        // Any enum type not added above ends here with an ArgumentException whose message names
        // the type.
        if (!mappers.ContainsKey(enumType))
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844390375), enumType));
        }
        return mappers[enumType];
    }

    protected abstract Enum __ne7733eacfadf630037341979(string text);

    protected abstract string __nc6b3125e2f4cabef0cac2e6c(Enum value);
}
