/*
 * Presents an IStorageProvider through the IFileStorage interface by forwarding each supported
 * call to the wrapped provider with the same arguments and returning its result. RemoveFile maps
 * to the provider's DeleteFile. Renaming a file, creating a file stream and removing the last file
 * version are not supported and throw NotSupportedException. RootFolder and Type are plain
 * settable values, while Provider and Mode can only be set inside the class and the constructor
 * sets neither.
 */
using Galnoras.Common;
using Galnoras.Storage;
using System;
using System.IO;

namespace Galnoras.Web.UI
{
    public class FileStorageAdapter : IFileStorage
    {
        public string CopyFile(string fromPath, string toPath)
        {
            return _storage.CopyFile(fromPath, toPath);
        }

        public string MoveFile(string fromPath, string toPath)
        {
            return _storage.MoveFile(fromPath, toPath);
        }

        public string CreateFolder(string path)
        {
            return _storage.CreateFolder(path);
        }

        public bool DeleteFolder(string path)
        {
            return _storage.DeleteFolder(path);
        }

        public bool FolderExists(string path)
        {
            return _storage.FolderExists(path);
        }

        /// <summary>
        /// The deep default of true applies when callers use this type directly; the value is
        /// forwarded as is and its effect is up to the provider.
        /// </summary>
        public bool CopyFolder(string fromPath, string toPath, bool deep = true)
        {
            return _storage.CopyFolder(fromPath, toPath, deep);
        }

        public bool MoveFolder(string fromPath, string toPath, bool deep = true)
        {
            return _storage.MoveFolder(fromPath, toPath, deep);
        }

        public FileSystemEntity[] ListEntities(string path)
        {
            return _storage.ListEntities(path);
        }

        public string AddFile(string path, Stream content)
        {
            return _storage.AddFile(path, content);
        }

        public string AddFile(string path, string localPath)
        {
            return _storage.AddFile(path, localPath);
        }

        public bool RemoveFile(string path)
        {
            return _storage.DeleteFile(path);
        }

        public bool FileExists(string path)
        {
            return _storage.FileExists(path);
        }

        public Stream GetFile(string path)
        {
            return _storage.GetFile(path);
        }

        public string MapFilePath(string path)
        {
            return _storage.MapFilePath(path);
        }

        public string GetFileName(string path)
        {
            return _storage.GetFileName(path);
        }

        public string GetFileVirtualPath(string path)
        {
            return _storage.GetFileVirtualPath(path);
        }

        public DateTime GetFileDateTime(string path)
        {
            return _storage.GetFileDateTime(path);
        }

        /// <summary>
        /// The single object every forwarded call goes through; only the constructor assigns it.
        /// </summary>
        private IStorageProvider _storage;
        private string _rootFolder;
        private StorageType _type;

        public string RootFolder { get => _rootFolder; set => _rootFolder = value; }
        public StorageType Type { get => _type; set => _type = value; }

        StorageProvider _provider;
        public StorageProvider Provider
        {
            get { return _provider; }
            private set { _provider = value; }
        }

        FileStorageMode _mode;
        public FileStorageMode Mode
        {
            get { return _mode; }
            private set { _mode = value; }
        }

        /// <summary>
        /// No null check is made, so a null provider surfaces as a NullReferenceException on the
        /// first forwarded call.
        /// </summary>
        public FileStorageAdapter(IStorageProvider storage)
        {
            _storage = storage;
        }

        /// <summary>
        /// These three members throw before touching the provider, so calling them leaves storage
        /// unchanged.
        /// </summary>
        public bool RenameFile(string path, string newName)
        {
            throw new NotSupportedException();
        }

        public Stream CreateFile(string path)
        {
            throw new NotSupportedException();
        }

        public bool RemoveLastFileVersion(string filePath)
        {
            throw new NotSupportedException();
        }
    }
}
