/*
 * Carries six values that describe one assigned matter, each as a plain get/set property over a
 * private field. There is no validation, so null strings and an ActionID of 0 pass through as
 * given. AlreadyAssigned sets a List of these as the ItemsSource of lvMatters, so WPF bindings
 * read these public properties by name.
 */
using System.Diagnostics;

namespace LorroRix
{
    public class AssignedMatter
    {
        /// <summary>
        /// DebuggerBrowsable Never hides each backing field from the debugger's variable windows,
        /// so only the matching property shows there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _MatterCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ClientCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _MatterDescription;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ClientName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ActionID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Subject;

        /// <summary>
        /// Renaming any property breaks every XAML binding path that names it, and the compiler
        /// does not check those paths.
        /// </summary>
        public string MatterCode
        {
            get {
                return _MatterCode;
            }
            set {
                _MatterCode = value;
            }
        }

        public string ClientCode
        {
            get {
                return _ClientCode;
            }
            set {
                _ClientCode = value;
            }
        }

        public string MatterDescription
        {
            get {
                return _MatterDescription;
            }
            set {
                _MatterDescription = value;
            }
        }

        public string ClientName
        {
            get {
                return _ClientName;
            }
            set {
                _ClientName = value;
            }
        }

        public int ActionID
        {
            get {
                return _ActionID;
            }
            set {
                _ActionID = value;
            }
        }

        public string Subject
        {
            get {
                return _Subject;
            }
            set {
                _Subject = value;
            }
        }
    }
}
