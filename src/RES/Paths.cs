/*
 * Holds the names of files and folders and builds the full paths for settings files and the
 * documents root, in either portable or installed layout. `PossibleFolderCreation` is shared by
 * the folder-returning helpers. It creates the folder when missing and then proves it is writable
 * by creating a throw-away file. If that fails, the exception reaches the caller of the path
 * helper.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace BriveRa.RES
{
    public static class Paths
    {
        public const string FOLDERNAME_DOCUMENTS = "Documents";
        public const string FILENAME_SETTINGS = "SDSSettings.cfg";
        public const string FILENAME_SETTINGS_DEFAULT = "SDSSettings_default.cfg";
        public const string FILENAME_TEST = "test.temp"; // Work-around to see if we can write in a folder.
        public const string FILENAME_DUMMY = "filename.ext"; // Work-around to see if we can write in a folder.
        public const string PATH_DOC_FOLDER_LOGS = "Logs";

        // Development
        public const string PATH_DOC_FOLDER_DEVELOPMENT = "Development";

        // Dashboard configurator
        public const string PATH_DOC_FOLDER_DASHBOARD_LIBRARY = @"Dashboard\Libraries";
        public const string PATH_DOC_FOLDER_DASHBOARD_LIBRARY_UDS = @"Dashboard\Libraries\UDS";
        public const string PATH_DOC_FOLDER_DASHBOARD_PROJECT_UDS = @"Dashboard\Projects\UDS";
        public const string PATH_DOC_FOLDER_DASHBOARD_LIBRARY_J1939 = @"Dashboard\Libraries\J1939";
        public const string PATH_DOC_FOLDER_DASHBOARD_PROJECT_J1939 = @"Dashboard\Projects\J1939";
        public const string PATH_DOC_FOLDER_DASHBOARD_EXPORT = @"Dashboard\Exported";

        // Compiler.
        public const string PATH_DOC_FOLDER_COMPILER = "Compiler";
        public const string PATH_DOC_FOLDER_COMPILER_DEVICEINFO = @"Compiler\DeviceInfo";

        // CANLogParser.
        public const string PATH_DOC_FOLDER_CANLOGPARSER = "CANLogParser";

        public const string PATH_RELATIVE_BRIVERA_GUIDE = @"Guides\BriveRa_Guide.html";
        public const string PATH_RELATIVE_ELROLIN_DEVICE_GUIDE = @"Guides\ElroLin_Device_Guide.pdf";
        public const string PATH_RELATIVE_ELROLIN_DEVELOPER_GUIDE = @"Guides\ElroLin_Developer_Guide.html";
        public const string PATH_RELATIVE_ELROLIN_DISCLAIMER = @"Guides\Disclaimer.pdf";

        /// <summary>
        /// A path with an extension is taken as a file and cut to its directory, so "C:\a\b\x.cfg"
        /// becomes "C:\a\b". A folder name that contains a dot is cut the same way.
        /// </summary>
        public static void PossibleFolderCreation(string path)
        {
            if (!string.IsNullOrEmpty(Path.GetExtension(path)))
            {
                path = Path.GetDirectoryName(path);
            }

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // `DeleteOnClose` together with the empty `using` block creates the test file and
            // removes it at once. When the folder cannot be written, `File.Create` throws.
            using (FileStream fs = File.Create(Path.Combine(path, FILENAME_TEST), 512, FileOptions.DeleteOnClose))
            { }
        }

        /// <summary>
        /// Only the folder under ApplicationData\ProductName is created and probed. The settings
        /// file itself is not touched.
        /// </summary>
        public static string GetOptionsAndSettingsFFNInstalled(string settingsFileNameWithoutPath)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.ProductName); // Can not be trusted in detecting a write access removed after initial installation.
            PossibleFolderCreation(path);
            path = Path.Combine(path, settingsFileNameWithoutPath);
            return path;
        }

        /// <summary>
        /// Points one level above the base directory without creating or probing anything. Base
        /// "D:\App\bin\" gives "D:\App\bin\..\SDSSettings.cfg", because `Path.Combine` keeps the
        /// "..".
        /// </summary>
        public static string GetOptionsAndSettingsFFNPortable(string settingsFileNameWithoutPath)
        {
            string path = AppDomain.CurrentDomain.BaseDirectory;
            path = Path.Combine(path, @"..", settingsFileNameWithoutPath);
            return path;
        }

        /// <summary>
        /// In portable mode the result is the parent of the entry assembly's folder plus
        /// "Documents": "D:\App\bin\x.exe" gives "D:\App\Documents". Otherwise it is the user's
        /// Personal folder plus ProductName. Both are created and probed before they are returned.
        /// </summary>
        public static string GetDocumentRootPath(bool portable)
        {
            string path;
            if (portable)
            {
                path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                path = Path.GetDirectoryName(path);
                path = Path.Combine(path, FOLDERNAME_DOCUMENTS);
            }
            else
            {
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Application.ProductName);
            }

            PossibleFolderCreation(path);
            return path;
        }


    }
}
