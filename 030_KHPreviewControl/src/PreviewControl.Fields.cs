using System.Windows.Controls;
using System.Windows.Documents;
using KHWPFPDFViewer;

namespace KHPreviewControl
{
    // The fields behind the named-element properties (set by Connect from previewcontrol.xaml) and
    // the markup-loaded flag; the decompiled files use them but do not declare them.
    public partial class PreviewControl
    {
        private bool _contentLoaded;
        private Grid _gBackground;
        private Grid _gPreviewHeader;
        private MenuItem _mnuShowSearch;
        private Grid _gOpenDoc;
        private Image _iOpenDoc;
        private TextBlock _tbDocumentName;
        private Grid _gDock;
        private Image _iDockOut;
        private Image _iDockRight;
        private Grid _gNextImage;
        private Image _iNext;
        private Grid _gPrevImage;
        private Image _iPrev;
        private Grid _gPin;
        private Image _iPinSet;
        private Image _iUnPin;
        private Grid _gSearch;
        private TextBox _txtSearchInDoc;
        private Button _btnSearchInDoc;
        private Grid _spToggleCtrl;
        private CheckBox _ChkPreviewDocument;
        private Grid _gPreview;
        private Border _bPreviewBorder;
        private KHPDFViewer _oEvlavelViewer;
        private Grid _gNotFound;
        private Run _rDocName;
        private Grid _gTimedOut;
        private Run _rDocName2;
    }
}
