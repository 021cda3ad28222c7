/*
 * Holds one dashboard document, loads and saves it as JSON, and exports it as a Lua script. A
 * document is a full dashboard configuration or just a PIDs or gauge library, built from a UDS or
 * J1939 PID request list, composite PIDs, gauges, gauge-to-composite bindings and options. Its
 * kind is never stored; it is read from which lists are present. That same test decides what Open
 * rebuilds after deserializing and which lists the constructors create.
 * DashboardConfiguratorFileExport writes options, requests, composites, gauges and bindings in
 * that fixed order to a temp file, then replaces the target.
 */
using System;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

using BriveRa.BASE;
using BriveRa.EXC;



namespace BriveRa.PID
{
    /// <summary>
    /// Which lists are non-null defines the document kind, so constructors and Open must keep the
    /// combinations that DocumentType accepts. Lists marked JsonIgnore (sources, operations,
    /// colors) are never read from a file and are rebuilt in code.
    /// </summary>
    public class PID_DashboardConfigurator
    {
        #region Public Properties

        /// <summary>
        /// Format revisions, numbered in order; CLASS_VERSION_CURRENT tracks the newest one,
        /// currently 4.
        /// </summary>
        private const uint CLASS_VERSION_001_FIRST = 1;
        private const uint CLASS_VERSION_002_ADD_LIBRARY_ETC = 2;
        private const uint CLASS_VERSION_003_ADD_LITTLEENDIAN = 3;
        private const uint CLASS_VERSION_004_ADD_J1939 = 4;
        private const uint CLASS_VERSION_CURRENT = CLASS_VERSION_004_ADD_J1939;
        /// <summary>
        /// New objects start at the current revision; the JSON constructor replaces it with the
        /// value read from the file.
        /// </summary>
        private uint _version = CLASS_VERSION_CURRENT;

        /// <summary>
        /// Lua's nil literal, written by _ReturnNilIfNull for optional values that are not set.
        /// </summary>
        private const string _TXT_NIL = "nil";

        /// <summary>
        /// Only built in code, by the typed constructor and by Open for PIDs libraries and full
        /// configurations; it is never serialized.
        /// </summary>
        private PID_SourceList _sensorIDList = null;
        // new name ("PIDRequestUDSList"), BUT TO BE JSON READ ALSO THE OLD ONE ("PIDRequestList")!
        private PID_RequestUDSList _pidRequestList_DEPRECATED = null;
        /// <summary>
        /// At most one of this and _pidRequestJ1939List is filled by the constructors, and which
        /// one it is sets _isJ1939.
        /// </summary>
        private PID_RequestUDSList _pidRequestUDSList = null;
        private PID_RequestJ1939List _pidRequestJ1939List = null;

        /// <summary>
        /// Null for a gauge library, otherwise true for J1939 and false for UDS. Export and Open
        /// read it without a null check, so any document with requests needs a value here.
        /// </summary>
        private bool? _isJ1939 = null;

        /// <summary>
        /// Rebuilt by the typed constructor and by Open and never serialized; the export code does
        /// not read it.
        /// </summary>
        private PID_OperationList _pidOperationList = null;
        /// <summary>
        /// The document kind depends on whether this list and the next two are null or not.
        /// </summary>
        private PID_CompositeList _pidCompositesList = null;
        private PID_ColorList _colorList = null;
        private PID_GaugeList _pidGaugeList = null;
        private PID_PIDGaugeAssociationList _pidDashboardRequestList = null;
        /// <summary>
        /// Only a full configuration creates options; export enumerates this list first, so it must
        /// be set before exporting.
        /// </summary>
        private PID_OptionList _pidOptionList = null;

        private string _notes;

        /// <summary>
        /// Written to JSON and passed back through the JSON constructor, so a loaded document keeps
        /// the revision it was saved with.
        /// </summary>
        public uint Version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// Never serialized; null on a gauge library.
        /// </summary>
        [JsonIgnore]
        public PID_SourceList SensorIDList
        {
            get { return _sensorIDList; }
        }


        // keey field just because of accepted JSON input
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [JsonConverter(typeof(PID_RequestUDSConverter<PID_RequestUDSList>))]
        public PID_RequestUDSList PIDRequestList
        {
            // Holds a list read under the old JSON name only until the PIDRequestUDSList setter
            // moves it over. After that it is null, and WhenWritingNull keeps the old name out of
            // saved files.
            get { return _pidRequestList_DEPRECATED; }
            set { _pidRequestList_DEPRECATED = value; }
        }

        /// <summary>
        /// The converter is applied to both the new and the old property name, so both read the
        /// same JSON shape.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [JsonConverter(typeof(PID_RequestUDSConverter<PID_RequestUDSList>))]
        public PID_RequestUDSList PIDRequestUDSList
        {
            get { return _pidRequestUDSList; }
            // When the new name brought no list but the old one did, the old list is taken over
            // and the old slot is cleared. Example: a file with only "PIDRequestList" ends up with
            // that list here and null in PIDRequestList.
            set
            {
                // keep "PIDRequestList" clear!
                if (value == null && _pidRequestList_DEPRECATED != null)
                {
                    value = _pidRequestList_DEPRECATED;
                    _pidRequestList_DEPRECATED = null;
                }
                // A non-null value is stored as given and leaves any deprecated list untouched.
                _pidRequestUDSList = value;
            }
        }



        /// <summary>
        /// Filled only for J1939 documents; WhenWritingNull keeps the key out of UDS and
        /// gauge-library files.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [JsonConverter(typeof(PID_RequestJ1939Converter<PID_RequestJ1939List>))]
        public PID_RequestJ1939List PIDRequestJ1939List
        {
            get { return _pidRequestJ1939List; }
            set
            {
                _pidRequestJ1939List = value;
            }
        }


        [JsonIgnore]
        public dynamic PIDRequestXxxList
        {
            // Returns the active request list as dynamic so callers can use Keys, Clear and
            // foreach without knowing the protocol. The UDS list wins if both are set; null means
            // a gauge library.
            get {
                if (_pidRequestUDSList != null) return _pidRequestUDSList;
                if (_pidRequestJ1939List != null) return _pidRequestJ1939List;
                return null;
            }
        }


        /// <summary>
        /// Fixed at construction; there is no setter, so the protocol of a document cannot be
        /// switched in place.
        /// </summary>
        [JsonIgnore]
        public bool? IsJ1939 { get { return _isJ1939; } }


        /// <summary>
        /// Never serialized; Open recreates it for documents that have requests.
        /// </summary>
        [JsonIgnore]
        public PID_OperationList PIDOperationList { get { return _pidOperationList; } }

        // keey field just because of accepted JSON input
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public PID_CompositeList PIDCompositesList
        {
            get { return _pidCompositesList; }
            set { _pidCompositesList = value; }
        }

        /// <summary>
        /// Never serialized; Open and the typed constructor create it for documents that have
        /// gauges.
        /// </summary>
        [JsonIgnore]
        public PID_ColorList ColorList
        {
            get { return _colorList; }
        }

        // keey field just because of accepted JSON input
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public PID_GaugeList PIDGaugeList
        {
            get { return _pidGaugeList; }
            set { _pidGaugeList = value; }
        }

        // keey field just because of accepted JSON input
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public PID_PIDGaugeAssociationList PIDDashboardRequestList
        {
            get { return _pidDashboardRequestList; }
            set { _pidDashboardRequestList = value; }
        }

        // keey field just because of accepted JSON input
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public PID_OptionList PIDOptionList
        {
            get { return _pidOptionList; }
            set { _pidOptionList = value; }
        }


        /// <summary>
        /// Written to the script header as a Lua block comment when it is not empty.
        /// </summary>
        public string Notes
        {
            get { return _notes; }
            set {  _notes = value; }
        }



        /// <summary>
        /// Values the document kind can take; it is derived by DocumentType and not stored.
        /// </summary>
        public enum DashboardDocumentTypeEnum
        {
            DashboardConfigurator = 0,
            PIDsLibrary = 1,
            GaugeLibrary = 2
        }
        /// <summary>
        /// This get-only public property is not JsonIgnore, so the serializer evaluates it on every
        /// save, and an inconsistent mix of lists makes saving throw as well. Options and colors
        /// play no part in the test.
        /// </summary>
        public DashboardDocumentTypeEnum DocumentType
        {
            get
            {
                // Requests, composites, gauges and bindings are all present.
                if (PIDRequestXxxList != null && _pidCompositesList != null && _pidGaugeList != null && _pidDashboardRequestList != null)
                    return DashboardDocumentTypeEnum.DashboardConfigurator;

                // Requests and composites only; no gauges and no bindings.
                if (PIDRequestXxxList != null && _pidCompositesList != null && _pidGaugeList == null && _pidDashboardRequestList == null)
                    return DashboardDocumentTypeEnum.PIDsLibrary;

                // Gauges only. Any other mix, for example requests and gauges without composites,
                // falls through to the exception.
                if (PIDRequestXxxList == null && _pidCompositesList == null && _pidGaugeList != null && _pidDashboardRequestList == null)
                    return DashboardDocumentTypeEnum.GaugeLibrary;

                throw new ApplicationException("Unexpected case in function 'DocumentType'!");
            }
        }


        /// <summary>
        /// True only after the typed constructor; a successful Save resets it, and deserialized
        /// documents start with false.
        /// </summary>
        [JsonIgnore]
        public bool IsNew { get { return _isNew; } }

        private bool _isNew = false;


        /// <summary>
        /// Not reset by any edit in this class; Save clears it after a successful write.
        /// </summary>
        [JsonIgnore]
        public bool Modified
        {
            get { return _modified; }
            set { _modified = value; }
        }

        private bool _modified = false;

        #endregion // Public Properties



        #region Public Methods


        /// <summary>
        /// Empties only the request, composite, gauge and binding lists that exist, without
        /// replacing them. Options, colors, sources and operations are left as they are, and the
        /// document kind does not change because the lists stay non-null.
        /// </summary>
        public void ClearAllLists()
        {
            if (PIDRequestXxxList != null)  PIDRequestXxxList.Clear();
            if (PIDCompositesList != null) PIDCompositesList.Clear();
            if (PIDGaugeList != null) PIDGaugeList.Clear();
            if (PIDDashboardRequestList != null) PIDDashboardRequestList.Clear();
        }


        /// <summary>
        /// Maps a nullable boolean to 0 or 1 as a byte, so the script gets a number: null and false
        /// give 0, true gives 1. A non-null value that is not a bool throws InvalidCastException.
        /// </summary>
        private object _GetNullableBooleanValue(object value)
        {
            if (value == null)
                return (byte)0;
            if ((bool)value)
                return (byte)1;
            return (byte)0;
        }

        /// <summary>
        /// Maps a composite operator to the script function that applies it to the running
        /// composite. Any other text, including null, gives null, which the export reads as "no
        /// further operand".
        /// </summary>
        private string _GetCompositePIDConcatenationFunctionName(string pidOperation)
        {
            string ret = null;

            switch (pidOperation)
            {
                case "+": ret = "pid.pidAdd"; break;
                case "/": ret = "pid.pidDiv"; break;
                case "*": ret = "pid.pidMul"; break;
                case "-": ret = "pid.pidSub"; break;
            }

            return ret;
        }


        /// <summary>
        /// Optional fields become the text nil, so the Lua table still gets a valid entry; other
        /// values are passed through for string.Format to render.
        /// </summary>
        private object _ReturnNilIfNull(object valueObject)
        {
            if (valueObject == null)
                return _TXT_NIL;
            return valueObject;
        }


        /// <summary>
        /// Turns null into an empty string, so notes can be concatenated without null checks.
        /// </summary>
        private string _GetAnyString(string notes)
        {
            if (notes == null || notes == string.Empty)
                return string.Empty;
            return notes;
        }


        /// <summary>
        /// Wraps notes as a Lua block comment line placed before the exported item. For example,
        /// "rpm" becomes "--[[ rpm ]]\r\n", while null or empty gives nothing.
        /// </summary>
        private string _GetAnyNotesString(string notes)
        {
            if (notes == null || notes == string.Empty)
                return string.Empty;
            return string.Format("--[[ {0} ]]\r\n", notes);
        }


        /// <summary>
        /// Returns the value to be written, or throws ExportException naming the table, row and
        /// column when it is null or an empty string. When hexFormat is set it returns text in
        /// place of the value, sized to the unsigned type.
        /// </summary>
        private object _CheckNotNull(object valueObject, bool hexFormat, string tableName, object rowIndexOrOptionName, string columnName)
        {
            // The row must be an int of 0 or more or a non-empty string (an option name); anything
            // else is rejected with ArgumentException before the value is looked at.
            if (rowIndexOrOptionName.GetType() != typeof(int) && rowIndexOrOptionName.GetType() != typeof(string) ||
                ((rowIndexOrOptionName.GetType() == typeof(string) && (string)rowIndexOrOptionName == string.Empty) || 
                 (rowIndexOrOptionName.GetType() == typeof(int) && (int)rowIndexOrOptionName < 0)))
            {
                throw new ArgumentException("Invalid parameter value '<PARAMETERNAME>' in function '<FUNCTIONNAME>'!".
                    Replace("<PARAMETERNAME>", "rowIndexOrOptionName").
                    Replace("<FUNCTIONNAME>", "_CheckNotNull"));
            }


            // Every non-string non-null value counts as present, including 0 and false; only null
            // and "" are missing.
            if (valueObject != null && 
                (valueObject.GetType() != typeof(string) || (valueObject.GetType() == typeof(string) && (string)valueObject != string.Empty)))
            {
                string stringValue;
                // Width follows the boxed type, so leading zeros are kept. For example, ushort
                // 2016 gives "0x07E0" and byte 5 gives "0x05". The test is on the exact runtime
                // type, so an int, or a nullable of another type, throws.
                if (hexFormat)
                {
                    if (valueObject.GetType() == typeof(byte))
                    {
                        string formatFunction = "0x" + ((byte)valueObject).ToString("X2");
                        stringValue = formatFunction;
                    }
                    else if (valueObject.GetType() == typeof(ushort))
                    {
                        string formatFunction = "0x" + ((ushort)valueObject).ToString("X4");
                        stringValue = formatFunction;
                    }
                    else if (valueObject.GetType() == typeof(uint))
                    {
                        string formatFunction = "0x" + ((uint)valueObject).ToString("X8");
                        stringValue = formatFunction;
                    }
                    else if (valueObject.GetType() == typeof(ulong))
                    {
                        string formatFunction = "0x" + ((ulong)valueObject).ToString("X16");
                        stringValue = formatFunction;
                    }
                    else
                        throw new ArgumentException("Unexpected case in function '<NAME>'!".
                            Replace("<NAME>", "_CheckNotNull"));
                    return stringValue;
                }
                else
                    return valueObject;
            }
            else
            {
                // Builds the message shown to the user for the missing value.
                string outputString =
                    "No valid value in table '<TABLENAME>',\r\n    row <ROWINDEX>, column '<COLUMNNAME>'!";
                outputString = outputString.Replace("<TABLENAME>", tableName);
                // Int rows are zero-based inside the code but shown one-based: index 0 prints as
                // row 1. Option rows print the quoted option name.
                if (rowIndexOrOptionName.GetType() == typeof(int))
                    outputString = outputString.Replace("<ROWINDEX>", ((int)rowIndexOrOptionName + 1).ToString());
                else
                    outputString = outputString.Replace("<ROWINDEX>", "'" + (string)rowIndexOrOptionName + "'");
                outputString = outputString.Replace("<COLUMNNAME>", columnName);
                throw new ExportException(outputString);
            }
        }


        /// <summary>
        /// Writes the whole document as a Lua script, in this order: header, notes, options,
        /// requests, composites, gauges and bindings. PIDOptionList and the four data lists are
        /// enumerated without null checks, and _isJ1939 must have a value, so only a full
        /// configuration can be exported. The first missing required value throws ExportException
        /// and leaves the target file as it was.
        /// </summary>
        public void DashboardConfiguratorFileExport(
            string ffn,
            Encoding fileEncoding, 
            string productName, string productVersion,
            out string ffnTemp)
        {
            // Temp file in the same folder with the extension swapped. For example,
            // "C:\d\dash.lua" gives "C:\d\dash.temp". Because ffnTemp is an out parameter, the
            // caller still holds this path if an exception escapes later.
            ffnTemp = Path.Combine(Path.GetDirectoryName(ffn), Path.GetFileNameWithoutExtension(ffn)) + ".temp";
            // Overwrites any earlier temp file (append is false) and writes in the caller's
            // encoding.
            using (StreamWriter sw = new StreamWriter(ffnTemp, false, fileEncoding))
            {
                string outputString = null;
                sw.WriteLine(
                    string.Format(
                    "-- Dashboard Configurator Script -----------------------------------------------" + "\r\n" + 
                    "\r\n" +
                    "-- {0} - Version: {1}" + "\r\n" + "-- DateTime: {2}",
                        productName, productVersion, DateTime.Now.ToString("yyyy/MM/dd - HH:mm:ss:fff")));
                sw.WriteLine();


                outputString = _GetAnyNotesString(Notes);
                if (outputString != string.Empty) sw.WriteLine(outputString);


                // extractTableName and extractRowIndex track the current table and zero-based row,
                // so every ExportException can say where the missing value is. Each section resets
                // both.
                string extractTableName = "Options";
                int extractRowIndex = -1; 
                sw.WriteLine("-- PIDs Options: ---------------------------------------------------------------" + "\r\n");

                // v1.4.0 - options for J1939 and standard protocol------------
                string pidOptions = string.Empty;
                string notesOptions = string.Empty;
                bool pidOptionsAreJ1939 = false;

                // Each option adds its text to pidOptions and its notes to notesOptions; the
                // protocol of the final call is taken from the flag set by the last option
                // handled.
                foreach (PID_Option pidOption in PIDOptionList)
                {
                    extractRowIndex++;

                    // A missing option value is reported by option name before any type-specific
                    // conversion.
                    if (pidOption.Value == null)
                    {
                        string outputString2 = "No valid value in table '<TABLENAME>',\r\n    row <ROWINDEX>, column '<COLUMNNAME>'!";
                        outputString2 = outputString2.Replace("<TABLENAME>", extractTableName);
                        outputString2 = outputString2.Replace("<ROWINDEX>", "'" + pidOption.Name + "'");
                        outputString2 = outputString2.Replace("<COLUMNNAME>", "Value");
                        throw new ExportException(outputString2);
                    }

                    // The UDS delay option is written as a bare value with no separator, forming
                    // the single argument of pid.pidSetDelay.
                    if (pidOption.Name == "Request Delay")
                    {
                        pidOptions += _CheckNotNull(pidOption.Value, false,
                            extractTableName, pidOption.Name, "Value").ToString();
                        notesOptions += _GetAnyString(pidOption.Notes) + " | ";
                        pidOptionsAreJ1939 = false;
                    }
                    else if (pidOption.Name == "ElroLin Address")
                    {
                        // The ElroLin Address value is unboxed straight to byte, so the stored
                        // option value must be a boxed byte. A value of any other type throws
                        // InvalidCastException.
                        pidOptions += "0x" + ((byte)_CheckNotNull(pidOption.Value, false,
                            extractTableName, pidOption.Name, "Value")).ToString("X2") + ", ";
                        notesOptions += _GetAnyString(pidOption.Notes) + " | ";
                        pidOptionsAreJ1939 = true;
                    }
                    else if (pidOption.Name == "ElroLin Name")
                    {
                        // Likewise, the ElroLin Name value must be a boxed ulong.
                        ulong iUInt64 = (ulong)_CheckNotNull(pidOption.Value, false,
                            extractTableName, pidOption.Name, "Value");

                        // The 64-bit value is printed as 16 hex digits and every pair becomes a
                        // \xHH escape, giving an 8-byte Lua string. For example,
                        // 0x0102030405060708 gives '\x01\x02\x03\x04\x05\x06\x07\x08'.
                        string iHex = iUInt64.ToString("X16");
                        string convertedHex = string.Empty;
                        for (int i = 0; i < iHex.Length; i = i + 2)
                            convertedHex += @"\x" + iHex.Substring(i, 2);
                        pidOptions += "'" + convertedHex + "', ";
                        notesOptions += _GetAnyString(pidOption.Notes) + " | ";
                        pidOptionsAreJ1939 = true;
                    }
                    else
                        throw new ExportException("PIDs option '<NAME>' not provided!".Replace("<NAME>", pidOption.Name));
                }
                // Removes every trailing separator, not just one. For example, notes "a" then ""
                // build "a |  | ", which trims to "a | " and then to "a"; a leading empty note
                // still leaves " | b".
                while (notesOptions.Length >= " | ".Length && notesOptions.Substring(notesOptions.Length - " | ".Length) == " | ")
                    notesOptions = notesOptions.Substring(0, notesOptions.Length - " | ".Length);
                outputString = _GetAnyNotesString(notesOptions);
                if (outputString != string.Empty) sw.Write(outputString);
                if (pidOptionsAreJ1939)
                {
                    // J1939 arguments each end with ", ", so the last separator is cut before the
                    // call is closed. For example, "0x80, '\x..', " becomes "0x80, '\x..'".
                    pidOptions = pidOptions.Substring(0, pidOptions.Length - ", ".Length);
                    outputString = string.Format("{0}({1})", "j1939.setAddressAndName", pidOptions);
                }
                else
                    outputString = string.Format("{0}({1})", "pid.pidSetDelay", pidOptions);
                sw.WriteLine(outputString);
                sw.WriteLine();
                // -----------------------------------------------------------


                extractTableName = "PID Requests (1)";
                extractRowIndex = -1;


                // The header is labelled with the protocol; _isJ1939 has to be non-null here.
                sw.WriteLine(("-- PIDs Requests <PROTOCOL> --------------------------------------------------------" + "\r\n").Replace("<PROTOCOL>",
                    _isJ1939.Value ? "J1939:" : "UDS:  "));

                if (_isJ1939.Value)
                {
                    // The dynamic list is enumerated with a typed loop variable, so each item must
                    // be a PID_RequestJ1939.
                    foreach (PID_RequestJ1939 pidRequestJ1939 in PIDRequestXxxList)
                    {
                        extractRowIndex++;
                        _CheckNotNull(pidRequestJ1939.Source, false, extractTableName, extractRowIndex, "Source");
                        // A constant row becomes a plain assignment, Key = Scale; a missing Scale
                        // is reported as "Scale or Constant".
                        if (pidRequestJ1939.Source == "Constant")
                        {
                            outputString = _GetAnyNotesString(pidRequestJ1939.Notes) + string.Format(
                                "{0} = {1}",
                                pidRequestJ1939.Key, _CheckNotNull(pidRequestJ1939.Scale, false, extractTableName, extractRowIndex, "Scale or Constant"));
                            sw.WriteLine(outputString);
                            continue;
                        }

                        // A J1939 request becomes a Lua table. PGN, remote address and mask are
                        // hex, start and length are plain, optional fields write nil, and IsActive
                        // is written as 0 or 1.
                        outputString = _GetAnyNotesString(pidRequestJ1939.Notes) + string.Format(
                            "{0} = {{\r\n" +
                            "\t\t{1} = {2},\r\n" +
                            "\t\t{3} = {4},\r\n" +
                            "\t\t{5} = {6},\r\n" +
                            "\t\t{7} = {8},\r\n" +
                            "\t\t{9} = {10},\r\n" +
                            "\t\t{11} = {12},\r\n" +
                            "\t\t{13} = {14},\r\n" +
                            "\t\t{15} = {16},\r\n" +
                            "\t\t{17} = {18}\r\n" +
                            "}}",
                            pidRequestJ1939.Key,
                            "PGN", _CheckNotNull(pidRequestJ1939.PGN, true, extractTableName, extractRowIndex, "PGN"),
                            "RAddr", _CheckNotNull(pidRequestJ1939.RAddr, true, extractTableName, extractRowIndex, "Remote Address"),
                            "Start", _CheckNotNull(pidRequestJ1939.Start, false, extractTableName, extractRowIndex, "Start"),
                            "Length", _CheckNotNull(pidRequestJ1939.Length, false, extractTableName, extractRowIndex, "Length"),
                            "Mask", _CheckNotNull(pidRequestJ1939.Mask, true, extractTableName, extractRowIndex, "Mask"),
                            "ValidityTime", _ReturnNilIfNull(pidRequestJ1939.ValidityTime),
                            "Offset", _ReturnNilIfNull(pidRequestJ1939.Offset),
                            "Scale", _ReturnNilIfNull(pidRequestJ1939.Scale),
                            "IsActive", _GetNullableBooleanValue(pidRequestJ1939.IsActive));
                        sw.WriteLine(outputString);
                    }
                }
                else
                {
                    // Each item must be a PID_RequestUDS, matching the branch chosen by _isJ1939.
                    foreach (PID_RequestUDS pidRequestUDS in PIDRequestXxxList)
                    {
                        extractRowIndex++;
                        _CheckNotNull(pidRequestUDS.Source, false, extractTableName, extractRowIndex, "Source");
                        // These four sources are local sensors and are written only as a SensorID
                        // table, with no bus fields.
                        if (pidRequestUDS.Source == "Temp" || pidRequestUDS.Source == "Volt" || pidRequestUDS.Source == "EGTE" || pidRequestUDS.Source == "EGTI")
                        {
                            outputString = _GetAnyNotesString(pidRequestUDS.Notes) + string.Format(
                                "{0} = {{\t{1} = \"{2}\"\t}}",
                                pidRequestUDS.Key, "SensorID", pidRequestUDS.Source);
                            sw.WriteLine(outputString);
                            continue;
                        }
                        // As in the J1939 branch, a constant row writes its Scale directly as the
                        // value of Key.
                        if (pidRequestUDS.Source == "Constant")
                        {
                            outputString = _GetAnyNotesString(pidRequestUDS.Notes) + string.Format(
                                "{0} = {1}",
                                pidRequestUDS.Key, _CheckNotNull(pidRequestUDS.Scale, false, extractTableName, extractRowIndex, "Scale or Constant"));
                            sw.WriteLine(outputString);
                            continue;
                        }

                        // v1.3.1 to adapt number of bytes according to endianness
                        int iMinus = 1;
                        string bigEndianComment = " --[[ Big Endian ]]";
                        // The sign of Length carries the byte order: Length 1 stays positive and
                        // is tagged No Endian, little endian makes Length negative, and anything
                        // else is big endian. For example, Length 2 with LittleEndian gives
                        // "Length = -2, --[[ Little Endian ]]".
                        if ((pidRequestUDS.Length != null) && (pidRequestUDS.Length == 1)) 
                        {
                            iMinus = 1; // one byte
                            bigEndianComment = " --[[ No Endian ]]";
                        }
                        else
                        if ((pidRequestUDS.LittleEndian != null) && (bool)pidRequestUDS.LittleEndian)
                        {
                            iMinus = -1;
                            bigEndianComment = " --[[ Little Endian ]]";
                        }

                        // IDs, SID and DID are written in hex. A null Length makes Length * iMinus
                        // null, which _CheckNotNull reports as a missing "Length".
                        outputString = _GetAnyNotesString(pidRequestUDS.Notes) + string.Format(
                            "{0} = {{\r\n" +
                            "\t\t{1} = {2},\r\n" +
                            "\t\t{3} = {4},\r\n" +
                            "\t\t{5} = {6},\r\n" +
                            "\t\t{7} = {8},\r\n" +
                            "\t\t{9} = {10},\r\n" +
                            "\t\t{11} = {12},{13}\r\n" +
                            "\t\t{14} = {15},\r\n" +
                            "\t\t{16} = {17}\r\n" +
                            "}}",
                            pidRequestUDS.Key,
                            "RemoteID", _CheckNotNull(pidRequestUDS.RemoteID, true, extractTableName, extractRowIndex, "Remote ID"),
                            "LocalID", _CheckNotNull(pidRequestUDS.LocalID, true, extractTableName, extractRowIndex, "Local ID"),
                            "SID", _CheckNotNull(pidRequestUDS.SID, true, extractTableName, extractRowIndex, "SID"),
                            "DID", _CheckNotNull(pidRequestUDS.DID, true, extractTableName, extractRowIndex, "DID"),
                            "Start", _CheckNotNull(pidRequestUDS.Start, false, extractTableName, extractRowIndex, "Start"),
                            "Length", _CheckNotNull(pidRequestUDS.Length * iMinus, false, extractTableName, extractRowIndex, "Length"),
                            bigEndianComment,
                            "Offset", _ReturnNilIfNull(pidRequestUDS.Offset),
                            "Scale", _ReturnNilIfNull(pidRequestUDS.Scale));
                        sw.WriteLine(outputString);
                    }
                }
                // -----------------------------------------------------------
                

                sw.WriteLine();
                // Each composite starts from its first key with pid.pidBegin, then applies up to
                // two operations in place.
                sw.WriteLine("-- Composite PIDs: -------------------------------------------------------------" + "\r\n");
                extractTableName = "Composite PIDs (2)";
                extractRowIndex = -1;
                foreach (PID_Composite pidComposite in PIDCompositesList)
                {
                    extractRowIndex++;
                    outputString = _GetAnyNotesString(pidComposite.Notes) + string.Format(
                        "{0} = {1}({2})",
                        pidComposite.Key, "pid.pidBegin", _CheckNotNull(pidComposite.PRKey1, false, extractTableName, extractRowIndex, "First Field"));
                    // The second operation is only looked at when the first is recognised. For
                    // example, Key C, keys A, B, K and operators "+" and "*" give C =
                    // pid.pidBegin(A), then pid.pidAdd(C, B), then pid.pidMul(C, K).
                    string pidOperation = _GetCompositePIDConcatenationFunctionName(pidComposite.Operation1);
                    if (pidOperation != null)
                    {
                        outputString += "\r\n" + string.Format(
                            "{0}({1}, {2})",
                            pidOperation, pidComposite.Key, _CheckNotNull(pidComposite.PRKey2, false, extractTableName, extractRowIndex, "Second Field"));

                        // An unrecognised or empty second operator ends the chain after two
                        // operands, and the third key is then not checked.
                        pidOperation = _GetCompositePIDConcatenationFunctionName(pidComposite.Operation2);
                        if (pidOperation != null)
                        {
                            outputString += "\r\n" + string.Format(
                                "{0}({1}, {2})",
                                pidOperation, pidComposite.Key, _CheckNotNull(pidComposite.PRKey3, false, extractTableName, extractRowIndex, "Third Field"));
                        }
                    }
                    sw.WriteLine(outputString);
                }

                sw.WriteLine();
                sw.WriteLine("-- Gauges (gauge configurations): ----------------------------------------------" + "\r\n");
                extractTableName = "Gauges (3)";
                extractRowIndex = -1;
                // Each gauge becomes a Lua table: text fields are quoted, flags are written as 0
                // or 1, and optional numbers write nil.
                foreach (PID_Gauge pidGauge in PIDGaugeList)
                {
                    extractRowIndex++;
                    // The zone color IDs are not passed through _CheckNotNull; string.Format
                    // writes a null one as empty text between the quotes.
                    outputString = _GetAnyNotesString(pidGauge.Notes) + string.Format(
                        "{0} = {{\r\n" +
                        "\t\t{1} = \"{2}\",\r\n" +
                        "\t\t{3} = \"{4}\",\r\n" +
                        "\t\t{5} = {6},\r\n" +
                        "\t\t{7} = {8},\r\n" +
                        "\t\t{9} = {10},\r\n" +
                        "\t\t{11} = {12},\r\n" +
                        "\t\t{13} = \"{14}\",\r\n" +
                        "\t\t{15} = \"{16}\",\r\n" +
                        "\t\t{17} = \"{18}\",\r\n" +
                        "\t\t{19} = {20},\r\n" +
                        "\t\t{21} = {22},\r\n" +
                        "\t\t{23} = {24},\r\n" +
                        "\t\t{25} = {26},\r\n" +
                        "\t\t{27} = {28},\r\n" +
                        "\t\t{29} = {30},\r\n" +
                        "\t\t{31} = {32}\r\n" +
                        "}}",
                        pidGauge.Key,
                        "Desc", _CheckNotNull(pidGauge.Desc, false, extractTableName, extractRowIndex, "Description"),
                        "Units", _CheckNotNull(pidGauge.Units, false, extractTableName, extractRowIndex, "Measurement Unit"),
                        "DigitVal", _GetNullableBooleanValue(pidGauge.DigitVal),
                        "ValMin", _CheckNotNull(pidGauge.ValMin, false, extractTableName, extractRowIndex, "Min. Value"),
                        "ValMax", _CheckNotNull(pidGauge.ValMax, false, extractTableName, extractRowIndex, "Max. Value"),
                        "DecNumb", _CheckNotNull(pidGauge.DecNumb, false, extractTableName, extractRowIndex, "Decimal Places"),
                        "ZoneAColorID", pidGauge.ZoneAColorID,
                        "ZoneBColorID", pidGauge.ZoneBColorID,
                        "ZoneCColorID", pidGauge.ZoneCColorID,
                        "ZoneBstart", _ReturnNilIfNull(pidGauge.ZoneBstart),
                        "ZoneCstart", _ReturnNilIfNull(pidGauge.ZoneCstart),
                        "AlarmMin", _ReturnNilIfNull(pidGauge.AlarmMin),
                        "AlarmMinOn", _GetNullableBooleanValue(pidGauge.AlarmMinOn),
                        "AlarmMax", _ReturnNilIfNull(pidGauge.AlarmMax),
                        "AlarmMaxOn", _GetNullableBooleanValue(pidGauge.AlarmMaxOn),
                        "Weight", _ReturnNilIfNull(pidGauge.Weight));
                    sw.WriteLine(outputString);
                }

                sw.WriteLine();
                sw.WriteLine("-- Dashboard (binding Composite PIDs to Gauges): -------------------------------" + "\r\n");
                // Each binding ends with ",\r\n". The last one is trimmed after the loop so the
                // argument list has no trailing comma; with no binding there is none to trim.
                outputString = "pid.request(\r\n";
                extractTableName = "Dashboard (4)";
                extractRowIndex = -1;
                // Each binding links a gauge key to a gauge configuration and a composite PID key,
                // and both keys are required.
                foreach (PID_PIDGaugeAssociation pidDashboardRequest in PIDDashboardRequestList)
                {
                    extractRowIndex++;
                    outputString += _GetAnyNotesString(pidDashboardRequest.Notes) + string.Format(
                        "\t{{{0} = {1}, {2} = {3}, {4} = {5}}},\r\n",
                        "GaugeID", pidDashboardRequest.Key, 
                        "gConf", _CheckNotNull(pidDashboardRequest.GaugeConfigurationKey, false, extractTableName, extractRowIndex, "Gauge Configuration Key"), 
                        "pConf", _CheckNotNull(pidDashboardRequest.PIDCompositeKey, false, extractTableName, extractRowIndex, "Composite PID Key"));
                }
                // The count check avoids cutting into "pid.request(\r\n" when there are no
                // bindings.
                if (PIDDashboardRequestList.Count > 0)
                    outputString = outputString.Substring(0, outputString.Length - (",\r\n".Length));
                // Closes the argument list on its own line.
                outputString += "\r\n)";
                sw.WriteLine(outputString);

                sw.WriteLine();
                sw.WriteLine("-- DateTime: {0}" + "\r\n" + 
                    "\r\n" +
                    "-- End of file -----------------------------------------------------------------", DateTime.Now.ToString("yyyy/MM/dd - HH:mm:ss:fff"));
            }

            // The target is replaced only after the temp file is complete and closed. File.Delete
            // does not fail when the target does not exist yet.
            File.Delete(ffn);
            File.Move(ffnTemp, ffn);

            // Cleared only on success, so a non-null ffnTemp after a call means a temp file may be
            // left behind.
            ffnTemp = null;
        }


        /// <summary>
        /// Deserializes a document and then rebuilds the lists that are never stored in JSON, based
        /// on the derived document kind. For a library or full configuration, IsJ1939 is non-null
        /// here because a request list was present and the JSON constructor set it from that. An
        /// inconsistent file makes DocumentType throw.
        /// </summary>
        public static PID_DashboardConfigurator Open(
            string fullFileName,
            Encoding fileEncoding,
            out bool deserializationException)
        {
            #region Body

            deserializationException = false;

            // The returned object is used below without a null check, so this call must return a
            // document.
            PID_DashboardConfigurator myDashboardConfigurator = (PID_DashboardConfigurator)
                SerializationTools.DeserializeClass(fullFileName, typeof(PID_DashboardConfigurator), out deserializationException);


            // Only a project's association list restores the gauge and composite keys while it is
            // read; a library restores its own.
            if (myDashboardConfigurator.DocumentType == DashboardDocumentTypeEnum.GaugeLibrary)
            {
                // A gauge library needs colors for editing and refreshes its gauge keys itself.
                myDashboardConfigurator._colorList = new PID_ColorList();
                myDashboardConfigurator._pidGaugeList.UpdateKeys();
            }
            else
            if (myDashboardConfigurator.DocumentType == DashboardDocumentTypeEnum.PIDsLibrary)
            {
                // Source and operation lists depend on the protocol taken from the file; a PIDs
                // library refreshes its composite keys itself.
                myDashboardConfigurator._sensorIDList = new PID_SourceList((bool)myDashboardConfigurator.IsJ1939);
                myDashboardConfigurator._pidOperationList = new PID_OperationList();
                myDashboardConfigurator._pidCompositesList.UpdateKeys();
            }
            else
            if (myDashboardConfigurator.DocumentType == DashboardDocumentTypeEnum.DashboardConfigurator)
            {
                // A full configuration gets all three rebuilt lists; its keys were already
                // refreshed by the JSON constructor.
                myDashboardConfigurator._sensorIDList = new PID_SourceList((bool)myDashboardConfigurator.IsJ1939);
                myDashboardConfigurator._pidOperationList = new PID_OperationList();
                myDashboardConfigurator._colorList = new PID_ColorList();
                // GaugeList & Associations have already been read.
            }

            return myDashboardConfigurator;
            #endregion // Body
        }


        /// <summary>
        /// The new and modified flags are reset only after the serialize call succeeds. The outcome
        /// is reported through serializationException.
        /// </summary>
        public void Save(
            string fullFileName,
            Encoding fileEncoding,
            out bool serializationException)
        {
            #region Body

            serializationException = false;

            // Serializes the whole object, including DocumentType, through the shared helper; the
            // result is known only through the out flag.
            SerializationTools.SerializeClass(this, typeof(PID_DashboardConfigurator),
                fullFileName, out serializationException);


            if (!serializationException)
            {
                _isNew = false;
                _modified = false;
            }

            #endregion // Body
        }
        #endregion // Public Methods
        #region Public Constructors


        /// <summary>
        /// Parameterless constructor that leaves every list null and the document new-flag false.
        /// </summary>
        public PID_DashboardConfigurator()
        {
        }

        // NEW constructor!
        public PID_DashboardConfigurator(
            PID_DashboardConfigurator.DashboardDocumentTypeEnum objectTypeEnum,
            bool? isJ1939)
        {
            // Both kinds with requests need isJ1939 to have a value; .Value throws
            // InvalidOperationException on null.
            if (objectTypeEnum == DashboardDocumentTypeEnum.PIDsLibrary ||
                objectTypeEnum == DashboardDocumentTypeEnum.DashboardConfigurator)
            {
                _isJ1939 = isJ1939;
                // Exactly one request list is created, matching the protocol, and sources are
                // built for the same protocol.
                if (isJ1939.Value)
                {
                    _sensorIDList = new PID_SourceList(true);
                    PIDRequestUDSList = null;
                    PIDRequestJ1939List = new PID_RequestJ1939List();
                }
                else
                {
                    _sensorIDList = new PID_SourceList(false);
                    PIDRequestUDSList = new PID_RequestUDSList();
                    PIDRequestJ1939List = null;
                }

                _pidOperationList = new PID_OperationList();
                // Composites are built from the request keys, so the request list must exist
                // first.
                _pidCompositesList = new PID_CompositeList(PIDRequestXxxList.Keys);
            }
            else
            {
                _isJ1939 = null;
                _sensorIDList = null;
                PIDRequestUDSList = null;
                PIDRequestJ1939List = null;
                _pidOperationList = null;
                _pidCompositesList = null;
            }

            // Colors and gauges exist only for kinds that hold gauges; a PIDs library keeps both
            // null.
            if (objectTypeEnum == DashboardDocumentTypeEnum.GaugeLibrary ||
                objectTypeEnum == DashboardDocumentTypeEnum.DashboardConfigurator)
            {
                _colorList = new PID_ColorList();
                _pidGaugeList = new PID_GaugeList();
            }
            else
            {
                _colorList = null;
                _pidGaugeList = null;
            }

            if (objectTypeEnum == DashboardDocumentTypeEnum.DashboardConfigurator)
            {
                // Bindings take the gauge and composite keys, so this step has to run after both
                // lists above. Options start from the protocol defaults.
                _pidDashboardRequestList = new PID_PIDGaugeAssociationList(_pidGaugeList.Keys, _pidCompositesList.Keys);
                _pidOptionList = new PID_OptionList();
                _pidOptionList.InitializeList((bool)isJ1939);
            }
            else
            {
                _pidDashboardRequestList = null;
                _pidOptionList = null;
            }

            // Marks a document that has never been saved.
            _isNew = true;
            _modified = false;
        }


        // JSON constructor!
        [JsonConstructor]
        public PID_DashboardConfigurator(
            uint version,
            PID_RequestUDSList pidRequestList,
            PID_RequestUDSList pidRequestUDSList,
            PID_RequestJ1939List pidRequestJ1939List,
            PID_CompositeList pidCompositesList,
            PID_GaugeList pidGaugeList,
            PID_PIDGaugeAssociationList pidDashboardRequestList,
            string notes,
            PID_OptionList pidOptionList)
        {
            // The serializer matches these parameters to the properties by name, so pidRequestList
            // receives the old "PIDRequestList" key.
            _version = version;
            // The old list is assigned first so the PIDRequestUDSList setter can move it over when
            // the new key is missing.
            PIDRequestList = pidRequestList;
            PIDRequestUDSList = pidRequestUDSList;
            PIDRequestJ1939List = pidRequestJ1939List;
            // The protocol comes from whichever request list arrived, with UDS checked first.
            // Neither gives null, as in a gauge library.
            if (PIDRequestUDSList != null) _isJ1939 = false; else
            if (PIDRequestJ1939List != null) _isJ1939 = true; else
                _isJ1939 = null;
            _pidCompositesList = pidCompositesList;
            _pidGaugeList = pidGaugeList;
            _pidDashboardRequestList = pidDashboardRequestList;

            // V1.3.0
            if (Globals.RefPIDPIDGaugeAssociationList != null)
            {
                // When the shared association list is set, its keys are refreshed after the gauge
                // and composite lists have been assigned.
                Globals.RefPIDPIDGaugeAssociationList.UpdateKeys();
            }
            _notes = notes;


            // Options are rebuilt from protocol defaults, and any stored options are then passed
            // to SetOption by name, value and notes, so older files without some options still get
            // the defaults.
            if (_isJ1939.HasValue)
            {
                _pidOptionList = new PID_OptionList();
                _pidOptionList.InitializeList((bool)_isJ1939);
            }

            //Version 1.3.3
            if (pidOptionList != null)
                foreach (Option option in pidOptionList)
                    _pidOptionList.SetOption(option.Name, (JsonElement?)option.Value, option.Notes);

            _isNew = false;
            _modified = false;
        }
        #endregion // Public Constructors

    }
}
