/*
 * Callback contract: an implementer receives warnings through its single Warning method, passed a
 * WarningInfo.
 */
namespace Aspose.Diagram {
    public interface IWarningCallback {
        void Warning(WarningInfo warningInfo);
    }
}
