// Stand-in for the report engine "Aspose.Report.RDL" (written from the calls its formatter task
// libraries make): report, actions, tasks, attribute binding, variables and function sets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Aspose.Report.RDL.Attributes;
using Aspose.Report.RDL.Tasks;

namespace Aspose.Report.RDL
{
    public enum Level { Error, Warning, Info, Outline, Decision, Verbose, Debug }

    /// <summary>Where an element sits in a report file.</summary>
    public class Location
    {
        public Location(string fileName, string elementPath)
        {
            FileName = fileName;
            ElementPath = elementPath;
        }

        public string FileName { get; }
        public string ElementPath { get; }

        public override string ToString() => (FileName ?? "") + ": <" + ElementPath + ">";
    }

    public class ReportException : Exception
    {
        public ReportException(string message) : base(message) { }
        public ReportException(string message, Location location) : base(location == null ? message : location + ": " + message) { Location = location; }
        public ReportException(string message, Location location, Exception inner) : base(location == null ? message : location + ": " + message, inner) { Location = location; }
        public Location Location { get; }
    }

    /// <summary>
    /// Licence of the engine. The stand-in accepts no licence: SetLicense fails as with an invalid
    /// licence and the engine always runs in evaluation mode.
    /// </summary>
    public class License
    {
        public static bool IsFileExisted(string licenseFile)
        {
            if (File.Exists(licenseFile)) return true;
            var entry = Assembly.GetEntryAssembly();
            return entry != null && File.Exists(Path.Combine(Path.GetDirectoryName(entry.Location), licenseFile));
        }

        public void SetLicense(string licenseFile)
        {
            throw new ReportException("The licence is invalid: " + licenseFile);
        }

        public static bool IsEval() => true;
    }

    /// <summary>Base of every element of a report (actions' tasks and report items).</summary>
    public abstract class BaseElement
    {
        public XmlElement XmlNode { get; internal set; }
        public Location Location { get; internal set; }
        public Report Report { get; internal set; }
        public BaseElement Parent { get; internal set; }
        /// <summary>The task name the element was bound by.</summary>
        public string Name { get; internal set; }

        public void Log(Level level, string format, params object[] args)
        {
            Report?.Log(level, args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args));
        }
    }

    /// <summary>A unit of work bound to an XML element by its [TaskName].</summary>
    public abstract class Task : BaseElement
    {
        /// <summary>Binds the element's attributes, then runs the task as the action's current task.</summary>
        public void Execute()
        {
            var action = Report.CurrentAction;
            var previous = action?.CurrentTask;
            if (action != null) action.CurrentTask = this;
            try
            {
                Report.Bind(this);
                ExecuteTask();
            }
            finally
            {
                if (action != null) action.CurrentTask = previous;
            }
        }

        protected abstract void ExecuteTask();
    }

    /// <summary>A named group of tasks (an &lt;action&gt; element, or the report's own top-level tasks).</summary>
    public class Action
    {
        internal Action(string name) { Name = name; }

        public string Name { get; }
        public Task CurrentTask { get; internal set; }
    }

    /// <summary>Sets a variable: &lt;variable name="..." value="..."/&gt;.</summary>
    [TaskName("variable")]
    public class VariableTask : Task
    {
        [ElementProp("name", Required = true)]
        public string VariableName { get; set; }

        [ElementProp("value")]
        public string Value { get; set; }

        protected override void ExecuteTask()
        {
            Report.Variables[VariableName] = Value ?? "";
        }
    }

    public abstract class FunctionSetBase
    {
        protected FunctionSetBase(Report report, VariableList variables)
        {
            Report = report;
            Variables = variables;
        }

        public Report Report { get; }
        public VariableList Variables { get; }
    }

    /// <summary>A report: runs the tasks of an XML report file.</summary>
    public class Report
    {
        readonly Dictionary<string, Type> tasks = new Dictionary<string, Type>(StringComparer.Ordinal);
        readonly Dictionary<string, Type> functionSets = new Dictionary<string, Type>(StringComparer.Ordinal);
        readonly Dictionary<string, FunctionSetBase> functionSetInstances = new Dictionary<string, FunctionSetBase>();
        readonly XmlDocument document = new XmlDocument();

        public Report(string fileName)
        {
            FileName = Path.GetFullPath(fileName);
            document.Load(FileName);
            Variables = new VariableList(this);
            EvalAlertMessages = new List<string>();
            if (License.IsEval())
                EvalAlertMessages.Add("Evaluation only: this report was made without a licence.");
            LoadExtensions(typeof(Report).Assembly);
        }

        public string FileName { get; }
        public VariableList Variables { get; }
        public List<string> EvalAlertMessages { get; }
        public Action CurrentAction { get; private set; }
        public TextWriter Output { get; set; } = Console.Out;
        public Level Threshold { get; set; } = Level.Decision;

        /// <summary>Registers the [TaskName] task classes and [FunctionSet] classes of a formatter library.</summary>
        public void LoadExtensions(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes())
            {
                if (type.IsAbstract) continue;
                var task = type.GetCustomAttribute<TaskNameAttribute>(false);
                if (task != null && typeof(Task).IsAssignableFrom(type))
                    tasks[task.Name] = type;
                var set = type.GetCustomAttribute<FunctionSetAttribute>(false);
                if (set != null && typeof(FunctionSetBase).IsAssignableFrom(type))
                    functionSets[set.Prefix] = type;
            }
        }

        public void Log(Level level, string message)
        {
            if (level <= Threshold)
                Output?.WriteLine("[" + level.ToString().ToLowerInvariant() + "] " + message);
        }

        /// <summary>Runs each &lt;action&gt; of the report in order; other top-level elements run as one action.</summary>
        public void Run()
        {
            var root = document.DocumentElement;
            var loose = new Action(root.Name);
            foreach (var e in root.ChildNodes.OfType<XmlElement>())
            {
                if (e.Name == "action")
                {
                    CurrentAction = new Action(e.GetAttribute("name"));
                    Log(Level.Info, "Action " + CurrentAction.Name);
                    foreach (var child in e.ChildNodes.OfType<XmlElement>())
                        CreateTask(child, null).Execute();
                }
                else
                {
                    CurrentAction = loose;
                    CreateTask(e, null).Execute();
                }
            }
            CurrentAction = null;
        }

        /// <summary>Makes the task for an element; an element no task is registered for is an error.</summary>
        public Task CreateTask(XmlElement element, BaseElement parent)
        {
            var location = new Location(FileName, PathOf(element));
            if (!tasks.TryGetValue(element.Name, out var type))
                throw new ReportException("Unknown task <" + element.Name + ">.", location);
            var task = (Task)Activator.CreateInstance(type);
            task.XmlNode = element;
            task.Location = location;
            task.Report = this;
            task.Parent = parent;
            task.Name = element.Name;
            return task;
        }

        static string PathOf(XmlElement e)
        {
            var names = new List<string>();
            for (XmlNode n = e; n is XmlElement; n = n.ParentNode) names.Insert(0, n.Name);
            return string.Join("/", names);
        }

        /// <summary>Sets every [ElementProp] property from the element's attributes.</summary>
        internal void Bind(BaseElement element)
        {
            for (var type = element.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var a = p.GetCustomAttribute<ElementPropAttribute>(false);
                    if (a == null || !p.CanWrite) continue;
                    var attr = element.XmlNode.GetAttributeNode(a.Name);
                    if (attr == null)
                    {
                        if (a.Required)
                            throw new ReportException(string.Format(CultureInfo.InvariantCulture,
                                "'{0}' is a required attribute of <{1} ... />.", a.Name, element.XmlNode.Name), element.Location);
                        continue;
                    }
                    string text = a.ExpandVariables ? Variables.ExpandVariables(attr.Value, element.Location) : attr.Value;
                    try
                    {
                        p.SetValue(element, ConvertTo(text, p.PropertyType));
                    }
                    catch (FormatException ex)
                    {
                        throw new ReportException(string.Format(CultureInfo.InvariantCulture,
                            "'{0}' is not a valid value for '{1}'.", text, a.Name), element.Location, ex);
                    }
                }
            }
        }

        internal static object ConvertTo(object value, Type type)
        {
            if (type == typeof(string)) return value is bool b ? (b ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture);
            if (type == typeof(bool)) return value is bool ? value : Convert.ToBoolean(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            if (type.IsEnum) return Enum.Parse(type, Convert.ToString(value, CultureInfo.InvariantCulture), true);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Calls prefix::name(args) of a registered function set.</summary>
        internal object CallFunction(string prefix, string name, object[] args, Location location)
        {
            if (!functionSets.TryGetValue(prefix, out var type))
                throw new ReportException("Unknown function set '" + prefix + "'.", location);
            if (!functionSetInstances.TryGetValue(prefix, out var set))
                functionSetInstances[prefix] = set = (FunctionSetBase)Activator.CreateInstance(type, this, Variables);
            var method = type.GetMethods().FirstOrDefault(m =>
                m.GetCustomAttribute<FunctionAttribute>() is FunctionAttribute f && f.Name == name && m.GetParameters().Length == args.Length);
            if (method == null)
                throw new ReportException("Unknown function '" + prefix + "::" + name + "' with " + args.Length + " argument(s).", location);
            var ps = method.GetParameters();
            var converted = new object[args.Length];
            for (int i = 0; i < args.Length; i++) converted[i] = ConvertTo(args[i], ps[i].ParameterType);
            try
            {
                return method.Invoke(set, converted);
            }
            catch (TargetInvocationException ex)
            {
                throw new ReportException("Function '" + prefix + "::" + name + "' failed: " + ex.InnerException.Message, location, ex.InnerException);
            }
        }
    }

    /// <summary>The host program: runs a report with the given formatter libraries.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Aspose.Report.RDL.exe <report.xml> [formatter.dll]... [-D:name=value]...");
                return 2;
            }
            try
            {
                var report = new Report(args[0]);
                foreach (var a in args.Skip(1))
                {
                    if (a.StartsWith("-D:", StringComparison.Ordinal))
                    {
                        int eq = a.IndexOf('=');
                        report.Variables[a.Substring(3, eq - 3)] = a.Substring(eq + 1);
                    }
                    else
                        report.LoadExtensions(Assembly.LoadFrom(a));
                }
                report.Run();
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}

namespace Aspose.Report.RDL.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class TaskNameAttribute : Attribute
    {
        public TaskNameAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class ElementPropAttribute : Attribute
    {
        public ElementPropAttribute(string name) { Name = name; }
        public string Name { get; }
        public bool Required { get; set; }
        public bool ExpandVariables { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class FunctionSetAttribute : Attribute
    {
        public FunctionSetAttribute(string prefix, string category, string description = null)
        {
            Prefix = prefix; Category = category; Description = description;
        }
        public string Prefix { get; }
        public string Category { get; }
        public string Description { get; }
    }

    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    public class FunctionAttribute : Attribute
    {
        public FunctionAttribute(string name, string description = null) { Name = name; Description = description; }
        public string Name { get; }
        public string Description { get; }
    }
}

namespace Aspose.Report.RDL.Utils
{
    public static class StringUtils
    {
        public static string ConvertEmptyToNull(string value) => string.IsNullOrEmpty(value) ? null : value;
    }
}
