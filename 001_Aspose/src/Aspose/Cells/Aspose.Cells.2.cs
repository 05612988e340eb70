namespace Aspose.Cells {
}

namespace Aspose.Cells.Pivot {

}
