/*
 * Says whether it handles a Type, and converts values from an async source or to an attachable
 * target.
 */
using System;

interface IValueConverter {
    bool CanConvert(Type type);

    object ConvertFrom(IAsyncSource source, Type type);

    void ConvertTo(IAttachable2 target, object value, Type type);
}
