/*
 * Defines the base for handlers that process a formula's byte data between a start and end
 * position; by default, any Start succeeds, there is no Result, processing never terminates early,
 * and no base information is needed.
 */
namespace Aspose.Cells.FormulaModel
{
    abstract class AbstractFormulaHandler
    {
        abstract public bool Process(byte[] data, int startPos, int endPos);
        virtual public bool Start(Worksheet sheet)
        {
            return true;
        }
        virtual public bool Start(FormulaOwnerType ot)
        {
            return true;
        }
        virtual public byte[] Result
        {
            get { return null; }
        }
        virtual public bool Terminate
        {
            get { return false; }
        }
        virtual public bool NeedBaseInfo
        {
            get { return false; }
        }
        virtual public FormulaBaseRelInfo ProcessRelInfo
        {
            get { return null; }
        }
    };
}
