namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Holds information about settings to apply to a shape. <see cref="PresentationShape"/>
    /// </summary>
    public sealed class PresentationShapeSettings : OfficeShapeSettings
    {
        /// <summary>
        /// Both flags default to false until set.
        /// </summary>
        bool isLocked;
        /// <summary>
        /// When true, the shape is protected with unreadable characters so it cannot be converted
        /// to text.
        /// </summary>
        bool protectWithUnreadableCharacters;

        /// <summary>
        /// Gets or sets a value indicating whether shape is locked from changes.
        /// </summary>
        /// <value><c>true</c> if shape is locked; otherwise, <c>false</c>.</value>
        public bool IsLocked
        {
            get { return isLocked; }
            set { isLocked = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether shape is protected with unreadable characters from being converted to text.
        /// </summary>
        /// <value><c>true</c> to protect; otherwise, <c>false</c>.</value>
        public bool ProtectWithUnreadableCharacters
        {
            get { return protectWithUnreadableCharacters; }
            set { protectWithUnreadableCharacters = value; }
        }
    }
}
