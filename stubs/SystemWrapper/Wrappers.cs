// Stand-in for the wrapper library "SystemWrapper" (not served): interfaces over System.IO and
// System.Environment (namespace SystemInterface) and implementations that hand each call on to
// the framework (namespace SystemWrapper). Only the members its callers use.
using System;

namespace SystemInterface
{
    public interface IEnvironment
    {
        string UserName { get; }
        string MachineName { get; }
        string GetEnvironmentVariable(string variable);
    }
}

namespace SystemInterface.IO
{
    public interface IFile
    {
        bool Exists(string path);
        void Copy(string sourceFileName, string destFileName);
        void Copy(string sourceFileName, string destFileName, bool overwrite);
        void Delete(string path);
    }

    public interface IPath
    {
        string GetRandomFileName();
        bool IsPathRooted(string path);
        string GetFullPath(string path);
        char[] GetInvalidPathChars();
        char[] GetInvalidFileNameChars();
    }

    public interface IDirectory
    {
        void CreateDirectory(string path);
        bool Exists(string path);
        void Delete(string path, bool recursive);
        string[] GetFileSystemEntries(string path);
    }
}

namespace SystemWrapper
{
    public class EnvironmentWrap : SystemInterface.IEnvironment
    {
        public string UserName { get { return Environment.UserName; } }
        public string MachineName { get { return Environment.MachineName; } }
        public string GetEnvironmentVariable(string variable) { return Environment.GetEnvironmentVariable(variable); }
    }
}

namespace SystemWrapper.IO
{
    using System.IO;
    using SystemInterface.IO;

    public class FileWrap : IFile
    {
        public bool Exists(string path) { return File.Exists(path); }
        public void Copy(string sourceFileName, string destFileName) { File.Copy(sourceFileName, destFileName); }
        public void Copy(string sourceFileName, string destFileName, bool overwrite) { File.Copy(sourceFileName, destFileName, overwrite); }
        public void Delete(string path) { File.Delete(path); }
    }

    public class PathWrap : IPath
    {
        public string GetRandomFileName() { return Path.GetRandomFileName(); }
        public bool IsPathRooted(string path) { return Path.IsPathRooted(path); }
        public string GetFullPath(string path) { return Path.GetFullPath(path); }
        public char[] GetInvalidPathChars() { return Path.GetInvalidPathChars(); }
        public char[] GetInvalidFileNameChars() { return Path.GetInvalidFileNameChars(); }
    }

    public class DirectoryWrap : IDirectory
    {
        public void CreateDirectory(string path) { Directory.CreateDirectory(path); }
        public bool Exists(string path) { return Directory.Exists(path); }
        public void Delete(string path, bool recursive) { Directory.Delete(path, recursive); }
        public string[] GetFileSystemEntries(string path) { return Directory.GetFileSystemEntries(path); }
    }
}
