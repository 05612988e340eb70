/*
 * Collects every FileType instance declared as a public static field on any type in FileType's own
 * namespace and assembly. It uses reflection each time the sequence is enumerated.
 */
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes.Exceptions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    /// Class with all file types and extensions.
    /// </summary>
    [Serializable]
    public partial class FileType : Enumeration
    {
        /// <summary>
        /// Gets all the FileType fields.
        /// </summary>
        public static IEnumerable<FileType> FileTypes
        {
            get
            {
                Type type = typeof(FileType);
                Assembly assemblyWithType = type.Assembly;

                foreach (Type nextType in assemblyWithType.GetTypes())
                {
                    if (nextType.Namespace == type.Namespace)
                    {
                        foreach (FieldInfo fi in nextType.GetFields(BindingFlags.Static | BindingFlags.Public))
                        {
                            // Matches fields typed FileType or a direct subclass of it; a field
                            // typed as a subclass two levels down fails the BaseType test and is
                            // skipped.
                            if (fi.FieldType.BaseType == typeof(FileType) ||
                                fi.FieldType == typeof(FileType))
                            {
                                // Static fields need no instance, hence null; the same instance
                                // stored in two fields is yielded twice.
                                yield return (FileType)fi.GetValue(null);
                            }
                        }
                    }
                }
            }
        }
    }
}
