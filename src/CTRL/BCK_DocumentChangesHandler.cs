using System.Collections.Generic;
using System.Windows.Forms;

namespace BriveRa.CTRL
{
    /// <summary>
    /// Undo/redo history of one dashboard document. A user action opens a record with
    /// StartChanges, fills it and closes it with EndChanges, which pushes it on the undo stack
    /// and empties the redo stack. Undo pops a record with GetUndoData and fills the mirror record
    /// opened by AddDataForRedo; redo does the same with GetRedoData and AddDataForUndo.
    /// </summary>
    public class BCK_DocumentChangesHandler
    {
        private readonly Stack<BCK_DocumentChanges> _undoStack = new Stack<BCK_DocumentChanges>();
        private readonly Stack<BCK_DocumentChanges> _redoStack = new Stack<BCK_DocumentChanges>();
        private BCK_DocumentChanges _changesInProgress = null;
        private DataGridViewCell _currentCellOfLastChanges = null;

        #region Public properties

        public bool CanUndo
        {
            get { return _undoStack.Count > 0; }
        }

        public bool CanRedo
        {
            get { return _redoStack.Count > 0; }
        }

        /// <summary>
        /// True between StartChanges and EndChanges. Cell validation records nothing meanwhile,
        /// because the open record already holds the change being made.
        /// </summary>
        public bool ChangesInProgress
        {
            get { return _changesInProgress != null; }
        }

        /// <summary>
        /// The cell given to the last EndChanges that recorded something. The next validation of
        /// that cell comes from the program's own write, so it is skipped once and then released
        /// with LeaveCurrentCell.
        /// </summary>
        public DataGridViewCell CurrenteCellOfLastChanges
        {
            get { return _currentCellOfLastChanges; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Opens a new record.
        /// </summary>
        public BCK_DocumentChanges StartChanges(BCK_DocumentChanges.BCK_DocumentChangesTypeEnum type)
        {
            _changesInProgress = new BCK_DocumentChanges(type);

            return _changesInProgress;
        }

        /// <summary>
        /// Closes the open record. With withoutConsequences, or when the record holds no effective
        /// change (no notes change, no added or removed row, no cell change), it is discarded and
        /// both stacks are left as they were. Otherwise it goes on the undo stack, the redo stack
        /// is emptied, and currentCell becomes CurrenteCellOfLastChanges.
        /// </summary>
        public void EndChanges(DataGridViewCell currentCell, bool withoutConsequences = false)
        {
            BCK_DocumentChanges changes = _changesInProgress;

            _changesInProgress = null;

            if (changes == null || withoutConsequences || !_hasContent(changes))
            {
                return;
            }

            _undoStack.Push(changes);
            _redoStack.Clear();
            _currentCellOfLastChanges = currentCell;
        }

        public void LeaveCurrentCell()
        {
            _currentCellOfLastChanges = null;
        }

        /// <summary>
        /// Removes and returns the last undoable record. Call only when CanUndo is true.
        /// </summary>
        public BCK_DocumentChanges GetUndoData()
        {
            return _undoStack.Pop();
        }

        /// <summary>
        /// Removes and returns the last redoable record. Call only when CanRedo is true.
        /// </summary>
        public BCK_DocumentChanges GetRedoData()
        {
            return _redoStack.Pop();
        }

        /// <summary>
        /// Pushes an empty record on the redo stack and returns it; the undo replay fills it with
        /// the values it overwrites. The undo stack is not touched.
        /// </summary>
        public BCK_DocumentChanges AddDataForRedo(BCK_DocumentChanges.BCK_DocumentChangesTypeEnum type)
        {
            BCK_DocumentChanges changes = new BCK_DocumentChanges(type);

            _redoStack.Push(changes);

            return changes;
        }

        /// <summary>
        /// Pushes an empty record on the undo stack and returns it; the redo replay fills it. The
        /// redo stack is not emptied, so the remaining redo steps stay available.
        /// </summary>
        public BCK_DocumentChanges AddDataForUndo(BCK_DocumentChanges.BCK_DocumentChangesTypeEnum type)
        {
            BCK_DocumentChanges changes = new BCK_DocumentChanges(type);

            _undoStack.Push(changes);

            return changes;
        }

        #endregion

        #region Private methods

        private static bool _hasContent(BCK_DocumentChanges changes)
        {
            foreach (object change in changes.Changes)
            {
                if (change is BCK_NotesChanges)
                {
                    return true;
                }

                if (change is BCK_TableChanges tableChanges)
                {
                    foreach (BCK_RowChanges rowChanges in tableChanges.RowsChanges)
                    {
                        if (rowChanges.ChangeType != BCK_RowChanges.BCK_RowChangeTypeEnum.None || rowChanges.CellsChanges.Count > 0)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        #endregion
    }

    /// <summary>
    /// One undo or redo step: the notes and table changes made by one user action, in the order
    /// they were made.
    /// </summary>
    public class BCK_DocumentChanges
    {
        public enum BCK_DocumentChangesTypeEnum
        {
            Replace,
            Paste,
            NotesEdit,
            CellEdit,
            Delete,
            Import
        }

        private readonly BCK_DocumentChangesTypeEnum _documentChangesType;
        private readonly List<object> _changes = new List<object>();

        internal BCK_DocumentChanges(BCK_DocumentChangesTypeEnum documentChangesType)
        {
            _documentChangesType = documentChangesType;
        }

        public BCK_DocumentChangesTypeEnum DocumentChangesType
        {
            get { return _documentChangesType; }
        }

        /// <summary>
        /// True would ask the replay to walk Changes first to last, as it always does for Delete
        /// and Import. No record needs it: the replay walks a record backwards and fills its
        /// mirror in that walking order, so walking the mirror backwards again applies it in the
        /// original order.
        /// </summary>
        public bool ForRestore
        {
            get { return false; }
        }

        /// <summary>
        /// BCK_TableChanges and BCK_NotesChanges items, in the order they were added.
        /// </summary>
        public List<object> Changes
        {
            get { return _changes; }
        }

        public BCK_TableChanges AddTableChanges(DataGridView dataGridView)
        {
            BCK_TableChanges tableChanges = new BCK_TableChanges(dataGridView);

            _changes.Add(tableChanges);

            return tableChanges;
        }

        public BCK_NotesChanges AddNotesChanges(string previousValue)
        {
            BCK_NotesChanges notesChanges = new BCK_NotesChanges(previousValue);

            _changes.Add(notesChanges);

            return notesChanges;
        }
    }

    /// <summary>
    /// The row changes made to one grid within one step.
    /// </summary>
    public class BCK_TableChanges
    {
        private readonly DataGridView _dataGridView;
        private readonly List<BCK_RowChanges> _rowsChanges = new List<BCK_RowChanges>();

        internal BCK_TableChanges(DataGridView dataGridView)
        {
            _dataGridView = dataGridView;
        }

        public DataGridView DataGridView
        {
            get { return _dataGridView; }
        }

        public List<BCK_RowChanges> RowsChanges
        {
            get { return _rowsChanges; }
        }

        /// <summary>
        /// Appends a row change; a given cellChange becomes its first cell change.
        /// </summary>
        public BCK_RowChanges AddRowChanges(BCK_RowChanges.BCK_RowChangeTypeEnum changeType, int rowIndex, BCK_CellChange cellChange = null)
        {
            BCK_RowChanges rowChanges = new BCK_RowChanges(changeType, rowIndex);

            if (cellChange != null)
            {
                rowChanges.CellsChanges.Add(cellChange);
            }

            _rowsChanges.Add(rowChanges);

            return rowChanges;
        }
    }

    /// <summary>
    /// One row of a table change: whether the row was added or removed, and the previous values
    /// of its changed cells (for a removed row, the values needed to rebuild it).
    /// </summary>
    public class BCK_RowChanges
    {
        /// <summary>
        /// RemoveRowTemp only marks a fully cleared row while a delete is being recorded; it is
        /// turned into RemoveRow or None before the record is closed.
        /// </summary>
        public enum BCK_RowChangeTypeEnum
        {
            None,
            AddRow,
            RemoveRow,
            RemoveRowTemp
        }

        private readonly int _rowIndex;
        private readonly List<BCK_CellChange> _cellsChanges = new List<BCK_CellChange>();

        public BCK_RowChanges(BCK_RowChangeTypeEnum changeType, int rowIndex)
        {
            ChangeType = changeType;
            _rowIndex = rowIndex;
        }

        public BCK_RowChangeTypeEnum ChangeType { get; set; }

        public int RowIndex
        {
            get { return _rowIndex; }
        }

        public List<BCK_CellChange> CellsChanges
        {
            get { return _cellsChanges; }
        }

        public void AddCellChange(byte columnIndex, object previousValue)
        {
            _cellsChanges.Add(new BCK_CellChange(columnIndex, previousValue));
        }
    }

    /// <summary>
    /// The value a cell held before a change.
    /// </summary>
    public class BCK_CellChange
    {
        private readonly byte _columnIndex;
        private readonly object _previousValue;

        public BCK_CellChange(byte columnIndex, object previousValue)
        {
            _columnIndex = columnIndex;
            _previousValue = previousValue;
        }

        public byte ColumnIndex
        {
            get { return _columnIndex; }
        }

        public object PreviousValue
        {
            get { return _previousValue; }
        }
    }

    /// <summary>
    /// The notes text before a change.
    /// </summary>
    public class BCK_NotesChanges
    {
        private readonly string _previousValue;

        internal BCK_NotesChanges(string previousValue)
        {
            _previousValue = previousValue;
        }

        public string PreviousValue
        {
            get { return _previousValue; }
        }
    }
}
