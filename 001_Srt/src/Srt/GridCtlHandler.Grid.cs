using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Srt
{
	// binding of the handler to its grid control
	partial class GridCtlHandler
	{
		// takes the grid this handler serves and listens to its mouse and keys
		public void Attach(DataGridView Ctl)
		{
			m_Ctl = Ctl;
			m_Ctl.MouseClick += Grid_MouseClick;
			m_Ctl.KeyDown += Grid_KeyDown;
			m_Ctl.CellEndEdit += Grid_CellEndEdit;
		}

		// shows table eMode of the document, keeping the current cell where it can
		public void SetMode(TableEnum eNewMode)
		{
			if (m_Ctl.CurrentCellAddress.X >= 0 && m_Ctl.CurrentCellAddress.Y >= 0)
			{
				m_iCurCol = m_Ctl.CurrentCellAddress.X;
				m_iCurRow = m_Ctl.CurrentCellAddress.Y;
			}
			eMode = eNewMode;
			System.ComponentModel.IBindingList Table = Doc.GetTable(eMode);
			if (m_Ctl.DataSource != Table)
			{
				// the columns in the order of their View attributes; one without (the name) comes first
				m_Ctl.DataSource = null;
				m_Ctl.AutoGenerateColumns = false;
				m_Ctl.Columns.Clear();
				foreach (PropertyDescriptor P in ListBindingHelper.GetListItemProperties(Table).Cast<PropertyDescriptor>().OrderBy(ViewOrder))
				{
					DataGridViewColumn Col = P.PropertyType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
					Col.Name = Col.DataPropertyName = Col.HeaderText = P.Name;
					Col.ValueType = P.PropertyType;
					Col.ReadOnly = P.IsReadOnly;
					m_Ctl.Columns.Add(Col);
				}
				m_Ctl.DataSource = Table;
			}
			m_Ctl.ReadOnly = !Doc.bAllowEdit;
			OnEditModeChanged();
			m_Ctl.Font = Doc.Notes.Font;
			m_Ctl.ColumnHeadersDefaultCellStyle.Font = Doc.Notes.Font;
			SetCurrentCol();
		}

		static int ViewOrder(PropertyDescriptor P)
		{
			ViewAttribute A = (ViewAttribute)P.Attributes[typeof(ViewAttribute)];
			return A == null ? -1 : A.GetOrder();
		}

		// first column in display order; Mono's grid answers GetFirstColumn and GetNextColumn with null
		DataGridViewColumn FirstColumn()
		{
			return m_Ctl.Columns.GetFirstColumn(DataGridViewElementStates.None, DataGridViewElementStates.None)
				?? m_Ctl.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).FirstOrDefault();
		}

		// the column after Col in display order, or null after the last one
		DataGridViewColumn NextColumn(DataGridViewColumn Col)
		{
			return m_Ctl.Columns.GetNextColumn(Col, DataGridViewElementStates.None, DataGridViewElementStates.None)
				?? m_Ctl.Columns.Cast<DataGridViewColumn>().Where(c => c.DisplayIndex > Col.DisplayIndex).OrderBy(c => c.DisplayIndex).FirstOrDefault();
		}
	}
}
