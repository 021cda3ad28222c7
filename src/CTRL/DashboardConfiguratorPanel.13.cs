/*
 * Handles rows added to the PID request grid: each new row gets a locked key cell and is run
 * through the end-edit handler, the blank new row gets defaults and a fresh key, the key of the
 * row above is recorded, and the composite-PID key columns are then rebound.
 */
#define SINGLEDATAREQUESTINTERVAL

using FastColoredTextBoxNS;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Web.Profile;
using System.Web.UI.WebControls;
using System.Windows.Forms;

namespace BriveRa.CTRL
{
    public partial class DashboardConfiguratorPanel : System.Windows.Forms.UserControl
    {
        private void dgvPIDRequests_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
            {
                ((DataGridView)sender).Rows[i].Cells[0].ReadOnly = true; // do not change key on edit
                ((DataGridView)sender).Rows[i].Cells[0].Style = _dgvPIDRequestsCellStyleForReadOnly;

                // A made-up end-edit event for column 1 of the added row sends it through the same
                // handling as a finished cell edit.
                DataGridViewCellEventArgs emulatingNeededParameterDgvPIDRequestsNewRow = new DataGridViewCellEventArgs(1, i);
                dgvPIDRequests_CellEndEdit(sender, emulatingNeededParameterDgvPIDRequestsNewRow);

                // Only the grid's blank new row below index 4096 gets defaults and the next key
                // number.
                if (i < 4096 && ((DataGridView)sender).Rows[i].IsNewRow)
                {
                    _dashboardConfigurator.PIDRequestXxxList.SetDefaultDataGridViewRow(((DataGridView)sender).Rows[i], _dashboardConfigurator.PIDRequestXxxList.GetNextKeyNumber(), false);
                    if((i> 0) && !_loadingDataGridViewInProgress)
                    {
                        string lastKey = (string)((DataGridView)sender).Rows[i-1].Cells[0].Value;
                        // The key is added only when it differs from the last stored key, so one
                        // key is not appended twice in a row; with Keys [A, B], lastKey B adds
                        // nothing, while C gives [A, B, C].
                        if ((_dashboardConfigurator.PIDRequestXxxList.Keys.Count == 0) || ((_dashboardConfigurator.PIDRequestXxxList.Keys.Count > 0) && (lastKey != _dashboardConfigurator.PIDRequestXxxList.Keys[_dashboardConfigurator.PIDRequestXxxList.Keys.Count - 1])))
                        {
                            _dashboardConfigurator.PIDRequestXxxList.Keys.Add(lastKey);
                        }
                    }
                }
            }
            _EnableDisableTables();
            // Setting DataSource to null before assigning Keys again makes combo columns 1, 3 and
            // 5 re-read the list, so they show keys added above.
            if((this.Parent != null) && (dgvCompositePIDs != null))
            {
                ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[1]).DataSource = null;
                ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[1]).DataSource = _dashboardConfigurator.PIDRequestXxxList.Keys;
                ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[3]).DataSource = null;
                ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[3]).DataSource = _dashboardConfigurator.PIDRequestXxxList.Keys;
                ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[5]).DataSource = null;
                ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[5]).DataSource = _dashboardConfigurator.PIDRequestXxxList.Keys;
            }
        }
    }
}
