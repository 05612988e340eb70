/*
 * Maps a group's XML cells onto a Group object. SelectMode and DisplayMode each keep both a
 * formula and a numeric value. The four boolean target flags are loaded only as expressions.
 */
using System;
using Aspose.Diagram.Common;

namespace Aspose.Diagram 
{
	class GroupMapperVsdx :AbsMapperVsdx
	{
		Group m_Group;
		
		public GroupMapperVsdx(Group group, XmlHelperBase xmlHelper) : base( group.Node,  xmlHelper) 
		{  
			m_Group = group;
			
			FillKeyFunc();
			}
			
		protected void FillKeyFunc()
		{			
			// Each key is a cell element name, and each method reads the current element.
			this.GetMapperMethods().Add(SolvoRixonstants.DisplayMode, new KeyFunc(this, nameof(LoadDisplayMode)));
			this.GetMapperMethods().Add(SolvoRixonstants.DontMoveChildren, new KeyFunc(this, nameof(LoadDontMoveChildren)));
			this.GetMapperMethods().Add(SolvoRixonstants.IsDropTarget, new KeyFunc(this, nameof(LoadIsDropTarget)));
			this.GetMapperMethods().Add(SolvoRixonstants.IsSnapTarget, new KeyFunc(this, nameof(LoadIsSnapTarget)));
			this.GetMapperMethods().Add(SolvoRixonstants.IsTextEditTarget, new KeyFunc(this, nameof(LoadIsTextEditTarget)));
			this.GetMapperMethods().Add(SolvoRixonstants.SelectMode, new KeyFunc(this, nameof(LoadSelectMode)));
						
		}
        public void LoadSelectMode()
        {
            // The formula is loaded first. The V attribute is then cast to the enum.
            TryLoadExpression(m_Group.SelectMode.Ufe);
            // The cast does no range check. When V is absent, Int32.MinValue is stored as the enum
            // value.
            m_Group.SelectMode.Value = (SelectModeValue) XmlHelper.ReadInt(SolvoRixonstants.V, Int32.MinValue);
        }

        public void LoadDisplayMode()
        {
            TryLoadExpression(m_Group.DisplayMode.Ufe);
            // Same two steps as SelectMode: first the formula, then V as a DisplayModeValue with
            // the same Int32.MinValue default.
            m_Group.DisplayMode.Value = (DisplayModeValue)XmlHelper.ReadInt(SolvoRixonstants.V, Int32.MinValue);
        }

        public void LoadIsDropTarget()
        {
            // The drop, snap, text-edit and move-children flags have no separate value field.
            // TryLoadExpression fills the cell itself.
            TryLoadExpression(m_Group.IsDropTarget );
        }
        public void LoadIsSnapTarget()
        {
            TryLoadExpression(m_Group.IsSnapTarget);
        }
        public void LoadIsTextEditTarget()
        {
            TryLoadExpression(m_Group.IsTextEditTarget);
        }

        public void LoadDontMoveChildren()
        {
            TryLoadExpression(m_Group.DontMoveChildren);
        }

	}
}
