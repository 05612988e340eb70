/*
 * Observer contract with paired Attach and Detach calls for acn items.
 */
using DraneZo;

internal interface ICollectionObserver
{
    void Attach(acn item);

    void Detach(acn item);
}
