using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Small helpers shared by the service and the configuration tool.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Copies every public writable property and public field of source onto target.
        /// </summary>
        public static void CopyTo(object source, object target)
        {
            if (source == null || target == null)
            {
                return;
            }
            Type type = source.GetType();
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(target, property.GetValue(source, null), null);
                }
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!field.IsInitOnly)
                {
                    field.SetValue(target, field.GetValue(source));
                }
            }
        }

        /// <summary>
        /// True when a public property or field of the two objects differs.
        /// </summary>
        public static bool HasChanged(object before, object after)
        {
            if (before == null || after == null)
            {
                return before != after;
            }
            Type type = before.GetType();
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0
                    && !Equals(property.GetValue(before, null), property.GetValue(after, null)))
                {
                    return true;
                }
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!Equals(field.GetValue(before), field.GetValue(after)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The value's Description attribute, or its name when it has none.
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            if (field != null)
            {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes.Length > 0)
                {
                    return attributes[0].Description;
                }
            }
            return value.ToString();
        }

        /// <summary>
        /// Deletes the folder with its content. Returns null on success (or when there is no such
        /// folder) and the exception otherwise.
        /// </summary>
        public static Exception DeleteDirectory(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
                return null;
            }
            catch (Exception ex)
            {
                return ex;
            }
        }

        /// <summary>
        /// Throws ArgumentException when the path holds characters a path may not hold.
        /// </summary>
        public static void ValidatePathName(string path)
        {
            if (string.IsNullOrEmpty(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                throw new ArgumentException("Invalid path: " + path);
            }
            Path.GetFullPath(path);
        }

        /// <summary>
        /// Throws ArgumentException when the name holds characters a file name may not hold.
        /// </summary>
        public static void ValidateFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || fileName.IndexOf('\\') >= 0)
            {
                throw new ArgumentException("Invalid file name: " + fileName);
            }
        }

        public static string GetMimeType(string fileName)
        {
            return System.Web.MimeMapping.GetMimeMapping(fileName ?? string.Empty);
        }

        /// <summary>
        /// The XML indented for display; text that is no XML is returned as it is.
        /// </summary>
        public static string FormatXml(string xml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                StringBuilder sb = new StringBuilder();
                XmlWriterSettings settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true };
                using (XmlWriter writer = XmlWriter.Create(sb, settings))
                {
                    doc.Save(writer);
                }
                return sb.ToString();
            }
            catch (XmlException)
            {
                return xml;
            }
        }

        /// <summary>
        /// XML of the object on one line, so that it can be sent as one line through a pipe.
        /// </summary>
        public static string Serialize<T>(T value)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings { Indent = false, OmitXmlDeclaration = true, NewLineHandling = NewLineHandling.Entitize };
            using (XmlWriter writer = XmlWriter.Create(sb, settings))
            {
                serializer.Serialize(writer, value);
            }
            return sb.ToString();
        }

        public static T Deserialize<T>(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        public static bool IsAdminUser(WindowsIdentity identity)
        {
            return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
