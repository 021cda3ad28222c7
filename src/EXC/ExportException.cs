using System;

namespace BriveRa.EXC
{
    /// <summary>
    /// Thrown when a document cannot be exported to an ElroLin script.
    /// </summary>
    public class ExportException : Exception
    {
        public ExportException(string message) : base(message)
        {
        }
    }
}
