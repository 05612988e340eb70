// Stand-in for the document-management client's plug-in interop (host side): the attribute
// plug-ins are exported with, the client's built-in item commands (run through the remote
// command manager, which hands them to the client registered in CommandHandler) and its error log.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace RallaVik.DMF.Interop
{
    /// <summary>Marks a plug-in class the client loads (export contract type and implementing type).</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class DMFExtensionAttribute : Attribute
    {
        public DMFExtensionAttribute(Type contractType, Type extensionType)
        {
            ExtensionType = extensionType;
        }

        public Type ExtensionType { get; }
        public string Author { get; set; }
        public string Name { get; set; }
        public string MinSupportedVersion { get; set; }
        public bool RequiresLicence { get; set; }
    }

    /// <summary>Runs one of the client's own item commands for the current selection.</summary>
    public class RemoteCommandManager
    {
        /// <summary>The client's handler of remote commands (command, parameter, owner window).</summary>
        public static Action<Types.ItemCommands, object, long> CommandHandler { get; set; }

        public void ExecuteCommand(Types.ItemCommands command, object parameter, long hWnd)
        {
            var handler = CommandHandler ?? throw new InvalidOperationException("No document-management client is running.");
            handler(command, parameter, hWnd);
        }
    }

    /// <summary>The client's error log (kept in memory and written to the trace).</summary>
    public static class Logging
    {
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void LogError(Exception ex)
        {
            lock (Errors) Errors.Add(ex);
            Trace.WriteLine("DMF error: " + ex);
        }
    }
}

namespace RallaVik.DMF.Interop.Types
{
    /// <summary>The client's built-in item commands that plug-ins may run.</summary>
    public enum ItemCommands
    {
        Exp_AsAsAttachment,
        Exp_AsAsLink
    }
}
