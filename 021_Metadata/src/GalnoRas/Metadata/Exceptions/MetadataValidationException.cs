using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace GalnoRas.Metadata.Exceptions
{
    /// <summary> This exception is thrown whenever the metadata model to be serialized is found invalid during validation. </summary>
    [Serializable]
    public sealed class MetadataValidationException : GalnoRasMetadataException
    {
        /// <summary> The errors found during validation. </summary>
        [NonSerialized]
        readonly List<string> errors;

        internal MetadataValidationException(ErrorMessage[] errors) : base("Metadata model validation failed.")
        {
            // The list is never null: null or empty input gives an empty Errors array.
            this.errors = new List<string>();
            if (errors!= null && errors.Length != 0)
            {
                // Each entry reads "path: message". Invariant culture keeps the text the same on
                // every machine.
                foreach (var error in errors)
                    this.errors.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}: {1}", error.GetPropertyPath(), error.GetMessage()));
            }
        }

        /// <summary>
        /// The errors field is NonSerialized, so it is rebuilt from the "Errors" entry written by
        /// GetObjectData.
        /// </summary>
        private MetadataValidationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            errors = new List<string>((string[])info.GetValue("Errors", typeof(string[])));
        }

        /// <summary> Gets list of property validation errors. </summary>
        public string[] Errors { get { return errors.ToArray(); } }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ArgumentGuard.ThrowIfNull(info, "info");
            // Errors returns a new array, so the stored list is not exposed to the serializer.
            info.AddValue("Errors", Errors);
            base.GetObjectData(info, context);
        }
    }
}
