/*
 * Implements select-all for the panel's notes box and grids, plus cross-reference lookups that
 * select rows in one grid whose names match rows selected in another. SelectAll checks that a grid
 * has more than the placeholder row or that the rich text box has text, then runs _selectAll
 * through the busy-aware wrapper. The Find methods compare strings on fixed columns: dashboard
 * column 1 names a gauge and column 2 a composite PID, composite PID columns 1, 3 and 5 name PID
 * requests, and column 0 of the other grids holds each row's own name. They only set Selected to
 * true and never clear an existing selection.
 */
using System.Windows.Forms;

namespace BriveRa.CTRL
{
	public partial class DashboardConfiguratorPanel : UserControl
	{
		/// <summary>
		/// Branch order matters: a focused notes box wins over any grid, and a cell in edit mode
		/// wins over selecting rows. Returns false when the chosen target has nothing to select.
		/// </summary>
		private bool _selectAll()
		{
			bool selected;
			if (rtbNotes.Focused)
			{
				if (!string.IsNullOrEmpty(rtbNotes.Text))
				{
					rtbNotes.SelectAll();
					selected = true;
				}
				else
				{
					selected = false;
				}
			}
			else if (_activeDataGridView != null && _activeDataGridView.CurrentCell != null && _activeDataGridView.CurrentCell.GetType() != typeof(DataGridViewCheckBoxCell) && _activeDataGridView.CurrentCell.IsInEditMode)
			{

				// Checkbox cells are excluded above, so this control is expected to expose Text
				// and SelectAll; dynamic binds both at run time and throws if either is missing.
				dynamic editingControl = _activeDataGridView.EditingControl;
				if (!string.IsNullOrEmpty(editingControl.Text))
				{
					editingControl.SelectAll();
					selected = true;
				}
				else
				{
					selected = false;
				}
			}
			else if (_activeDataGridView != null)
			{
				DataGridView dgv = _activeDataGridView;
				// The last row is treated as the new-row placeholder, as in SelectAll's pre-check,
				// so 3 rows means 2 data rows get selected.
				if (dgv.Rows.Count > 1)
				{
					_SelectAllRowsExcludingNewRow(dgv);
					selected = true;
				}
				else
				{
					selected = false;
				}
			}
			else
			{
				selected = false;
			}
			return selected;
		}


		public bool SelectAll()
		{
			// The pre-check needs more than one row, so a grid with only the new-row placeholder
			// counts as empty, or any text. It then runs _selectAll through the busy-aware command
			// wrapper and returns false when the check fails.
			return (_activeDataGridView != null && _activeDataGridView.RowCount > 1 || _activeRichTextBox != null && _activeRichTextBox.TextLength > 0) && _executeVoidCommandWithPossibleAppBusy(_selectAll);
		}




		private void _FindForwardInDashboardUseOfGauges()
		{

			foreach (DataGridViewRow gaugeSelectedRow in dgvGauges.SelectedRows)
			{
				// Blank names are skipped so a blank gauge row does not select every dashboard row
				// whose gauge cell is also null.
				string gaugeName = (string)gaugeSelectedRow.Cells[0].Value;
				if (!string.IsNullOrEmpty(gaugeName))
				{
					// Scans every dashboard row for each selected gauge, so cost grows with
					// selected rows times dashboard rows.
					foreach (DataGridViewRow dashboardRow in dgvDashboard.Rows)
					{
						// ReSharper disable once AssignNullToNotNullAttribute
						if ((string)dashboardRow.Cells[1].Value == gaugeName)
						{
							dashboardRow.Selected = true;
						}
					}
				}
			}
		}

		private void _FindForwardInDashboardUseOfCompositePIDs()
		{

			foreach (DataGridViewRow compositePIDSelectedRow in dgvCompositePIDs.SelectedRows)
			{
				string compositePIDName = (string)compositePIDSelectedRow.Cells[0].Value;
				if (!string.IsNullOrEmpty(compositePIDName))
				{
					foreach (DataGridViewRow dashboardRow in dgvDashboard.Rows)
					{
						// ReSharper disable once AssignNullToNotNullAttribute
						if ((string)dashboardRow.Cells[2].Value == compositePIDName)
						{
							dashboardRow.Selected = true;
						}
					}
				}
			}
		}

		private void _FindForwardInCompositePIDsUseOfPIDRequests()
		{

			foreach (DataGridViewRow selectedRows in dgvPIDRequests.SelectedRows)
			{
				string pidName = (string)selectedRows.Cells[0].Value;
				if (!string.IsNullOrEmpty(pidName))
				{
					// A composite PID row matches if any of its three PID columns names the
					// selected PID request.
					foreach (DataGridViewRow compositePIDRow in dgvCompositePIDs.Rows)
					{
						// ReSharper disable once AssignNullToNotNullAttribute
						if ((string)compositePIDRow.Cells[1].Value == pidName || (string)compositePIDRow.Cells[3].Value == pidName || (string)compositePIDRow.Cells[5].Value == pidName)
						{
							compositePIDRow.Selected = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Does the work of the two methods below in a single pass over the selected dashboard
		/// rows.
		/// </summary>
		private void _FindBackInGaugesAndCompositePIDsUseOfDashboard()
		{

			foreach (DataGridViewRow dashboardSelectedRow in dgvDashboard.SelectedRows)
			{
				// Unlike the forward lookups, there is no blank check here, so a null gauge cell
				// matches every gauge row whose name is also null.
				string gaugeName = (string)dashboardSelectedRow.Cells[1].Value;
				foreach (DataGridViewRow gaugeRow in dgvGauges.Rows)
				{
					// ReSharper disable once AssignNullToNotNullAttribute
					if ((string)gaugeRow.Cells[0].Value == gaugeName)
					{
						gaugeRow.Selected = true;
					}
				}
				string compositePIDName = (string)dashboardSelectedRow.Cells[2].Value;
				foreach (DataGridViewRow compositePIDRow in dgvCompositePIDs.Rows)
				{
					// ReSharper disable once AssignNullToNotNullAttribute
					if ((string)compositePIDRow.Cells[0].Value == compositePIDName)
					{
						compositePIDRow.Selected = true;
					}
				}
			}
		}

		private void _FindBackInGaugesUseOfDashboard()
		{

			foreach (DataGridViewRow dashboardSelectedRow in dgvDashboard.SelectedRows)
			{
				string gaugeName = (string)dashboardSelectedRow.Cells[1].Value;
				foreach (DataGridViewRow gaugeRow in dgvGauges.Rows)
				{
					// ReSharper disable once AssignNullToNotNullAttribute
					if ((string)gaugeRow.Cells[0].Value == gaugeName)
					{
						gaugeRow.Selected = true;
					}
				}
			}
		}

		private void _FindBackInCompositePIDsUseOfDashboard()
		{

			foreach (DataGridViewRow dashboardSelectedRow in dgvDashboard.SelectedRows)
			{
				string compositePIDName = (string)dashboardSelectedRow.Cells[2].Value;
				foreach (DataGridViewRow compositePIDRow in dgvCompositePIDs.Rows)
				{
					// ReSharper disable once AssignNullToNotNullAttribute
					if ((string)compositePIDRow.Cells[0].Value == compositePIDName)
					{
						compositePIDRow.Selected = true;
					}
				}
			}
		}

		private void _FindBackInPIDRequestsUseOfCompositePIDs()
		{

			foreach (DataGridViewRow compositePIDSelectedRow in dgvCompositePIDs.SelectedRows)
			{
				string pidName = (string)compositePIDSelectedRow.Cells[1].Value;
				string cpid2 = (string)compositePIDSelectedRow.Cells[3].Value;
				string cpid3 = (string)compositePIDSelectedRow.Cells[5].Value;
				// count lets the scan stop after three matches. Duplicates also raise it: if
				// pidName and cpid2 are both "A", one row named "A" adds 2, so the scan can stop
				// before cpid3 is found.
				int count = 0;
				foreach (DataGridViewRow pidRequestRow in dgvPIDRequests.Rows)
				{
					string name = (string)pidRequestRow.Cells[0].Value;

					// ReSharper disable AssignNullToNotNullAttribute
					if (name == pidName)
					{
						pidRequestRow.Selected = true;
						count++;
					}
					if (name == cpid2)
					{
						pidRequestRow.Selected = true;
						count++;
					}
					if (name == cpid3)
					{
						pidRequestRow.Selected = true;
						count++;
					}

					if (count == 3)
					{
						break;
					}
				}
			}
		}


	}
}
