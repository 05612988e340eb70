using System;
using System.Collections.Generic;

namespace OyezHandler
{
    /// <summary>
    /// One filled-in field of an Oyez form (.OLF). The form file format is Oyez's own and no reader
    /// for it is available here, so reading a template fails with NotSupportedException.
    /// </summary>
    public class OyezField
    {
        public int OyezPageNumber { get; set; }
        public string OyezFieldName { get; set; }
        public string OyezFieldValue { get; set; }

        public static List<OyezField> GetOyezFieldsFromTemplate(string sTemplateFile)
        {
            throw new NotSupportedException("Oyez form files (" + sTemplateFile + ") cannot be read: no reader for the format is available.");
        }
    }
}
