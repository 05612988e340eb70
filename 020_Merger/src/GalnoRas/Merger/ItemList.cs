using System.Collections.ObjectModel;

namespace GalnoRas.Merger
{
    sealed class ItemList : System.Collections.ObjectModel.Collection<ItemInfo> {
    }
}
