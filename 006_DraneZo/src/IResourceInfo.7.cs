/*
 * Describes a resource with four status flags, an object tag, a path and a method that opens a
 * Stream.
 */
using System.Runtime.CompilerServices;

       internal interface IResourceInfo
    {
        bool IsCompressed();
        bool IsLinearized();
        bool IsEncrypted();
        bool HasXref();
        object GetTag();
        string GetPath();
        System.IO.Stream OpenStream();
    }
