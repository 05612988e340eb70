/*
 * Tree node giving first, next and last agq items with matching Has checks, three qfy values, an
 * index lookup by ezo mode, and rxm handler registration.
 */
using System.Runtime.CompilerServices;

       internal interface ISelectionModel : ITreeNode, ves
    {
        agq GetFirst();
        agq GetNext();
        agq GetLast();
        bool HasNext();
        bool HasFirst();
        bool HasLast();
        int LookupIndex(int index , ezo mode);
        qfy GetPrimary();
        qfy GetSecondary();
        qfy GetTertiary();
        void AddHandler(rxm handler);
    }
