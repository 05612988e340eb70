/*
 * Reads and writes one LineTo element: IX and Del as attributes, and X and Y as child elements.
 * ReadElements walks child tokens until abap().eyo reports none left, calling the parameterless
 * EmitX or EmitY for each matching name and passing the cell to fuq. WriteElements calls the named
 * overloads, which give fuq the element name with the same X or Y value.
 */
namespace Aspose.Diagram
{
    internal sealed class LineToHandler : ElementBase
    {
        private LineTo lineTo;

        public LineToHandler ( LineTo element , DisposableBase2 parent ) : base ( element.__nb8570371d9e171c0af5c0cd1 () , parent)
        {
            lineTo = element;
        }

        protected override void ReadElements ()
        {
            TokenReader tokenReader = new TokenReader ();
            // Tokens with a null name or an unknown name are skipped, so unknown children do not
            // stop the loop.
            while (abap ().eyo (tokenReader , StringTable.GetString2 (-231466448)))
            {
                string node_q = tokenReader.ooh ();
                if (node_q == null)
                {
                    continue;
                }
                if (node_q == StringTable.GetString2 (-231420291))
                {
                    EmitX ();
                }
                else if (node_q == StringTable.GetString2 (-231420323))
                {
                    EmitY ();
                }
            }
        }

        protected override void WriteElements ()
        {
            // X is always written before Y, whatever order they were read in.
            EmitX (StringTable.GetString2 (-231420291));
            EmitY (StringTable.GetString2 (-231420323));
        }

        protected override void LoadAttributes ()
        {
            // Each attribute's current value is passed to eyo and replaced with what it returns.
            lineTo.IX = abap ().eyo (StringTable.GetString2 (-231419198), lineTo.IX);
            lineTo.Del = abap ().eyo (StringTable.GetString2 (-231419205), lineTo.Del);
        }

        protected override void SaveAttributes ()
        {
            abaq ().snw (StringTable.GetString2 (-231419198), lineTo.IX);
            abaq ().snw (StringTable.GetString2 (-231419205), lineTo.Del);
        }

        public void EmitX ()
        {
            fuq (lineTo.X);
        }

        public void EmitY ()
        {
            fuq (lineTo.Y);
        }

        public void EmitX (string name)
        {
            fuq (name, lineTo.X);
        }

        public void EmitY (string name)
        {
            fuq (name, lineTo.Y);
        }
    }
}
