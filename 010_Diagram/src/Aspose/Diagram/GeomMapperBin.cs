/*
 * Reads a Geom row's five boolean cells from a binary chunk. Byte 0 of the chunk holds the cell
 * values as bit flags, and LoadBinData copies each bit into its cell. Byte 2 holds a second mask
 * that uses the same bits, and LoadExpresions passes it to LoadVBoolExpression for each cell. When
 * Container is set, the Geom with the same IX in it supplies the parent formula for each cell.
 */
using System.Runtime.CompilerServices;

namespace Aspose.Diagram
{
	class GeomMapperBin : GeomMapperBinBase
	{
		Geom m_Geom;
		byte[] m_content;
		
	
		public GeomMapperBin(BinaryHelperBase binaryHelper, Geom geom, ContentsChunk chunk ) : base(binaryHelper, chunk.Content, geom.Segment, 3)
		{
			m_Geom = geom;
			m_content = chunk.Content;
		}


		
		//Laod all Expresions
		protected override void LoadExpresions()
		{
			int iBoolValue = m_content[2];
			// Null when there is no Container or the IX lookup returns null; each call then gets a
			// null parent formula.
			Geom parentGeom = ( Container == null ? null : Container.Geoms.GetGeomByIx(m_Geom.IX));
			LoadVBoolExpression(m_Geom.NoFill.Ufe, parentGeom == null ? null : parentGeom.NoFill.Ufe, 0, iBoolValue, 1);
			LoadVBoolExpression(m_Geom.NoLine.Ufe, parentGeom == null ? null : parentGeom.NoLine.Ufe, 1, iBoolValue, 2);
			LoadVBoolExpression(m_Geom.NoShow.Ufe, parentGeom == null ? null : parentGeom.NoShow.Ufe, 2, iBoolValue, 4);
			LoadVBoolExpression(m_Geom.NoSnap.Ufe, parentGeom == null ? null : parentGeom.NoSnap.Ufe, 3, iBoolValue, 8);
			// Index 5 and mask 32 are used here, so index 4 and mask 16 are not read for this row.
			LoadVBoolExpression(m_Geom.NoQuickDrag.Ufe, parentGeom == null ? null : parentGeom.NoQuickDrag.Ufe, 5, iBoolValue, 32);
			}
		
		//Laod all element data
		protected override  void LoadBinData()
		{
			// Example: byte 0 = 0x05 gives NoFill True (bit 1), NoLine False (bit 2) and NoShow
			// True (bit 4).
			LoadNoFill();
			LoadNoLine();
			LoadNoShow();
			LoadNoSnap();
			LoadNoQuickDrag();
			}

		void LoadNoFill()
		{
			int iBoolValue = m_content[0];
			m_Geom.NoFill.Value = ( (iBoolValue & 1) == 0 ) ? BOOL.False : BOOL.True;
		}

void LoadNoLine()
		{
			int iBoolValue = m_content[0];
			m_Geom.NoLine.Value = ( (iBoolValue & 2) == 0 ) ? BOOL.False : BOOL.True;
		}

void LoadNoShow()
		{
			int iBoolValue = m_content[0];
			m_Geom.NoShow.Value = ( (iBoolValue & 4) == 0 ) ? BOOL.False : BOOL.True;
		}

void LoadNoSnap()
		{
			int iBoolValue = m_content[0];
			m_Geom.NoSnap.Value = ( (iBoolValue & 8) == 0 ) ? BOOL.False : BOOL.True;
		}

void LoadNoQuickDrag()
		{
			int iBoolValue = m_content[0];
			m_Geom.NoQuickDrag.Value = ( (iBoolValue & 32) == 0 ) ? BOOL.False : BOOL.True;
		}
	
	}
}
