/*
 * Opens fonts from a definition, a stream source, a file path or a byte array, and every overload
 * funnels into Open(FontDefinition). That method loads the font, attaches the host, applies
 * resolved configuration and registers the font. It logs and rethrows any failure. TryOpen lets a
 * selector pick a definition and turns any failure into null.
 */
using System;
using System.IO;
using Aspose.Font.Sources;

namespace Aspose.Font
{
    public class FontFactory : NativeFontWrapper
    {
        private static readonly DiagnosticLog log = ErrorLogger.Instance().GetPrimaryProvider().GetLog();

        private FontHost host;

        public Font Open(FontDefinition fontDefinition)
        {
            try
            {
                // The loader is chosen by font type alone and is kept so that usage can be
                // reported from it after loading.
                FontLoader loader = FontLoader.Create(fontDefinition.FontType);
                Font font = loader.LoadFont(fontDefinition);
                ((NativeFontWrapper)font).AttachHost(host);
                font.SetConfiguration(AppConfig.GetInstance().GetSettings().Resolve(font));
                font.GetRegistry().Register(font);
                // Embedded fonts skip the usage report.
                if (!font.IsEmbedded)
                {
                    ReportUsage(loader);
                }
                return font;
            }
            catch (Exception e)
            {
                log.Error(string.Format("Open({0})", FontDescriber.DescribeFontDefinition(fontDefinition)), e);
                // A bare throw rethrows the same exception, with its stack trace, after it has
                // been logged.
                throw;
            }
        }

        public Font Open(FontType fontType, StreamSource fontStreamSource)
        {
            FontFileDefinition fontFileDefinition = new FontFileDefinition(fontStreamSource);
            FontDefinition fontDefinition = new FontDefinition(fontType, fontFileDefinition);
            return Open(fontDefinition);
        }

        public Font Open(FontType fontType, string fileName)
        {
            FontFileDefinition fontFileDefinition = new FontFileDefinition(new FileInfo(fileName));
            FontDefinition fontDefinition = new FontDefinition(fontType, fontFileDefinition);
            return Open(fontDefinition);
        }

        public Font Open(FontType fontType, byte[] fontData)
        {
            // The cast selects the FontDefinition constructor that takes a StreamSource, so the
            // bytes are read through a ByteContentStreamSource.
            FontDefinition fontDefinition = new FontDefinition(fontType, (StreamSource)new ByteContentStreamSource(fontData));
            return Open(fontDefinition);
        }

        /// <summary>
        /// Gets suitable font according to font source and font selector 
        /// </summary>
        internal Font TryOpen(FontSource source, FontSelectorBase selector)
        {
            try
            {
                // A null definition means the selector found nothing, and the method falls through
                // to return null.
                FontDefinition fontDefinition = selector.SelectSource(source);
                if (fontDefinition != null)
                {
                    Font font = Open(fontDefinition);
                    return font;
                }
            }
            catch (Exception e)
            {
                // Exceptions from selection and from Open are both logged and swallowed here, so
                // callers only ever see null.
                log.Error(string.Format("LoadSuitableFont: exception happened {0}", e.ToString()));
            }
            return null;
        }

        void NativeFontWrapper.AttachHost(FontHost fontHost)
        {
            object[] args = new object[2];
            args[0] = this;
            args[1] = fontHost;
            ILInterpreter interpreter = ResourceLoader2.GetContext();
            Stream code = ResourceLoader2.GetResourceStream();
            // Passes the factory and the host as arguments to a routine that the interpreter runs
            // from the resource stream, selected by the string; nothing is returned.
            interpreter.InvokeFromStream(code, "/1iL+-n-)b", args);
        }

        FontHost NativeFontWrapper.GetHost()
        {
            object[] args = new object[1];
            args[0] = this;
            return (FontHost)ResourceLoader2.GetContext().RunFromStream(ResourceLoader2.GetResourceStream(), "/1iJL-n,u_", args);
        }

        private static void ReportUsage(FontLoader loader)
        {
            UsageReporter.ReportMegabytes(loader.GetPosition());
        }
    }
}
