using System;
using System.IO;

#pragma warning disable
internal sealed class ResourceLoader
{
    [ThreadStatic] private static Stream resourceStream;

    [ThreadStatic] private static CipherProvider cachedProvider;

    [ThreadStatic] private static TransformBase cachedTransform;

    private static int? blockSize;

    public ResourceLoader()
    {
    }

    private static Stream OpenResourceStream()
    {
        return (System.IO.Stream) LicenseInvoker.GetInstance().Invoke(LicenseInvoker.GetContext(), "TqJ0TWMCo=", (object[]) null);
    }

    private static int GetHeaderSize()
    {
        return (int) LicenseInvoker.GetInstance().Invoke(LicenseInvoker.GetContext(), "TqJ0TZ)$oe", (object[]) null);
    }

    private static byte[] GetKey()
    {
        return (byte[]) LicenseInvoker.GetInstance().Invoke(LicenseInvoker.GetContext(), "TqJ0TLST9o", (object[]) null);
    }

    private static byte[] GetIv()
    {
        return (byte[]) LicenseInvoker.GetInstance().Invoke(LicenseInvoker.GetContext(), "TqJ0TNMInu", (object[]) null);
    }

    public static void ReadResource(string name, byte[] buffer, int offset, int count)
    {
        if (resourceStream == null)
            resourceStream = OpenResourceStream();
        ReadAt(GetOffset(name), buffer, offset, count);
    }

    public static byte[] ReadResourceBytes(string name)
    {
        if (resourceStream == null)
            resourceStream = OpenResourceStream();
        var position = GetOffset(name);
        var header = new byte[4];
        ReadAt(position, header, 0, 4);
        int length = LittleEndianConverter.ReadInt32(header, 0);
        System.Array.Clear((System.Array) header, 0, header.Length);
        var data = new byte[length];
        ReadAt(position + 4L, data, 0, length);
        return data;
    }

    private static TransformBase GetTransform(out bool isShared)
    {
        isShared = true;
        if (cachedTransform != null) return cachedTransform;
        if (cachedProvider != null)
        {
            isShared = false;
            return cachedProvider.CreateTransform();
        }

        CipherProvider provider = CreateProvider();
        TransformBase transform = provider.CreateTransform();
        if (transform.CanReuseTransform)
        {
            cachedTransform = transform;
            provider.Dispose();
        }
        else
        {
            cachedProvider = provider;
            isShared = false;
        }

        return transform;
    }

    private static int GetBlockSize()
    {
        if (blockSize.HasValue) return blockSize.Value;
        TransformBase transform = GetTransform(out var isShared);
        blockSize = transform.InputBlockSize;
        if (!isShared) transform.Dispose();
        return blockSize.Value;
    }

    private static CipherProvider CreateProvider()
    {
        return (CipherProvider) LicenseInvoker.GetInstance().Invoke(LicenseInvoker.GetContext(), "TqJ0TPb_Q]", (object[]) null);
    }

    private static void ReadAt(long position, byte[] buffer, int offset, int count)
    {
        object[] arguments = new object[4];
        arguments[0] = position;
        arguments[1] = buffer;
        arguments[2] = offset;
        arguments[3] = count;
        LicenseInvoker.GetInstance().InvokeVoid(LicenseInvoker.GetContext(), "", (object[]) arguments);
    }

    private static void ReadAt(long position, byte[] buffer)
    {
        object[] arguments = new object[2];
        arguments[0] = position;
        arguments[1] = buffer;
        LicenseInvoker.GetInstance().InvokeVoid(LicenseInvoker.GetContext(), "", (object[]) arguments);
    }

    private static long GetOffset(string name)
    {
        var arguments = new object[] {name};
        return (long) LicenseInvoker.GetInstance().Invoke(LicenseInvoker.GetContext(), "TqJ0TihZLL", (object[]) arguments);
    }
}
