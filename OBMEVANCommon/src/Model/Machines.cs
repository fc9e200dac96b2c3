/*
 * Holds one device record as plain auto-properties, together with the SDKType enum that DevSDKType
 * takes. No member has logic: each property stores and returns its own value, so nothing is
 * checked, converted or kept in step between properties. A new instance starts with 0 in numbers,
 * false in flags, null in strings and byte arrays, DateTime.MinValue in the dates and
 * SDKType.PullSDK in DevSDKType. Whatever fills or reads an instance decides what its values mean.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// One device (access-control panel) as the Machines table stores it.
    /// </summary>
    public class Machines
    {
        /// <summary>
        /// No range or uniqueness check; an instance built in code keeps 0 here until a caller sets
        /// it.
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Kept apart from alias further down: setting one leaves the other unchanged, so a reader
        /// of one sees only what was written to that one.
        /// </summary>
        public string MachineAlias { get; set; }
        public int ConnectType { get; set; }
        /// <summary>
        /// Separate from ipaddress; the class neither parses this string nor copies it to the
        /// other.
        /// </summary>
        public string IP { get; set; }
        public int SerialPort { get; set; }
        public int Port { get; set; }
        public int Baudrate { get; set; }
        public int MachineNumber { get; set; }
        public bool IsHost { get; set; }
        public bool Enabled { get; set; }
        public string CommPassword { get; set; }
        /// <summary>
        /// These settings are short; an int cast down to short keeps only the low 16 bits by
        /// default, so 40000 becomes -25536.
        /// </summary>
        public short UILanguage { get; set; }
        public short DateFormat { get; set; }
        public short InOutRecordWarn { get; set; }
        public short Idle { get; set; }
        public short Voice { get; set; }
        public int managercount { get; set; }
        public int usercount { get; set; }
        public int fingercount { get; set; }
        public int SecretCount { get; set; }
        public int ACFun { get; set; }
        public string FirmwareVersion { get; set; }
        public string ProductType { get; set; }
        public short LockControl { get; set; }
        public short Purpose { get; set; }
        public int ProduceKind { get; set; }
        public string sn { get; set; }
        public string PhotoStamp { get; set; }
        public int IsIfChangeConfigServer2 { get; set; }
        public int pushver { get; set; }
        public string change_operator { get; set; }
        /// <summary>
        /// DateTime is not nullable here, so an unset time stays DateTime.MinValue and cannot be
        /// told apart from that value written on purpose.
        /// </summary>
        public DateTime change_time { get; set; }
        public string create_operator { get; set; }
        public DateTime create_time { get; set; }
        public string delete_operator { get; set; }
        public DateTime delete_time { get; set; }
        public int status { get; set; }
        public int device_type { get; set; }
        public DateTime last_activity { get; set; }
        public string trans_times { get; set; }
        public int TransInterval { get; set; }
        public string log_stamp { get; set; }
        /// <summary>
        /// The setter keeps the array reference, not a copy, so later changes to the caller's array
        /// show through this property, and the same holds for the other byte[] members.
        /// </summary>
        public byte[] oplog_stamp { get; set; }
        public byte[] photo_stamp { get; set; }
        public string UpdateDB { get; set; }
        public string device_name { get; set; }
        public int transaction_count { get; set; }
        public string main_time { get; set; }
        public int max_user_count { get; set; }
        public int max_finger_count { get; set; }
        public int max_attlog_count { get; set; }
        public string alg_ver { get; set; }
        public string flash_size { get; set; }
        public string free_flash_size { get; set; }
        public string language { get; set; }
        public string lng_encode { get; set; }
        public string volume { get; set; }
        public string is_tft { get; set; }
        public string platform { get; set; }
        public string brightness { get; set; }
        public string oem_vendor { get; set; }
        public string city { get; set; }
        public int AccFun { get; set; }
        public int TZAdj { get; set; }
        public int comm_type { get; set; }
        public string agent_ipaddress { get; set; }
        public string subnet_mask { get; set; }
        public string gateway { get; set; }
        public int area_id { get; set; }
        public int acpanel_type { get; set; }
        public bool sync_time { get; set; }
        public bool four_to_two { get; set; }
        public string video_login { get; set; }
        public int fp_mthreshold { get; set; }
        public int FpVersion { get; set; }
        public int max_comm_size { get; set; }
        public int max_comm_count { get; set; }
        public bool realtime { get; set; }
        public int delay { get; set; }
        public bool encrypt { get; set; }
        public int dstime_id { get; set; }
        public int door_count { get; set; }
        public int reader_count { get; set; }
        public int aux_in_count { get; set; }
        public int aux_out_count { get; set; }
        public int IsOnlyRFMachine { get; set; }
        public string alias { get; set; }
        public string ipaddress { get; set; }
        public int com_port { get; set; }
        public int com_address { get; set; }
        public int simpleEventType { get; set; }
        public int FvFunOn { get; set; }
        public int fvcount { get; set; }
        public byte[] deviceOption { get; set; }
        /// <summary>
        /// Defaults to PullSDK (0), so on a new instance an unset value looks the same as a PullSDK
        /// device.
        /// </summary>
        public SDKType DevSDKType { get; set; }
        public string UDataTableDescription { get; set; }
        public bool IsTFTMachine { get; set; }
        public int PinWidth { get; set; }
        public int UserExtFmt { get; set; }
        public int Only1_1Mode { get; set; }
        public int OnlyCheckCard { get; set; }
        public int MifireMustRegistered { get; set; }
        public int RFCardOn { get; set; }
        public int Mifire { get; set; }
        public int MifireId { get; set; }
        public int NetOn { get; set; }
        public int RS232On { get; set; }
        public int RS485On { get; set; }
        public int FreeType { get; set; }
        public int FreeTime { get; set; }
        public int NoDisplayFun { get; set; }
        public int VoiceTipsOn { get; set; }
        public int TOMenu { get; set; }
        /// <summary>
        /// Distinct from the string volume above: C# names are case-sensitive, so the two hold
        /// separate values of different types.
        /// </summary>
        public int VOLUME { get; set; }
        public int VRYVH { get; set; }
        public int KeyPadBeep { get; set; }
        public bool BatchUpdate { get; set; }
        public int CardFun { get; set; }
        public int FaceFunOn { get; set; }
        public int FaceCount { get; set; }
        public string FingerFunOn { get; set; }
        public string CompatOldFirmware { get; set; }
        public byte[] ParamValues { get; set; }
        public string WirelessSSID { get; set; }
        /// <summary>
        /// Held as a plain string; this class neither masks nor encodes it.
        /// </summary>
        public string WirelessKey { get; set; }
        public string WirelessAddr { get; set; }
        public string WirelessMask { get; set; }
        public string BiometricType { get; set; }
        public string BiometricVersion { get; set; }
        public string BiometricMaxCount { get; set; }
        public string BiometricUsedCount { get; set; }
        public string WirelessGateWay { get; set; }
        public bool IsWireless { get; set; }
        public int WIFI { get; set; }
        public int WIFIOn { get; set; }
        public int WIFIDHCP { get; set; }
    }

    /// <summary>
    /// The device's SDK, stored in Machines.DevSDKType as 0 to 2.
    /// </summary>
    public enum SDKType
    {
        /// <summary>
        /// Casting any other int, such as 5, to SDKType raises no error but gives a value with no
        /// name, which falls to a switch's default branch.
        /// </summary>
        PullSDK = 0,
        StandaloneSDK = 1,
        PushSDK = 2
    }
}
