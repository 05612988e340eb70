/*
 * Holds a pivot table's UI settings: a source data name, a flag, and a list of field-list tab
 * entities.
 */
using System.Collections.Generic;

using Aspose.Cells.OpenXML;
using Aspose.Cells.Serialization;

namespace Aspose.Cells.Pivot
{
    internal class PivotTableUISettings
    {
        internal string _sourceDataName;
        internal bool _hideRel;
        internal List<FieldListActiveTabTopLevelEntity> _entities;

        internal void Copy(PivotTableUISettings other)
        {
            this._sourceDataName = other._sourceDataName;
            this._hideRel = other._hideRel;
            // The list is new, but the entity objects in it are the same ones as in other. When
            // other's list is null, this object's list is kept.
            if (other._entities != null)
            {
                this._entities = new List<FieldListActiveTabTopLevelEntity>();
                foreach (FieldListActiveTabTopLevelEntity entity in other._entities)
                {
                    this._entities.Add(entity);
                }
            }
        }
    }
}
