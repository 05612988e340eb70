/*
 * Builds the list of FileType values by reflection: it walks every type in FileType's assembly
 * and, as a deferred sequence, returns the values of matching public static fields.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Exceptions;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    /// Represents Conversion supported file type inherited from Enumeration..
    /// </summary>
    [Serializable]
    public partial class FileType : Enumeration
    {
        /// <summary>
        /// Lazy load values types.
        /// </summary>
        private static IEnumerable<FileType> GetValues()
        {
            var type = typeof(FileType);
            Assembly assembly = type.Assembly;

            foreach(var t in assembly.GetTypes())
            {
                // Only types in FileType's own namespace are searched.
                if(t.Namespace == type.Namespace)
                {
                    foreach(var field in t.GetFields(BindingFlags.Static | BindingFlags.Public))
                    {
                        // Matches a field declared as FileType or as a type whose direct base is
                        // FileType; deeper subclasses are skipped.
                        if (field.FieldType.BaseType == typeof(FileType) || field.FieldType == typeof(FileType))
                        {
                            yield return  (FileType)field.GetValue(null);
                        }
                    }
                }
            }
        }
    }
}
