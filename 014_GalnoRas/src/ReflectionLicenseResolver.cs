using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;

[DebuggerNonUserCode]
internal sealed class ReflectionLicenseResolver : InstanceCreatorBase<ReflectionLicenseResolver>
{
    public ReflectionLicenseResolver()
    {
        long firstMarker = 822776459325008776L;
        long secondMarker = 3001535206694031802L;
        long thirdMarker = 7164504795070926251L;
        long fourthMarker = 3858732221328164824L;
        Type[] parameterTypes = { typeof(long), typeof(long), typeof(long), typeof(long) };

        IEnumerable<Type> types = null;
        try
        {
            types = GetAssemblyTypes(typeof(Aspose.ThreeD.Scene));
        }
        catch (ReflectionTypeLoadException ex)
        {
            types = ex.Types;
        }

        // Null entries can occur when only some types loaded, so they are skipped.
        foreach (Type type in types)
        {
            if (type == null || !type.IsValueType || type.IsEnum || type.IsPublic)
                continue;

            ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, parameterTypes, null);
            if (constructor == null)
                continue;

            ParameterInfo[] parameters = constructor.GetParameters();
            if (parameters.Length == parameterTypes.Length
                && object.Equals(parameters[0].RawDefaultValue, firstMarker)
                && object.Equals(parameters[1].RawDefaultValue, secondMarker)
                && object.Equals(parameters[2].RawDefaultValue, thirdMarker)
                && object.Equals(parameters[3].RawDefaultValue, fourthMarker))
            {
                // More than one matching type is treated as an error, as is finding none.
                if (createdInstance != null)
                    throw new InvalidOperationException();
                createdInstance = Array.CreateInstance(type, 1).GetValue(0);
            }
        }

        if (createdInstance == null)
            throw new InvalidOperationException();
    }

    internal void ValidateLicenseData(object license, bool enabled, string data)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(data);
        object[] arguments = { license, enabled, bytes };
        createdInstance.Equals(arguments);
    }
}
