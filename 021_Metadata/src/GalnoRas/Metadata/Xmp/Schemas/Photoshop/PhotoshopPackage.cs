using GalnoRas.Metadata.Xmp.Exceptions;
using GalnoRas.Metadata.Xmp.Types.Basic;
using System;

namespace GalnoRas.Metadata.Xmp.Schemas.Photoshop
{
    /// <summary>
    /// The class represents Photoshop package of XMP package.
    /// </summary>
    public sealed class PhotoshopPackage : XmpPackage
    {
        /// <summary>
        /// Gets maximum urgency value.
        /// </summary>
        public const Int32 Urgency_Max = 8;

        /// <summary>
        /// Gets minimum urgency value.
        /// </summary>
        public const Int32 Urgency_Min = 1;

        /// <summary>
        /// This function sets the value for given metadata field with type conversion if required.
        /// </summary>
        /// <param name="key">The metadata attribute name.</param>
        /// <param name="value">The metadata attribute value.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when argument null or empty value was passed to method.</exception>
        public override void AddValue(string key, string value)
        {
            // Null or empty keys are rejected before ToLower runs, because ToLower on null would
            // throw a NullReferenceException instead of this argument error.
            if (String.IsNullOrEmpty(key))
                throw new ArgumentNullException("key", "Property name must be defined");

            // Matching is case-insensitive through the lowered key. The caller's original key is
            // what gets passed on, so the stored name keeps the caller's casing.
            switch (key.ToLower())
            {
                // ColorMode can never be set from free text through this method. It must go
                // through SetColorMode, so only a ColorMode enum value reaches the property.
                case "photoshop:colormode":
                    throw new XmpException("This tag's value could be one of the constants ColorMode");
                // Urgency text is only converted to an integer here. The 1 to 8 bound is applied
                // in SetUrgency alone.
                case "photoshop:urgency":
                    SetXmpValueUsingPropertyName(key, value, typeof(XmpInteger));
                    return;
                // All other keys go to the base package with no conversion or checks from this
                // class.
                default:
                    base.AddValue(key, value);
                    return;
            }
        }

        /// <summary>
        /// Sets authorsPosition
        /// </summary>
        /// <param name="authorsPosition">Position of the author.</param>
        public void SetAuthorsPosition(String authorsPosition)
        {
            SetXmpTypeValue("photoshop:AuthorsPosition", new XmpText(authorsPosition));
        }

        /// <summary>
        /// Sets captionWriter
        /// </summary>
        /// <param name="captionWriter">The last name is the person who wrote the caption.</param>
        public void SetCaptionWriter(String captionWriter)
        {
            SetXmpTypeValue("photoshop:CaptionWriter", new XmpText(captionWriter));
        }

        /// <summary>
        /// Sets category
        /// </summary>
        /// <param name="category">Category to put the object into.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown when Category has length more than 3 symbols.</exception>
        public void SetCategory(String category)
        {
            // Null and empty categories pass and are stored as given. Otherwise at most three
            // characters are allowed, so "ABC" is accepted and "ABCD" throws.
            if (!String.IsNullOrEmpty(category) && category.Length > 3)
                throw new ArgumentOutOfRangeException("Category", "Category length must be less or equals to three symbols");

            SetXmpTypeValue("photoshop:Category", new XmpText(category));
        }

        /// <summary>
        /// Sets city
        /// </summary>
        /// <param name="city">The city of the photograph.</param>
        public void SetCity(String city)
        {
            SetXmpTypeValue("photoshop:City", new XmpText(city));
        }

        /// <summary>
        /// Sets colorMode
        /// </summary>
        /// <param name="colorMode">The color space that defines the document.</param>
        public void SetColorMode(ColorMode colorMode)
        {
            // The enum is stored as its underlying integer, not as its name.
            Int32 colorModeValue = (int)colorMode;
            SetXmpTypeValue("photoshop:ColorMode", new XmpInteger(colorModeValue));
        }

        /// <summary>
        /// Sets country
        /// </summary>
        /// <param name="country">Full name of the country of the photo location.</param>
        public void SetCountry(String country)
        {
            SetXmpTypeValue("photoshop:Country", new XmpText(country));
        }

        /// <summary>
        /// Sets credit
        /// </summary>
        /// <param name="credit">Owner or business unit that contributed the object.</param>
        public void SetCredit(String credit)
        {
            SetXmpTypeValue("photoshop:Credit", new XmpText(credit));
        }

        /// <summary>
        /// Sets createTime
        /// </summary>
        /// <param name="createdDate">Creation date and time of an item.</param>
        public void SetCreatedDate(DateTime createdDate)
        {
            SetXmpTypeValue("photoshop:DateCreated", new XmpDate(createdDate));
        }

        /// <summary>
        /// Sets documentAncestors
        /// </summary>
        /// <param name="ancestors">Fills the contents of the Ancestor Document List . The order shall be the order in which they were assembled and the content of the recent more fully specifies the content of the previous.</param>
        public void SetDocumentAncestors(String[] ancestors)
        {
            // The given strings are stored as an unordered XMP array.
            XmpArray array = new XmpArray(Types.Basic.XmpArrayType.UNORDERED, ancestors);
            SetXmpTypeValue("photoshop:DocumentAncestors", array);
        }

        /// <summary>
        /// Sets headline
        /// </summary>
        /// <param name="headline">A brief synopsis of the caption.</param>
        public void SetHeadline(String headline)
        {
            SetXmpTypeValue("photoshop:Headline", new XmpText(headline));
        }

        /// <summary>
        /// Sets history
        /// </summary>
        /// <param name="history">Describes the sequence of actions taken during any kind of imaging on the content.</param>
        public void SetHistory(String history)
        {
            SetXmpTypeValue("photoshop:History", new XmpText(history));
        }

        /// <summary>
        /// Sets iccProfile
        /// </summary>
        /// <param name="iccProfile">The name of the ICC profile</param>
        public void SetICCProfile(String iccProfile)
        {
            SetXmpTypeValue("photoshop:ICCProfile", new XmpText(iccProfile));
        }

        /// <summary>
        /// Sets instructions
        /// </summary>
        /// <param name="instructions">Information about embargoes, or art scaling instructions.</param>
        public void SetInstructions(String instructions)
        {
            SetXmpTypeValue("photoshop:Instructions", new XmpText(instructions));
        }

        /// <summary>
        /// Sets source
        /// </summary>
        /// <param name="source">Original owner of the object.</param>
        public void SetSource(String source)
        {
            SetXmpTypeValue("photoshop:Source", new XmpText(source));
        }

        /// <summary>
        /// Sets state
        /// </summary>
        /// <param name="state">Full name of the state or province the photograph is taken at..</param>
        public void SetState(String state)
        {
            SetXmpTypeValue("photoshop:State", new XmpText(state));
        }

        /// <summary>
        /// Sets supplementalCategories
        /// </summary>
        /// <param name="supplementalCategories">Other categories related to the content of the object beyond the one in 'category'.</param>
        public void SetSupplementalCategories(String[] supplementalCategories)
        {
            // Like DocumentAncestors, the categories are stored as an unordered XMP array.
            XmpArray array = new XmpArray(Types.Basic.XmpArrayType.UNORDERED, supplementalCategories);
            SetXmpTypeValue("photoshop:SupplementalCategories", array);
        }

        /// <summary>
        /// Sets transmissionReference
        /// </summary>
        /// <param name="transmissionReference">Original transmission reference.</param>
        public void SetTransmissionReference(String transmissionReference)
        {
            SetXmpTypeValue("photoshop:TransmissionReference", new XmpText(transmissionReference));
        }

        /// <summary>
        /// Sets urgency
        /// </summary>
        /// <param name="urgency">The editorial urgency of content.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown when Urgency less than 1 or greater than 8.</exception>
        public void SetUrgency(Int32 urgency)
        {
            // Both bounds are inclusive: 1 and 8 are accepted, while 0 and 9 throw.
            if (urgency < Urgency_Min || urgency > Urgency_Max)
                throw new ArgumentOutOfRangeException("Urgency", String.Format("Rating must be in the range from {0} to {1}.", Urgency_Min, Urgency_Max));

            SetXmpTypeValue("photoshop:Urgency", new XmpInteger(urgency));
        }
    }
}
