/*
 * Captures an object's instance fields by reflection into a bundle and writes them back later.
 * CaptureState walks the runtime type and every base type. It records each non-readonly field,
 * plus readonly fields marked KeyAssociation, and captures marked fields recursively as nested
 * bundles. RestoreState requires the target's runtime type to equal the bundle's recorded type,
 * then sets each field back.
 */
using System;
using System.Collections.Generic;

internal static class ObjectStateSnapshot
{
    public static OperatorTotalCheckBundle CaptureState(object a)
    {
        if (a == null)
        {
            return null;
        }
        System.Type c;
        bool e;
        System.Collections.Generic.List<FieldReference3> f = new System.Collections.Generic.List<FieldReference3>();
        // DeclaredOnly with the base-type walk lists each declared field once, including private
        // fields of base classes.
        for (c = a.GetType(); c != null; c = c.BaseType)
        {
            foreach (System.Reflection.FieldInfo b in c.GetFields(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
            {
                e = b.GetCustomAttributes(typeof(KeyAssociation), true).Length != 0;
                // For names ending in the encoded suffix, the attribute is looked up on the
                // property named inside the field name's angle brackets.
                if (b.Name.EndsWith(StringDecoder2.GetString(1579634340)))
                {
                    e = ExtractableFieldFormattingState(b, c).GetCustomAttributes(typeof(KeyAssociation), true).Length != 0;
                }
                if (!b.IsInitOnly || e)
                {
                    object h;
                    if (e)
                    {
                        // A null field value yields a null nested bundle, because CaptureState
                        // returns null for null.
                        h = CaptureState(b.GetValue(a));
                    }
                    else
                    {
                        h = b.GetValue(a);
                    }
                    f.Add(new FieldReference3(b, h, e));
                }
            }
        }
        return new OperatorTotalCheckBundle(a.GetType(), f.ToArray());
    }
    public static void RestoreState(object a, OperatorTotalCheckBundle b)
    {
        if (a == null && b == null)
        {
            return;
        }
        if (a == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1579634353));
        }
        if (b == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1579632970));
        }
        // Types must match exactly, so a bundle of a base type is rejected for a subclass
        // instance.
        if (a.GetType() != b.ExecMask())
        {
            throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1579632991), a.GetType(), b.ExecMask()));
        }
        foreach (FieldReference3 e in b.AudioFallbackLevel())
        {
            if (e.IsStatic())
            {
                if (e.GetTarget() is OperatorTotalCheckBundle)
                {
                    // A nested bundle is restored into the object currently held by the field
                    // rather than replacing it.
                    RestoreState(e.GetField().GetValue(a), (OperatorTotalCheckBundle)e.GetTarget());
                    continue;
                }
            }
            e.GetField().SetValue(a, e.GetTarget());
        }
    }
    private static System.Reflection.PropertyInfo ExtractableFieldFormattingState(System.Reflection.FieldInfo a, System.Type b)
    {
        int c = a.Name.IndexOf('<');
        int d = a.Name.IndexOf('>');
        // Takes the text between the first '<' and the first '>', so "<Count>x" gives "Count".
        string e = a.Name.Substring(c + 1, d - c - 1);
        return b.GetProperty(e, System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
    }
}
