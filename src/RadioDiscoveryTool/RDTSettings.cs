/*
 * Defines the settings tree that is saved to and loaded from XML: a root object with one section
 * per feature, each given defaults by its parameterless constructor. Every constructor creates its
 * nested sections and lists, so a newly built tree has no null members. XmlSerializer builds each
 * object through that constructor before reading elements, so any element missing from the file
 * keeps its default. Several sections offer copy constructors or Copy methods that duplicate list
 * contents, and Equals overrides that compare only connection-related fields. The P25 and IDAS
 * sections can also repair a bad baud rate or an empty port name in place.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO.Ports;

namespace RadioDiscoveryTool
{
    /// <summary>
    /// Root of the settings document. Each public read-write property becomes an XML element, so
    /// renaming one stops older files from filling that property on load.
    /// </summary>
    [Serializable]
    public class RDTSettings
    {
        /// <summary>
        /// Gives every section a new default instance so a newly built tree can be read without
        /// null checks. RadioModel starts at 0, and the radio directory is auto-detected with no
        /// remembered path.
        /// </summary>
        public RDTSettings()
        {
            AutoDetectRadioDirectory = true;
            LastRadioDirectoryUsed = string.Empty;
            GPSLogConfiguration = new GPSLogConfigurationItems();
            GPSVoiceLogConfiguration = new GPSVoiceConfigurationItems();
            RadioSerialConfiguration = new RadioSerialConfigurationItems();
            RadioModel = 0;
            LTEConfiguration = new LTEConfigurationItems();            
            SATConfiguration = new SATConfigurationItems();
            P25Configuration = new P25ConfigurationItems();
            IDASConfiguration = new IDASConfigurationItems();
        }

        public bool AutoDetectRadioDirectory { get; set; }
        public string LastRadioDirectoryUsed { get; set; }
        public GPSLogConfigurationItems GPSLogConfiguration { get; set; } 
        public GPSVoiceConfigurationItems GPSVoiceLogConfiguration { get; set; }
        public RadioSerialConfigurationItems RadioSerialConfiguration { get; set; }
        public int RadioModel { get; set; }
        public LTEConfigurationItems LTEConfiguration { get; set; }        
        public SATConfigurationItems SATConfiguration { get; set; }
        public P25ConfigurationItems P25Configuration { get; set; }
        public IDASConfigurationItems IDASConfiguration { get; set; }        
    }

    /// <summary>
    /// GPS log options. By default they use local time and preset locations, keep log files in
    /// place (no archive, no delete) and send KML output to AppConstants.CommonDataPathD.
    /// </summary>
    [Serializable]
    public class GPSLogConfigurationItems
    {
        public GPSLogConfigurationItems()
        {                                                     
            UseLocalTime = true;
            ArchiveLogFiles = false;
            DeleteLogFile = false;            
            KmlFileLocation = AliasEditor.AppConstants.CommonDataPathD;
            UsePresetLocation = true;
            UseRadioIdInFileName = true;
        }

        public bool UseLocalTime { get; set; }
        public string KmlFileLocation { get; set; }
        public bool ArchiveLogFiles { get; set; }
        public bool DeleteLogFile { get; set; }
        public bool UsePresetLocation { get; set; }
        public bool UseRadioIdInFileName { get; set; }
    }

    /// <summary>
    /// Voice log options. The KMZ location has the same default directory as
    /// GPSLogConfigurationItems.KmlFileLocation, and the display defaults are percentage volume and
    /// imperial units.
    /// </summary>
    [Serializable]
    public class GPSVoiceConfigurationItems
    {
        public GPSVoiceConfigurationItems()
        {            
            ArchiveVoiceLogFiles = false;
            DeleteVoiceLogFiles = false;            
            KmzFileLocation = AliasEditor.AppConstants.CommonDataPathD;
            UsePresetLocation = true;
            DisplayRxVolumeAsPercentage = true;
            DisplayAsImperialMeasurements = true;
        }

        public bool ArchiveVoiceLogFiles { get; set; }
        public bool DeleteVoiceLogFiles { get; set; }
        public string KmzFileLocation { get; set; }
        public bool UsePresetLocation { get; set; }
        public bool DisplayRxVolumeAsPercentage { get; set; }
        public bool DisplayAsImperialMeasurements { get; set; }
    }

    /// <summary>
    /// Serial link settings for the radio: two public fields plus one property, all three
    /// serialized.
    /// </summary>
    [Serializable]
    public class RadioSerialConfigurationItems
    {
        public int baudRate;
        public string comPort;

        /// <summary>
        /// Defaults to 4800 baud, a port name taken from the string table, and UseUSBMode 1.
        /// UseUSBMode is an int, not a bool, so any stored integer survives a save and load
        /// unchanged.
        /// </summary>
        public RadioSerialConfigurationItems()
        {            
             baudRate = 4800;
             comPort = AliasEditor.StringTable.ReadString(49104); 
             UseUSBMode = 0x1;
        }
        public int UseUSBMode { get; set; }
    }

    /// <summary>
    /// Satellite link settings, reached either by serial port or by TCP as chosen by
    /// connectionMode. The fields for both modes are kept whichever mode is active.
    /// </summary>
    [Serializable]
    public class SATConfigurationItems
    {
        public string SATIPAddress;
        public int SATTCPPortNumber;
        public string SATComPort;
        public int SATBaudRate;
        public List<SATAliasInfo> SATAliasList;
        public connectionModeType connectionMode;

        /// <summary>
        /// XmlSerializer writes enum members by name, so the member names, not the numbers 0 and 1,
        /// must stay stable for saved files to load.
        /// </summary>
        [Serializable]
        public enum connectionModeType
        {
            SERIAL = 0,
            TCP = 1
        }

        /// <summary>
        /// Defaults to serial mode at 19200 baud with no port or IP address set. TCP port 53000 is
        /// stored for use when TCP mode is chosen.
        /// </summary>
        public SATConfigurationItems()
        {
            SATIPAddress = string.Empty;                         
            SATTCPPortNumber = 53000;
            SATComPort = string.Empty;                       
            SATBaudRate = 19200;
            SATAliasList = new List<SATAliasInfo>();
            connectionMode = connectionModeType.SERIAL;
        }

        /// <summary>
        /// Copies the scalar fields and builds a new alias list, so adding or removing aliases on
        /// the copy leaves obj's list unchanged. The SATAliasInfo objects themselves are shared by
        /// both lists. obj and its SATAliasList must not be null.
        /// </summary>
        public SATConfigurationItems(SATConfigurationItems obj)
             
        {
            this.SATIPAddress = obj.SATIPAddress;
            this.SATTCPPortNumber = obj.SATTCPPortNumber;
            this.SATComPort = obj.SATComPort;
            this.SATBaudRate = obj.SATBaudRate;
            this.SATAliasList = new List<SATAliasInfo>(obj.SATAliasList);
            this.connectionMode = obj.connectionMode;
        }
        
        /// <summary>
        /// Returns false for null or for any object that is not a SATConfigurationItems. Otherwise
        /// it compares only IP address, TCP port, serial port, baud rate and mode. SATAliasList is
        /// ignored, so two settings that differ only in aliases count as equal.
        /// </summary>
        public override bool Equals(Object obj)
        {            
            SATConfigurationItems rt = obj as SATConfigurationItems;
            if (rt == null) return false;
            if (this.SATIPAddress != rt.SATIPAddress) return false;
            if (this.SATTCPPortNumber != rt.SATTCPPortNumber) return false;
            if (this.SATComPort != rt.SATComPort) return false;
            if (this.SATBaudRate != rt.SATBaudRate) return false;
            if (this.connectionMode != rt.connectionMode) return false;

            return true;
        }
    }

    /// <summary>
    /// Maps a unit's IMEI to a display alias. Both strings start empty rather than null.
    /// </summary>
    [Serializable]
    public class SATAliasInfo
    {
        public string IMEI;
        public string UnitAlias;
        public SATAliasInfo()
        {
            IMEI = string.Empty;
            UnitAlias = string.Empty;
        }
        /// <summary>
        /// Field-by-field copy of both strings. obj must not be null.
        /// </summary>
        public SATAliasInfo(SATAliasInfo obj)
        {
            IMEI = obj.IMEI;
            UnitAlias = obj.UnitAlias;
        }
    }

    /// <summary>
    /// P25 receiver settings: serial port and baud rate, separate alias lists for unit IDs and talk
    /// groups, the units choice, and three column widths.
    /// </summary>
    [Serializable]
    public class P25ConfigurationItems
    {
        public string P25ComPort;
        public int P25BaudRate;
        public List<P25AliasInfo> P25UnitAliasList;
        public List<P25AliasInfo> P25TalkGroupAliasList;
        public bool DisplayAsImperialMeasurements;
        public int TalkGroupColumnWidth;
        public int UnitIdColumnWidth;
        public int RssiColumnWidth;

        /// <summary>
        /// An empty port is what ValidateP25Settings treats as unset. The baud rate defaults to
        /// 4800, and the column widths are 120 for talk group, 55 for unit ID and 65 for RSSI.
        /// </summary>
        public P25ConfigurationItems()
        {
            P25ComPort = string.Empty;            
            P25BaudRate = 4800;
            P25UnitAliasList = new List<P25AliasInfo>();
            P25TalkGroupAliasList = new List<P25AliasInfo>();
            DisplayAsImperialMeasurements = true;
            TalkGroupColumnWidth = 120;
            UnitIdColumnWidth = 55;
            RssiColumnWidth = 65;
        }
       
        /// <summary>
        /// Copies every field. Both alias lists are new lists holding the same P25AliasInfo
        /// references, so list membership is independent, but an edit to an alias object shows
        /// through both.
        /// </summary>
        public P25ConfigurationItems(P25ConfigurationItems obj)
             
        {
            this.P25ComPort = obj.P25ComPort;
            this.P25BaudRate = obj.P25BaudRate;
            this.P25UnitAliasList = new List<P25AliasInfo>(obj.P25UnitAliasList);
            this.P25TalkGroupAliasList = new List<P25AliasInfo>(obj.P25TalkGroupAliasList);
            this.DisplayAsImperialMeasurements = obj.DisplayAsImperialMeasurements;
            this.TalkGroupColumnWidth = obj.TalkGroupColumnWidth;
            this.UnitIdColumnWidth = obj.UnitIdColumnWidth;
            this.RssiColumnWidth = obj.RssiColumnWidth;
        }
        /// <summary>
        /// Repairs settings in place. A baud rate at or below zero becomes 4800: for example -1 or
        /// 0 becomes 4800, while 9600 is kept. A null or empty port becomes the first name returned
        /// by SerialPort.GetPortNames. If no ports exist, the port stays empty and nothing is
        /// logged. Any exception from the lookup is logged and swallowed, so P25ComPort can still
        /// be empty after this call.
        /// </summary>
        public void ValidateP25Settings()
        {
            if(P25BaudRate <= 0)
            {
                P25BaudRate = 4800;
            }

            //Verify the Com Port is set.
            if (string.IsNullOrEmpty(P25ComPort))
            {
                try
                {
                    //Try to set the Com Port to the first available COM port.
                    string[] namesOfPortsAvailable = SerialPort.GetPortNames();
                    // An empty array means no serial ports are present, and indexing [0] would
                    // throw.
                    if (namesOfPortsAvailable.Length > 0)
                    {
                        this.P25ComPort = namesOfPortsAvailable[0];
                        AliasEditor.DailyFileLog.WriteLog(string.Format(AliasEditor.StringTable.ReadString(49113), namesOfPortsAvailable[0]), AliasEditor.Mode.Off);
                    }
                }
                catch (Exception ex)
                {
                    AliasEditor.DailyFileLog.WriteLog(string.Format(AliasEditor.StringTable.ReadString(49194), ex.Message), AliasEditor.Mode.Enabled);
                }                
            }
        }

        /// <summary>
        /// Compares only port, baud rate and the imperial flag. Alias lists and column widths are
        /// ignored, so changing only a width or an alias leaves two instances equal.
        /// </summary>
        public override bool Equals(Object obj)
        {
            P25ConfigurationItems rt = obj as P25ConfigurationItems;
            if (rt == null) return false;
            if (this.P25ComPort != rt.P25ComPort) return false;
            if (this.P25BaudRate != rt.P25BaudRate) return false;                                           
            if (this.DisplayAsImperialMeasurements != rt.DisplayAsImperialMeasurements) return false;

            return true;
        }
    }

    /// <summary>
    /// One ID-to-alias pair, used by both P25 alias lists. Both fields start empty, not null.
    /// </summary>
    [Serializable]
    public class P25AliasInfo
    {
        public string ID;
        public string Alias;
        public P25AliasInfo()
        {
            ID = string.Empty;
            Alias = string.Empty;
        }
        public P25AliasInfo(P25AliasInfo obj)
        {
            ID = obj.ID;
            Alias = obj.Alias;
        }
    }

    /// <summary>
    /// Same layout, defaults and copy behaviour as P25ConfigurationItems, with IDAS-named port and
    /// baud fields and alias lists of IDASAliasInfo.
    /// </summary>
    [Serializable]
    public class IDASConfigurationItems
    {
        public string IDASComPort;
        public int IDASBaudRate;
        public List<IDASAliasInfo> IDASUnitAliasList;
        public List<IDASAliasInfo> IDASTalkGroupAliasList;
        public bool DisplayAsImperialMeasurements;
        public int TalkGroupColumnWidth;
        public int UnitIdColumnWidth;
        public int RssiColumnWidth;

        public IDASConfigurationItems()
        {
            IDASComPort = string.Empty;
            IDASBaudRate = 4800;            
            IDASUnitAliasList = new List<IDASAliasInfo>();
            IDASTalkGroupAliasList = new List<IDASAliasInfo>();
            DisplayAsImperialMeasurements = true;
            TalkGroupColumnWidth = 120;
            UnitIdColumnWidth = 55;
            RssiColumnWidth = 65;
        }

        public IDASConfigurationItems(IDASConfigurationItems obj)
        {
            IDASComPort = obj.IDASComPort;
            IDASBaudRate = obj.IDASBaudRate;
            IDASUnitAliasList = new List<IDASAliasInfo>(obj.IDASUnitAliasList);
            IDASTalkGroupAliasList = new List<IDASAliasInfo>(obj.IDASTalkGroupAliasList);
            DisplayAsImperialMeasurements = obj.DisplayAsImperialMeasurements;
            this.TalkGroupColumnWidth = obj.TalkGroupColumnWidth;
            this.UnitIdColumnWidth = obj.UnitIdColumnWidth;
            this.RssiColumnWidth = obj.RssiColumnWidth;
        }

        /// <summary>
        /// Same repair as ValidateP25Settings: a baud rate at or below zero becomes 4800, an empty
        /// port takes the first available serial port name, and lookup failures are logged rather
        /// than thrown.
        /// </summary>
        public void ValidateIdasSettings()
        {
            if (IDASBaudRate <= 0)
            {
                IDASBaudRate = 4800;
            }

            //Verify the Com Port is set.
            if (string.IsNullOrEmpty(IDASComPort))
            {
                try
                {
                    //Try to set the Com Port to the first available COM port.
                    string[] namesOfPortsAvailable = SerialPort.GetPortNames();
                    if (namesOfPortsAvailable.Length > 0)
                    {
                        this.IDASComPort = namesOfPortsAvailable[0];
                        AliasEditor.DailyFileLog.WriteLog(string.Format(AliasEditor.StringTable.ReadString(49289), namesOfPortsAvailable[0]), AliasEditor.Mode.Off);
                    }
                }
                catch (Exception ex)
                {
                    AliasEditor.DailyFileLog.WriteLog(string.Format(AliasEditor.StringTable.ReadString(49372), ex.Message), AliasEditor.Mode.Enabled);
                }
            }
        }

        /// <summary>
        /// Like the P25 version, equality ignores alias lists and column widths.
        /// </summary>
        public override bool Equals(Object obj)
        {
            IDASConfigurationItems rt = obj as IDASConfigurationItems;
            if (rt == null) return false;
            if (this.IDASComPort != rt.IDASComPort) return false;
            if (this.IDASBaudRate != rt.IDASBaudRate) return false;
            if (this.DisplayAsImperialMeasurements != rt.DisplayAsImperialMeasurements) return false;

            return true;
        }
    }

    /// <summary>
    /// ID-to-alias pair for the IDAS lists. It has the same shape as P25AliasInfo, but as a
    /// separate type its list items are written under their own element name.
    /// </summary>
    [Serializable]
    public class IDASAliasInfo
    {
        public string ID;
        public string Alias;
        public IDASAliasInfo()
        {
            ID = string.Empty;
            Alias = string.Empty;
        }
        public IDASAliasInfo(IDASAliasInfo obj)
        {
            ID = obj.ID;
            Alias = obj.Alias;
        }
    }

    /// <summary>
    /// LTE GPS link settings: target address and UDP port, credentials, heartbeat interval and a
    /// list of per-process configurations.
    /// </summary>
    [Serializable]
    public class LTEConfigurationItems
    {
        public string LTEGPSIPAddress;
        public int LTEGPSUDPPort;
        public string LTEGPS_UserName;
        public string LTEGPS_Password;
        public int LTEGPS_HeartbeatInterval;
        public List<LTEProcessConfigurationItems> LTEProcessConfigList;

        /// <summary>
        /// The IP address starts empty, and the user name and password both default to the same
        /// string-table entry. The UDP port defaults to 24100 and the heartbeat interval to 30.
        /// </summary>
        public LTEConfigurationItems()
        {
            LTEGPSIPAddress = "";
            LTEGPSUDPPort = 24100;
            LTEGPS_UserName = AliasEditor.StringTable.ReadString(49469);
            LTEGPS_Password = AliasEditor.StringTable.ReadString(49469);
            LTEGPS_HeartbeatInterval = 30;
            LTEProcessConfigList = new List<LTEProcessConfigurationItems>();
        }

        /// <summary>
        /// Copies setting's address, port and credentials. It then clears the process list and
        /// fills it with clones made through CopyProcessFrom, so later edits to either instance
        /// stay separate. LTEGPS_HeartbeatInterval is not copied, so this instance keeps its own
        /// value.
        /// </summary>
        public void CopyLteSettingsFrom(LTEConfigurationItems setting)
        {
            this.LTEGPSIPAddress = setting.LTEGPSIPAddress;
            this.LTEGPSUDPPort = setting.LTEGPSUDPPort;
            this.LTEGPS_UserName = setting.LTEGPS_UserName;
            this.LTEGPS_Password = setting.LTEGPS_Password;

            // The list is cleared in place rather than replaced, so any other holder of this list
            // reference sees the new contents.
            this.LTEProcessConfigList.Clear();
            foreach (LTEProcessConfigurationItems LTEProcessConfig in setting.LTEProcessConfigList)
            {
                LTEProcessConfigurationItems LTEProcessConfigClone = new LTEProcessConfigurationItems();
                LTEProcessConfigClone.CopyProcessFrom(LTEProcessConfig);
                this.LTEProcessConfigList.Add(LTEProcessConfigClone);
            }
        }


    }

    /// <summary>
    /// Per-process LTE settings: ProcessId (default 0), TenantId (default 1), and lists of
    /// status-message aliases and unit aliases.
    /// </summary>
    [Serializable]
    public class LTEProcessConfigurationItems
    {
        public int ProcessId;
        public int TenantId;
        public List<StatusMsgInformation> StatusMsgList;
        public List<AliasInformation> AliasList;

        public LTEProcessConfigurationItems()
        {
            ProcessId = 0;
            TenantId = 1;
            StatusMsgList = new List<StatusMsgInformation>();
            AliasList = new List<AliasInformation>();
        }

        /// <summary>
        /// Overwrites both IDs, then clears both lists and refills them with fresh clones made by
        /// CopyStatusMsgFrom and CopyAliasFrom. No list or element is shared with item afterwards.
        /// </summary>
        public void CopyProcessFrom(LTEProcessConfigurationItems item)
        {
            this.ProcessId = item.ProcessId;
            this.TenantId = item.TenantId;

            this.StatusMsgList.Clear();
            this.AliasList.Clear();

            foreach (StatusMsgInformation item2 in item.StatusMsgList)
            {
                StatusMsgInformation itemClone = new StatusMsgInformation();
                itemClone.CopyStatusMsgFrom(item2);
                StatusMsgList.Add(itemClone);
            }

            foreach (AliasInformation item3 in item.AliasList)
            {
                AliasInformation itemClone = new AliasInformation();
                itemClone.CopyAliasFrom(item3);
                AliasList.Add(itemClone);
            }
        }




    }

    /// <summary>
    /// Maps a status message number to its alias text.
    /// </summary>
    [Serializable]
    public class StatusMsgInformation
    {
        public int StatusMsgNumber;
        public string StatusMsgAlias;

        public StatusMsgInformation()
        {
            StatusMsgNumber = 0;
            StatusMsgAlias = "";
        }

        /// <summary>
        /// Copies both fields from item, which must not be null.
        /// </summary>
        public void CopyStatusMsgFrom(StatusMsgInformation item)
        {
            this.StatusMsgNumber = item.StatusMsgNumber;
            this.StatusMsgAlias = item.StatusMsgAlias;
        }
    }

    /// <summary>
    /// Maps a numeric unit ID to an alias. Unlike the P25 and IDAS alias types, the ID here is an
    /// int.
    /// </summary>
    [Serializable]
    public class AliasInformation
    {
        public int UnitId;
        public string UnitAlias;

        public AliasInformation()
        {
            UnitId = 0;
            UnitAlias = "";
        }

        /// <summary>
        /// Copies both fields from item, which must not be null.
        /// </summary>
        public void CopyAliasFrom(AliasInformation item)
        {
            this.UnitId = item.UnitId;
            this.UnitAlias = item.UnitAlias;
        }
    }

    
}
