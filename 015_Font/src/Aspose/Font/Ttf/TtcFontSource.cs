/*
 * Reads a TrueType collection header from a stream source and returns one font definition for each
 * font that can be loaded from it. The header tag is checked first, then the font count and the
 * table of per-font offsets are read. For each offset, a cloned stream source is set to that
 * position and passed to the definition loader. Exceptions other than font exceptions are wrapped
 * in a load exception.
 */
using System;
using System.Collections.Generic;
using Aspose.Font.Encoding;
using Aspose.Font.Exceptions;
using Aspose.Font.Sources;
using Aspose.Font.TtfTables;

namespace Aspose.Font.Ttf
{
    /// <summary>Generic font source: it can create a font source from stream or file.</summary>
    public class TtcFontSource : FontSource
    {
        /// <summary>
        /// Serves only as a template: each font in the collection gets its own clone of it.
        /// </summary>
        private StreamSource streamSource;

        /// <summary> Creates the instance from a <see cref="T:Aspose.Font.Sources.StreamSource" />. </summary>
        public TtcFontSource(StreamSource source)
        {
            this.streamSource = source;
        }

        /// <summary> Creates the instance using a <see cref="T:Aspose.Font.Sources.FileSystemStreamSource" />. </summary>
        public TtcFontSource(string filePath)
        {
            this.streamSource = new FileSystemStreamSource(filePath);
        }

        /// <summary>Generates font definitions based on the source.</summary>
        /// <returns>Information for the font, sufficient to define it.</returns>
        public FontDefinition[] GetFontDefinitions()
        {
            try
            {
                List<FontDefinition> list = new List<FontDefinition>();
                BinaryFontReader reader = new BinaryFontReader(this.streamSource);
                using (reader)
                {
                    // Reads a four-character tag and compares it, ignoring case, with the expected
                    // tag; a mismatch stops loading before any offsets are read.
                    if (string.Compare(reader.ReadString(4, StringDecoder.GetString(1905195122)), StringDecoder.GetString(1905221447), ignoreCase: true) != 0)
                    {
                        throw ExceptionFactory.CreateException(typeof(FontLoadException2), ErrorDescriptors.ErrorDescriptor08);
                    }
                    // Skips the header's fixed-point version field; its value is not checked.
                    reader.ReadFixed();
                    uint numFonts = reader.ReadUInt32();
                    List<uint> offsets = new List<uint>();
                    for (uint i = 0; i < numFonts; i++)
                    {
                        offsets.Add(reader.ReadUInt32());
                    }
                    for (int j = 0; j < offsets.Count; j++)
                    {
                        // Cloning gives each font its own stream source, so setting Offset here
                        // does not move the position used for any other font.
                        StreamSource streamSource = (StreamSource)this.streamSource.Clone();
                        streamSource.Offset = (long)offsets[j];
                        FontFileDefinition fontFileDefinition = new TtcFontFileDefinition(j, FontFileExtensions.GetResourceString3(), streamSource, (long)offsets[j]);
                        FontDefinitionLoader loader = new FontDefinitionLoader();
                        FontDefinition fontDefinition = loader.Load(fontFileDefinition.StreamSource);
                        // Fonts the loader cannot define are left out, so the array can be shorter
                        // than the font count, or empty.
                        if (fontDefinition != null)
                        {
                            list.Add(new FontDefinition(fontDefinition.FontNames, fontDefinition.PostscriptNames, FontType.TTF, fontFileDefinition));
                        }
                    }
                }
                return list.ToArray();
            }
            catch (FontException)
            {
                throw;
            }
            catch (Exception innerException)
            {
                // Any other failure is wrapped in a load exception that keeps the original as its
                // inner exception.
                throw new FontLoadException2(StringDecoder.GetString(1905224315), innerException);
            }
        }
    }
}
