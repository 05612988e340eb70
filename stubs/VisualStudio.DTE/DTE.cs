// Stand-in for Visual Studio's automation server, the COM class behind the ProgIDs
// VisualStudio.DTE(.7.1/.8.0), for hosts without COM (Mono on Linux). Creating VisualStudio.DTE gives
// an object that answers the EnvDTE/EnvDTE80 interfaces late-bound, as IDispatch does: each call is
// looked up by name on the plain objects below, which hold only the members callers use.
// The IDE keeps its toolbox (tabs and their items) in
// $XDG_DATA_HOME (or ~/.local/share)/VisualStudio.DTE/ToolBox.xml, read at start and written on Quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Services;
using System.Xml.Linq;

namespace VisualStudio
{
    [Server]
    public class DTE : ContextBoundObject
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ServerAttribute : ProxyAttribute
    {
        public override MarshalByRefObject CreateInstance(Type serverType)
        {
            return (MarshalByRefObject)new Dispatch(serverType, new Ide()).GetTransparentProxy();
        }
    }

    internal sealed class Dispatch : RealProxy, IRemotingTypeInfo
    {
        private readonly object target;

        internal Dispatch(Type type, object target) : base(type)
        {
            this.target = target;
        }

        public string TypeName { get; set; }

        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.IsInterface || fromType.IsInstanceOfType(target);
        }

        internal static object Wrap(object value, Type declared)
        {
            if (!(value is Element))
                return value;
            return new Dispatch(declared.IsInterface ? declared : value.GetType(), value).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var construction = msg as IConstructionCallMessage;
            if (construction != null)
                return EnterpriseServicesHelper.CreateConstructionReturnMessage(construction, (MarshalByRefObject)GetTransparentProxy());

            var call = (IMethodCallMessage)msg;
            MethodInfo method = target.GetType().GetMethods()
                .FirstOrDefault(m => m.Name == call.MethodName && m.GetParameters().Length == call.ArgCount);
            if (method == null)
                return new ReturnMessage(new NotImplementedException(call.MethodName), call);
            try
            {
                object result = method.Invoke(target, call.Args);
                return new ReturnMessage(Wrap(result, ((MethodInfo)call.MethodBase).ReturnType), null, 0, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException e)
            {
                return new ReturnMessage(e.InnerException, call);
            }
        }
    }

    internal abstract class Element : MarshalByRefObject
    {
    }

    internal sealed class Ide : Element
    {
        internal const string ToolBoxKind = "{B1E99781-AB81-11D0-B683-00AA00A3EE26}";

        private readonly string store;
        private readonly ToolBox toolBox;
        private readonly Window toolBoxWindow;
        private readonly Solution solution = new Solution();

        public Ide()
        {
            string data = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            if (string.IsNullOrEmpty(data))
                data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            store = Path.Combine(data, "VisualStudio.DTE", "ToolBox.xml");
            toolBox = new ToolBox(File.Exists(store) ? XDocument.Load(store).Root : null);
            toolBoxWindow = new Window("Toolbox", toolBox);
        }

        public Solution get_Solution()
        {
            return solution;
        }

        public Ide get_Windows()
        {
            return this;
        }

        public Window Item(object index)
        {
            if (string.Equals(Convert.ToString(index), ToolBoxKind, StringComparison.OrdinalIgnoreCase))
                return toolBoxWindow;
            throw new ArgumentException("No window of kind " + index);
        }

        public void ExecuteCommand(string commandName, string commandArgs)
        {
            if (commandName != "View.PropertiesWindow" && commandName != "View.Toolbox")
                throw new ArgumentException("Command \"" + commandName + "\" is not available.");
            if (commandName == "View.Toolbox")
                toolBoxWindow.set_Visible(true);
        }

        public void Quit()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(store));
            new XDocument(toolBox.ToXml()).Save(store);
        }
    }

    internal sealed class Solution : Element
    {
        private readonly List<string> projects = new List<string>();

        public string GetProjectTemplate(string templateName, string language)
        {
            return Path.Combine("ProjectTemplates", language, templateName);
        }

        public object AddFromTemplate(string fileName, string destination, string projectName, bool exclusive)
        {
            if (exclusive)
                projects.Clear();
            projects.Add(Path.Combine(destination, projectName));
            return null;
        }

        public void Close(bool saveFirst)
        {
            projects.Clear();
        }
    }

    internal sealed class Window : Element
    {
        private readonly string caption;
        private readonly object content;
        private bool visible;

        internal Window(string caption, object content)
        {
            this.caption = caption;
            this.content = content;
        }

        public object get_Object()
        {
            return content;
        }

        public bool get_Visible()
        {
            return visible;
        }

        public void set_Visible(bool value)
        {
            visible = value;
        }

        public string get_Caption()
        {
            return caption;
        }
    }

    internal sealed class ToolBox : Element
    {
        private readonly ToolBoxTabs tabs = new ToolBoxTabs();

        internal ToolBox(XElement saved)
        {
            if (saved == null)
                return;
            foreach (XElement tab in saved.Elements("tab"))
                tabs.Restore((string)tab.Attribute("name"), tab.Elements("item").Select(i =>
                    new[] { (string)i.Attribute("name"), (string)i.Attribute("data"), (string)i.Attribute("format") }));
        }

        public ToolBoxTabs get_ToolBoxTabs()
        {
            return tabs;
        }

        internal XElement ToXml()
        {
            return new XElement("toolbox", tabs.All.Select(t => t.ToXml()));
        }
    }

    internal sealed class ToolBoxTabs : Element, IEnumerable
    {
        private readonly List<ToolBoxTab> tabs = new List<ToolBoxTab>();

        internal IEnumerable<ToolBoxTab> All
        {
            get { return tabs; }
        }

        internal void Restore(string name, IEnumerable<string[]> items)
        {
            var tab = new ToolBoxTab(this, name, false);
            foreach (string[] item in items)
                tab.get_ToolBoxItems().Add(item[0], item[1], item[2]);
            tabs.Add(tab);
        }

        // A new tab holds the Pointer item, as every toolbox tab does.
        public ToolBoxTab Add(string name)
        {
            var tab = new ToolBoxTab(this, name, true);
            tabs.Add(tab);
            return tab;
        }

        public ToolBoxTab Item(object index)
        {
            return index is string
                ? tabs.First(t => string.Equals(t.get_Name(), (string)index, StringComparison.OrdinalIgnoreCase))
                : tabs[Convert.ToInt32(index) - 1];
        }

        public int get_Count()
        {
            return tabs.Count;
        }

        public IEnumerator GetEnumerator()
        {
            return tabs.ToArray().Select(t => Dispatch.Wrap(t, typeof(object))).GetEnumerator();
        }

        internal void Remove(ToolBoxTab tab)
        {
            tabs.Remove(tab);
        }
    }

    internal sealed class ToolBoxTab : Element
    {
        private readonly ToolBoxTabs owner;
        private readonly string name;
        private readonly ToolBoxItems items;

        internal ToolBoxTab(ToolBoxTabs owner, string name, bool withPointer)
        {
            this.owner = owner;
            this.name = name;
            items = new ToolBoxItems();
            if (withPointer)
                items.Add("Pointer", null, null);
        }

        public string get_Name()
        {
            return name;
        }

        public ToolBoxItems get_ToolBoxItems()
        {
            return items;
        }

        public void Activate()
        {
        }

        public void Delete()
        {
            owner.Remove(this);
        }

        internal XElement ToXml()
        {
            return new XElement("tab", new XAttribute("name", name), items.All.Select(i => i.ToXml()));
        }
    }

    internal sealed class ToolBoxItems : Element, IEnumerable
    {
        private readonly List<ToolBoxItem> items = new List<ToolBoxItem>();

        internal IEnumerable<ToolBoxItem> All
        {
            get { return items; }
        }

        public ToolBoxItem Add(string name, object data, object format)
        {
            var item = new ToolBoxItem(this, name, Convert.ToString(data), Convert.ToString(format));
            items.Add(item);
            return item;
        }

        public ToolBoxItem Item(object index)
        {
            return index is string
                ? items.First(i => i.get_Name() == (string)index)
                : items[Convert.ToInt32(index) - 1];
        }

        public int get_Count()
        {
            return items.Count;
        }

        public IEnumerator GetEnumerator()
        {
            return items.ToArray().Select(i => Dispatch.Wrap(i, typeof(object))).GetEnumerator();
        }

        internal void Remove(ToolBoxItem item)
        {
            items.Remove(item);
        }
    }

    internal sealed class ToolBoxItem : Element
    {
        private readonly ToolBoxItems owner;
        private readonly string name;
        private readonly string data;
        private readonly string format;

        internal ToolBoxItem(ToolBoxItems owner, string name, string data, string format)
        {
            this.owner = owner;
            this.name = name;
            this.data = data;
            this.format = format;
        }

        public string get_Name()
        {
            return name;
        }

        public void Select()
        {
        }

        public void Delete()
        {
            owner.Remove(this);
        }

        internal XElement ToXml()
        {
            var item = new XElement("item", new XAttribute("name", name));
            if (!string.IsNullOrEmpty(data))
                item.Add(new XAttribute("data", data));
            if (!string.IsNullOrEmpty(format))
                item.Add(new XAttribute("format", format));
            return item;
        }
    }
}
