using System;

namespace Aspose.Cells.Internal.Porting

{
    /// <summary>
    /// So far JavaScript is not obfuscated,
    /// add obfuscation specification
    ///</summary>
    [AttributeUsage(AttributeTargets.All,
        AllowMultiple = false,
        Inherited = true)]
    class ObfuscationSpec : Attribute
    {
        public readonly string Value;
        public ObfuscationSpec()
        {
            Value = "";
        }
        /// <summary>
        /// The string is stored as given. At most one may be applied to any target.
        /// </summary>
        public ObfuscationSpec(string value)
        {
            Value = value;
        }
    }
}
