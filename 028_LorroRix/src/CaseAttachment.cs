/*
 * Holds one case attachment's details as plain settable properties, with dates kept as strings
 * rather than parsed, and picks an icon for showing it in a list. Setting TYPE stores the raw
 * text, then upper-cases it and matches it against groups of file extensions to choose one of the
 * Globals icons. TypeImage returns the chosen icon, or caches and returns Globals.UnknownIcon if
 * none has been chosen. TYPE and TypeImage share only the moListImage field, so the order of calls
 * matters only in that the last TYPE set decides the icon.
 */
using System;

namespace LorroRix
{
    public class CaseAttachment
    {
        private string _Document;
        private string _Extension;
        private string _VerboseType;
        private string _DocumentDate;
        private string _DateEntered;
        private string _TrackReference;
        private string _FilePath;
        private string _UNCFilePath;
        private string _TempFilePath;
        private int _DiaryID;
        private string _Name;
        private string _DocClass;
        private string _ClassDescription;
        private string _EnteredBy;
        private bool _AlreadyClicked;
        private bool _IsShared;
        /// <summary>
        /// Cached list icon, written only by the constructor, the TYPE setter and the TypeImage
        /// fallback; null means no icon has been chosen yet.
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage moListImage;

        public CaseAttachment()
        {
            // Starting at null makes a TypeImage read before any TYPE set return UnknownIcon.
            moListImage = null;
        }

        public string Document { get => _Document; set => _Document = value; }
        /// <summary>
        /// Extension is stored on its own; only TYPE chooses the icon, so setting Extension leaves
        /// TypeImage unchanged.
        /// </summary>
        public string Extension { get => _Extension; set => _Extension = value; }
        public string VerboseType { get => _VerboseType; set => _VerboseType = value; }
        public string DocumentDate { get => _DocumentDate; set => _DocumentDate = value; }
        public string DateEntered { get => _DateEntered; set => _DateEntered = value; }
        public string TrackReference { get => _TrackReference; set => _TrackReference = value; }
        public string FilePath { get => _FilePath; set => _FilePath = value; }
        public string UNCFilePath { get => _UNCFilePath; set => _UNCFilePath = value; }
        public string TempFilePath { get => _TempFilePath; set => _TempFilePath = value; }
        public int DiaryID { get => _DiaryID; set => _DiaryID = value; }
        public string Name { get => _Name; set => _Name = value; }
        public string DocClass { get => _DocClass; set => _DocClass = value; }
        public string ClassDescription { get => _ClassDescription; set => _ClassDescription = value; }
        public string EnteredBy { get => _EnteredBy; set => _EnteredBy = value; }
        public bool AlreadyClicked { get => _AlreadyClicked; set => _AlreadyClicked = value; }
        public bool IsShared { get => _IsShared; set => _IsShared = value; }
        public System.Windows.Media.Imaging.BitmapImage TypeImage
        {
            get
            {
                // The fallback is cached, but a later TYPE set still replaces it with the matching
                // icon.
                if (moListImage == null)
                {
                    moListImage = global::LorroRix.Globals.UnknownIcon;
                }
                return moListImage;
            }
        }

        private string msType;
        public string TYPE
        {
            get
            {
                return msType;
            }

            set
            {
                // The raw value is stored before the lookup, so TYPE returns exactly what was set,
                // such as "jpg" in lower case, even when the icon falls back to UnknownIcon.
                msType = value;
                try
                {
                    // Both null and "" give the unknown icon without reaching the switch.
                    if (string.IsNullOrEmpty(value))
                    {
                        moListImage = global::LorroRix.Globals.UnknownIcon;
                    }
                    else
                    {
                        // Matching uses the upper-cased value with no trimming and no leading-dot
                        // handling, so "docx" and "DOCX" both choose WordIcon, while ".docx" or "
                        // docx" fall to the default.
                        switch (value.ToUpper() ?? "")
                        {
                            case "BMP":
                            case "GIF":
                            case "JPG":
                            case "JPEG":
                            case "JPE":
                            case "PNG":
                            case "TIF":
                            case "TIFF":
                            case "G3N":
                                {
                                    moListImage = global::LorroRix.Globals.ImageIcon;
                                    break;
                                }

                            case "AVI":
                            case "MOV":
                            case "MP4":
                            case "MPG":
                            case "MPEG":
                            case "SWF":
                            case "WMV":
                                {
                                    moListImage = global::LorroRix.Globals.MovieIcon;
                                    break;
                                }

                            case "MP3":
                            case "WAV":
                            case "WMA":
                            case "OGG":
                            case "FLAC":
                            // Here 3GP is grouped with the audio types, not with the movie types
                            // above.
                            case "3GP":
                                {
                                    moListImage = global::LorroRix.Globals.AudioIcon;
                                    break;
                                }

                            case "HTM":
                            case "HTML":
                            case "XML":
                                {
                                    moListImage = global::LorroRix.Globals.WebPageIcon;
                                    break;
                                }

                            case "XLS":
                            case "XLSX":
                            case "CSV":
                            case "ODS":
                                {
                                    moListImage = global::LorroRix.Globals.ExcelIcon;
                                    break;
                                }

                            case "EML":
                            case "MSG":
                                {
                                    moListImage = global::LorroRix.Globals.MailIcon;
                                    break;
                                }

                            case "DOC":
                            case "DOCX":
                            case "ODT":
                            case "RTF":
                            case "TXT":
                            case "INI":
                                {
                                    moListImage = global::LorroRix.Globals.WordIcon;
                                    break;
                                }

                            case "PDF":
                                {
                                    moListImage = global::LorroRix.Globals.PDFIcon;
                                    break;
                                }

                            case "PPT":
                            case "PPTX":
                            case "ODP":
                                {
                                    moListImage = global::LorroRix.Globals.PowerpointIcon;
                                    break;
                                }

                            // Any type not listed, such as "zip", gets the unknown icon.
                            default:
                                {
                                    moListImage = global::LorroRix.Globals.UnknownIcon;
                                    break;
                                }
                        }
                    }
                }
                catch (Exception)
                {
                    // If anything throws during the lookup, the icon still ends up as UnknownIcon
                    // instead of keeping the previous one.
                    moListImage = global::LorroRix.Globals.UnknownIcon;
                }
            }
        }
    }
}
