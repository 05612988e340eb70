// Stand-in for the PDFCreator utilities library (not served): path, process, token and font
// helpers its callers use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using SystemInterface.IO;

namespace pdfforge.PDFCreator.Utilities
{
    /// <summary>System.IO.Path operations in one place.</summary>
    public static class PathSafe
    {
        public static string GetFileName(string path) { return Path.GetFileName(path); }
        public static string GetFileNameWithoutExtension(string path) { return Path.GetFileNameWithoutExtension(path); }
        public static string GetExtension(string path) { return Path.GetExtension(path); }
        public static string GetDirectoryName(string path) { return Path.GetDirectoryName(path); }
        public static string Combine(string path1, string path2) { return Path.Combine(path1, path2); }
    }

    public interface IAssemblyHelper
    {
        string GetAssemblyDirectory();
    }

    public class AssemblyHelper : IAssemblyHelper
    {
        private readonly Assembly assembly;

        public AssemblyHelper(Assembly assembly)
        {
            this.assembly = assembly;
        }

        public string GetAssemblyDirectory()
        {
            return Path.GetDirectoryName(Path.GetFullPath(assembly.Location));
        }
    }

    public interface IDateTimeProvider
    {
        DateTime Now();
    }

    public class DateTimeProvider : IDateTimeProvider
    {
        public DateTime Now()
        {
            return DateTime.Now;
        }
    }

    public enum ShellExecuteResult
    {
        Success,
        RunAsWasDenied,
        Failed
    }

    public interface IShellExecuteHelper
    {
        ShellExecuteResult RunAsAdmin(string path, string arguments);
    }

    /// <summary>Runs a program and waits for it. There is no elevation here: the program runs as
    /// the current user, and only exit code 0 counts as success.</summary>
    public class ShellExecuteHelper : IShellExecuteHelper
    {
        public ShellExecuteResult RunAsAdmin(string path, string arguments)
        {
            try
            {
                using (var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(path, arguments) { UseShellExecute = false }))
                {
                    process.WaitForExit();
                    return process.ExitCode == 0 ? ShellExecuteResult.Success : ShellExecuteResult.Failed;
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return ShellExecuteResult.Failed;
            }
        }
    }
}

namespace pdfforge.PDFCreator.Utilities.IO
{
    public interface IPathUtil
    {
        bool IsValidRootedPath(string path);
    }

    public class PathUtil : IPathUtil
    {
        private readonly IPath path;

        public PathUtil(IPath path, IDirectory directory)
        {
            this.path = path;
        }

        /// <summary>A non-empty absolute path without characters a path may not hold.</summary>
        public bool IsValidRootedPath(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath) || filePath.IndexOfAny(path.GetInvalidPathChars()) >= 0)
                return false;
            return path.IsPathRooted(filePath);
        }
    }

    /// <summary>A directory name not in use yet: the path itself, else path_2, path_3, ...</summary>
    public class UniqueDirectory
    {
        private readonly string path;

        public UniqueDirectory(string path)
        {
            this.path = path;
        }

        public string MakeUniqueDirectory()
        {
            string candidate = path;
            for (int i = 2; Directory.Exists(candidate) || File.Exists(candidate); i++)
                candidate = path + "_" + i;
            return candidate;
        }
    }

    /// <summary>Creates directories and deletes again the ones it created.</summary>
    public class DirectoryHelper
    {
        private readonly IDirectory directory;
        private readonly List<string> created = new List<string>();

        public DirectoryHelper(IDirectory directory)
        {
            this.directory = directory;
        }

        public void CreateDirectory(string path)
        {
            if (directory.Exists(path))
                return;
            directory.CreateDirectory(path);
            created.Add(path);
        }

        public void DeleteCreatedDirectories()
        {
            foreach (string path in created.OrderByDescending(p => p.Length))
                if (directory.Exists(path) && directory.GetFileSystemEntries(path).Length == 0)
                    directory.Delete(path, false);
            created.Clear();
        }
    }

    public static class PathHelper
    {
        /// <summary>Short (8.3) names exist only on Windows: elsewhere the path is returned as it is.</summary>
        public static string GetShortPathName(string path)
        {
            return path;
        }
    }
}

namespace pdfforge.PDFCreator.Utilities.Process
{
    using System.Diagnostics;

    public interface IProcessStarter
    {
        Process Start(ProcessStartInfo startInfo);
    }

    public class ProcessStarter : IProcessStarter
    {
        public Process Start(ProcessStartInfo startInfo)
        {
            return Process.Start(startInfo);
        }
    }
}

namespace pdfforge.PDFCreator.Utilities.Tokens
{
    /// <summary>Replaces tokens such as &lt;Author&gt; (name case ignored) by their values.</summary>
    public class TokenReplacer
    {
        private readonly Dictionary<string, string> tokens = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public void AddToken(string name, string value)
        {
            tokens[name] = value ?? "";
        }

        public string ReplaceTokens(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            var result = new StringBuilder();
            int pos = 0;
            while (pos < text.Length)
            {
                int open = text.IndexOf('<', pos);
                int close = open < 0 ? -1 : text.IndexOf('>', open + 1);
                string value;
                if (close < 0)
                {
                    result.Append(text, pos, text.Length - pos);
                    break;
                }
                result.Append(text, pos, open - pos);
                if (tokens.TryGetValue(text.Substring(open + 1, close - open - 1), out value))
                    result.Append(value);
                else
                    result.Append(text, open, close - open + 1);
                pos = close + 1;
            }
            return result.ToString();
        }
    }
}

namespace TrueTypeFontInfo
{
    /// <summary>Reads the names of a TrueType font file from its 'name' table.</summary>
    public class TrueType
    {
        public string FullFontName { get; private set; }
        public string PostScriptFontName { get; private set; }

        public void Load(string fontPath)
        {
            using (var reader = new BinaryReader(File.OpenRead(fontPath)))
            {
                reader.BaseStream.Position = 4;
                int tables = ReadUInt16(reader);
                reader.BaseStream.Position = 12;
                long nameOffset = -1;
                for (int i = 0; i < tables; i++)
                {
                    string tag = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    reader.ReadBytes(4);
                    long offset = ReadUInt32(reader);
                    reader.ReadBytes(4);
                    if (tag == "name")
                        nameOffset = offset;
                }
                if (nameOffset < 0)
                    throw new InvalidDataException("The font has no name table: " + fontPath);
                reader.BaseStream.Position = nameOffset + 2;
                int count = ReadUInt16(reader);
                long strings = nameOffset + ReadUInt16(reader);
                for (int i = 0; i < count; i++)
                {
                    int platform = ReadUInt16(reader), encoding = ReadUInt16(reader);
                    int language = ReadUInt16(reader), nameId = ReadUInt16(reader);
                    int length = ReadUInt16(reader), offset = ReadUInt16(reader);
                    if (nameId != 4 && nameId != 6)
                        continue;
                    bool windowsEnglish = platform == 3 && language == 0x409;
                    bool mac = platform == 1 && encoding == 0;
                    if (!windowsEnglish && !mac)
                        continue;
                    long back = reader.BaseStream.Position;
                    reader.BaseStream.Position = strings + offset;
                    byte[] bytes = reader.ReadBytes(length);
                    reader.BaseStream.Position = back;
                    string value = windowsEnglish ? Encoding.BigEndianUnicode.GetString(bytes) : Encoding.ASCII.GetString(bytes);
                    if (nameId == 4 && (FullFontName == null || windowsEnglish)) FullFontName = value;
                    if (nameId == 6 && (PostScriptFontName == null || windowsEnglish)) PostScriptFontName = value;
                }
                if (FullFontName == null || PostScriptFontName == null)
                    throw new InvalidDataException("The font names could not be read: " + fontPath);
            }
        }

        private static int ReadUInt16(BinaryReader r)
        {
            byte[] b = r.ReadBytes(2);
            return (b[0] << 8) | b[1];
        }

        private static long ReadUInt32(BinaryReader r)
        {
            byte[] b = r.ReadBytes(4);
            return ((long)b[0] << 24) | ((long)b[1] << 16) | ((long)b[2] << 8) | b[3];
        }
    }
}
