/*
 * Finds the rows in other tables that are linked to the selection in the active table. It clears
 * the selection in every other grid and then runs helper searches chosen by which grid is active
 * and by bothDirections. It reads the result back from selection state alone: every grid in Tables
 * that ends up with selected rows is returned. It relies on shared state (_activeDataGridView, the
 * four grids, Tables and the lists of _dashboardConfigurator). It throws ApplicationException when
 * a branch finds a grid or list it needs to be null.
 */
#pragma warning disable IDE0079 // Remove unnecessary suppression
#pragma warning disable IDE0060 // Remove unused parameter
#pragma warning disable IDE0051 // Remove unused private member

namespace BriveRa.CTRL
{
    #region using
    using BriveRa.PID;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    #endregion using

    public partial class DashboardConfiguratorPanel : UserControl
    {
        /// <summary>
        /// Returns the grids in Tables that have at least one selected row once the searches
        /// finish. The active grid is never cleared, so it is returned whenever it keeps its own
        /// selection.
        /// </summary>
        private List<DataGridView> _FindReferencesAtAnotherTablesFromActiveTable(bool bothDirections)
        {
            // Clears every grid except the active one, so only selections made by the helper calls
            // below count toward the result.
            foreach (DataGridView iDataGridView in Tables)
            {
                if (iDataGridView != _activeDataGridView)
                {
                    iDataGridView.ClearSelection();
                    // Setting CurrentCell to null removes the focus cell as well as the
                    // highlighted rows.
                    iDataGridView.CurrentCell = null;
                }
            }
            // With the PID requests grid active and bothDirections false, no search runs, so the
            // result holds at most the active grid.
            if (_activeDataGridView == dgvPIDRequests)
            {
                if (bothDirections)
                {
                    // This case needs the panel to be in DashboardConfigurator style and every
                    // grid and list to exist; otherwise the else below throws.
                    if (PanelStyle == PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator && _dashboardConfigurator.PIDRequestXxxList != null && _dashboardConfigurator.PIDRequestXxxList.Keys != null && dgvCompositePIDs != null && _dashboardConfigurator.PIDCompositesList != null && _dashboardConfigurator.PIDCompositesList.Keys != null && dgvGauges != null && _dashboardConfigurator.PIDGaugeList != null && _dashboardConfigurator.PIDGaugeList.Keys != null && dgvDashboard != null && _dashboardConfigurator.PIDDashboardRequestList != null && _dashboardConfigurator.PIDDashboardRequestList.Keys != null)
                    {
                        // These calls run in order along the links, from PID requests to
                        // composites, then to dashboard entries, then to gauges.
                        _FindForwardInCompositePIDsUseOfPIDRequests();
                        _FindForwardInDashboardUseOfCompositePIDs();
                        _FindBackInGaugesUseOfDashboard();
                    }
                    else
                    {
                        throw new ApplicationException("Unexpected case in function '<NAME>'!".Replace("<NAME>", "_FindReferences"));
                    }
                }
            }
            else if (_activeDataGridView == dgvCompositePIDs)
            {
                // With the composites grid active, the backward search into PID requests runs
                // whatever bothDirections says.
                if (dgvPIDRequests != null && _dashboardConfigurator.PIDRequestXxxList != null && _dashboardConfigurator.PIDRequestXxxList.Keys != null)
                {
                    _FindBackInPIDRequestsUseOfCompositePIDs();
                }
                else
                {
                    throw new ApplicationException("Unexpected case in function '<NAME>'!".Replace("<NAME>", "_FindReferences"));
                }
                if (bothDirections)
                {
                    // Here PanelStyle is compared with zero as an integer instead of by enum
                    // member.
                    if ((int)PanelStyle == 0 && dgvPIDRequests != null && _dashboardConfigurator.PIDRequestXxxList != null && _dashboardConfigurator.PIDRequestXxxList.Keys != null && _dashboardConfigurator.PIDCompositesList != null && _dashboardConfigurator.PIDCompositesList.Keys != null && dgvGauges != null && _dashboardConfigurator.PIDGaugeList != null && _dashboardConfigurator.PIDGaugeList.Keys != null && dgvDashboard != null && _dashboardConfigurator.PIDDashboardRequestList != null && _dashboardConfigurator.PIDDashboardRequestList.Keys != null)
                    {
                        _FindForwardInDashboardUseOfCompositePIDs();
                        _FindBackInGaugesUseOfDashboard();
                    }
                    else
                    {
                        throw new ApplicationException("Unexpected case in function '<NAME>'!".Replace("<NAME>", "_FindReferences"));
                    }
                }
            }
            else if (_activeDataGridView == dgvGauges)
            {
                if (bothDirections)
                {
                    // With the gauges grid active, a failed check searches nothing and throws no
                    // exception, so the result may contain only the active grid.
                    if ((int)PanelStyle == 0 && dgvPIDRequests != null && _dashboardConfigurator.PIDRequestXxxList != null && _dashboardConfigurator.PIDRequestXxxList.Keys != null && dgvCompositePIDs != null && _dashboardConfigurator.PIDCompositesList != null && _dashboardConfigurator.PIDCompositesList.Keys != null && dgvGauges != null && _dashboardConfigurator.PIDGaugeList != null && _dashboardConfigurator.PIDGaugeList.Keys != null && dgvDashboard != null && _dashboardConfigurator.PIDDashboardRequestList != null && _dashboardConfigurator.PIDDashboardRequestList.Keys != null)
                    {
                        _FindForwardInDashboardUseOfGauges();
                        _FindBackInCompositePIDsUseOfDashboard();
                        _FindBackInPIDRequestsUseOfCompositePIDs();
                    }
                }
            }
            else if (_activeDataGridView == dgvDashboard)
            {
                // The dashboard branch never reads bothDirections and always searches back through
                // gauges, composites and PID requests.
                if (dgvPIDRequests != null && _dashboardConfigurator.PIDRequestXxxList != null && _dashboardConfigurator.PIDRequestXxxList.Keys != null && dgvCompositePIDs != null && _dashboardConfigurator.PIDCompositesList != null && _dashboardConfigurator.PIDCompositesList.Keys != null && dgvGauges != null && _dashboardConfigurator.PIDGaugeList != null && _dashboardConfigurator.PIDGaugeList.Keys != null && dgvDashboard != null && _dashboardConfigurator.PIDDashboardRequestList != null && _dashboardConfigurator.PIDDashboardRequestList.Keys != null)
                {
                    _FindBackInGaugesAndCompositePIDsUseOfDashboard();
                    _FindBackInPIDRequestsUseOfCompositePIDs();
                }
                else
                {
                    throw new ApplicationException("Unexpected case in function '<NAME>'!".Replace("<NAME>", "_FindReferences"));
                }
            }
            else
            {
                // Any other active grid, null included, ends in this exception. Every message in
                // this method names the function as "_FindReferences".
                throw new ApplicationException("Unexpected case in function '<NAME>'!".Replace("<NAME>", "_FindReferences"));
            }
            // Grids are collected in Tables order. One grid counts once, however many of its rows
            // are selected.
            List<DataGridView> stringListBack = new List<DataGridView>();
            foreach (DataGridView iDataGridView in Tables)
            {
                if (iDataGridView.SelectedRows.Count > 0)
                {
                    stringListBack.Add(iDataGridView);
                }
            }
            return stringListBack;
        }
    }
}
