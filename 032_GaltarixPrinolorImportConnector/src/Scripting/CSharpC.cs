/*
 * Compiles C# script source in memory with the CodeDOM provider and returns an instance of a
 * script interface. Each Get...Interface method calls CreateAssembly. CreateAssembly reads //GAC:
 * and //ref: headers from the first two lines, adds non-dynamic loaded assemblies, and hands
 * everything to Compile. The first compiled type that matches the wanted interface is then
 * created. CompileErrors is rebuilt on each attempt and is the only failure detail, since failures
 * return null.
 */
using System;
using System.Collections.Generic;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using System.Reflection;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using System.IO;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Scripting
{
    public class CSharpC
    {

        /// <summary>
        /// Refilled on every Compile and CreateAssembly call; callers read it after a null result.
        /// </summary>
        public List<string> CompileErrors;
        
        private Galtarix.Common.DORVOLINLog.Logger _logger = Galtarix.Common.DORVOLINLog.Logger.GetLoggerInstance(typeof(CSharpC));


        /// <summary>
        /// An empty array makes the other overload skip adding references.
        /// </summary>
        public Assembly Compile(string code)
        {
            string[] refs = { };
            return Compile(code, refs);
        }//Compile

        public Assembly Compile(string code, string[] references)
        {

            CSharpCodeProvider provider = new CSharpCodeProvider();
            CompilerParameters _compilerParameters = new CompilerParameters();
            CompilerResults _compilerResults = null;
            CompileErrors = new List<string>();
            _compilerParameters.GenerateInMemory = true;
            _compilerParameters.TreatWarningsAsErrors = false;
            // With warning level 4 and warnings not treated as errors, warnings appear in the
            // results but do not stop the build.
            _compilerParameters.WarningLevel = 4;            
            _compilerParameters.IncludeDebugInformation = true;
            // Compiler temp files go under %TEMP%\GARDANIX\Script. A true second argument keeps them
            // after compilation, with debug information.
            string temp = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), "GARDANIX\\Script");
            if (!Directory.Exists(temp))
            {                
                Directory.CreateDirectory(temp);           
            }            
            // A true second argument keeps the temporary files after compilation.
            _compilerParameters.TempFiles = new TempFileCollection(temp,true);

            if (references.Length > 0)
                _compilerParameters.ReferencedAssemblies.AddRange(references);

            // If the compiler itself throws, the error is logged, added to CompileErrors, and the
            // method returns null.
            try
            {
                // Only an exception from the provider itself is handled here; ordinary source
                // errors come back in the results.
                _compilerResults = provider.CompileAssemblyFromSource(_compilerParameters, new string[] { code });
            }
            catch(Exception ex)
            {
                _logger.Error("Error building script ", ex);
                CompileErrors.Add(ex.ToString());
                return null;
            }
            foreach (CompilerError _compilerError in _compilerResults.Errors)
                CompileErrors.Add(string.Format("Line {0}, Col {1}: Error {2} - {3}", _compilerError.Line, _compilerError.Column, _compilerError.ErrorNumber, _compilerError.ErrorText));

            Assembly _assembly = null;
            try
            {
                // When compilation failed, reading CompiledAssembly can throw, so the exception
                // text is recorded and null is returned.
                _assembly = _compilerResults.CompiledAssembly;
            }
            catch (Exception exc)
            {
               CompileErrors.Add(exc.ToString());
               return null;
            }

            return _assembly;


         }

         public IBatchNameFormatter GetBatchNamingInterface(string sourceCode, string referencesPath)
         {
             Assembly _assembly = CreateAssembly(sourceCode, referencesPath);
             if (null == _assembly) return null;
             Type[] _types = _assembly.GetTypes();

             Type _namingType = null;
             foreach (Type _t in _types)
             {
                 // The first match in GetTypes order wins; a second implementing class is ignored.
                 if (typeof(IBatchNameFormatter).IsAssignableFrom(_t))
                 {
                     _namingType = _t;
                     break;
                 }
             }
             if (_namingType == null)
             {
                 CompileErrors.Add("Cannot find any types that implement batch naming interface");
                 return null;
             }


             // CreateInstance looks the type up by full name and calls its public parameterless
             // constructor.
             return (IBatchNameFormatter)_assembly.CreateInstance(_namingType.ToString());
         }

         public IDocumentScript2 GetDocumentScriptInterface(string sourceCode, string referencesPath)
         {
             // Same flow as GetBatchNamingInterface, but it looks for IDocumentScript2.
             Assembly _assembly = CreateAssembly(sourceCode, referencesPath);
             if (null == _assembly) return null;
             Type[] _types = _assembly.GetTypes();

             Type _namingType = null;
             foreach (Type _t in _types)
             {
                 if (typeof(IDocumentScript2).IsAssignableFrom(_t))
                 {
                     _namingType = _t;
                     break;
                 }
             }
             if (_namingType == null)
             {
                 CompileErrors.Add("Cannot find any types that implement IDocumentScript2 interface");
                 return null;
             }

             return (IDocumentScript2)_assembly.CreateInstance(_namingType.ToString());
         }

        public IReRouteScript GetReRouteScriptInterface(string sourceCode, string referencesPath)
        {
            // Same flow again, for IReRouteScript.
            Assembly _assembly = CreateAssembly(sourceCode, referencesPath);
            if (null == _assembly) return null;
            Type[] _types = _assembly.GetTypes();

            Type _namingType = null;
            foreach (Type _t in _types)
            {
                if (typeof(IReRouteScript).IsAssignableFrom(_t))
                {
                    _namingType = _t;
                    break;
                }
            }
            if (_namingType == null)
            {
                CompileErrors.Add("Cannot find any types that implement IReRouteScript interface");
                return null;
            }

            return (IReRouteScript)_assembly.CreateInstance(_namingType.ToString());
        }

        private Assembly CreateAssembly(string sourceCode, string referencesPath)
         {
             //parse source code for reference headers.
             StringReader reader = new StringReader(sourceCode);
             // Reset before header parsing; Compile resets it again before compiling.
             CompileErrors = new List<string>();
             List<string> refs = new List<string>();

             // Scripts with fewer than two lines give a null line here, which is skipped.
             string line = reader.ReadLine();

             //The require libraries are specified in the first line of the code
             //in the format '//GAC: assembly1, assembly2'
             if (line != null && line.StartsWith("//GAC:"))
             {
                 // Takes the text after the first colon. "//GAC: System.Data, System.Xml" yields
                 // System.Data and System.Xml after trimming, and an empty entry such as the one
                 // in "a,,b" is dropped.
                 line = line.Substring(line.IndexOf(":") + 1).Trim();
                 string[] libs = line.Split(new char[] { ',' });
                 for (int i = 0; i < libs.Length; i++)
                 {
                     libs[i] = libs[i].Trim();
                     if (!string.IsNullOrEmpty(libs[i]))
                     {
                         LogRegistry.GetLoggerInstance().LogDebug(this.GetType(), "Adding GAC reference: " + libs[i]);
                         refs.Add(libs[i]);
                     }
                 }
             }

             // The second line is read whether or not the first was a header, so //ref: is only
             // recognized on line two.
             line = reader.ReadLine();

             //Custom libraries relative to the script folder are specified in the second line of the code
             //in the format '//ref: assembly1, assembly2'
             if (line != null && line.StartsWith("//ref:"))
             {
                 line = line.Substring(line.IndexOf(":") + 1).Trim();
                 string[] libs = line.Split(new char[] { ',' });
                 for (int i = 0; i < libs.Length; i++)
                 {
                     libs[i] = libs[i].Trim();
                     if (!string.IsNullOrEmpty(libs[i]))
                     {
                         // Names are resolved against the script's folder, so "Lib.dll" becomes
                         // referencesPath joined with Lib.dll.
                         libs[i] = Path.Combine(referencesPath, libs[i]);
                         LogRegistry.GetLoggerInstance().LogDebug(this.GetType(), "Adding custom reference: " + libs[i]);
                         refs.Add(libs[i]);
                     }
                 }
             }


             foreach (Assembly a in System.AppDomain.CurrentDomain.GetAssemblies())
             {
                 var name = a.GetName();
                 LogRegistry.GetLoggerInstance().LogDebug(this.GetType(), "Adding current domain reference: " + name.Name);
                 // The duplicate check compares the simple name plus ".dll". A header entry
                 // "System.Xml.dll" keeps the loaded System.Xml out of refs, but "System.Xml"
                 // without the extension lets both through. Dynamic assemblies are skipped.
                 if (!refs.Contains(name.Name + ".dll") && !a.IsDynamic)
                 {
                     refs.Add(a.Location);
                 }
             }


             return Compile(sourceCode, refs.ToArray());
         }


    }
}
