using System;
using System.IO;
using System.Drawing;

namespace DraneZo.Generator
{
    /// <summary>
    /// Represents a file or note attachment paragraph.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class Attachment : Paragraph
    {
        /// <summary>
        /// TextInfo and IconColor start as fresh instances. Note content and heading start as empty
        /// strings rather than null, and the type starts as None.
        /// </summary>
        private TextInfo m_TextInfo = new TextInfo();
        private AttachmentType m_AttachmentType = DraneZo.Generator.AttachmentType.None;
        private string m_AttachedFileName;
        private Stream m_AttachedStream;
        private string m_AttachedFileType;

        private FileIconType m_FileIconType;
        internal NoteWindowPositioningType noteWindowPositioningType;
        private RectangleArea m_NoteWindowPosition;
        private string m_NoteContent = string.Empty;
        private string m_NoteHeading = string.Empty;
        private NoteIconType m_NoteIconType;
        private bool m_IsNoteOpen;
        private Color m_IconColor = new Color();
        private bool isBoxWidthSet;
        private bool isBoxHeightSet;

        /// <summary>
        /// Initializes a new instance of the Attachment class.
        /// </summary>
        public Attachment()
        {
            this.IconColor.ColorSpaceType = ColorSpaceType.Rgb;
            this.IconColor.RgbColorSpace = System.Drawing.Color.Black;
            // Default icon box is 18 by 18. The base setters are called directly, so IsBoxWidthSet
            // and IsBoxHeightSet stay false here.
            base.SetBoxWidth(18f);
            base.SetBoxHeight(18f);
        }

        /// <summary>
        /// Gets or sets the text information of attachment representation.
        /// </summary>
        public TextInfo TextInfo
        {
            get { return this.m_TextInfo; }
            set { this.m_TextInfo = value; }
        }

        /// <summary>
        /// Gets or sets attachment type: embedded file or file reference.
        /// </summary>
        public AttachmentType AttachmentType
        {
            get { return this.m_AttachmentType; }
            set { this.m_AttachmentType = value; }
        }

        /// <summary>
        /// Gets or sets attached file name (with extension).
        /// </summary>
        public string AttachedFileName
        {
            get { return this.m_AttachedFileName; }
            set { this.m_AttachedFileName = value; }
        }

        /// <summary>
        /// Gets or sets attached data stream.
        /// </summary>
        public Stream AttachedStream
        {
            get { return this.m_AttachedStream; }
            set { this.m_AttachedStream = value; }
        }

        /// <summary>
        /// Gets or sets file type of attachment.
        /// </summary>
        public string AttachedFileType
        {
            get { return this.m_AttachedFileType; }
            set { this.m_AttachedFileType = value; }
        }

        /// <summary>
        /// Gets or sets type of the icon that represents attached file.
        /// </summary>
        public FileIconType FileIconType
        {
            get { return this.m_FileIconType; }
            set { this.m_FileIconType = value; }
        }

        /// <summary>
        /// Gets or sets the way popup note window positioning.
        /// </summary>
        public NoteWindowPositioningType NoteWindowPositioningType
        {
            get { return this.noteWindowPositioningType; }
            set { this.noteWindowPositioningType = value; }
        }

        /// <summary>
        /// Gets or sets popup note window coordinates.
        /// </summary>
        public RectangleArea NoteWindowPosition
        {
            get { return this.m_NoteWindowPosition; }
            set { this.m_NoteWindowPosition = value; }
        }

        /// <summary>
        /// Gets or sets the note's text.
        /// </summary>
        public string NoteContent
        {
            get { return this.m_NoteContent; }
            set { this.m_NoteContent = value; }
        }

        /// <summary>
        /// Gets or sets the note's heading.
        /// </summary>
        public string NoteHeading
        {
            get { return this.m_NoteHeading; }
            set { this.m_NoteHeading = value; }
        }

        /// <summary>
        /// Gets or sets the icon's type for the note attchment type.
        /// </summary>
        public NoteIconType NoteIconType
        {
            get { return this.m_NoteIconType; }
            set { this.m_NoteIconType = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether popup note window is displayed open or closed.
        /// </summary>
        public bool IsNoteOpen
        {
            get { return this.m_IsNoteOpen; }
            set { this.m_IsNoteOpen = value; }
        }

        /// <summary>
        /// Gets or sets the color of the icon of the attachment.
        /// </summary>
        public Color IconColor
        {
            get { return this.m_IconColor; }
            set { this.m_IconColor = value; }
        }

        /// <summary>
        /// Internal flags recording whether a box size was given explicitly. They are not touched
        /// by the constructor or by CompleteClone.
        /// </summary>
        internal bool IsBoxWidthSet
        {
            get { return this.isBoxWidthSet; }
            set { this.isBoxWidthSet = value; }
        }

        internal bool IsBoxHeightSet
        {
            get { return this.isBoxHeightSet; }
            set { this.isBoxHeightSet = value; }
        }

        /// <summary>
        /// Clones an object.
        /// </summary>
        /// <returns>Cloned object.</returns>
        public override object CompleteClone()
        {
            // The new attachment starts with the constructor defaults (black icon, 18 by 18 box);
            // the assignments below overwrite them.
            Attachment attachment = new Attachment();
            attachment.AttachedFileName = this.AttachedFileName;
            attachment.AttachedFileType = this.AttachedFileType;
            // The stream is assigned by reference, so the original and the clone read the same
            // Stream object and share its position.
            attachment.AttachedStream = this.AttachedStream;
            attachment.AttachmentType = this.AttachmentType;
            attachment.FileIconType = this.FileIconType;
            if (this.TextInfo != null)
            {
                attachment.TextInfo = this.TextInfo.Clone() as TextInfo;
            }
            attachment.IsNoteOpen = this.IsNoteOpen;
            attachment.NoteContent = this.NoteContent;
            attachment.NoteHeading = this.NoteHeading;
            attachment.NoteIconType = this.NoteIconType;
            attachment.NoteWindowPositioningType = this.noteWindowPositioningType;
            attachment.IsKeptTogether = this.IsKeptTogether;
            attachment.IsKeptWithNext = this.IsKeptWithNext;

            // Copied field by field into a new RectangleArea so the clone's window can be changed
            // independently. A null position stays null on the clone.
            if (this.NoteWindowPosition != null)
            {
                attachment.NoteWindowPosition = new RectangleArea();
                attachment.NoteWindowPosition.Height = this.NoteWindowPosition.Height;
                attachment.NoteWindowPosition.Width = this.NoteWindowPosition.Width;
                attachment.NoteWindowPosition.Top = this.NoteWindowPosition.Top;
                attachment.NoteWindowPosition.Left = this.NoteWindowPosition.Left;
            }

            // If IconColor is null, the clone keeps the black colour from its own constructor
            // instead of becoming null.
            if (this.IconColor != null)
            {
                attachment.IconColor = this.IconColor.Clone() as Color;
            }

            // If Margin is null, the clone keeps whatever margin its constructor produced.
            if (this.Margin != null)
            {
                attachment.Margin = this.Margin.Clone() as MarginInfo;
            }

            // Overwrites the 18 by 18 default with the source's actual box size.
            attachment.SetBoxWidth(this.GetBoxWidth());
            attachment.SetBoxHeight(this.GetBoxHeight());
            // The ID is copied unchanged, so the source and the clone carry the same ID.
            if (this.ID != null)
            {
                attachment.ID = this.ID;
            }

            // Position details are copied only for a non-default PositioningType. Otherwise Left,
            // Top and ReferenceParagraphID stay at the clone's defaults.
            if (this.PositioningType != default(PositioningType))
            {
                attachment.PositioningType = this.PositioningType;
                attachment.Left = this.Left;
                attachment.Top = this.Top;
                attachment.ReferenceParagraphID = this.ReferenceParagraphID;
            }

            attachment.IsInList = this.IsInList;
            return attachment;
        }
    }
}
