/*
 * Creates script objects from source files through CSharpC and builds a sample message. Each
 * Create method reads the whole file and uses its folder as the base for //ref: paths. It then
 * asks a new CSharpC for the wanted interface. On null, it joins that CompileErrors list into
 * errorMessage, one entry per line. GetTestMessage fills every connector field with its own key as
 * the value.
 */
using System;
using System.Text;
using Microsoft.CSharp;
using System.IO;
using System.CodeDom.Compiler;
using System.Web.Services;
using System.Xml.Serialization;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;

namespace Galtarix.PRINOLOR.ImportConnector.Scripting
{
    public class ScriptFactory
    {

        public static Message GetTestMessage()
        {
            Message _msg = new Message();                    
            // Correlation holds the UTF-8 bytes of the brand's correlation field name.
            _msg.Correlation = Encoding.UTF8.GetBytes(Galtarix.PRINOLOR.ImportConnector.Config.Brand.BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_FIELD_NOTIFCORRELATION);
            foreach (String _key in Config.Brand.BrandProviderRegistry.Instance().GetConnectorMessageFields())
            {
                _msg.Fields.Add(_key, _key);
            }
            return _msg;
        }


        public static IBatchNameFormatter CreateBatchNaming(string path,out string errorMessage)
        {
            errorMessage = string.Empty;

            CSharpC _csharp = new CSharpC();
            // File read errors are thrown to the caller rather than put into errorMessage.
            string code = File.ReadAllText(path);
            // For a bare file name such as "a.cs" this is empty, so //ref: entries resolve against
            // the current directory.
            string referencesPath = Path.GetDirectoryName(path);
            IBatchNameFormatter _naming = _csharp.GetBatchNamingInterface(code,referencesPath);
            
            if (_naming == null)
            {
                // Each error is followed by a newline; if the list is empty, errorMessage stays
                // empty.
                foreach (string _error in _csharp.CompileErrors)
                    errorMessage += _error + Environment.NewLine;

                return null;
            }


            return _naming;
        }

        public static IDocumentScript2 CreateCustomScript(string path, out string errorMessage)
        {
            errorMessage = string.Empty;

            CSharpC _csharp = new CSharpC(); ;
            string code = File.ReadAllText(path);
            string referencesPath = Path.GetDirectoryName(path);
            IDocumentScript2 _naming = _csharp.GetDocumentScriptInterface(code, referencesPath);
            
            if (_naming == null)
            {
                foreach (string _error in _csharp.CompileErrors)
                    errorMessage += _error + Environment.NewLine;

                return null;
            }
            return _naming;
        }


        public static IReRouteScript CreateReRouteScript(string path, out string errorMessage)
        {
            errorMessage = string.Empty;

            // Same flow as CreateBatchNaming, for reroute scripts.
            CSharpC _csharp = new CSharpC(); 
            string code = File.ReadAllText(path);
            string referencesPath = Path.GetDirectoryName(path);
            IReRouteScript _naming = _csharp.GetReRouteScriptInterface(code, referencesPath);

            if (_naming == null)
            {
                foreach (string _error in _csharp.CompileErrors)
                    errorMessage += _error + Environment.NewLine;

                return null;
            }
            return _naming;
        }


      

    }

    

}
