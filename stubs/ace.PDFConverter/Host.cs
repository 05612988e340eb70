// Stand-in for the converter host: loads a plug-in assembly, creates each public
// IDocumentConverterFactory in it, picks a converter that supports the input's extension and
// writes the PDF it returns.
// Start: mono ace.PDFConverter.exe <plugin.dll> <input file> <output.pdf>
using System;
using System.IO;
using System.Reflection;

namespace ace.PDFConverter
{
    public static class Host
    {
        /// <summary>Finds a converter for the file's extension in the plug-in; null if none.</summary>
        public static IDocumentConverter FindConverter(Assembly plugin, string fileName)
        {
            string extension = Path.GetExtension(fileName);
            foreach (Type type in plugin.GetExportedTypes())
            {
                if (!type.IsAbstract && typeof(IDocumentConverterFactory).IsAssignableFrom(type))
                {
                    IDocumentConverterFactory factory = (IDocumentConverterFactory)Activator.CreateInstance(type);
                    IDocumentConverter converter = factory.CreateConverter();
                    if (converter.SupportsFormat(extension))
                    {
                        return converter;
                    }
                    converter.Dispose();
                }
            }
            return null;
        }

        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: ace.PDFConverter.exe <plugin.dll> <input file> <output.pdf>");
                return 2;
            }
            IDocumentConverter converter = FindConverter(Assembly.LoadFrom(args[0]), args[1]);
            if (converter == null)
            {
                Console.Error.WriteLine("no converter for " + Path.GetExtension(args[1]));
                return 1;
            }
            using (converter)
            {
                File.WriteAllBytes(args[2], converter.ConvertToPDF(File.ReadAllBytes(args[1])));
            }
            return 0;
        }
    }
}
