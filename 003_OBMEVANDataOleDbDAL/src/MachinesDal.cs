/*
 * Reads and writes rows of the Machines table through OleDb, converting each row to and from a
 * Machines model that carries well over a hundred device settings. Every query goes through the
 * static DbHelperOleDb helper, and the class holds no fields, so calls are independent and can run
 * in any order. The existence and count checks build count(1) queries. Add and Update bind the
 * model into positional parameter arrays, and GetModel and GetList select the columns that
 * DataConvert parses back into a model. Delete and DeleteList also clear rows in other data
 * classes and pending devcmds rows once machine rows are gone.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:Machines
	/// </summary>
	public class MachinesDal:IMachines
	{
        #region BaseMethod
        /// <summary>
        /// The constructor sets nothing, so creating an instance costs nothing. The Delete methods
        /// create their other data classes the same way, once per call.
        /// </summary>
        public MachinesDal()
		{}
		#region  BasicMethod
        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // Delegates to the shared helper, naming the ID column and the Machines table. What
            // comes back for an empty table is decided by DbHelperOleDb.GetMaxID and not by
            // anything in this class.
            return DbHelperOleDb.GetMaxID("ID", "Machines");
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID)
		{
			// Builds a count(1) query on the ID column and lets DbHelperOleDb.Exists turn the
			// count into a bool. The ID travels as a parameter, not as SQL text.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from Machines");
			strSql.Append(" where ID=@p_ID");
			// OleDb binds parameters by their position in the array rather than by their names. In
			// every array in this class, the order must therefore match the order in which the
			// placeholders appear in the SQL text.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_ID", OleDbType.Integer,4)			};
			parameters[0].Value = ID;

			// Only ID is compared, so a row counts as existing whatever its other column values
			// are.
			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}

        /// <summary>
        /// Counts Machines rows, optionally narrowed by a caller-written condition. It returns a
        /// plain number rather than a bool, so callers can compare it with limits.
        /// </summary>
        public int MachineCount(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines ");
            // The check runs on the trimmed text, so a blank or all-whitespace strWhere counts the
            // whole table. A null strWhere throws NullReferenceException at Trim. Any other text
            // is appended after 'where' exactly as given and must be valid SQL.
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" where " + strWhere);
            }
            // GetSingle yields one scalar value. A null result is reported as zero rows, not as an
            // error.
            object obj = DbHelperOleDb.GetSingle(strSql.ToString());
            if (obj == null)
            {
                return 0;
            }
            else
            {
                // The scalar is turned back into text and parsed. For example, a count returned as
                // the object 12 becomes "12" and then 12.
                return int.Parse(obj.ToString());
            }
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string name, string filter = "")
        {
            // The name check is forwarded unchanged, so this overload and ExistsDevice always give
            // the same answer for the same name and filter.
            return ExistsDevice(name, filter);
        }

        /// <summary>
        /// 名称是否存在
        /// </summary>
        public bool ExistsDevice(string device, string filter = "")
        {
            // Matches the MachineAlias column using the database's own text comparison. The alias
            // is bound as a parameter. A non-empty filter is added after 'and' as raw SQL: a
            // filter of "ID<>5" gives '... where MachineAlias=@p_MachineAlias  and ID<>5 '.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            strSql.Append(" where MachineAlias=@p_MachineAlias ");
            // A null or empty filter adds nothing, so the test then covers every row in the table.
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append(string.Format(" and {0} ", filter));
            }
            OleDbParameter[] parameters = { 
					new OleDbParameter("@p_MachineAlias", OleDbType.VarChar,50)			};
            parameters[0].Value = device;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// IP地址是否存在
        /// </summary>
        public bool ExistsIP(string ip, string filter = "")
        {
            // Checks the given address against both the ipaddress and WirelessAddr columns, so a
            // row matches if either column equals it. The IP column is not consulted.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            // The parentheses group the two address tests so that an appended 'and filter'
            // restricts both. Without them, SQL precedence would read 'a or b and f' as 'a or (b
            // and f)', and the filter would apply only to the WirelessAddr test.
            strSql.Append(" where (ipaddress=@p_ipaddress");
            strSql.Append(" or WirelessAddr=@p_WirelessAddr)");
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append(string.Format(" and {0} ", filter));
            }
            OleDbParameter[] parameters = { 
					new OleDbParameter("@p_ipaddress", OleDbType.VarChar,20),
                    new OleDbParameter("@p_WirelessAddr", OleDbType.VarChar,20)			};
            // Each placeholder takes its own entry in the positional array, so the same ip string
            // is supplied twice, once for each column.
            parameters[0].Value = ip;
            parameters[1].Value = ip;
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// RS485地址是否存在
        /// </summary>
        public bool ExistsRS485(int rs485, string filter = "")
        {
            // Looks for a row with the same MachineNumber among rows whose ConnectType is 0,
            // across every serial port. The overload below narrows the same test to a single
            // SerialPort.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            strSql.Append(" where MachineNumber=@p_MachineNumber and ConnectType=0");
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append(string.Format(" and {0} ", filter));
            }
            OleDbParameter[] parameters = { 
					new OleDbParameter("@p_MachineNumber", OleDbType.Integer,4)			};
            parameters[0].Value = rs485;
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 在串口中是否惟一
        /// </summary>
        public bool ExistsRS485(int rs485, int SerialPort, string filter = "")
        {
            // Same test as the one-argument overload plus an exact SerialPort match. MachineNumber
            // 3 on SerialPort 1 and MachineNumber 3 on SerialPort 2 do not collide here, but they
            // would in the overload without a port.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            strSql.Append(" where MachineNumber=@p_MachineNumber and SerialPort=@p_SerialPort and ConnectType=0");
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append(string.Format(" and {0} ", filter));
            }
            OleDbParameter[] parameters = { 
					new OleDbParameter("@p_MachineNumber", OleDbType.Integer,4),
                    new OleDbParameter("@p_SerialPort", OleDbType.Integer,4)			};
            // The values follow the placeholder order in the WHERE clause: MachineNumber first,
            // then SerialPort.
            parameters[0].Value = rs485;
            parameters[1].Value = SerialPort;
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 区域编号是否存在
        /// </summary>
        public bool ExistsArea(string areaID)
        {
            // Tests whether any machine row refers to the given area_id. Note that areaID arrives
            // as a string but is converted before any query runs.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            strSql.Append(" where area_id=@p_areaID");
            OleDbParameter[] parameters = { 
					new OleDbParameter("@p_areaID", OleDbType.VarChar,20)			};
            // int.Parse runs before the query, so a non-numeric or empty areaID throws
            // FormatException and a null one throws ArgumentNullException. For example, "4" is
            // bound as the int 4.
            parameters[0].Value = int.Parse(areaID);

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.Machines model)
		{
			// Inserts one row holding every persisted field of the model in a single statement.
			// The ID column is not in the list, so this method never supplies the row's ID.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Machines(");
			// Names in square brackets are quoted so they cannot be read as SQL keywords. The
			// order of this column list fixes the order of the values list and of the parameter
			// array below, so a new column needs an entry at the same position in all three.
			strSql.Append("[MachineAlias],[IP],[SerialPort],[Port],[Baudrate],[IsHost],[Enabled],[CommPassword],[UILanguage],[DateFormat],[InOutRecordWarn],[Idle],[Voice],[managercount],[usercount],[fingercount],[SecretCount],[FirmwareVersion],[ProductType],[LockControl],[Purpose],[ProduceKind],[sn],[PhotoStamp],IsIfChangeConfigServer2,[pushver],WirelessSSID,WirelessKey,WirelessAddr,WirelessMask,WirelessGateWay,IsWireless,[status],device_type,last_activity,create_operator,[TransInterval],log_stamp,oplog_stamp,photo_stamp,[UpdateDB],device_name,transaction_count,main_time,max_user_count,max_finger_count,max_attlog_count,alg_ver,flash_size,free_flash_size,[language],lng_encode,[volume],is_tft,[platform],[brightness],oem_vendor,[city],[AccFun],[TZAdj],comm_type,agent_ipaddress,subnet_mask,[gateway],area_id,acpanel_type,sync_time,four_to_two,video_login,fp_mthreshold,[Fpversion],max_comm_size,max_comm_count,[realtime],[delay],[encrypt],dstime_id,door_count,reader_count,aux_in_count,aux_out_count,IsOnlyRFMachine,ConnectType,MachineNumber,[alias],[ipaddress],com_port,com_address,SimpleEventType,FvFunOn,fvcount,deviceOption,DevSDKType,UTableDesc,IsTFTMachine,PinWidth,UserExtFmt,[Only1_1Mode],[OnlyCheckCard],[MifireMustRegistered],[RFCardOn],[Mifire],[MifireId],[NetOn],[RS232On],[RS485On],[FreeType],[FreeTime],[NoDisplayFun],[VoiceTipsOn],[TOMenu],[StdVolume],[VRYVH],[KeyPadBeep],[BatchUpdate],CardFun,FaceFunOn,FaceCount,FingerFunOn,CompatOldFirmware,ParamValues,ACFun,BiometricType,BiometricVersion,BiometricMaxCount,BiometricUsedCount ,WIFI,WIFIOn,WIFIDHCP)");
			strSql.Append(" values (");
			// The placeholders follow the column list one for one. Because OleDb binds by
			// position, the placeholder names only help readers, and the value at array index k
			// fills the kth slot.
			strSql.Append("@p_MachineAlias,@p_IP,@p_SerialPort,@p_Port,@p_Baudrate,@p_IsHost,@p_Enabled,@p_CommPassword,@p_UILanguage,@p_DateFormat,@p_InOutRecordWarn,@p_Idle,@p_Voice,@p_managercount,@p_usercount,@p_fingercount,@p_SecretCount,@p_FirmwareVersion,@p_ProductType,@p_LockControl,@p_Purpose,@p_ProduceKind,@p_sn,@p_PhotoStamp,@p_IsIfChangeConfigServer2,@p_pushver,@p_WirelessSSID,@p_WirelessKey,@p_WirelessAddr,@p_WirelessMask,@p_WirelessGateWay,@p_IsWireless,@p_status,@p_device_type,@p_last_activity,@p_create_operator,@p_TransInterval,@p_log_stamp,@p_oplog_stamp,@p_photo_stamp,@p_UpdateDB,@p_device_name,@p_transaction_count,@p_main_time,@p_max_user_count,@p_max_finger_count,@p_max_attlog_count,@p_alg_ver,@p_flash_size,@p_free_flash_size,@p_language,@p_lng_encode,@p_volume,@p_is_tft,@p_platform,@p_brightness,@p_oem_vendor,@p_city,@p_AccFun,@p_TZAdj,@p_comm_type,@p_agent_ipaddress,@p_subnet_mask,@p_gateway,@p_area_id,@p_acpanel_type,@p_sync_time,@p_four_to_two,@p_video_login,@p_fp_mthreshold,@p_Fpversion,@p_max_comm_size,@p_max_comm_count,@p_realtime,@p_delay,@p_encrypt,@p_dstime_id,@p_door_count,@p_reader_count,@p_aux_in_count,@p_aux_out_count,@p_IsOnlyRFMachine,@p_ConnectType,@p_MachineNumber,@p_alias,@p_ipaddress,@p_com_port,@p_com_address,@p_SimpleEventType,@p_FvFunOn,@p_fvcount,@p_deviceOption,@p_DevSDKType,@p_UTableDesc,@p_IsTFTMachine,@p_PinWidth,@p_UserExtFmt,@p_Only1_1Mode,@p_OnlyCheckCard,@p_MifireMustRegistered,@p_RFCardOn,@p_Mifire,@p_MifireId,@p_NetOn,@p_RS232On,@p_RS485On,@p_FreeType,@p_FreeTime,@p_NoDisplayFun,@p_VoiceTipsOn,@p_TOMenu,@p_StdVolume,@p_VRYVH,@p_KeyPadBeep,@p_BatchUpdate,@p_CardFun,@p_FaceFunOn,@p_FaceCount,@p_FingerFunOn,@p_CompatOldFirmware,@p_ParamValues,@p_ACFun,@p_BiometricType,@p_BiometricVersion,@p_BiometricMaxCount,@p_BiometricUsedCount ,@p_WIFI,@p_WIFIOn,WIFIDHCP)");
			// The declared types follow the column kinds: Boolean for flags, SmallInt for short
			// model fields, Binary for byte arrays, Date for last_activity, and VarChar with a
			// length for text. The array holds 129 entries, indexes 0 to 128.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_MachineAlias", OleDbType.VarChar,50),
					new OleDbParameter("@p_IP", OleDbType.VarChar,20),
					new OleDbParameter("@p_SerialPort", OleDbType.Integer,4),
					new OleDbParameter("@p_Port", OleDbType.Integer,4),
					new OleDbParameter("@p_Baudrate", OleDbType.Integer,4),
					new OleDbParameter("@p_IsHost", OleDbType.Boolean,1),
					new OleDbParameter("@p_Enabled", OleDbType.Boolean,1),
					new OleDbParameter("@p_CommPassword", OleDbType.VarChar,12),
					new OleDbParameter("@p_UILanguage", OleDbType.SmallInt),
					new OleDbParameter("@p_DateFormat", OleDbType.SmallInt),
					new OleDbParameter("@p_InOutRecordWarn", OleDbType.SmallInt),
					new OleDbParameter("@p_Idle", OleDbType.SmallInt),
					new OleDbParameter("@p_Voice", OleDbType.SmallInt),
					new OleDbParameter("@p_managercount", OleDbType.SmallInt),
					new OleDbParameter("@p_usercount", OleDbType.Integer,4),
					new OleDbParameter("@p_fingercount", OleDbType.SmallInt),
					new OleDbParameter("@p_SecretCount", OleDbType.SmallInt),
					new OleDbParameter("@p_FirmwareVersion", OleDbType.VarChar,50),
					new OleDbParameter("@p_ProductType", OleDbType.VarChar,20),
					new OleDbParameter("@p_LockControl", OleDbType.SmallInt),
					new OleDbParameter("@p_Purpose", OleDbType.SmallInt),
					new OleDbParameter("@p_ProduceKind", OleDbType.Integer,4),
					new OleDbParameter("@p_sn", OleDbType.VarChar,20),
					new OleDbParameter("@p_PhotoStamp", OleDbType.VarChar,20),
					new OleDbParameter("@p_IsIfChangeConfigServer2", OleDbType.Integer,4),
					new OleDbParameter("@p_pushver", OleDbType.Integer,4),
                    new OleDbParameter("@p_WirelessSSID", OleDbType.VarChar,50),
                    new OleDbParameter("@p_WirelessKey", OleDbType.VarChar,50),
                    new OleDbParameter("@p_WirelessAddr", OleDbType.VarChar,50),
                    new OleDbParameter("@p_WirelessMask", OleDbType.VarChar,50),
                    new OleDbParameter("@p_WirelessGateWay", OleDbType.VarChar,50),
                    new OleDbParameter("@p_IsWireless", OleDbType.Boolean,1),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_device_type", OleDbType.Integer,4),
					new OleDbParameter("@p_last_activity", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_TransInterval", OleDbType.Integer,4),
					new OleDbParameter("@p_log_stamp", OleDbType.VarChar,50),
					new OleDbParameter("@p_oplog_stamp", OleDbType.Binary),
					new OleDbParameter("@p_photo_stamp", OleDbType.Binary),
					new OleDbParameter("@p_UpdateDB", OleDbType.VarChar,50),
					new OleDbParameter("@p_device_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_transaction_count", OleDbType.Integer,4),
					new OleDbParameter("@p_main_time", OleDbType.VarChar,50),
					new OleDbParameter("@p_max_user_count", OleDbType.Integer,4),
					new OleDbParameter("@p_max_finger_count", OleDbType.Integer,4),
					new OleDbParameter("@p_max_attlog_count", OleDbType.Integer,4),
					new OleDbParameter("@p_alg_ver", OleDbType.VarChar,50),
					new OleDbParameter("@p_flash_size", OleDbType.VarChar,50),
					new OleDbParameter("@p_free_flash_size", OleDbType.VarChar,50),
					new OleDbParameter("@p_language", OleDbType.VarChar,50),
					new OleDbParameter("@p_lng_encode", OleDbType.VarChar,50),
					new OleDbParameter("@p_volume", OleDbType.VarChar,50),
					new OleDbParameter("@p_is_tft", OleDbType.VarChar,50),
					new OleDbParameter("@p_platform", OleDbType.VarChar,50),
					new OleDbParameter("@p_brightness", OleDbType.VarChar,50),
					new OleDbParameter("@p_oem_vendor", OleDbType.VarChar,50),
					new OleDbParameter("@p_city", OleDbType.VarChar,50),
					new OleDbParameter("@p_AccFun", OleDbType.Integer,4),
					new OleDbParameter("@p_TZAdj", OleDbType.Integer,4),
					new OleDbParameter("@p_comm_type", OleDbType.Integer,4),
					new OleDbParameter("@p_agent_ipaddress", OleDbType.VarChar,50),
					new OleDbParameter("@p_subnet_mask", OleDbType.VarChar,50),
					new OleDbParameter("@p_gateway", OleDbType.VarChar,50),
					new OleDbParameter("@p_area_id", OleDbType.Integer,4),
					new OleDbParameter("@p_acpanel_type", OleDbType.Integer,4),
					new OleDbParameter("@p_sync_time", OleDbType.Boolean,1),
					new OleDbParameter("@p_four_to_two", OleDbType.Boolean,1),
					new OleDbParameter("@p_video_login", OleDbType.VarChar,50),
					new OleDbParameter("@p_fp_mthreshold", OleDbType.Integer,4),
					new OleDbParameter("@p_Fpversion", OleDbType.Integer,4),
					new OleDbParameter("@p_max_comm_size", OleDbType.Integer,4),
					new OleDbParameter("@p_max_comm_count", OleDbType.Integer,4),
					new OleDbParameter("@p_realtime", OleDbType.Boolean,1),
					new OleDbParameter("@p_delay", OleDbType.Integer,4),
					new OleDbParameter("@p_encrypt", OleDbType.Boolean,1),
					new OleDbParameter("@p_dstime_id", OleDbType.Integer,4),
					new OleDbParameter("@p_door_count", OleDbType.Integer,4),
					new OleDbParameter("@p_reader_count", OleDbType.Integer,4),
					new OleDbParameter("@p_aux_in_count", OleDbType.Integer,4),
					new OleDbParameter("@p_aux_out_count", OleDbType.Integer,4),
					new OleDbParameter("@p_IsOnlyRFMachine", OleDbType.Integer,4),
					new OleDbParameter("@p_ConnectType", OleDbType.Integer,4),
					new OleDbParameter("@p_MachineNumber", OleDbType.Integer,4),
					new OleDbParameter("@p_alias", OleDbType.VarChar,50),
					new OleDbParameter("@p_ipaddress", OleDbType.VarChar,50),
					new OleDbParameter("@p_com_port", OleDbType.Integer),
					new OleDbParameter("@p_com_address", OleDbType.Integer),
					new OleDbParameter("@p_SimpleEventType", OleDbType.Integer),
					new OleDbParameter("@p_FvFunOn", OleDbType.Integer),
					new OleDbParameter("@p_fvcount", OleDbType.SmallInt),
					new OleDbParameter("@p_deviceOption", OleDbType.Binary),
					new OleDbParameter("@p_DevSDKType", OleDbType.Integer),
					new OleDbParameter("@p_UTableDesc", OleDbType.Binary),
					new OleDbParameter("@p_IsTFTMachine", OleDbType.Boolean,1),
					new OleDbParameter("@p_PinWidth", OleDbType.Integer,4),
					new OleDbParameter("@p_UserExtFmt", OleDbType.Integer,4),
                    new OleDbParameter("@p_Only1_1Mode", OleDbType.Integer,4),
                    new OleDbParameter("@p_OnlyCheckCard", OleDbType.Integer,4),
                    new OleDbParameter("@p_MifireMustRegistered", OleDbType.Integer,4),
                    new OleDbParameter("@p_RFCardOn", OleDbType.Integer,4),
                    new OleDbParameter("@p_Mifire", OleDbType.Integer,4),
                    new OleDbParameter("@p_MifireId", OleDbType.Integer,4),
                    new OleDbParameter("@p_NetOn", OleDbType.Integer,4),
                    new OleDbParameter("@p_RS232On", OleDbType.Integer,4),
                    new OleDbParameter("@p_RS485On", OleDbType.Integer,4),
                    new OleDbParameter("@p_FreeType", OleDbType.Integer,4),
                    new OleDbParameter("@p_FreeTime", OleDbType.Integer,4),
                    new OleDbParameter("@p_NoDisplayFun", OleDbType.Integer,4),
                    new OleDbParameter("@p_VoiceTipsOn", OleDbType.Integer,4),
                    new OleDbParameter("@p_TOMenu", OleDbType.Integer,4),
                    new OleDbParameter("@p_StdVolume", OleDbType.Integer,4),
                    new OleDbParameter("@p_VRYVH", OleDbType.Integer,4),
                    new OleDbParameter("@p_KeyPadBeep", OleDbType.Integer,4),
                    new OleDbParameter("@p_BatchUpdate", OleDbType.Integer,4),
                    new OleDbParameter("@p_CardFun", OleDbType.Integer,4),
                    new OleDbParameter("@p_FaceFunOn", OleDbType.Integer,4),
                    new OleDbParameter("@p_FaceCount", OleDbType.Integer,4),
                    new OleDbParameter("@p_FingerFunOn", OleDbType.VarChar,5),
                    new OleDbParameter("@p_CompatOldFirmware", OleDbType.VarChar,5),
                    new OleDbParameter("@p_ParamValues", OleDbType.Binary),
                    new OleDbParameter("@p_ACFun", OleDbType.Integer,4),
                    new OleDbParameter("@p_BiometricType", OleDbType.VarChar,100),
                    new OleDbParameter("@p_BiometricVersion", OleDbType.VarChar,100),
                    new OleDbParameter("@p_BiometricMaxCount", OleDbType.VarChar,100),
                    new OleDbParameter("@p_BiometricUsedCount", OleDbType.VarChar,100),
                    new OleDbParameter("@p_WIFI", OleDbType.Integer,4),
                    new OleDbParameter("@@p_WIFIOn", OleDbType.Integer,4),
                    new OleDbParameter("@@p_WIFIDHCP", OleDbType.Integer,4)
            };
			// Values are assigned by index, so index k must hold the model property for the kth
			// column. For example, index 32 is status because status is the 33rd name in the
			// column list.
			parameters[0].Value = model.MachineAlias;
			parameters[1].Value = model.IP;
			parameters[2].Value = model.SerialPort;
			parameters[3].Value = model.Port;
			parameters[4].Value = model.Baudrate;
			// IsHost and Enabled are bools bound to Boolean parameters. DataConvert later reads
			// them back as true only when their stored text is 1 or true.
			parameters[5].Value = model.IsHost;
			parameters[6].Value = model.Enabled;
			parameters[7].Value = model.CommPassword;
			parameters[8].Value = model.UILanguage;
			parameters[9].Value = model.DateFormat;
			parameters[10].Value = model.InOutRecordWarn;
			parameters[11].Value = model.Idle;
			parameters[12].Value = model.Voice;
			parameters[13].Value = model.managercount;
			parameters[14].Value = model.usercount;
			parameters[15].Value = model.fingercount;
			parameters[16].Value = model.SecretCount;
			parameters[17].Value = model.FirmwareVersion;
			parameters[18].Value = model.ProductType;
			parameters[19].Value = model.LockControl;
			parameters[20].Value = model.Purpose;
			parameters[21].Value = model.ProduceKind;
			parameters[22].Value = model.sn;
			parameters[23].Value = model.PhotoStamp;
			parameters[24].Value = model.IsIfChangeConfigServer2;
			parameters[25].Value = model.pushver;
            parameters[26].Value = model.WirelessSSID;
            parameters[27].Value = model.WirelessKey;
            parameters[28].Value = model.WirelessAddr;
            parameters[29].Value = model.WirelessMask;
            parameters[30].Value = model.WirelessGateWay;
            parameters[31].Value = model.IsWireless;
            parameters[32].Value = model.status;
			parameters[33].Value = model.device_type;
			// last_activity is bound as an OleDb Date. DataConvert rebuilds it from its text form
			// with DateTime.Parse.
			parameters[34].Value = model.last_activity;
			parameters[35].Value = model.create_operator;
			parameters[36].Value = model.TransInterval;
			parameters[37].Value = model.log_stamp;
			// oplog_stamp and photo_stamp are byte arrays stored as binary. log_stamp at index 37,
			// by contrast, is plain text.
			parameters[38].Value = model.oplog_stamp;
			parameters[39].Value = model.photo_stamp;
			parameters[40].Value = model.UpdateDB;
			parameters[41].Value = model.device_name;
			parameters[42].Value = model.transaction_count;
			parameters[43].Value = model.main_time;
			parameters[44].Value = model.max_user_count;
			parameters[45].Value = model.max_finger_count;
			parameters[46].Value = model.max_attlog_count;
			parameters[47].Value = model.alg_ver;
			parameters[48].Value = model.flash_size;
			parameters[49].Value = model.free_flash_size;
			parameters[50].Value = model.language;
			parameters[51].Value = model.lng_encode;
			parameters[52].Value = model.volume;
			parameters[53].Value = model.is_tft;
			parameters[54].Value = model.platform;
			parameters[55].Value = model.brightness;
			parameters[56].Value = model.oem_vendor;
			parameters[57].Value = model.city;
			parameters[58].Value = model.AccFun;
			parameters[59].Value = model.TZAdj;
			parameters[60].Value = model.comm_type;
			parameters[61].Value = model.agent_ipaddress;
			parameters[62].Value = model.subnet_mask;
			parameters[63].Value = model.gateway;
			// area_id is stored as an integer, which is the value ExistsArea compares against.
			parameters[64].Value = model.area_id;
			parameters[65].Value = model.acpanel_type;
			parameters[66].Value = model.sync_time;
			parameters[67].Value = model.four_to_two;
			parameters[68].Value = model.video_login;
			parameters[69].Value = model.fp_mthreshold;
			// The model property is spelled FpVersion while the column is Fpversion. Only the
			// shared index links them, not the spelling.
			parameters[70].Value = model.FpVersion;
			parameters[71].Value = model.max_comm_size;
			parameters[72].Value = model.max_comm_count;
			parameters[73].Value = model.realtime;
			parameters[74].Value = model.delay;
			parameters[75].Value = model.encrypt;
			parameters[76].Value = model.dstime_id;
			parameters[77].Value = model.door_count;
			parameters[78].Value = model.reader_count;
			parameters[79].Value = model.aux_in_count;
			parameters[80].Value = model.aux_out_count;
			parameters[81].Value = model.IsOnlyRFMachine;
			// ConnectType and MachineNumber are the columns the ExistsRS485 overloads test. A row
			// written with ConnectType 0 takes part in those uniqueness checks.
			parameters[82].Value = model.ConnectType;
			parameters[83].Value = model.MachineNumber;
			// alias at index 84 is a separate column from MachineAlias at index 0. ExistsDevice
			// checks only MachineAlias.
			parameters[84].Value = model.alias;
			// ipaddress at index 85 is distinct from IP at index 1. ExistsIP compares against
			// ipaddress and WirelessAddr, not IP.
			parameters[85].Value = model.ipaddress;
			parameters[86].Value = model.com_port;
			parameters[87].Value = model.com_address;
			// The model property simpleEventType, with a lower-case first letter, fills the
			// SimpleEventType column.
			parameters[88].Value = model.simpleEventType;
			parameters[89].Value = model.FvFunOn;
			parameters[90].Value = model.fvcount;
			// deviceOption is a byte array bound as Binary. DataConvert casts it straight back to
			// byte[].
			parameters[91].Value = model.deviceOption;
			// The SDKType enum value is bound to an Integer parameter. On the way back,
			// DataConvert maps any stored number outside 0 to 2 to StandaloneSDK.
			parameters[92].Value = model.DevSDKType;
            // A null or empty description is stored as DBNull rather than a zero-length blob.
            // Otherwise the text is encoded with Encoding.Default; for example, "abc" becomes the
            // three bytes 0x61 0x62 0x63 in an ASCII-compatible code page. DataConvert decodes
            // with the same encoding.
            if (string.IsNullOrEmpty(model.UDataTableDescription))
                parameters[93].Value = DBNull.Value;
            else
			    parameters[93].Value = System.Text.Encoding.Default.GetBytes(model.UDataTableDescription);
			// IsTFTMachine is a bool stored through a Boolean parameter, unlike the text column
			// is_tft at index 53.
			parameters[94].Value = model.IsTFTMachine;
			parameters[95].Value = model.PinWidth;
            parameters[96].Value = model.UserExtFmt;
            parameters[97].Value = model.Only1_1Mode;
            parameters[98].Value = model.OnlyCheckCard;
            parameters[99].Value = model.MifireMustRegistered;
            parameters[100].Value = model.RFCardOn;
            parameters[101].Value = model.Mifire;
            parameters[102].Value = model.MifireId;
            parameters[103].Value = model.NetOn;
            parameters[104].Value = model.RS232On;
            parameters[105].Value = model.RS485On;
            parameters[106].Value = model.FreeType;
            parameters[107].Value = model.FreeTime;
            parameters[108].Value = model.NoDisplayFun;
            parameters[109].Value = model.VoiceTipsOn;
            parameters[110].Value = model.TOMenu;
            // model.VOLUME goes to the StdVolume column at index 111. The lower-case volume
            // property at index 52 is a separate text column.
            parameters[111].Value = model.VOLUME;
            parameters[112].Value = model.VRYVH;
            parameters[113].Value = model.KeyPadBeep;
            // BatchUpdate is a bool in the model but an integer column, so true is stored as 1 and
            // false as 0. DataConvert reads any value above 0 as true.
            parameters[114].Value = model.BatchUpdate ? 1 : 0;
            parameters[115].Value = model.CardFun;
            parameters[116].Value = model.FaceFunOn;
            parameters[117].Value = model.FaceCount;
            // FingerFunOn and CompatOldFirmware are strings bound as VarChar with a declared size
            // of 5. DataConvert keeps them as text.
            parameters[118].Value = model.FingerFunOn;
            parameters[119].Value = model.CompatOldFirmware;
            // ParamValues is a byte array bound as Binary and cast back to byte[] on reading.
            parameters[120].Value = model.ParamValues;
            parameters[121].Value = model.ACFun;
            // The four biometric fields are strings with a declared size of 100, even where the
            // names suggest counts.
            parameters[122].Value = model.BiometricType;
            parameters[123].Value = model.BiometricVersion;
            parameters[124].Value = model.BiometricMaxCount;
            parameters[125].Value = model.BiometricUsedCount;
            // WIFI, WIFIOn and WIFIDHCP fill the last three slots, 126 to 128. DataConvert sets
            // them to 0 when the stored value is empty.
            parameters[126].Value = model.WIFI;
            parameters[127].Value = model.WIFIOn;
            parameters[128].Value = model.WIFIDHCP;

			// Returns the helper's int result unchanged. Update and Delete treat the result of the
			// same helper as an affected-row count.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.Machines model)
		{
			// Writes the model back to the row with the same ID using two statements. The first
			// sets the 97 columns from MachineAlias through UserExtFmt; the second sets the card,
			// hardware, biometric and WiFi columns. True is returned only when both statements
			// report at least one affected row.
			StringBuilder strSql=new StringBuilder();
			// The SET list never includes ID. ID appears only in the WHERE clause and is bound
			// last.
			strSql.Append("update Machines set ");
			strSql.Append("MachineAlias=@p_MachineAlias,");
			strSql.Append("[IP]=@p_IP,");
			strSql.Append("SerialPort=@p_SerialPort,");
			strSql.Append("Port=@p_Port,");
			strSql.Append("Baudrate=@p_Baudrate,");
			strSql.Append("IsHost=@p_IsHost,");
			strSql.Append("Enabled=@p_Enabled,");
			strSql.Append("CommPassword=@p_CommPassword,");
			strSql.Append("UILanguage=@p_UILanguage,");
			strSql.Append("DateFormat=@p_DateFormat,");
			strSql.Append("InOutRecordWarn=@p_InOutRecordWarn,");
			strSql.Append("Idle=@p_Idle,");
			strSql.Append("Voice=@p_Voice,");
			strSql.Append("managercount=@p_managercount,");
			strSql.Append("usercount=@p_usercount,");
			strSql.Append("fingercount=@p_fingercount,");
			strSql.Append("SecretCount=@p_SecretCount,");
			strSql.Append("FirmwareVersion=@p_FirmwareVersion,");
			strSql.Append("ProductType=@p_ProductType,");
			strSql.Append("LockControl=@p_LockControl,");
			strSql.Append("Purpose=@p_Purpose,");
			strSql.Append("ProduceKind=@p_ProduceKind,");
			strSql.Append("[sn]=@p_sn,");
			strSql.Append("PhotoStamp=@p_PhotoStamp,");
			strSql.Append("IsIfChangeConfigServer2=@p_IsIfChangeConfigServer2,");
			strSql.Append("pushver=@p_pushver,");
            strSql.Append("WirelessSSID=@p_WirelessSSID, ");
            strSql.Append("WirelessKey=@p_WirelessKey, ");
            strSql.Append("WirelessAddr=@p_WirelessAddr, ");
            strSql.Append("WirelessMask=@p_WirelessMask, ");
            strSql.Append("WirelessGateWay=@p_WirelessGateWay, ");
            strSql.Append("IsWireless=@p_IsWireless, ");
            strSql.Append("status=@p_status,");
			strSql.Append("device_type=@p_device_type,");
			strSql.Append("last_activity=@p_last_activity,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("TransInterval=@p_TransInterval,");
			strSql.Append("log_stamp=@p_log_stamp,");
			strSql.Append("oplog_stamp=@p_oplog_stamp,");
			strSql.Append("photo_stamp=@p_photo_stamp,");
			strSql.Append("UpdateDB=@p_UpdateDB,");
			strSql.Append("device_name=@p_device_name,");
			strSql.Append("transaction_count=@p_transaction_count,");
			strSql.Append("main_time=@p_main_time,");
			strSql.Append("max_user_count=@p_max_user_count,");
			strSql.Append("max_finger_count=@p_max_finger_count,");
			strSql.Append("max_attlog_count=@p_max_attlog_count,");
			strSql.Append("alg_ver=@p_alg_ver,");
			strSql.Append("flash_size=@p_flash_size,");
			strSql.Append("free_flash_size=@p_free_flash_size,");
			strSql.Append("[language]=@p_language,");
			strSql.Append("lng_encode=@p_lng_encode,");
			strSql.Append("volume=@p_volume,");
			strSql.Append("is_tft=@p_is_tft,");
			strSql.Append("platform=@p_platform,");
			strSql.Append("brightness=@p_brightness,");
			strSql.Append("oem_vendor=@p_oem_vendor,");
			strSql.Append("city=@p_city,");
			strSql.Append("AccFun=@p_AccFun,");
			strSql.Append("TZAdj=@p_TZAdj,");
			strSql.Append("comm_type=@p_comm_type,");
			strSql.Append("agent_ipaddress=@p_agent_ipaddress,");
			strSql.Append("subnet_mask=@p_subnet_mask,");
			strSql.Append("gateway=@p_gateway,");
			strSql.Append("area_id=@p_area_id,");
			strSql.Append("acpanel_type=@p_acpanel_type,");
			strSql.Append("sync_time=@p_sync_time,");
			strSql.Append("four_to_two=@p_four_to_two,");
			strSql.Append("video_login=@p_video_login,");
			strSql.Append("fp_mthreshold=@p_fp_mthreshold,");
			strSql.Append("Fpversion=@p_Fpversion,");
			strSql.Append("max_comm_size=@p_max_comm_size,");
			strSql.Append("max_comm_count=@p_max_comm_count,");
			strSql.Append("realtime=@p_realtime,");
			strSql.Append("delay=@p_delay,");
			strSql.Append("encrypt=@p_encrypt,");
			strSql.Append("dstime_id=@p_dstime_id,");
			strSql.Append("door_count=@p_door_count,");
			strSql.Append("reader_count=@p_reader_count,");
			strSql.Append("aux_in_count=@p_aux_in_count,");
			strSql.Append("aux_out_count=@p_aux_out_count,");
			strSql.Append("IsOnlyRFMachine=@p_IsOnlyRFMachine,");
			strSql.Append("ConnectType=@p_ConnectType,");
			strSql.Append("MachineNumber=@p_MachineNumber,");
			strSql.Append("[alias]=@p_alias,");
			strSql.Append("ipaddress=@p_ipaddress,");
			strSql.Append("com_port=@p_com_port,");
			strSql.Append("com_address=@p_com_address,");
			strSql.Append("SimpleEventType=@p_SimpleEventType,");
			strSql.Append("FvFunOn=@p_FvFunOn,");
			strSql.Append("fvcount=@p_fvcount,");
			strSql.Append("deviceOption=@p_deviceOption,");
			// DevSDKType has no trailing comma, and each later clause starts with its own leading
			// comma. This keeps the separators balanced when clauses are added or removed at the
			// end.
			strSql.Append("DevSDKType=@p_DevSDKType ");
			strSql.Append(",UTableDesc=@p_UTableDesc ");
			strSql.Append(",IsTFTMachine=@p_IsTFTMachine ");
			strSql.Append(",PinWidth=@p_PinWidth ");
			strSql.Append(",UserExtFmt=@p_UserExtFmt ");    
			// The WHERE placeholder comes last in the text, so its parameter must be the last
			// array entry, index 97.
			strSql.Append(" where ID=@p_ID");
			// For the shared columns, this array follows the same order as Add's array up to
			// UserExtFmt, then adds @p_ID. That makes 98 entries in all.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_MachineAlias", OleDbType.VarChar,50),
					new OleDbParameter("@p_IP", OleDbType.VarChar,20),
					new OleDbParameter("@p_SerialPort", OleDbType.Integer,4),
					new OleDbParameter("@p_Port", OleDbType.Integer,4),
					new OleDbParameter("@p_Baudrate", OleDbType.Integer,4),
					new OleDbParameter("@p_IsHost", OleDbType.Boolean,1),
					new OleDbParameter("@p_Enabled", OleDbType.Boolean,1),
					new OleDbParameter("@p_CommPassword", OleDbType.VarChar,12),
					new OleDbParameter("@p_UILanguage", OleDbType.SmallInt),
					new OleDbParameter("@p_DateFormat", OleDbType.SmallInt),
					new OleDbParameter("@p_InOutRecordWarn", OleDbType.SmallInt),
					new OleDbParameter("@p_Idle", OleDbType.SmallInt),
					new OleDbParameter("@p_Voice", OleDbType.SmallInt),
					new OleDbParameter("@p_managercount", OleDbType.Integer,4),
					new OleDbParameter("@p_usercount", OleDbType.Integer,4),
					new OleDbParameter("@p_fingercount", OleDbType.Integer,4),
					new OleDbParameter("@p_SecretCount", OleDbType.Integer,4),
					new OleDbParameter("@p_FirmwareVersion", OleDbType.VarChar,50),
					new OleDbParameter("@p_ProductType", OleDbType.VarChar,20),
					new OleDbParameter("@p_LockControl", OleDbType.SmallInt),
					new OleDbParameter("@p_Purpose", OleDbType.SmallInt),
					new OleDbParameter("@p_ProduceKind", OleDbType.Integer,4),
					new OleDbParameter("@p_sn", OleDbType.VarChar,20),
					new OleDbParameter("@p_PhotoStamp", OleDbType.VarChar,20),
					new OleDbParameter("@p_IsIfChangeConfigServer2", OleDbType.Integer,4),
					new OleDbParameter("@p_pushver", OleDbType.Integer,4),
                    new OleDbParameter("@p_WirelessSSID", OleDbType.VarChar,50),
                    new OleDbParameter("@p_WirelessKey", OleDbType.VarChar,50),
                    new OleDbParameter("@p_WirelessAddr", OleDbType.VarChar,50),
                    new OleDbParameter("@p_WirelessMask", OleDbType.VarChar,50),
                    new OleDbParameter("@p_WirelessGateWay", OleDbType.VarChar,50),
                    new OleDbParameter("@p_IsWireless", OleDbType.Boolean,1),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_device_type", OleDbType.Integer,4),
					new OleDbParameter("@p_last_activity", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_TransInterval", OleDbType.Integer,4),
					new OleDbParameter("@p_log_stamp", OleDbType.VarChar,50),
					new OleDbParameter("@p_oplog_stamp", OleDbType.Binary),
					new OleDbParameter("@p_photo_stamp", OleDbType.Binary),
					new OleDbParameter("@p_UpdateDB", OleDbType.VarChar,50),
					new OleDbParameter("@p_device_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_transaction_count", OleDbType.Integer,4),
					new OleDbParameter("@p_main_time", OleDbType.VarChar,50),
					new OleDbParameter("@p_max_user_count", OleDbType.Integer,4),
					new OleDbParameter("@p_max_finger_count", OleDbType.Integer,4),
					new OleDbParameter("@p_max_attlog_count", OleDbType.Integer,4),
					new OleDbParameter("@p_alg_ver", OleDbType.VarChar,50),
					new OleDbParameter("@p_flash_size", OleDbType.VarChar,50),
					new OleDbParameter("@p_free_flash_size", OleDbType.VarChar,50),
					new OleDbParameter("@p_language", OleDbType.VarChar,50),
					new OleDbParameter("@p_lng_encode", OleDbType.VarChar,50),
					new OleDbParameter("@p_volume", OleDbType.VarChar,50),
					new OleDbParameter("@p_is_tft", OleDbType.VarChar,50),
					new OleDbParameter("@p_platform", OleDbType.VarChar,50),
					new OleDbParameter("@p_brightness", OleDbType.VarChar,50),
					new OleDbParameter("@p_oem_vendor", OleDbType.VarChar,50),
					new OleDbParameter("@p_city", OleDbType.VarChar,50),
					new OleDbParameter("@p_AccFun", OleDbType.Integer,4),
					new OleDbParameter("@p_TZAdj", OleDbType.Integer,4),
					new OleDbParameter("@p_comm_type", OleDbType.Integer,4),
					new OleDbParameter("@p_agent_ipaddress", OleDbType.VarChar,50),
					new OleDbParameter("@p_subnet_mask", OleDbType.VarChar,50),
					new OleDbParameter("@p_gateway", OleDbType.VarChar,50),
					new OleDbParameter("@p_area_id", OleDbType.Integer,4),
					new OleDbParameter("@p_acpanel_type", OleDbType.Integer,4),
					new OleDbParameter("@p_sync_time", OleDbType.Boolean,1),
					new OleDbParameter("@p_four_to_two", OleDbType.Boolean,1),
					new OleDbParameter("@p_video_login", OleDbType.VarChar,50),
					new OleDbParameter("@p_fp_mthreshold", OleDbType.Integer,4),
					new OleDbParameter("@p_Fpversion", OleDbType.Integer,4),
					new OleDbParameter("@p_max_comm_size", OleDbType.Integer,4),
					new OleDbParameter("@p_max_comm_count", OleDbType.Integer,4),
					new OleDbParameter("@p_realtime", OleDbType.Boolean,1),
					new OleDbParameter("@p_delay", OleDbType.Integer,4),
					new OleDbParameter("@p_encrypt", OleDbType.Boolean,1),
					new OleDbParameter("@p_dstime_id", OleDbType.Integer,4),
					new OleDbParameter("@p_door_count", OleDbType.Integer,4),
					new OleDbParameter("@p_reader_count", OleDbType.Integer,4),
					new OleDbParameter("@p_aux_in_count", OleDbType.Integer,4),
					new OleDbParameter("@p_aux_out_count", OleDbType.Integer,4),
					new OleDbParameter("@p_IsOnlyRFMachine", OleDbType.Integer,4),
					new OleDbParameter("@p_ConnectType", OleDbType.Integer,4),
					new OleDbParameter("@p_MachineNumber", OleDbType.Integer,4),
					new OleDbParameter("@p_alias", OleDbType.VarChar,50),
					new OleDbParameter("@p_ipaddress", OleDbType.VarChar,50),
					new OleDbParameter("@p_com_port", OleDbType.Integer),
					new OleDbParameter("@p_com_address", OleDbType.Integer),
					new OleDbParameter("@p_SimpleEventType", OleDbType.Integer),
					new OleDbParameter("@p_FvFunOn", OleDbType.Integer),
					new OleDbParameter("@p_fvcount", OleDbType.SmallInt),
					new OleDbParameter("@p_deviceOption", OleDbType.Binary),
					new OleDbParameter("@p_DevSDKType", OleDbType.Integer),
					new OleDbParameter("@p_UTableDesc", OleDbType.Binary),
					new OleDbParameter("@p_IsTFTMachine", OleDbType.Boolean,1),
					new OleDbParameter("@p_PinWidth", OleDbType.Integer,4),
					new OleDbParameter("@p_UserExtFmt", OleDbType.Integer,4),
					new OleDbParameter("@p_ID", OleDbType.Integer,4)};
			// Indexes 0 to 96 match Add's indexes for the same columns. A property moved in one
			// method must move in the other for the two to stay in step.
			parameters[0].Value = model.MachineAlias;
			parameters[1].Value = model.IP;
			parameters[2].Value = model.SerialPort;
			parameters[3].Value = model.Port;
			parameters[4].Value = model.Baudrate;
			parameters[5].Value = model.IsHost;
			parameters[6].Value = model.Enabled;
			parameters[7].Value = model.CommPassword;
			parameters[8].Value = model.UILanguage;
			parameters[9].Value = model.DateFormat;
			parameters[10].Value = model.InOutRecordWarn;
			parameters[11].Value = model.Idle;
			parameters[12].Value = model.Voice;
			parameters[13].Value = model.managercount;
			parameters[14].Value = model.usercount;
			parameters[15].Value = model.fingercount;
			parameters[16].Value = model.SecretCount;
			parameters[17].Value = model.FirmwareVersion;
			parameters[18].Value = model.ProductType;
			parameters[19].Value = model.LockControl;
			parameters[20].Value = model.Purpose;
			parameters[21].Value = model.ProduceKind;
			parameters[22].Value = model.sn;
			parameters[23].Value = model.PhotoStamp;
			parameters[24].Value = model.IsIfChangeConfigServer2;
			parameters[25].Value = model.pushver;
            parameters[26].Value = model.WirelessSSID;
            parameters[27].Value = model.WirelessKey;
            parameters[28].Value = model.WirelessAddr;
            parameters[29].Value = model.WirelessMask;
            parameters[30].Value = model.WirelessGateWay;
            parameters[31].Value = model.IsWireless;
            parameters[32].Value = model.status;
			parameters[33].Value = model.device_type;
			parameters[34].Value = model.last_activity;
			parameters[35].Value = model.create_operator;
			parameters[36].Value = model.TransInterval;
			parameters[37].Value = model.log_stamp;
			parameters[38].Value = model.oplog_stamp;
			parameters[39].Value = model.photo_stamp;
			parameters[40].Value = model.UpdateDB;
			parameters[41].Value = model.device_name;
			parameters[42].Value = model.transaction_count;
			parameters[43].Value = model.main_time;
			parameters[44].Value = model.max_user_count;
			parameters[45].Value = model.max_finger_count;
			parameters[46].Value = model.max_attlog_count;
			parameters[47].Value = model.alg_ver;
			parameters[48].Value = model.flash_size;
			parameters[49].Value = model.free_flash_size;
			parameters[50].Value = model.language;
			parameters[51].Value = model.lng_encode;
			parameters[52].Value = model.volume;
			parameters[53].Value = model.is_tft;
			parameters[54].Value = model.platform;
			parameters[55].Value = model.brightness;
			parameters[56].Value = model.oem_vendor;
			parameters[57].Value = model.city;
			parameters[58].Value = model.AccFun;
			parameters[59].Value = model.TZAdj;
			parameters[60].Value = model.comm_type;
			parameters[61].Value = model.agent_ipaddress;
			parameters[62].Value = model.subnet_mask;
			parameters[63].Value = model.gateway;
			parameters[64].Value = model.area_id;
			parameters[65].Value = model.acpanel_type;
			parameters[66].Value = model.sync_time;
			parameters[67].Value = model.four_to_two;
			parameters[68].Value = model.video_login;
			parameters[69].Value = model.fp_mthreshold;
			parameters[70].Value = model.FpVersion;
			parameters[71].Value = model.max_comm_size;
			parameters[72].Value = model.max_comm_count;
			parameters[73].Value = model.realtime;
			parameters[74].Value = model.delay;
			parameters[75].Value = model.encrypt;
			parameters[76].Value = model.dstime_id;
			parameters[77].Value = model.door_count;
			parameters[78].Value = model.reader_count;
			parameters[79].Value = model.aux_in_count;
			parameters[80].Value = model.aux_out_count;
			parameters[81].Value = model.IsOnlyRFMachine;
			parameters[82].Value = model.ConnectType;
			parameters[83].Value = model.MachineNumber;
			parameters[84].Value = model.alias;
			parameters[85].Value = model.ipaddress;
			parameters[86].Value = model.com_port;
			parameters[87].Value = model.com_address;
			parameters[88].Value = model.simpleEventType;
			parameters[89].Value = model.FvFunOn;
			parameters[90].Value = model.fvcount;
			parameters[91].Value = model.deviceOption;
			parameters[92].Value = model.DevSDKType;
            // Same rule as in Add: an empty description becomes DBNull, and anything else becomes
            // bytes in Encoding.Default.
            if (string.IsNullOrEmpty(model.UDataTableDescription))
                parameters[93].Value = DBNull.Value;
            else
			    parameters[93].Value = System.Text.Encoding.Default.GetBytes(model.UDataTableDescription);
			parameters[94].Value = model.IsTFTMachine;
			parameters[95].Value = model.PinWidth;
			parameters[96].Value = model.UserExtFmt;
			// ID goes last to match the WHERE placeholder. A model whose ID matches no row leaves
			// the first statement with 0 affected rows.
			parameters[97].Value = model.ID;
			// rows is the helper's affected-row count for the first statement.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
            // When no row matched, the method returns false before the second statement is built.
            // The second statement therefore only runs for an ID that the first one found.
            if (rows <=0)
            {
                return false;
            }
            // A fresh array is built because the second statement has a different placeholder
            // list. Reusing the old array would bind its first values to the wrong columns.
            parameters = null;

            // The second statement updates the remaining columns of the same row, again keyed by
            // ID in its WHERE clause.
            strSql = new StringBuilder();
            strSql.Append("update Machines set ");
            strSql.Append("Only1_1Mode=@p_Only1_1Mode ");
            strSql.Append(",OnlyCheckCard=@p_OnlyCheckCard ");
            strSql.Append(",MifireMustRegistered=@p_MifireMustRegistered ");
            strSql.Append(",RFCardOn=@p_RFCardOn ");
            strSql.Append(",Mifire=@p_Mifire ");
            strSql.Append(",MifireId=@p_MifireId ");
            strSql.Append(",NetOn=@p_NetOn ");
            strSql.Append(",RS232On=@p_RS232On ");
            strSql.Append(",RS485On=@p_RS485On ");
            strSql.Append(",FreeType=@p_FreeType ");
            strSql.Append(",FreeTime=@p_FreeTime ");
            strSql.Append(",NoDisplayFun=@p_NoDisplayFun ");
            strSql.Append(",VoiceTipsOn=@p_VoiceTipsOn ");
            strSql.Append(",TOMenu=@p_TOMenu ");
            strSql.Append(",StdVolume=@p_StdVolume ");
            strSql.Append(",VRYVH=@p_VRYVH ");
            strSql.Append(",KeyPadBeep=@p_KeyPadBeep ");
            strSql.Append(",[BatchUpdate]=@p_BatchUpdate ");
            strSql.Append(",[CardFun]=@p_CardFun ");
            strSql.Append(",[FaceFunOn]=@p_FaceFunOn ");
            strSql.Append(",[FaceCount]=@p_FaceCount ");
            strSql.Append(",[FingerFunOn]=@p_FingerFunOn ");
            strSql.Append(",[CompatOldFirmware]=@p_CompatOldFirmware ");
            strSql.Append(",[ParamValues]=@p_ParamValues ");
            strSql.Append(",[ACFun]=@p_ACFun ");
            strSql.Append(",[BiometricType]=@p_BiometricType ");
            strSql.Append(",[BiometricVersion]=@p_BiometricVersion ");
            strSql.Append(",[BiometricMaxCount]=@p_BiometricMaxCount ");
            strSql.Append(",[BiometricUsedCount]=@p_BiometricUsedCount ");
            strSql.Append(",[WIFI]=@p_WIFI ");
            strSql.Append(",[WIFIOn]=@p_WIFIOn ");
            strSql.Append(",[WIFIDHCP]=@p_WIFIDHCP ");
            strSql.Append(" where ID=@p_ID");
            // 33 parameters: 32 column values in SET order, then @p_ID for the WHERE clause.
            parameters = new OleDbParameter[]{
                        new OleDbParameter("@p_Only1_1Mode", OleDbType.Integer,4),
                        new OleDbParameter("@p_OnlyCheckCard", OleDbType.Integer,4), 
                        new OleDbParameter("@p_MifireMustRegistered", OleDbType.Integer,4),
                        new OleDbParameter("@p_RFCardOn", OleDbType.Integer,4),
                        new OleDbParameter("@p_Mifire", OleDbType.Integer,4),
                        new OleDbParameter("@p_MifireId", OleDbType.Integer,4),
                        new OleDbParameter("@p_NetOn", OleDbType.Integer,4),
                        new OleDbParameter("@p_RS232On", OleDbType.Integer,4),
                        new OleDbParameter("@p_RS485On", OleDbType.Integer,4),
                        new OleDbParameter("@p_FreeType", OleDbType.Integer,4),
                        new OleDbParameter("@p_FreeTime", OleDbType.Integer,4),
                        new OleDbParameter("@p_NoDisplayFun", OleDbType.Integer,4),
                        new OleDbParameter("@p_VoiceTipsOn", OleDbType.Integer,4),
                        new OleDbParameter("@p_TOMenu", OleDbType.Integer,4),
                        new OleDbParameter("@p_StdVolume", OleDbType.Integer,4),
                        new OleDbParameter("@p_VRYVH", OleDbType.Integer,4),
                        new OleDbParameter("@p_KeyPadBeep", OleDbType.Integer,4),
                        new OleDbParameter("@p_BatchUpdate", OleDbType.Integer,4),
                        new OleDbParameter("@p_CardFun", OleDbType.Integer,4),
                        new OleDbParameter("@p_FaceFunOn", OleDbType.Integer,4),
                        new OleDbParameter("@p_FaceCount", OleDbType.Integer,4),
                        new OleDbParameter("@p_FingerFunOn", OleDbType.VarChar,5),
                        new OleDbParameter("@p_CompatOldFirmware", OleDbType.VarChar,5),
                        new OleDbParameter("@p_ParamValues", OleDbType.Binary),
                        new OleDbParameter("@p_ACFun", OleDbType.Integer,4),
                        new OleDbParameter("@p_BiometricType", OleDbType.VarChar,100),
                        new OleDbParameter("@p_BiometricVersion", OleDbType.VarChar,100),
                        new OleDbParameter("@p_BiometricMaxCount", OleDbType.VarChar,100),
                        new OleDbParameter("@p_BiometricUsedCount", OleDbType.VarChar,100),
                        new OleDbParameter("@p_WIFI", OleDbType.Integer,4),
                        new OleDbParameter("@p_WIFIOn", OleDbType.Integer,4),
                        new OleDbParameter("@p_WIFIDHCP", OleDbType.Integer,4),
                        new OleDbParameter("@p_ID", OleDbType.Integer,4)};
            // Index k here matches the kth SET clause of this second statement, not the indexes
            // used in Add.
            parameters[0].Value = model.Only1_1Mode;
            parameters[1].Value = model.OnlyCheckCard;
            parameters[2].Value = model.MifireMustRegistered;
            parameters[3].Value = model.RFCardOn;
            parameters[4].Value = model.Mifire;
            parameters[5].Value = model.MifireId;
            parameters[6].Value = model.NetOn;
            parameters[7].Value = model.RS232On;
            parameters[8].Value = model.RS485On;
            parameters[9].Value = model.FreeType;
            parameters[10].Value = model.FreeTime;
            parameters[11].Value = model.NoDisplayFun;
            parameters[12].Value = model.VoiceTipsOn;
            parameters[13].Value = model.TOMenu;
            // VOLUME again feeds the StdVolume column, the same mapping as in Add.
            parameters[14].Value = model.VOLUME;
            parameters[15].Value = model.VRYVH;
            parameters[16].Value = model.KeyPadBeep;
            // true is stored as 1 and false as 0, matching Add, so DataConvert's greater-than-0
            // test reads either method's value back correctly.
            parameters[17].Value = model.BatchUpdate ? 1 : 0;
            parameters[18].Value = model.CardFun;
            parameters[19].Value = model.FaceFunOn;
            parameters[20].Value = model.FaceCount;
            parameters[21].Value = model.FingerFunOn;
            parameters[22].Value = model.CompatOldFirmware;
            parameters[23].Value = model.ParamValues;
            parameters[24].Value = model.ACFun;
            parameters[25].Value = model.BiometricType;
            parameters[26].Value = model.BiometricVersion;
            parameters[27].Value = model.BiometricMaxCount;
            parameters[28].Value = model.BiometricUsedCount;
            parameters[29].Value = model.WIFI;
            parameters[30].Value = model.WIFIOn;
            parameters[31].Value = model.WIFIDHCP;
            // ID is bound last to match the trailing WHERE placeholder.
            parameters[32].Value = model.ID;
            // The method's result depends on this count. If the first statement changed a row but
            // this one reports 0, false is returned even though the first statement has already
            // run.
            rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
            
		}

        
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int ID)
		{
			
			// Deletes the machine row by ID. Only when a row was removed does it clear related
			// data: linkage, antiback and interlock rows through their data classes, devcmds rows
			// with status 0 for this SN_id, and auxiliary rows through AccAuxiliaryDal.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Machines ");
			strSql.Append(" where ID=@p_ID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_ID", OleDbType.Integer,4)			};
			parameters[0].Value = ID;

			// A count of 0 means no machine had this ID, and then nothing else is touched.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			if (rows > 0)
			{
                // Each related data class is created fresh and given the device ID. The calls run
                // one after another, after the machine row is already gone.
                AccLinkAgeIoDal BLLT = new AccLinkAgeIoDal();
                BLLT.DeleteByDevID(ID);
                AccAntibackDal BLLZ = new AccAntibackDal();
                BLLZ.DeleteByDevID(ID);
                AccInterlockDal BLLL = new AccInterlockDal();
                BLLL.DeleteByDevID(ID);
                // ID is an int, so concatenating it adds only digits to the SQL. For example, ID 7
                // gives 'delete from devcmds where SN_id=7 and status=0 '. Rows with any status
                // other than 0 stay.
                DbHelperOleDb.ExecuteSql("delete from devcmds where SN_id=" + ID + " and status=0 ");
               
                //删除辅助输出表对应辅助口关联的门
                AccAuxiliaryDal Dal = new AccAuxiliaryDal();
                // DeleteByMachineIdList takes a comma-separated ID string, so a single ID is
                // passed as its text form, for example "7".
                Dal.DeleteByMachineIdList(ID.ToString());
 
				// true reports only that the machine row was deleted. The cleanup calls above
				// return nothing that is checked here.
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string IDlist )
		{
            // Rebuilds IDlist so that only integers reach the SQL. For example, " 3, '7',x,12"
            // becomes "3,7,12". A null IDlist is treated as an empty string and ends with false.
            StringBuilder ids = new StringBuilder();
            foreach (string item in (IDlist ?? "").Split(','))
            {
                int id;
                // Each item is trimmed of whitespace and then of single quotes before parsing, so
                // '7' is accepted as 7. Items that do not parse, such as x, are dropped. Negative
                // numbers parse and are kept.
                if (int.TryParse(item.Trim().Trim('\''), out id))
                {
                    // A comma is written only between kept items, so the result never starts or
                    // ends with one.
                    if (ids.Length > 0)
                    {
                        ids.Append(",");
                    }
                    ids.Append(id);
                }
            }
            // If no item parsed, false is returned before any statement runs.
            if (ids.Length == 0)
            {
                return false;
            }
            // From here on IDlist holds the cleaned list, used both in the IN clause and for the
            // per-ID cleanup.
            IDlist = ids.ToString();

			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Machines ");
			// With the list "3,7,12", the statement becomes 'delete from Machines  where ID in
			// (3,7,12)  '.
			strSql.Append(" where ID in ("+IDlist + ")  ");
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
			// Cleanup runs when at least one machine row was deleted, and then for every ID in the
			// list, including IDs that matched no machine. A duplicated ID is processed once for
			// each time it appears.
			if (rows > 0)
			{
                // As Delete(ID) does for one machine.
                foreach (string id in IDlist.Split(','))
                {
                    // int.Parse cannot fail here, because every entry was written from a parsed
                    // int above.
                    int devID = int.Parse(id);
                    new AccLinkAgeIoDal().DeleteByDevID(devID);
                    new AccAntibackDal().DeleteByDevID(devID);
                    new AccInterlockDal().DeleteByDevID(devID);
                    // This statement binds the ID as a parameter rather than concatenating it. The
                    // effect is the same as in Delete: devcmds rows with status 0 for that ID are
                    // removed.
                    DbHelperOleDb.ExecuteSql("delete from devcmds where SN_id=@p_ID and status=0 ", new OleDbParameter("@p_ID", devID));
                }
                //删除辅助输出表对应辅助口关联的门
                AccAuxiliaryDal Dal = new AccAuxiliaryDal();
                // The auxiliary cleanup is called once with the whole cleaned list rather than
                // once per ID.
                Dal.DeleteByMachineIdList(IDlist);
				return true;
			}
			else
			{
				return false;
			}
		}

        /// <summary>
        /// Builds a Machines model from one row returned by GetModel or GetList. Every column read
        /// here must exist in the row's table, because DataRow's indexer throws ArgumentException
        /// for an unknown column name. A column is copied only when its text form is non-empty.
        /// Numbers go through int.Parse or short.Parse, which throw on text that is not a whole
        /// number in range.
        /// </summary>
        public Machines DataConvert(DataRow dr)
        {
            // Because a new model is the starting point, any column skipped below keeps whatever
            // value the Machines class gives that property by default.
            Machines model = new Machines();
            // For a column that exists, the indexer returns DBNull rather than null when the value
            // is NULL. DBNull's text form is empty, so the second test is the one that skips NULL
            // values.
            if (dr["ID"] != null && dr["ID"].ToString() != "")
            {
                // ID is parsed from text; for example, an Int32 value 15 becomes "15" and then 15.
                model.ID = int.Parse(dr["ID"].ToString());
            }
            if (dr["MachineAlias"] != null && dr["MachineAlias"].ToString() != "")
            {
                model.MachineAlias = dr["MachineAlias"].ToString();
            }
            if (dr["ConnectType"] != null && dr["ConnectType"].ToString() != "")
            {
                model.ConnectType = int.Parse(dr["ConnectType"].ToString());
            }
            if (dr["IP"] != null && dr["IP"].ToString() != "")
            {
                model.IP = dr["IP"].ToString();
            }
            if (dr["SerialPort"] != null && dr["SerialPort"].ToString() != "")
            {
                model.SerialPort = int.Parse(dr["SerialPort"].ToString());
            }
            if (dr["Port"] != null && dr["Port"].ToString() != "")
            {
                model.Port = int.Parse(dr["Port"].ToString());
            }
            if (dr["Baudrate"] != null && dr["Baudrate"].ToString() != "")
            {
                model.Baudrate = int.Parse(dr["Baudrate"].ToString());
            }
            if (dr["MachineNumber"] != null && dr["MachineNumber"].ToString() != "")
            {
                model.MachineNumber = int.Parse(dr["MachineNumber"].ToString());
            }
            // Flags are read from their text: "1" or any casing of "true" gives true. For example,
            // a Boolean True gives "True", which lowers to "true". Any other non-empty text, such
            // as "0" or "False", gives false.
            if (dr["IsHost"] != null && dr["IsHost"].ToString() != "")
            {
                if ((dr["IsHost"].ToString() == "1") || (dr["IsHost"].ToString().ToLower() == "true"))
                {
                    model.IsHost = true;
                }
                else
                {
                    model.IsHost = false;
                }
            }
            if (dr["Enabled"] != null && dr["Enabled"].ToString() != "")
            {
                if ((dr["Enabled"].ToString() == "1") || (dr["Enabled"].ToString().ToLower() == "true"))
                {
                    model.Enabled = true;
                }
                else
                {
                    model.Enabled = false;
                }
            }
            if (dr["CommPassword"] != null && dr["CommPassword"].ToString() != "")
            {
                model.CommPassword = dr["CommPassword"].ToString();
            }
            if (dr["UILanguage"] != null && dr["UILanguage"].ToString() != "")
            {
                // short.Parse throws OverflowException outside -32768 to 32767. UILanguage,
                // DateFormat, InOutRecordWarn, Idle, Voice, LockControl and Purpose must therefore
                // hold values in that range.
                model.UILanguage = short.Parse(dr["UILanguage"].ToString());
            }
            if (dr["DateFormat"] != null && dr["DateFormat"].ToString() != "")
            {
                model.DateFormat = short.Parse(dr["DateFormat"].ToString());
            }
            if (dr["InOutRecordWarn"] != null && dr["InOutRecordWarn"].ToString() != "")
            {
                model.InOutRecordWarn = short.Parse(dr["InOutRecordWarn"].ToString());
            }
            if (dr["Idle"] != null && dr["Idle"].ToString() != "")
            {
                model.Idle = short.Parse(dr["Idle"].ToString());
            }
            if (dr["Voice"] != null && dr["Voice"].ToString() != "")
            {
                model.Voice = short.Parse(dr["Voice"].ToString());
            }
            // managercount, usercount, fingercount and SecretCount are parsed as int here,
            // whatever parameter type was used when they were written.
            if (dr["managercount"] != null && dr["managercount"].ToString() != "")
            {
                model.managercount = int.Parse(dr["managercount"].ToString());
            }
            if (dr["usercount"] != null && dr["usercount"].ToString() != "")
            {
                model.usercount = int.Parse(dr["usercount"].ToString());
            }
            if (dr["fingercount"] != null && dr["fingercount"].ToString() != "")
            {
                model.fingercount = int.Parse(dr["fingercount"].ToString());
            }
            if (dr["SecretCount"] != null && dr["SecretCount"].ToString() != "")
            {
                model.SecretCount = int.Parse(dr["SecretCount"].ToString());
            }
            // Each column sets only its own property, so the order of these reads does not change
            // the result.
            if (dr["ACFun"] != null && dr["ACFun"].ToString() != "")
            {
                model.ACFun = int.Parse(dr["ACFun"].ToString());
            }
            if (dr["FirmwareVersion"] != null && dr["FirmwareVersion"].ToString() != "")
            {
                model.FirmwareVersion = dr["FirmwareVersion"].ToString();
            }
            if (dr["ProductType"] != null && dr["ProductType"].ToString() != "")
            {
                model.ProductType = dr["ProductType"].ToString();
            }
            if (dr["LockControl"] != null && dr["LockControl"].ToString() != "")
            {
                model.LockControl = short.Parse(dr["LockControl"].ToString());
            }
            if (dr["Purpose"] != null && dr["Purpose"].ToString() != "")
            {
                model.Purpose = short.Parse(dr["Purpose"].ToString());
            }
            if (dr["ProduceKind"] != null && dr["ProduceKind"].ToString() != "")
            {
                model.ProduceKind = int.Parse(dr["ProduceKind"].ToString());
            }
            if (dr["sn"] != null && dr["sn"].ToString() != "")
            {
                model.sn = dr["sn"].ToString();
            }
            if (dr["PhotoStamp"] != null && dr["PhotoStamp"].ToString() != "")
            {
                model.PhotoStamp = dr["PhotoStamp"].ToString();
            }
            if (dr["IsIfChangeConfigServer2"] != null && dr["IsIfChangeConfigServer2"].ToString() != "")
            {
                model.IsIfChangeConfigServer2 = int.Parse(dr["IsIfChangeConfigServer2"].ToString());
            }
            if (dr["pushver"] != null && dr["pushver"].ToString() != "")
            {
                model.pushver = int.Parse(dr["pushver"].ToString());
            }
            // Neither Add nor Update in this class sets change_operator, change_time, create_time,
            // the delete columns or trans_times. Their values are whatever the table already
            // holds.
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                // Dates go through ToString and DateTime.Parse, both of which use the current
                // culture. The text produced here is therefore parsed back under the same culture
                // settings.
                model.change_time = DateTime.Parse(dr["change_time"].ToString());
            }
            if (dr["create_operator"] != null && dr["create_operator"].ToString() != "")
            {
                model.create_operator = dr["create_operator"].ToString();
            }
            if (dr["create_time"] != null && dr["create_time"].ToString() != "")
            {
                model.create_time = DateTime.Parse(dr["create_time"].ToString());
            }
            if (dr["delete_operator"] != null && dr["delete_operator"].ToString() != "")
            {
                model.delete_operator = dr["delete_operator"].ToString();
            }
            if (dr["delete_time"] != null && dr["delete_time"].ToString() != "")
            {
                model.delete_time = DateTime.Parse(dr["delete_time"].ToString());
            }
            if (dr["status"] != null && dr["status"].ToString() != "")
            {
                model.status = int.Parse(dr["status"].ToString());
            }
            if (dr["device_type"] != null && dr["device_type"].ToString() != "")
            {
                model.device_type = int.Parse(dr["device_type"].ToString());
            }
            if (dr["last_activity"] != null && dr["last_activity"].ToString() != "")
            {
                model.last_activity = DateTime.Parse(dr["last_activity"].ToString());
            }
            if (dr["trans_times"] != null && dr["trans_times"].ToString() != "")
            {
                model.trans_times = dr["trans_times"].ToString();
            }
            if (dr["TransInterval"] != null && dr["TransInterval"].ToString() != "")
            {
                model.TransInterval = int.Parse(dr["TransInterval"].ToString());
            }
            if (dr["log_stamp"] != null && dr["log_stamp"].ToString() != "")
            {
                model.log_stamp = dr["log_stamp"].ToString();
            }
            if (dr["oplog_stamp"] != null && dr["oplog_stamp"].ToString() != "")
            {
                // Binary columns are cast straight to byte[], so a non-NULL value of another type
                // would throw InvalidCastException. A byte[] has the non-empty text
                // "System.Byte[]", so even an empty array passes the test and is copied.
                model.oplog_stamp = (byte[])dr["oplog_stamp"];
            }
            if (dr["photo_stamp"] != null && dr["photo_stamp"].ToString() != "")
            {
                model.photo_stamp = (byte[])dr["photo_stamp"];
            }
            if (dr["UpdateDB"] != null && dr["UpdateDB"].ToString() != "")
            {
                model.UpdateDB = dr["UpdateDB"].ToString();
            }
            if (dr["device_name"] != null && dr["device_name"].ToString() != "")
            {
                model.device_name = dr["device_name"].ToString();
            }
            if (dr["transaction_count"] != null && dr["transaction_count"].ToString() != "")
            {
                model.transaction_count = int.Parse(dr["transaction_count"].ToString());
            }
            if (dr["main_time"] != null && dr["main_time"].ToString() != "")
            {
                model.main_time = dr["main_time"].ToString();
            }
            if (dr["max_user_count"] != null && dr["max_user_count"].ToString() != "")
            {
                model.max_user_count = int.Parse(dr["max_user_count"].ToString());
            }
            if (dr["max_finger_count"] != null && dr["max_finger_count"].ToString() != "")
            {
                model.max_finger_count = int.Parse(dr["max_finger_count"].ToString());
            }
            if (dr["max_attlog_count"] != null && dr["max_attlog_count"].ToString() != "")
            {
                model.max_attlog_count = int.Parse(dr["max_attlog_count"].ToString());
            }
            if (dr["alg_ver"] != null && dr["alg_ver"].ToString() != "")
            {
                model.alg_ver = dr["alg_ver"].ToString();
            }
            if (dr["flash_size"] != null && dr["flash_size"].ToString() != "")
            {
                model.flash_size = dr["flash_size"].ToString();
            }
            if (dr["free_flash_size"] != null && dr["free_flash_size"].ToString() != "")
            {
                model.free_flash_size = dr["free_flash_size"].ToString();
            }
            if (dr["language"] != null && dr["language"].ToString() != "")
            {
                model.language = dr["language"].ToString();
            }
            if (dr["lng_encode"] != null && dr["lng_encode"].ToString() != "")
            {
                model.lng_encode = dr["lng_encode"].ToString();
            }
            if (dr["volume"] != null && dr["volume"].ToString() != "")
            {
                model.volume = dr["volume"].ToString();
            }
            if (dr["is_tft"] != null && dr["is_tft"].ToString() != "")
            {
                model.is_tft = dr["is_tft"].ToString();
            }
            if (dr["platform"] != null && dr["platform"].ToString() != "")
            {
                model.platform = dr["platform"].ToString();
            }
            if (dr["brightness"] != null && dr["brightness"].ToString() != "")
            {
                model.brightness = dr["brightness"].ToString();
            }
            if (dr["oem_vendor"] != null && dr["oem_vendor"].ToString() != "")
            {
                model.oem_vendor = dr["oem_vendor"].ToString();
            }
            if (dr["city"] != null && dr["city"].ToString() != "")
            {
                model.city = dr["city"].ToString();
            }
            if (dr["AccFun"] != null && dr["AccFun"].ToString() != "")
            {
                model.AccFun = int.Parse(dr["AccFun"].ToString());
            }
            if (dr["TZAdj"] != null && dr["TZAdj"].ToString() != "")
            {
                model.TZAdj = int.Parse(dr["TZAdj"].ToString());
            }
            if (dr["comm_type"] != null && dr["comm_type"].ToString() != "")
            {
                model.comm_type = int.Parse(dr["comm_type"].ToString());
            }
            if (dr["agent_ipaddress"] != null && dr["agent_ipaddress"].ToString() != "")
            {
                model.agent_ipaddress = dr["agent_ipaddress"].ToString();
            }
            if (dr["subnet_mask"] != null && dr["subnet_mask"].ToString() != "")
            {
                model.subnet_mask = dr["subnet_mask"].ToString();
            }
            if (dr["gateway"] != null && dr["gateway"].ToString() != "")
            {
                model.gateway = dr["gateway"].ToString();
            }
            if (dr["area_id"] != null && dr["area_id"].ToString() != "")
            {
                model.area_id = int.Parse(dr["area_id"].ToString());
            }
            if (dr["acpanel_type"] != null && dr["acpanel_type"].ToString() != "")
            {
                model.acpanel_type = int.Parse(dr["acpanel_type"].ToString());
            }
            if (dr["sync_time"] != null && dr["sync_time"].ToString() != "")
            {
                if ((dr["sync_time"].ToString() == "1") || (dr["sync_time"].ToString().ToLower() == "true"))
                {
                    model.sync_time = true;
                }
                else
                {
                    model.sync_time = false;
                }
            }
            if (dr["four_to_two"] != null && dr["four_to_two"].ToString() != "")
            {
                if ((dr["four_to_two"].ToString() == "1") || (dr["four_to_two"].ToString().ToLower() == "true"))
                {
                    model.four_to_two = true;
                }
                else
                {
                    model.four_to_two = false;
                }
            }
            if (dr["video_login"] != null && dr["video_login"].ToString() != "")
            {
                model.video_login = dr["video_login"].ToString();
            }
            if (dr["fp_mthreshold"] != null && dr["fp_mthreshold"].ToString() != "")
            {
                model.fp_mthreshold = int.Parse(dr["fp_mthreshold"].ToString());
            }
            if (dr["Fpversion"] != null && dr["Fpversion"].ToString() != "")
            {
                model.FpVersion = int.Parse(dr["Fpversion"].ToString());
            }
            if (dr["max_comm_size"] != null && dr["max_comm_size"].ToString() != "")
            {
                model.max_comm_size = int.Parse(dr["max_comm_size"].ToString());
            }
            if (dr["max_comm_count"] != null && dr["max_comm_count"].ToString() != "")
            {
                model.max_comm_count = int.Parse(dr["max_comm_count"].ToString());
            }
            if (dr["realtime"] != null && dr["realtime"].ToString() != "")
            {
                if ((dr["realtime"].ToString() == "1") || (dr["realtime"].ToString().ToLower() == "true"))
                {
                    model.realtime = true;
                }
                else
                {
                    model.realtime = false;
                }
            }
            if (dr["delay"] != null && dr["delay"].ToString() != "")
            {
                model.delay = int.Parse(dr["delay"].ToString());
            }
            if (dr["encrypt"] != null && dr["encrypt"].ToString() != "")
            {
                if ((dr["encrypt"].ToString() == "1") || (dr["encrypt"].ToString().ToLower() == "true"))
                {
                    model.encrypt = true;
                }
                else
                {
                    model.encrypt = false;
                }
            }
            if (dr["dstime_id"] != null && dr["dstime_id"].ToString() != "")
            {
                model.dstime_id = int.Parse(dr["dstime_id"].ToString());
            }
            if (dr["door_count"] != null && dr["door_count"].ToString() != "")
            {
                model.door_count = int.Parse(dr["door_count"].ToString());
            }
            if (dr["reader_count"] != null && dr["reader_count"].ToString() != "")
            {
                model.reader_count = int.Parse(dr["reader_count"].ToString());
            }
            if (dr["aux_in_count"] != null && dr["aux_in_count"].ToString() != "")
            {
                model.aux_in_count = int.Parse(dr["aux_in_count"].ToString());
            }
            if (dr["aux_out_count"] != null && dr["aux_out_count"].ToString() != "")
            {
                model.aux_out_count = int.Parse(dr["aux_out_count"].ToString());
            }
            if (dr["IsOnlyRFMachine"] != null && dr["IsOnlyRFMachine"].ToString() != "")
            {
                model.IsOnlyRFMachine = int.Parse(dr["IsOnlyRFMachine"].ToString());
            }
            if (dr["alias"] != null && dr["alias"].ToString() != "")
            {
                model.alias = dr["alias"].ToString();
            }
            if (dr["ipaddress"] != null && dr["ipaddress"].ToString() != "")
            {
                model.ipaddress = dr["ipaddress"].ToString();
            }
            if (dr["com_port"] != null && dr["com_port"].ToString() != "")
            {
                model.com_port = int.Parse(dr["com_port"].ToString());
            }
            if (dr["com_address"] != null && dr["com_address"].ToString() != "")
            {
                model.com_address = int.Parse(dr["com_address"].ToString());
            }
            if (dr["SimpleEventType"] != null && dr["SimpleEventType"].ToString() != "")
            {
                model.simpleEventType = int.Parse(dr["SimpleEventType"].ToString());
            }
            if (dr["FvFunOn"] != null && dr["FvFunOn"].ToString() != "")
            {
                model.FvFunOn = int.Parse(dr["FvFunOn"].ToString());
            }
            if (dr["fvcount"] != null && dr["fvcount"].ToString() != "")
            {
                // fvcount is read as int even though Add and Update write it through a SmallInt
                // parameter.
                model.fvcount = int.Parse(dr["fvcount"].ToString());
            }
            if (dr["deviceOption"] != null && dr["deviceOption"].ToString() != "")
            {
                model.deviceOption = (byte[])dr["deviceOption"];
            }
            // TryParse leaves devType at 0 when the text does not parse, which yields (SDKType)0.
            // Values 0, 1 and 2 are cast directly. Any other number, for example 5 or -1, falls
            // back to StandaloneSDK.
            if (dr["DevSDKType"] != null && dr["DevSDKType"].ToString() != "")
            {
                int devType;
                int.TryParse(dr["DevSDKType"].ToString(), out devType);
                if (devType >= 0 && devType <= 2)
                    model.DevSDKType = (SDKType)devType;
                else
                    model.DevSDKType = SDKType.StandaloneSDK;
            }
            if (dr["UTableDesc"] != null && dr["UTableDesc"].ToString() != "")
            {
                // The blob is decoded with Encoding.Default, as Add and Update encoded it. Text
                // survives the round trip only when both sides run with the same default encoding.
                model.UDataTableDescription = System.Text.Encoding.Default.GetString((byte[])dr["UTableDesc"]);
            }
            if (dr["IsTFTMachine"] != null && dr["IsTFTMachine"].ToString() != "")
            {
                if ((dr["IsTFTMachine"].ToString() == "1") || (dr["IsTFTMachine"].ToString().ToLower() == "true"))
                {
                    model.IsTFTMachine = true;
                }
                else
                {
                    model.IsTFTMachine = false;
                }
            }
            if (dr["PinWidth"] != null && dr["PinWidth"].ToString() != "")
            {
                model.PinWidth = int.Parse(dr["PinWidth"].ToString());
            }
            if (dr["UserExtFmt"] != null && dr["UserExtFmt"].ToString() != "")
            {
                model.UserExtFmt = int.Parse(dr["UserExtFmt"].ToString());
            }
            if (dr["Only1_1Mode"] != null && dr["Only1_1Mode"].ToString() != "")
            {
                model.Only1_1Mode = int.Parse(dr["Only1_1Mode"].ToString());
            }
            if (dr["OnlyCheckCard"] != null && dr["OnlyCheckCard"].ToString() != "")
            {
                model.OnlyCheckCard = int.Parse(dr["OnlyCheckCard"].ToString());
            }
            if (dr["MifireMustRegistered"] != null && dr["MifireMustRegistered"].ToString() != "")
            {
                model.MifireMustRegistered = int.Parse(dr["MifireMustRegistered"].ToString());
            }
            if (dr["RFCardOn"] != null && dr["RFCardOn"].ToString() != "")
            {
                model.RFCardOn = int.Parse(dr["RFCardOn"].ToString());
            }
            if (dr["Mifire"] != null && dr["Mifire"].ToString() != "")
            {
                model.Mifire = int.Parse(dr["Mifire"].ToString());
            }
            if (dr["MifireId"] != null && dr["MifireId"].ToString() != "")
            {
                model.MifireId = int.Parse(dr["MifireId"].ToString());
            }
            if (dr["NetOn"] != null && dr["NetOn"].ToString() != "")
            {
                model.NetOn = int.Parse(dr["NetOn"].ToString());
            }
            if (dr["RS232On"] != null && dr["RS232On"].ToString() != "")
            {
                model.RS232On = int.Parse(dr["RS232On"].ToString());
            }
            if (dr["RS485On"] != null && dr["RS485On"].ToString() != "")
            {
                model.RS485On = int.Parse(dr["RS485On"].ToString());
            }
            if (dr["FreeType"] != null && dr["FreeType"].ToString() != "")
            {
                model.FreeType = int.Parse(dr["FreeType"].ToString());
            }
            if (dr["FreeTime"] != null && dr["FreeTime"].ToString() != "")
            {
                model.FreeTime = int.Parse(dr["FreeTime"].ToString());
            }
            if (dr["NoDisplayFun"] != null && dr["NoDisplayFun"].ToString() != "")
            {
                model.NoDisplayFun = int.Parse(dr["NoDisplayFun"].ToString());
            }
            if (dr["VoiceTipsOn"] != null && dr["VoiceTipsOn"].ToString() != "")
            {
                model.VoiceTipsOn = int.Parse(dr["VoiceTipsOn"].ToString());
            }
            if (dr["TOMenu"] != null && dr["TOMenu"].ToString() != "")
            {
                model.TOMenu = int.Parse(dr["TOMenu"].ToString());
            }
            if (dr["StdVolume"] != null && dr["StdVolume"].ToString() != "")
            {
                // The StdVolume column fills the VOLUME property. The lower-case volume property
                // was filled earlier from the text column volume.
                model.VOLUME = int.Parse(dr["StdVolume"].ToString());
            }
            if (dr["VRYVH"] != null && dr["VRYVH"].ToString() != "")
            {
                model.VRYVH = int.Parse(dr["VRYVH"].ToString());
            }
            if (dr["KeyPadBeep"] != null && dr["KeyPadBeep"].ToString() != "")
            {
                model.KeyPadBeep = int.Parse(dr["KeyPadBeep"].ToString());
            }
            if (dr["BatchUpdate"] != null && dr["BatchUpdate"].ToString() != "")
            {
                // Any stored value above 0 means true. For example, 1 or 2 gives true, while 0 or
                // -1 gives false.
                model.BatchUpdate = (int.Parse(dr["BatchUpdate"].ToString()) > 0);
            }
            if (dr["CardFun"] != null && dr["CardFun"].ToString() != "")
            {
                model.CardFun = int.Parse(dr["CardFun"].ToString());
            }
            if (dr["FaceFunOn"] != null && dr["FaceFunOn"].ToString() != "")
            {
                model.FaceFunOn = int.Parse(dr["FaceFunOn"].ToString());
            }
            if (dr["FaceCount"] != null && dr["FaceCount"].ToString() != "")
            {
                model.FaceCount = int.Parse(dr["FaceCount"].ToString());
            }
            // FingerFunOn and CompatOldFirmware are kept as strings, matching their VarChar
            // storage.
            if (dr["FingerFunOn"] != null && dr["FingerFunOn"].ToString() != "")
            {
                model.FingerFunOn = dr["FingerFunOn"].ToString();
            }
            if (dr["CompatOldFirmware"] != null && dr["CompatOldFirmware"].ToString() != "")
            {
                model.CompatOldFirmware = dr["CompatOldFirmware"].ToString();
            }
            if (dr["ParamValues"] != null && dr["ParamValues"].ToString() != "")
            {
                model.ParamValues = (byte[])dr["ParamValues"];
            }
            // The wireless settings are plain text copied as stored. The IsWireless flag below
            // uses the same 1-or-true rule as the other flags.
            if (dr["WirelessSSID"] != null && dr["WirelessSSID"].ToString() != "")
            {
                model.WirelessSSID = dr["WirelessSSID"].ToString();
            }
            if (dr["WirelessKey"] != null && dr["WirelessKey"].ToString() != "")
            {
                model.WirelessKey = dr["WirelessKey"].ToString();
            }
            if (dr["WirelessAddr"] != null && dr["WirelessAddr"].ToString() != "")
            {
                model.WirelessAddr = dr["WirelessAddr"].ToString();
            }
            if (dr["WirelessMask"] != null && dr["WirelessMask"].ToString() != "")
            {
                model.WirelessMask = dr["WirelessMask"].ToString();
            }
            if (dr["BiometricType"] != null && dr["BiometricType"].ToString() != "")
            {
                model.BiometricType = dr["BiometricType"].ToString();
            }
            if (dr["BiometricVersion"] != null && dr["BiometricVersion"].ToString() != "")
            {
                model.BiometricVersion = dr["BiometricVersion"].ToString();
            }
            if (dr["BiometricMaxCount"] != null && dr["BiometricMaxCount"].ToString() != "")
            {
                model.BiometricMaxCount = dr["BiometricMaxCount"].ToString();
            }
            if (dr["BiometricUsedCount"] != null && dr["BiometricUsedCount"].ToString() != "")
            {
                model.BiometricUsedCount = dr["BiometricUsedCount"].ToString();
            }
            if (dr["WirelessGateWay"] != null && dr["WirelessGateWay"].ToString() != "")
            {
                model.WirelessGateWay = dr["WirelessGateWay"].ToString();
            }
            if (dr["IsWireless"] != null && dr["IsWireless"].ToString() != "")
            {
                if ((dr["IsWireless"].ToString() == "1") || (dr["IsWireless"].ToString().ToLower() == "true"))
                {
                    model.IsWireless = true;
                }
                else
                {
                    model.IsWireless = false;
                }
            }
            // WIFI, WIFIOn and WIFIDHCP are the only fields set to 0 when their column is NULL or
            // empty. Every other field keeps the model's default instead.
            if (dr["WIFI"] != null && dr["WIFI"].ToString() != "")
            {
                model.WIFI = int.Parse(dr["WIFI"].ToString());
            }
            else
            {
                model.WIFI = 0;
            }
            if (dr["WIFIOn"] != null && dr["WIFIOn"].ToString() != "")
            {
                model.WIFIOn = int.Parse(dr["WIFIOn"].ToString());
            }
            else
            {
                model.WIFIOn = 0;
            }
            if (dr["WIFIDHCP"] != null && dr["WIFIDHCP"].ToString() != "")
            {
                model.WIFIDHCP = int.Parse(dr["WIFIDHCP"].ToString());
            }
            else
            {
                model.WIFIDHCP = 0;
            }
            
            // The returned model is new on every call, so changing it does not affect the DataRow
            // it came from.
            return model;
        }
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.Machines GetModel(int ID)
		{
			
			// Selects one row by ID with the columns DataConvert needs and converts the first row.
			// null is returned when the query yields no DataSet, no table or no rows.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			// This column list has to include every column DataConvert reads, and it must stay in
			// step with GetList's list, which feeds the same converter.
			strSql.Append(" [ID],[MachineAlias],[ConnectType],[IP],[SerialPort],[Port],[Baudrate],[MachineNumber],[IsHost],[Enabled],[CommPassword],UILanguage,DateFormat,InOutRecordWarn,Idle,[Voice],managercount,usercount,fingercount,SecretCount,FirmwareVersion,ProductType,LockControl,Purpose,ProduceKind,sn,PhotoStamp,IsIfChangeConfigServer2,pushver,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,[status],device_type,last_activity,trans_times,TransInterval,log_stamp,oplog_stamp,photo_stamp,UpdateDB,device_name,transaction_count,main_time,max_user_count,max_finger_count,max_attlog_count,alg_ver,flash_size,free_flash_size,[language],lng_encode,volume,is_tft,platform,brightness,oem_vendor,[city],AccFun,TZAdj,comm_type,agent_ipaddress,subnet_mask,gateway,area_id,acpanel_type,sync_time,four_to_two,video_login,fp_mthreshold,[Fpversion],max_comm_size,max_comm_count,realtime,delay,encrypt,dstime_id,door_count,reader_count,aux_in_count,aux_out_count,IsOnlyRFMachine,alias,[ipaddress],com_port,com_address,SimpleEventType,FvFunOn,fvcount,deviceOption,DevSDKType,UTableDesc,IsTFTMachine,PinWidth,UserExtFmt ,[FP1_NThreshold],[FP1_1Threshold],[Face1_NThreshold],[Face1_1Threshold],[Only1_1Mode],[OnlyCheckCard],[MifireMustRegistered],[RFCardOn],[Mifire],[MifireId],[NetOn],[RS232On],[RS485On],[FreeType],[FreeTime],[NoDisplayFun],[VoiceTipsOn],[TOMenu],[StdVolume],[BiometricType],[BiometricVersion],[BiometricMaxCount],[BiometricUsedCount],[VRYVH],[KeyPadBeep],[BatchUpdate],CardFun,FaceFunOn,FaceCount,FingerFunOn,CompatOldFirmware,ParamValues,ACFun,WirelessSSID,WirelessKey,WirelessAddr,WirelessMask "); 
			strSql.Append(",WirelessGateWay,IsWireless,WIFI,WIFIOn,WIFIDHCP ");
			strSql.Append(" from Machines ");
            // ID is an int, so concatenating it adds only digits to the SQL; for example, ID 7
            // gives ' where ID=7'.
            strSql.Append(" where ID=" + ID);
			DataSet ds=DbHelperOleDb.Query(strSql.ToString());
            // All three checks come before indexing, so an empty result gives null instead of an
            // exception.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
				// Only the first row is converted; any further rows in the result are ignored.
				return DataConvert(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			// Returns the raw DataSet rather than models. Its rows carry the same columns GetModel
			// selects, so each row can be passed to DataConvert.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [ID],[MachineAlias],[ConnectType],[IP],[SerialPort],[Port],[Baudrate],[MachineNumber],[IsHost],[Enabled],[CommPassword],[UILanguage],[DateFormat],[InOutRecordWarn],[Idle],[Voice],[managercount],[usercount],[fingercount],[SecretCount],[FirmwareVersion],[ProductType],[LockControl],[Purpose],[ProduceKind],[sn],[PhotoStamp],[IsIfChangeConfigServer2],[pushver],[change_operator],[change_time],[create_operator],[create_time],[delete_operator],[delete_time],[status],[device_type],[last_activity],[trans_times],[TransInterval],[log_stamp],[oplog_stamp],[photo_stamp],[UpdateDB],[device_name],[transaction_count],[main_time],[max_user_count],[max_finger_count],[max_attlog_count],[alg_ver],[flash_size],[free_flash_size],[language],[lng_encode],[volume],[is_tft],[platform],[brightness],[oem_vendor],[city],[AccFun],[TZAdj],[comm_type],[agent_ipaddress],[subnet_mask],[gateway],[area_id],[acpanel_type],[sync_time],[four_to_two],[video_login],[fp_mthreshold],[Fpversion],[max_comm_size],max_comm_count,realtime,delay,encrypt,dstime_id,door_count,reader_count,aux_in_count,aux_out_count,IsOnlyRFMachine,alias,[ipaddress],com_port,com_address,SimpleEventType,FvFunOn,fvcount,deviceOption,DevSDKType,UTableDesc,IsTFTMachine,PinWidth,UserExtFmt ,[FP1_NThreshold],[FP1_1Threshold],[Face1_NThreshold],[Face1_1Threshold],[Only1_1Mode],[OnlyCheckCard],[MifireMustRegistered],[RFCardOn],[Mifire],[MifireId],[NetOn],[RS232On],[RS485On],[FreeType],[FreeTime],[NoDisplayFun],[VoiceTipsOn],[TOMenu],[StdVolume],[BiometricType],[BiometricVersion],[BiometricMaxCount],[BiometricUsedCount],[VRYVH],[KeyPadBeep],[BatchUpdate],CardFun,FaceFunOn,FaceCount,FingerFunOn,CompatOldFirmware,ParamValues,ACFun,WirelessSSID,WirelessKey,WirelessAddr,WirelessMask "); 
            strSql.Append(",WirelessGateWay,IsWireless,WIFI,WIFIOn,WIFIDHCP ");
			strSql.Append(" FROM Machines ");
			// strWhere must not be null, since Trim would throw. A blank value selects every row,
			// and anything else is appended after 'where' as raw SQL.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            // Rows come back with the highest ID first; for example, IDs 3, 12 and 7 are returned
            // as 12, 7, 3.
            strSql.Append(" order by ID desc");
            return DbHelperOleDb.Query(strSql.ToString());
		}

		/// <summary>
		/// 初始化SN表
		/// </summary>
		public void InitTable()
		{
            // Empties the Machines table with a single delete that has no WHERE clause. Unlike
            // Delete and DeleteList, it calls none of the related data classes and leaves devcmds
            // rows in place.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from Machines");
            DbHelperOleDb.ExecuteSql(strSql.ToString());
		}
		 
		#endregion  BasicMethod

		#endregion  BaseMethod

	}
}
