using Aspose.PSD;
using System;
using System.Collections.Generic;
using System.Reflection;

internal sealed class PsdImageInspector : InstanceCreatorBase<PsdImageInspector>
{
    private readonly byte[] defaultPackName = new byte[5] { 0, 0, 0, 0, 0 };

    public PsdImageInspector()
    {
        System.Collections.Generic.IEnumerable<System.Type> types;
        try
        {
            types = GetAssemblyTypes(typeof(Aspose.PSD.Image));
        }
        catch (ReflectionTypeLoadException ex)
        {
            types = ex.Types;
        }

        foreach (Type item in types)
        {
            if (!(item == null) && item.IsValueType && !item.IsEnum && !item.IsPublic)
            {
                Type[] array = new Type[7] { item, typeof(float), item, typeof(double), item, typeof(int), item };
                MethodInfo[] methods = item.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.NonPublic);
                if (methods.Length == 1)
                {
                    ParameterInfo[] parameters = methods[0].GetParameters();
                    if (parameters.Length == array.Length)
                    {
                        bool flag = true;
                        for (int i = 0; i < parameters.Length; i++)
                        {
                            if (array[i] != parameters[i].ParameterType)
                            {
                                flag = false;
                                break;
                            }
                        }

                        if (flag && !(methods[0].ReturnType != item))
                        {
                            if (createdInstance != null)
                            {
                                throw new System.InvalidOperationException();
                            }

                            createdInstance = Array.CreateInstance(item, 1).GetValue(0);
                        }
                    }
                }
            }
        }

        if (createdInstance == null)
        {
            throw new System.InvalidOperationException();
        }
    }

    internal void WriteValues<T>(T value, bool reverseByteOrder, byte[] imgSig, float min, int max, int step, string packName)
    {
        byte[] array;
        if (packName == null)
        {
            array = defaultPackName;
        }
        else
        {
            array = EncodeText(packName);
        }

        object[] parameters = new object[10] { step, max, min, imgSig, reverseByteOrder, value, true, 1, 1, array };
        createdInstance.Equals(parameters);
    }

    internal override void ProcessRecord<T>(T instance, bool v, byte[] p)
    {
        this.WriteValues(instance, v, p, 5f, 670, 26, null);
    }

    internal override byte[] EncodeText(string s) => InstanceCreatorBase<PsdImageInspector>.XorEncode(3521551, s);
}
