using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents options for conversion of the project management document.
    /// </summary>
    [Serializable]
    public class ProjectManagementConvertOptions : ConvertOptions<ProjectManagementFileType>
    {
        /// <summary>
        /// Gets or sets output project management format
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public new ProjectManagementFileType Format { get => base.Format; set => base.Format = value; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Only Format is yielded and the base components are not included. Two instances with
            // the same Format compare equal whatever their inherited settings hold.
            yield return Format;
        }
    }
}
