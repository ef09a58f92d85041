/*
 * Loads and saves the settings tree as a single XML file in AppConstants.CommonDataPathB, and
 * prepares the program's other data folders. LoadSettings starts from a default RDTSettings and
 * replaces it only when the file is read and deserialized. It reports the outcome through its ref
 * flag and writes the defaults to disk when no file exists yet. SaveSettings and that first-run
 * path both use WriteSettingsFile, so loading and saving share one file name and serializer type.
 * EnsureDataDirectories creates the remaining folders one by one, logging each failure and moving
 * on, then asks KmlExporter3 to write an empty document in CommonDataPathE.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace AliasEditor
{
    public class SettingsStore
    {
         
        /// <summary>
        /// Four outcomes. If the directory cannot be created, it returns defaults with success
        /// false. If the file is missing, it writes the defaults and success equals the write
        /// result. If the file reads and parses, it returns those settings with success true. If
        /// reading or parsing fails, it logs and returns defaults with success false.
        /// </summary>
        public RadioDiscoveryTool.RDTSettings LoadSettings(ref bool success)
        {
            RadioDiscoveryTool.RDTSettings settingToReturn = new RadioDiscoveryTool.RDTSettings();

            string RDTSettingsPath = Path.Combine(AppConstants.CommonDataPathB, StringTable.ReadString(45723));

            //Verify the RDT folder exists
            if (!Directory.Exists(AppConstants.CommonDataPathB))
            {
                try
                {
                    Directory.CreateDirectory(AppConstants.CommonDataPathB);
                }
                catch (Exception ex)
                {   
                    DailyFileLog.WriteLog(string.Format(StringTable.ReadString(45439), AppConstants.CommonDataPathB, ex.Message), Mode.Automatic);
                    success = false;
                    return settingToReturn;
                }
            }

            //Check if this is the first time this user is creating the settings XML file, if so, or file is missing create a new file  
            if (!File.Exists(RDTSettingsPath))
            {
                // First run or a deleted file: the defaults are saved so the next load finds a
                // file, and they are returned whether or not the write worked.
                if (WriteSettingsFile(RDTSettingsPath, settingToReturn))
                {
                    success = true;
                }
                else
                {
                    DailyFileLog.WriteLog(string.Format(StringTable.ReadString(49480), RDTSettingsPath), Mode.Automatic);
                    success = false;
                }
                return settingToReturn;
            }                       
                  
            //Attempt to open the users RDT settings XML file.
            try
            {
                // The whole file is read and passed through ReplaceEscapeCharacters before
                // parsing, so the serializer sees the substituted text, not the raw file.
                string text = ReplaceEscapeCharacters(File.ReadAllText(RDTSettingsPath));                

                XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(RadioDiscoveryTool.RDTSettings));   
               
                using (StringReader reader = new StringReader(text))
                {
                    // settingToReturn is reassigned only if Deserialize completes. On an
                    // exception, the defaults built at the top are returned.
                    settingToReturn = (RadioDiscoveryTool.RDTSettings)serializer.Deserialize(reader);
                    success = true;
                }
            }
            catch (Exception ex)
            {
                DailyFileLog.WriteLog(string.Format(StringTable.ReadString(49622), ex.Message), Mode.Automatic);
                success = false;
            }
                        
            return settingToReturn;
        }

        /// <summary>
        /// Applies two string-table substitutions in order. The second runs on the output of the
        /// first, so swapping them can change the result.
        /// </summary>
        private static string ReplaceEscapeCharacters(string input)
        {
            input = input.Replace(StringTable.ReadString(49830), StringTable.ReadString(49964));
            input = input.Replace(StringTable.ReadString(50043), StringTable.ReadString(50177));
            return input;
        }

        /// <summary>
        /// Writes to the same path LoadSettings reads. The write result is not passed back, so a
        /// failed save shows up only in the log.
        /// </summary>
        public void SaveSettings(RadioDiscoveryTool.RDTSettings settingsToWrite)
        {
            //Create a settings path for this user
            string RDTSettingsPath = Path.Combine(AppConstants.CommonDataPathB, StringTable.ReadString(45723));
            bool result = WriteSettingsFile(RDTSettingsPath, settingsToWrite);
        }

        /// <summary>
        /// FileMode.Create truncates any existing file before serialization starts. Any exception
        /// is logged and reported as false rather than thrown.
        /// </summary>
        public bool WriteSettingsFile(string filePath, RadioDiscoveryTool.RDTSettings settingsToWrite)
        {
            bool success = false;
            //Serialize object to a text file.
            try
            {
                XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(RadioDiscoveryTool.RDTSettings));

                using (FileStream stream = new FileStream(filePath, FileMode.Create))
                {
                    serializer.Serialize(stream, settingsToWrite);
                }

                success = true;
            }
            catch (Exception ex)
            {
                DailyFileLog.WriteLog(string.Format(StringTable.ReadString(50250), ex.Message), Mode.Automatic);
            }
            return success;
        }

        /// <summary>
        /// Each folder is checked and created separately, so a failure is logged without stopping
        /// the later folders.
        /// </summary>
        internal void EnsureDataDirectories()
        {   
            //Attempt to create the default KML directory              
            if (!Directory.Exists(AppConstants.CommonDataPathD))
            {
                try
                {
                    DirectoryInfo di = Directory.CreateDirectory(AppConstants.CommonDataPathD);
                }
                catch (Exception ex)
                {
                    DailyFileLog.WriteLog(string.Format(StringTable.ReadString(50420), AppConstants.CommonDataPathD, ex.Message), Mode.Enabled);
                }
            }

            if (!Directory.Exists(AppConstants.CommonDataPathE))
            {
                try
                {
                    DirectoryInfo di = Directory.CreateDirectory(AppConstants.CommonDataPathE);
                }
                catch (Exception ex)
                {
                    DailyFileLog.WriteLog(string.Format(StringTable.ReadString(50572), AppConstants.CommonDataPathE, ex.Message), Mode.Enabled);
                }
            }

            if (!Directory.Exists(AppConstants.CommonDataPathF))
            {
                try
                {
                    DirectoryInfo di = Directory.CreateDirectory(AppConstants.CommonDataPathF);
                }
                catch (Exception ex)
                {
                    DailyFileLog.WriteLog(string.Format(StringTable.ReadString(50572), AppConstants.CommonDataPathF, ex.Message), Mode.Enabled);
                }
            }

            if (!Directory.Exists(AppConstants.CommonDataPathG))
            {
                try
                {
                    DirectoryInfo di = Directory.CreateDirectory(AppConstants.CommonDataPathG);
                }
                catch (Exception ex)
                {
                    DailyFileLog.WriteLog(string.Format(StringTable.ReadString(50748), AppConstants.CommonDataPathG, ex.Message), Mode.Enabled);
                }
            }

            if (!Directory.Exists(AppConstants.CommonDataPathH))
            {
                try
                {
                    DirectoryInfo di = Directory.CreateDirectory(AppConstants.CommonDataPathH);
                }
                catch (Exception ex)
                {
                    DailyFileLog.WriteLog(string.Format(StringTable.ReadString(50908), AppConstants.CommonDataPathH, ex.Message), Mode.Enabled);
                }
            }

            // Runs after the folder steps whether or not they succeeded.
            KmlExporter3 exporter = new KmlExporter3();
            exporter.WriteEmptyDocumentIfMissing(AppConstants.CommonDataPathE, false);
        }




    }
}
