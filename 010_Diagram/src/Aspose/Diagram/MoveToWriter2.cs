namespace Aspose.Diagram
{
    /// <summary>
    /// Writes the element MoveTo of Visio.
    /// </summary>
    internal sealed class MoveToWriter2
    {
        #region fields

        private Aspose.Diagram.MoveTo target;
        private XmlStreamWriter writer;

        #endregion

        #region constructors

        internal MoveToWriter2(Aspose.Diagram.MoveTo moveTo, XmlStreamWriter xmlWriter)
        {
            target = moveTo;
            writer = xmlWriter;
        }

        #endregion

        #region methods

        /// <summary>
        /// IX and Del are written as attributes before WriteX and WriteY add child cells, because
        /// attributes must precede child content.
        /// </summary>
        internal void WriteAll()
        {
            //start
            writer.StartElement(StringTable.GetString2(-231419251));

            //begin
            writer.WriteNonEmptyAttribute(StringTable.GetString2(-231466427), StringTable.GetString2(-231466413));

            //save index (IX)
            writer.WriteAttribute(StringTable.GetString2(-231419198), target.IX);

            //save deleted flag (Del)
            writer.WriteAttribute(StringTable.GetString2(-231419205), target.Del);

            WriteX();

            WriteY();

            //end
            writer.EndEmptyOrFullElement();
        }

        /// <summary>
        /// Saves the X cell.
        /// </summary>
        internal void WriteX()
        {
            //X
            writer.WriteDoubleValueElement(StringTable.GetString2(-231420291), target.X);
        }

        /// <summary>
        /// Saves the Y cell.
        /// </summary>
        internal void WriteY()
        {
            //Y
            writer.WriteDoubleValueElement(StringTable.GetString2(-231420323), target.Y);
        }

        #endregion
    }
}
