/*
 * Defines the two-member enum Order, whose default value is JoinByRowsFirst.
 */
namespace GalnoRas.Merger.Domain
{
    public enum Order { JoinByRowsFirst, JoinByColumnFirst } 

}
