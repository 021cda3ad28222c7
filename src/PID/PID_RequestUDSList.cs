using System.Collections.Generic;
using System.Windows.Forms;  // For DataGridView


namespace BriveRa.PID
{
    /// <summary>
    /// A list of PID_RequestUDS objects.
    /// </summary>
    public class PID_RequestUDSList : PID_RequestBaseList
    {
        /// <summary>
        /// This method supports the 'Apply' method in the containing DataGridView. In that method,
        /// the method always calls this before calling RowsAddToDataGridView(), but it only calls it
        /// once total.
        /// </summary>
        public void ColumnsAddToDataGridView(DataGridView dgv)
        {
            PID_RequestUDS.ColumnsAddToDataGridView(dgv);
        } // ColumnsAddToDataGridView

        public void RowsAddToDataGridView(DataGridView dgv)
        {
            foreach (PID_RequestUDS pr in this)
            {
                // Make sure we should write this row of info.
                if (dgv.Rows.Count >= this.MaxItemsCount) // Done in each class, but accumulative...
                {
                    break;
                }

                // This assumes new ID fields are inserted immediately after LENGTH.
                object[] rowObject = { pr.Key, pr.Source, pr.RemoteID, pr.LocalID, pr.SID, pr.DID, pr.Start, pr.Length, pr.LittleEndian, pr.Offset, pr.Scale, pr.Notes };
                dgv.Rows.Add(rowObject);
            }

            // New default way to accumulate responses using "Add" is to always maintain a respone.
            Clear();
        } // RowsAddToDataGridView()


        /// <summary>
        /// This method supports the 'Cancel' method in the containing DataGridView, as well as the 'Ok'
        /// and 'Apply' methods. The way the buttons work, the DataGridViews are rebuilt from 0 any
        /// time any one of these methods is called, and again to write the information to the 'Send' 
        /// and 'Respond' UserControlPID objects.
        /// </summary>
        public void UpdateFromDataGridView(DataGridView dgv, bool onlySelected = false)
        {
            // New default way to accumulate responses using "Add" is to always maintain a responce.
            Clear();

            if (onlySelected == true)
            {
                // Need to sort the selectedRows selections so transfer maintains the sorted order.
                List<int> lst = new List<int>();

                foreach (DataGridViewRow dgr in dgv.SelectedRows)
                {
                    // The new-row placeholder holds no data and is skipped.
                    if (!dgr.IsNewRow)
                    {
                        lst.Add(dgr.Index);
                    }
                }
                lst.Sort();
                
                foreach (var dgr in lst)
                {
                    PID_RequestUDS pruds = new PID_RequestUDS(dgv.Rows[dgr]);
                    Add(pruds);
                } // foreach (var dgr in lst)
            }
            else
            {
                // An empty grid with no new row gives an index of -1 and no record.
                int stop = dgv.Rows.Count - 1;
                if (stop >= 0 && dgv.Rows[stop].IsNewRow)
                {
                    stop -= 1;
                }

                // For loop for maximum speed.
                for (int i = 0; i <= stop; i++)
                {
                    PID_RequestUDS pruds = new PID_RequestUDS(dgv.Rows[i]);
                    Add(pruds);
                }
           }
        }

        public PID_RequestUDSList() : base() // Default constructor...
        {
        }
    }
}
