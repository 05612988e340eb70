/*
 * Callback contract with one method taking start-of-page arguments and one taking end-of-page
 * arguments.
 */
namespace Aspose.Diagram.Saving {
    public interface IPageSavingCallback {
        void PageStartSaving(PageStartSavingArgs args);
        void PageEndSaving(PageEndSavingArgs args);
    }
}
