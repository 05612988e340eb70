/*
 * Plain data holders: OdsChartKeep carries two flags, a hashtable and an optional list of
 * OdsChartLight entries. Each light keeps its settings as strings, with enabled defaulting to
 * "false" and specular to "true".
 */
using System.Collections.Generic;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;


namespace Aspose.Cells.Ods
{
    internal class OdsChartKeep
    {
        internal bool _isThreeDimensional = false;
        internal bool _deep = false;
        internal System.Collections.Hashtable _plotAreaDr3d = null;
        internal System.Collections.Generic.List<OdsChartLight> Lights = null;
    }
    internal class OdsChartLight
    {
        internal string _diffuseColor;
        internal string _direction;
        internal string _enabled="false";
        internal string _specular="true";
    }
}
