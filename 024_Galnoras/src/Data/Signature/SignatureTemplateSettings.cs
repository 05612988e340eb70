/*
 * Holds template-wide options: owner signing, ordered signing, reminder and expiry times, email
 * text, watermark, tags, and nullable switches for typed and uploaded signatures.
 */
namespace Galnoras.Data.Signature
{
    public class SignatureTemplateSettings
    {
        public SignatureTemplateSettings() { }

        public bool OwnerShouldSign { get; set; }
        public bool OrderedSignature { get; set; }
        /// <summary>
        /// Reminder, step expiry and template expiry default to 1, 3 and 6.
        /// </summary>
        public decimal ReminderTime { get; set; } = 1;
        public decimal StepExpireTime { get; set; } = 3;
        public decimal TemplateExpireTime { get; set; } = 6;
        public string EmailSubject { get; set; }
        public string EmailBody { get; set; }
        public string WaterMarkText { get; set; }
        public string WaterMarkImage { get; set; }
        public bool? EnableTypedSignature { get; set; }
        public bool? EnableUploadedSignature { get; set; }
        public string Tags { get; set; }
    }
}
