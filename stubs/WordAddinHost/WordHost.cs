// Stand-in for Word as the host of a COM add-in (a short example doing Word's part): opens a
// document in the Word stand-in, loads the add-in, connects it, reads its ribbon XML, calls the
// ribbon's onLoad and every button's getImage callback, then raises one button's onAction, as
// Word does when the button is clicked. Message boxes the add-in shows are answered with the
// given answer (the user's part). Callbacks are found by name, as Word finds them.
// Start: xvfb-run -a mono WordAddinHost.exe <addin.dll> <document> <button id> [Yes|No]
// If the add-in gives no ribbon XML, customUI.xml beside the add-in is used.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Extensibility;
using Microsoft.Office.Core;

namespace WordAddinHost
{
    public class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id, object context)
        {
            Id = id;
            Context = context;
        }

        public string Id { get; private set; }
        public object Context { get; private set; }
        public string Tag { get { return string.Empty; } }
    }

    public class WordHost
    {
        private readonly object _addIn;
        private readonly XElement _ribbon;

        public WordHost(string addInPath, Microsoft.Office.Interop.Word.Application word)
        {
            Word = word;
            Assembly assembly = Assembly.LoadFrom(addInPath);
            Type type = assembly.GetExportedTypes().First(t => !t.IsAbstract && typeof(IDTExtensibility2).IsAssignableFrom(t));
            _addIn = Activator.CreateInstance(type);
            Array custom = new object[0];
            ((IDTExtensibility2)_addIn).OnConnection(word, ext_ConnectMode.ext_cm_Startup, _addIn, ref custom);
            ((IDTExtensibility2)_addIn).OnStartupComplete(ref custom);

            string xml = _addIn is IRibbonExtensibility ? ((IRibbonExtensibility)_addIn).GetCustomUI("Microsoft.Word.Document") : null;
            if (string.IsNullOrEmpty(xml))
            {
                xml = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(addInPath)), "customUI.xml"));
            }
            _ribbon = XElement.Parse(xml);
            string onLoad = (string)_ribbon.Attribute("onLoad");
            if (onLoad != null)
            {
                Call(onLoad, new RibbonControl("customUI", word));
            }
            Images = new Dictionary<string, Image>();
            foreach (XElement button in Buttons())
            {
                string getImage = (string)button.Attribute("getImage");
                if (getImage != null)
                {
                    Images[(string)button.Attribute("id")] = (Image)Call(getImage, new RibbonControl((string)button.Attribute("id"), word));
                }
            }
        }

        public Microsoft.Office.Interop.Word.Application Word { get; private set; }

        /// <summary>The picture each button got from its getImage callback.</summary>
        public Dictionary<string, Image> Images { get; private set; }

        /// <summary>The answer given to each message box the add-in shows.</summary>
        public DialogResult Answer = DialogResult.Yes;

        /// <summary>Captions of the message boxes answered so far.</summary>
        public readonly List<string> Messages = new List<string>();

        private IEnumerable<XElement> Buttons()
        {
            return _ribbon.Descendants().Where(e => e.Name.LocalName == "button");
        }

        /// <summary>Clicks a ribbon button: calls its onAction callback.</summary>
        public void Click(string buttonId)
        {
            XElement button = Buttons().First(b => (string)b.Attribute("id") == buttonId);
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.Modal)
                    {
                        Messages.Add(form.Text);
                        form.DialogResult = Answer;
                    }
                }
            };
            answer.Start();
            try
            {
                Call((string)button.Attribute("onAction"), new RibbonControl(buttonId, Word));
            }
            finally
            {
                answer.Stop();
                answer.Dispose();
            }
        }

        public void Shutdown()
        {
            Array custom = new object[0];
            ((IDTExtensibility2)_addIn).OnBeginShutdown(ref custom);
            ((IDTExtensibility2)_addIn).OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }

        private object Call(string method, IRibbonControl control)
        {
            try
            {
                return _addIn.GetType().GetMethod(method).Invoke(_addIn, new object[] { control });
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: WordAddinHost.exe <addin.dll> <document> <button id> [Yes|No]");
                return 2;
            }
            Microsoft.Office.Interop.Word.Application word = new Microsoft.Office.Interop.Word.Application();
            word.Documents.Open(args[1]);
            WordHost host = new WordHost(args[0], word);
            if (args.Length > 3)
            {
                host.Answer = (DialogResult)Enum.Parse(typeof(DialogResult), args[3], true);
            }
            host.Click(args[2]);
            foreach (string message in host.Messages)
            {
                Console.WriteLine("message box: " + message);
            }
            host.Shutdown();
            return 0;
        }
    }
}
