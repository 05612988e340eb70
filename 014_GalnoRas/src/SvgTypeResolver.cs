using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Aspose.Svg;

internal sealed class SvgTypeResolver : InstanceCreatorBase<SvgTypeResolver>
{
    /// <summary>
    /// Looks through the types in the Aspose.Svg assembly for exactly one non-public struct. That
    /// struct must have a single non-public static method with the listed parameter types that
    /// returns a float.
    /// </summary>
    public SvgTypeResolver()
    {
        int c = 0;
        IEnumerable<Type> a;

        try
        {
            a = GetAssemblyTypes(typeof(SVGDocument));
        }
        catch (ReflectionTypeLoadException a_)
        {
            // When some types fail to load, the types that did load are used. Entries that failed
            // are null and are skipped below.
            a = a_.Types;
        }

        foreach (Type a_ in a)
        {
            if (null == a_ || !a_.IsValueType || a_.IsEnum || a_.IsPublic) continue;
            Type[] b =
            {
                typeof(float), typeof(int), typeof(float), typeof(string), typeof(string), typeof(string), typeof(float), typeof(bool)
            };

            MethodInfo[] b_ = a_.GetMethods(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly);
            if (1 != b_.Length) continue;
            ParameterInfo[] c_ = b_[0].GetParameters();
            if (b.Length != c_.Length) continue;
            bool d = true;
            for (c = 0; c_.Length > c; c++)
            {
                if (b[c] != c_[c].ParameterType) { d = false; break; }
            }
            if (!d || (typeof(float) != b_[0].ReturnType)) continue;
            // A second matching type throws, so the match has to be unique.
            if (null != createdInstance) throw new InvalidOperationException();
            // The default value of the matched struct is created through a one-element array,
            // because the type cannot be named here.
            createdInstance = Array.CreateInstance(a_, 1).GetValue(0);
        }

        // Also throws when no type matched at all.
        if (null == createdInstance) throw new InvalidOperationException();
    }

    internal override byte[] EncodeText(string a)
    {
        return XorEncode(417, a);
    }
}
