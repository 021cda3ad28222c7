using System.IO;
using System.Text;

namespace BriveRa.DEV
{
    /// <summary>
    /// A script document of the Development tab: its code and whether it is new or modified.
    /// </summary>
    public class DEV_Development
    {
        #region Properties
        public string Code { get; set; } = string.Empty;

        public bool IsNew { get { return _isNew; } }

        private bool _isNew = true;

        public bool Modified { get; set; } = false;
        #endregion // Properties

        #region Public Methods
        /// <summary>
        /// Reads the whole file as the document's code; the document is neither new nor modified.
        /// </summary>
        public static DEV_Development Open(string fullFileName, Encoding fileEncoding)
        {
            return new DEV_Development { Code = File.ReadAllText(fullFileName, fileEncoding), _isNew = false };
        }

        /// <summary>
        /// Writes the code to the file; the new and modified flags are reset only after the write
        /// returns.
        /// </summary>
        public void Save(string fullFileName, string code, Encoding fileEncoding)
        {
            File.WriteAllText(fullFileName, code, fileEncoding);
            Code = code;
            _isNew = false;
            Modified = false;
        }
        #endregion // Public Methods
    }
}
