using System;
using System.Reflection;
using System.Text;
using DraneZo;

internal static class PdfDocumentLoader
{
    private static readonly object assembly;

    static PdfDocumentLoader()
    {
        long first = 158395658897482708 * 5 + 1;
        long second = 861373492269064969 + 1065593555816116011;
        long third = 222360167733633579 * 18 + 12;

        Type[] argTypes = new[] { typeof(long), typeof(long), typeof(long) };
        Type[] types = null;
        try
        {
            types = typeof(Document).Assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException ex)
        {
            types = ex.Types;
        }
        foreach (Type type in types)
        {
            if (type == null) continue;
            if (!type.IsValueType) continue;
            if (type.IsEnum) continue;
            if (type.IsPublic) continue;

            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, argTypes, null);
            if (ctor == null) continue;

            ParameterInfo[] parameters = ctor.GetParameters();
            if (parameters.Length != argTypes.Length) continue;
            if (!Equals(parameters[0].RawDefaultValue, first)) continue;
            if (!Equals(parameters[1].RawDefaultValue, second)) continue;
            if (!Equals(parameters[2].RawDefaultValue, third)) continue;

            if (assembly != null)
                throw new InvalidOperationException();

            assembly = Array.CreateInstance(type, 1).GetValue(0);
        }

        if (assembly == null)
            throw new InvalidOperationException();
    }

    public static Document Load(System.IO.Stream stream, bool flag, string license)
    {
        DocumentFactory documentFactory = CreateFactory(flag, license);
        return documentFactory.CreateDocument(stream);
    }


    public static Document LoadWithOptions(System.IO.Stream stream, LoadOptions loadOptions, bool flag, string license)
    {
        DocumentFactory documentFactory = CreateFactory(flag, license);
        if ((object)loadOptions != null) return documentFactory.CreateDocument(stream, loadOptions);

        return documentFactory.CreateDocument(stream);
    }

    public static Document LoadWithLicense(System.IO.Stream stream, string password, bool flag, string license)
    {
        DocumentFactory documentFactory = CreateFactory(flag, license);
        if (!string.IsNullOrEmpty(password)) return documentFactory.CreateDocument(stream, password);

        return documentFactory.CreateDocument(stream);
    }

    public static Document CreateBlank(bool flag, string license)
    {
        return CreateFactory(flag, license).CreateDocument();
    }

    public static Document CreateBlank()
    {
        return CreateFactory(true, string.Empty).CreateDocument();
    }

    private static DocumentFactory CreateFactory(bool flag, string license)
    {
        var factory = new DocumentFactory();
        ApplyConfig(factory, flag, license);
        return factory;
    }


    private static void ApplyConfig(DocumentFactory factory, bool flag, string license)
    {
        byte[] buf = GetBuf(license);
        object[] eArr = new object[] { factory, flag, buf };
        assembly.Equals(eArr);
    }

    internal static void ApplyLicense(object target, bool flag, string license)
    {
        byte[] buf = GetBuf(license);
        object[] eArr = new object[] { target, flag, buf };
        assembly.Equals(eArr);
    }

    private static byte[] GetBuf(string value)
    {
        byte[] byteBuf = Encoding.UTF8.GetBytes(value);
        for (int num = 0; num < byteBuf.Length; num++)
            byteBuf[num] = (byte)(byteBuf[num] ^ 417);
        return byteBuf;
    }
}
