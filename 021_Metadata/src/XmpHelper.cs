/*
 * Holds static helpers for XMP values. One copies struct arrays element by element. Another
 * formats a property as a Name/Value string. A third collects every prefix-to-namespace-URI pair
 * reachable from a package by walking arrays and struct values recursively. The AddNamespaces
 * overloads call one another depth-first, and each ignores null.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Xmp;

internal static class XmpHelper
{
    internal static XmpArray ConvertXmpArray(XmpArray a)
    {
        // Only arrays holding metadata packages are rebuilt; null input and other array types are
        // returned unchanged.
        if (a != null && a.Type == MetadataPropertyType.MetadataArray)
        {
            var values = a.ToArray<MetadataPackage>();
            if (values != null)
            {
                XmpComplexType[] types = new XmpComplexType[values.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    XmpComplexType obj = (XmpComplexType)values[i];
                    if (obj != null)
                    {
                        // Each element is cloned, and null slots stay null in the new array.
                        types[i] = obj.Clone();
                    }
                }

                return new XmpArray(a.ArrayType, types);
            }
        }

        return a;
    }

    internal static string FormatXmpProperty(MetadataProperty property)
    {
        string result = string.Empty;
        var value = (IXmpType)property.Value;
        if (value != null)
        {
            result = value.GetXmpRepresentation();
            if (value is XmpComplexTypeValue)
            {
                // Struct values get an extra, empty StructType field, as in Name = "x", StructType
                // = "", Value = "y".
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Name = \"{0}\", {1} = \"{2}\", Value = \"{3}\"", new object[] { property.Name, "StructType", string.Empty, result });
            }
        }

        // A null value gives Value = "".
        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Name = \"{0}\", Value = \"{1}\"", property.Name, result);
    }

    internal static IDictionary<string, string> CollectXmpPrefixes(XmpPackage package)
    {
        Dictionary<string, string> namespaces = new Dictionary<string, string>();
        // The package's own prefix is added first, so nested types cannot replace its URI.
        namespaces.Add(package.Prefix, package.NamespaceUri);
        foreach (MetadataProperty property in package)
        {
            AddNamespaces(namespaces, property);
        }

        return namespaces;
    }

    private static void AddNamespaces(Dictionary<string, string> namespaces, MetadataProperty property)
    {
        if (property != null)
        {
            // Both calls run, but as yields null for the type that does not match and null is
            // ignored, so only the matching branch acts.
            AddNamespaces(namespaces, property.Value as XmpArray);
            AddNamespaces(namespaces, property.Value as XmpComplexTypeValue);
        }
    }

    private static void AddNamespaces(Dictionary<string, string> namespaces, XmpArray array)
    {
        if (array != null && array.Type == MetadataPropertyType.MetadataArray)
        {
            var values = array.ToArray<XmpComplexType>();
            if (values != null)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    AddNamespaces(namespaces, values[i]);
                }
            }
        }
    }

    private static void AddNamespaces(Dictionary<string, string> namespaces, XmpComplexTypeValue type)
    {
        // Struct values marked as null add nothing.
        if (type != null && !type.IsNullValue())
        {
            AddNamespaces(namespaces, type.ToClass<XmpComplexType>());
        }
    }

    private static void AddNamespaces(Dictionary<string, string> namespaces, XmpComplexType type)
    {
        if (type != null)
        {
            foreach (string prefix in type.Prefixes)
            {
                // The first URI found for a prefix is kept, and later ones for the same prefix are
                // skipped.
                if (!namespaces.ContainsKey(prefix))
                {
                    namespaces.Add(prefix, type.GetNamespaceUri(prefix));
                }
            }

            // Nested properties recurse back through the property overload, reaching arrays and
            // structs at any depth.
            foreach (MetadataProperty property in type)
            {
                AddNamespaces(namespaces, property);
            }
        }
    }
}
