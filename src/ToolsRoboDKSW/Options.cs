/*
 * Holds the settings for one transfer, chosen by a transfer type, and keeps them in an INI file in
 * the user's roaming application data folder. A new instance starts from the field defaults, with
 * CreatePoints set by the type. INI_LoadSettings then overlays stored values, each key falling
 * back to the current field when it is absent or empty, and can rescale Scale to millimetres from
 * a unit name. INI_SaveSettings writes the values back through the same typed helpers over the
 * Win32 profile-string functions. Type, AdditionalInputs, CreatePoints and CheckCollisions are
 * copied between instances but never stored in the file.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace ToolsRoboDKSW {
    public class Options
    {
        /// <summary>
        /// Starts as UNSET; the type constructor replaces it.
        /// </summary>
        public CompType Type = CompType.UNSET;
        public long AdditionalInputs = 0; // Additional inputs to select: Ex: If the selection can include a reference or an object being selected
        public int RDK_COM = -1;
        public string RDK_ARGS = "";
        public bool RDK_SWDefaults = true;
        public string NameObject = "";
        public bool ObjectOverride = true;
        public string ExportFormat = "Default";
        public bool MapTopAsZ = true;

        public string NameRDK = "";
        public string NameRobot = "";
        public string NameRef = "";
        public string NameTool = "";
        public string NameProgram = "";

        public double Scale = 1.0; // Size multiplier of imported object
        public bool CurveZigZag = false;
        public bool InvertNormals = false;
        public bool CreatePoints = false;
        public bool CheckCollisions = false;
        /// <summary>
        /// Kept in the INI as the enum's integer value, so reordering StatusUpdate changes what
        /// stored numbers mean.
        /// </summary>
        public StatusUpdate UpdateLevel = StatusUpdate.UPDATE_SIMULATE;
        public double ToleranceMM = 0.25; // Selection Tolerance in mm
        public double NormalCalcToleranceMM = 0.1; // Normal calculation tolerance
        /// <summary>
        /// An integer code of ObjectCurvesView rather than the enum itself, read and written as a
        /// plain int.
        /// </summary>
        public int ShowObjectCurves = (int)ObjectCurvesView.FirstCurve;


        public Options(CompType type)
        {
            Type = type;
            // Only these two types set CreatePoints; for any other type it keeps its default of
            // false.
            if (Type == CompType.TO_RDK)
            {
                CreatePoints = true;
            }
            else if (Type == CompType.FROM_CURVE)
            {
                CreatePoints = false;
            }
        }

        /// <summary>
        /// Field initializers run first, then CopyFrom overwrites each public setting, so the new
        /// instance holds its own values; strings are shared, which is harmless since they are
        /// immutable.
        /// </summary>
        public Options(Options other)
        {
            CopyFrom(other);
        }

        public void CopyFrom(Options from)
        {
            Type = from.Type;
            AdditionalInputs = from.AdditionalInputs;
            RDK_COM = from.RDK_COM;
            RDK_ARGS = from.RDK_ARGS;
            RDK_SWDefaults = from.RDK_SWDefaults;
            NameObject = from.NameObject;
            NameRDK = from.NameRDK;
            NameRobot = from.NameRobot;
            NameRef = from.NameRef;
            NameTool = from.NameTool;
            NameProgram = from.NameProgram;
            CurveZigZag = from.CurveZigZag;
            InvertNormals = from.InvertNormals;
            Scale = from.Scale;
            CreatePoints = from.CreatePoints;
            CheckCollisions = from.CheckCollisions;
            UpdateLevel = from.UpdateLevel;
            ToleranceMM = from.ToleranceMM;
            NormalCalcToleranceMM = from.NormalCalcToleranceMM;
            ObjectOverride = from.ObjectOverride;
            ExportFormat = from.ExportFormat;
            MapTopAsZ = from.MapTopAsZ;
            ShowObjectCurves = from.ShowObjectCurves;
        }

        #region ini get/set functions

        /// <summary>
        /// Section under which every key of this class is read and written.
        /// </summary>
        const string ini_section = "Plugin-SolidWorks";
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section,
        string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section,
        string key, string def, StringBuilder retVal,
        int size, string filePath);

        /// <summary>
        /// Per-user file in the roaming application data folder; every instance computes the same
        /// path.
        /// </summary>
        string ini_path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AltaVo\\Plugin-SolidWorks.ini");

        void WriteValueString(string Key, string Value)
        {
            WritePrivateProfileString(ini_section, Key, Value, ini_path);
        }

        string ReadValue(string Key)
        {
            // A 255-character buffer, so longer stored values are cut to fit; an absent key yields
            // the empty default.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(ini_section, Key, "", temp, 255, ini_path);
            return temp.ToString();
        }

        string ReadValueString(string key, string value_default)
        {
            string ret = ReadValue(key);
            // An empty stored value counts as missing and yields the default, so a string saved as
            // empty reads back as whatever the field already held.
            if (ret.Length <= 0) return value_default;
            return ret;
        }

        bool ReadValueBool(string key, bool value_default)
        {
            string ret = ReadValue(key);
            if (ret.Length <= 0) return value_default;
            // Only the exact lowercase text "true" maps to true; any other non-empty text,
            // including "True", maps to false.
            return ret == "true";
        }

        void WriteValueBool(string key, bool value)
        {
            WriteValueString(key, value ? "true" : "false");
        }

        int ReadValueInt(string key, int value_default)
        {
            string ret = ReadValue(key);
            if (ret.Length <= 0) return value_default;
            // int.Parse throws FormatException if the stored text is not a whole number, which
            // stops INI_LoadSettings partway with the earlier fields already updated.
            return int.Parse(ret);
        }
        void WriteValueInt(string key, int value)
        {
            WriteValueString(key, value.ToString());
        }

        double ReadValueDouble(string key, double value_default)
        {
            string ret = ReadValue(key);
            if (ret.Length <= 0) return value_default;
            // Parsed with the current culture, which is also the culture WriteValueDouble formats
            // with through ToString.
            return double.Parse(ret);
        }

        void WriteValueDouble(string key, double value)
        {
            WriteValueString(key, value.ToString());
        }

        #endregion

        public bool INI_LoadSettings(string scale_units_2_mm ="", string  name_alternative = null)
        {
            // A missing file leaves every field as it was and returns false; past this point the
            // result is true unless a parse throws.
            if (!File.Exists(ini_path)) return false;
            ToleranceMM = ReadValueDouble("ToleranceMM", ToleranceMM);
            NormalCalcToleranceMM = ReadValueDouble("NormalCalcToleranceMM", NormalCalcToleranceMM);
            RDK_COM = ReadValueInt("RDK_COM", RDK_COM);
            RDK_ARGS = ReadValueString("RDK_ARGS", RDK_ARGS);
            RDK_SWDefaults = ReadValueBool("RDK_SWDefaults", RDK_SWDefaults);
            NameObject = ReadValueString("NameObject", NameObject);
            NameRDK = ReadValueString("NameRDK", NameRDK);
            NameRobot = ReadValueString("NameRobot", NameRobot);
            NameRef = ReadValueString("NameRef", NameRef);
            NameTool = ReadValueString("NameTool", NameTool);
            NameProgram = ReadValueString("NameProgram", NameProgram);
            // The alternative is used only when neither the file nor the field supplied an object
            // name; an empty alternative becomes "SWPart", while a null alternative leaves the
            // name empty.
            if (NameObject.Length == 0 && name_alternative != null)
            {
                NameObject = name_alternative;
                if (NameObject.Length == 0) NameObject = "SWPart";
            }
            InvertNormals = ReadValueBool("InvertNormals", InvertNormals);
            CurveZigZag = ReadValueBool("CurveZigZag", CurveZigZag);
            Scale = ReadValueDouble("Scale", Scale);
            UpdateLevel = (StatusUpdate)ReadValueInt("UpdateLevel", (int)UpdateLevel);
            ObjectOverride = ReadValueBool("ObjectOverride", ObjectOverride);
            ExportFormat = ReadValueString("ExportFormat", ExportFormat);
            MapTopAsZ = ReadValueBool("MapTopAsZ", MapTopAsZ);
            ShowObjectCurves = ReadValueInt("ShowObjectCurves", ShowObjectCurves);


            // The unit name converts the loaded Scale to millimetres: a stored Scale of 1.0 with
            // "in" becomes 25.4, and with "m" becomes 1000. An unrecognised unit leaves Scale
            // unchanged and still returns true.
            if (scale_units_2_mm == "") return true;
            if (scale_units_2_mm == "mm") Scale *= 1;
            else if (scale_units_2_mm == "m") Scale *= 1000;
            else if (scale_units_2_mm == "µm") Scale *= 0.001;
            else if (scale_units_2_mm == "in") Scale *= 25.4;
            else if (scale_units_2_mm == "ft") Scale *= 304.8;
            else if (scale_units_2_mm == "cm") Scale *= 10;
            else if (scale_units_2_mm == "dm") Scale *= 100;
            else if (scale_units_2_mm == "mil") Scale *= 0.0254;
            return true;
        }

        public void INI_SaveSettings()
        {
            WriteValueDouble("ToleranceMM", ToleranceMM);
            WriteValueDouble("NormalCalcToleranceMM", NormalCalcToleranceMM);
            WriteValueInt("RDK_COM", RDK_COM);
            WriteValueString("RDK_ARGS", RDK_ARGS);
            WriteValueBool("RDK_SWDefaults", RDK_SWDefaults);
            WriteValueString("NameObject", NameObject);
            WriteValueString("NameRDK", NameRDK);
            WriteValueString("NameRobot", NameRobot);
            WriteValueString("NameRef", NameRef);
            WriteValueString("NameTool", NameTool);
            // Spaces in the program name become underscores only in the file; the field itself
            // keeps its spaces.
            WriteValueString("NameProgram", NameProgram.Replace(" ", "_"));
            WriteValueBool("InvertNormals", InvertNormals);
            WriteValueBool("CurveZigZag", CurveZigZag);
            WriteValueDouble("Scale", Scale);
            WriteValueInt("UpdateLevel", (int)UpdateLevel);
            WriteValueBool("ObjectOverride", ObjectOverride);
            WriteValueString("ExportFormat", ExportFormat);
            WriteValueBool("MapTopAsZ", MapTopAsZ);
            WriteValueInt("ShowObjectCurves", ShowObjectCurves);
        }
    }
}
