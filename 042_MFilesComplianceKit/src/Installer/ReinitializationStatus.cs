/*
 * Pairs a server attachment and broadcast id with its latest status directive; Status stays null
 * until a directive is set.
 */
using MFiles.ComplianceKit.QMS_Core;

namespace MFiles.ComplianceKit.Installer
{
    public class ReinitializationStatus
    {
        public MFilesAPI.VaultServerAttachment Attachment { get; set; }
        public long BroadcastId { get; set; }
        public StatusBroadcastDirective Directive { get; set; } = null;
        public CkStatus Status { get => Directive?.InstanceStatus; }
    }
}
