/*
 * Represents one regex match inside an email text field as a possible watermark, and subclasses
 * choose the field. It keeps a snapshot of the match index, length and value, together with the
 * field's total length. Removal cuts that span only if the field is unchanged, then realigns
 * sibling matches so they can still be removed.
 */
namespace GalnoRas.Watermark.Search.Watermarks
{
    using GalnoRas.Watermark.Contents;
    using GalnoRas.Watermark.Contents.Email;
    using System;

    /// <summary>
    /// Provides information about possible watermark in email.
    /// </summary>
    public abstract class EmailTextPossibleWatermark : PossibleWatermark
    {
        private readonly EmailContent email;
        private readonly int length;
        private readonly string observedText;
        private int location;
        private int viewLength;

        internal EmailTextPossibleWatermark(EmailContent email, System.Text.RegularExpressions.Match match, int length)
            : base()
        {
            this.email = email;
            this.viewLength = length;
            this.location = match.Index;
            this.length = match.Length;
            this.observedText = match.Value;
        }

        public override ContentPart Parent => this.email;

        public override string Text
        {
            get => this.observedText;
            set => base.Text = value;
        }

        internal abstract string GetContentText();

        internal abstract void SetContentText(string text);

        internal override void RemoveFromContent()
        {
            var text = this.GetContentText();
            // A null field, a different length or different text at the span counts as a change
            // since the search, and removal is refused rather than cutting the wrong characters.
            if (text == null || text.Length != this.viewLength || (text.Substring(this.location, this.length) != this.observedText))
            {
                throw new System.InvalidOperationException("Content was changed.");
            }

            text = text.Remove(this.location, this.length);
            this.SetContentText(text);

            // Example: in a 10-character field, removing a 2-character match at index 3 leaves 8
            // characters, and a sibling at index 8 moves to 6. Siblings before index 3 keep their
            // index but still take the new length.
            foreach (var possibleWatermark in this.GetOwnerCollection())
            {
                if (!ReferenceEquals(possibleWatermark, this) && this.GetType().IsInstanceOfType(possibleWatermark))
                {
                    var found = (EmailTextPossibleWatermark)possibleWatermark;
                    found.viewLength = text.Length;
                    if (found.location > this.location)
                    {
                        found.location -= this.length;
                    }
                }
            }
        }
    }
}
