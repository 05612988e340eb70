/*
 * Forwards every member, the static constructor included, to an InvocationHelper from
 * AssemblyHost.fzfh(), passing AssemblyHost.fzff(), a fixed string key per member and an object
 * array of arguments. Instance members put this first in that array, and static members pass only
 * their parameters. Members with no result call acmn, while members with results call acla and
 * cast its return value to their declared type.
 */
using DraneZo;
using System;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader
{
    /// <summary>
    /// Immutable pair: both fields are readonly and set only by the constructor, so a value never
    /// changes after creation.
    /// </summary>
    private struct ResourceAlias
    {
        internal readonly string Alias;

        internal readonly string Target;

        internal ResourceAlias(string alias, string target)
        {
            Alias = alias;
            Target = target;
        }
    }

    private string[] searchPaths;

    private string basePath;

    private DateTime firstStamp;

    private DateTime secondStamp;

    private bool loaded;

    private static ResourceLoader instance;

    private static ResultHolder<string> firstResult;

    private static ResultHolder<string> secondResult;

    private static readonly ResourceAlias[] aliases;

    /// <summary>
    /// Runs once before the type is first used, with a null argument array; an exception thrown
    /// here surfaces as TypeInitializationException on every later use of the type.
    /// </summary>
    static ResourceLoader()
    {
        InvocationHelper invoker = AssemblyHost.fzfh();
        invoker.acmn(AssemblyHost.fzff(), "W?ET9+<_q-", null);
    }

    /// <summary>
    /// The array's position is all that ties each value to its role, so the order must stay this,
    /// directory, assembly.
    /// </summary>
    internal void Load(string directory, Assembly assembly)
    {
        object[] args = new object[3] { this, directory, assembly };
        InvocationHelper invoker = AssemblyHost.fzfh();
        invoker.acmn(AssemblyHost.fzff(), "dNKqb+<_q*", args);
    }

    /// <summary>
    /// Same dispatch as the directory overload, with the stream as the only argument after this,
    /// and no result returned to the caller.
    /// </summary>
    internal void Load(Stream stream)
    {
        object[] args = new object[2] { this, stream };
        InvocationHelper invoker = AssemblyHost.fzfh();
        invoker.acmn(AssemblyHost.fzff(), "4s;7#+<_r*", args);
    }

    internal static ReaderHandle CreateReader()
    {
        // The cast throws InvalidCastException if acla returns something other than a
        // ReaderHandle, and a null result passes through as null.
        return (ReaderHandle)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "D':5R+<_rh", null);
    }

    internal static ReaderHandle CreateWriter()
    {
        return (ReaderHandle)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "Z6:PB+<_rg", null);
    }

    private bool CheckStream(Stream stream)
    {
        object[] args = new object[2] { this, stream };
        // Unboxing to bool throws NullReferenceException if acla returns null and
        // InvalidCastException if it returns a non-bool.
        return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "`uucW+<_rf", args);
    }

    private static string GetFileName(string fileName)
    {
        object[] args = new object[1] { fileName };
        return (string)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "E?QYV+<_s&", args);
    }

    /// <summary>
    /// The three AreEqual overloads use distinct keys, so the overload picked at compile time
    /// decides which handler runs.
    /// </summary>
    private static bool AreEqual(string firstName, string secondName)
    {
        object[] args = new object[2] { firstName, secondName };
        return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "0d.kk+<_s%", args);
    }

    private static bool AreEqual(string firstName, string secondName, string extension)
    {
        object[] args = new object[3] { firstName, secondName, extension };
        return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "&KrJK+<_rE", args);
    }

    private static bool AreEqual(byte[] first, byte[] second, string errorMessage)
    {
        object[] args = new object[3] { first, second, errorMessage };
        return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "\"<f*>+<_rX", args);
    }

    private static Stream OpenFile(string fileName, Assembly assembly)
    {
        return (Stream)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "r#mC7+<_r_", new object[2] { fileName, assembly });
    }

    private static string ResolvePath(string fileName, Assembly assembly)
    {
        return (string)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "g*%dj+<_rb", new object[2] { fileName, assembly });
    }

    private static string GetAssemblyDirectory(Assembly assembly)
    {
        object[] args = new object[1] { assembly };
        return (string)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "=!8n<+<_ra", args);
    }

    private static Stream OpenResource(Assembly assembly, string resourceName)
    {
        object[] args = new object[2] { assembly, resourceName };
        return (Stream)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "Ris+++<_ra", args);
    }

    private static Stream OpenStream(string fileName)
    {
        object[] args = new object[1] { fileName };
        return (Stream)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "o,oA-+<_pR", args);
    }

    /// <summary>
    /// A reference cast, so a null from acla comes back as null rather than throwing.
    /// </summary>
    private static ResultHolder<string> FindValue(string fileName, string name)
    {
        return (ResultHolder<string>)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), ")B^@S+<_pP", new object[2] { fileName, name });
    }

    private static XmlNodeList ReadNodes(string fileName)
    {
        object[] args = new object[1] { fileName };
        return (XmlNodeList)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "'He_M+<_p_", args);
    }

    private static bool Exists(string path)
    {
        object[] args = new object[1] { path };
        return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "O<>kt+<_p_", args);
    }
}
