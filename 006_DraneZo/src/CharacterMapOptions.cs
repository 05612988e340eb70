/*
 * Serializes the options into a new memory stream, with each subclass writing its own content
 * through a SettingsWriter.
 */
using System.IO;


internal abstract class CharacterMapOptions
{
    internal MemoryStream ToMemoryStream()
    {
        SettingsWriter writer = null;
        MemoryStream memoryStream = new MemoryStream();
        writer = new SettingsWriter(memoryStream);
        this.WriteContent(writer);
        return memoryStream;
    }

    internal abstract void WriteContent(SettingsWriter writer);
}
