-- The program's Access tables; DatabaseUpdate creates each one that is missing.
GO
create table operators (
  [id] counter primary key,
  [name] varchar(50) not null,
  [password] varchar(50) not null
)
GO
insert into operators ([name], [password]) values ('admin', 'admin')
GO
create table UserInfo (
  [USERID] counter primary key,
  [Badgenumber] varchar(24),
  [Name] varchar(40),
  [lastname] varchar(40),
  [Gender] varchar(8),
  [CardNo] varchar(20),
  [DEFAULTDEPTID] int
)
GO
create table BioTemplate (
  [ID] counter primary key,
  [UserID] int,
  [BadgeNumber] varchar(24),
  [TemplateNO] int,
  [TemplateNOIndex] int,
  [ValidFlag] varchar(8),
  [IsDuress] varchar(8),
  [BioType] int,
  [Version] varchar(20),
  [DataFormat] int,
  [TemplateData] memo,
  [nOldType] int
)
GO
create table acc_timeseg (
  [id] counter primary key,
  [timeseg_name] varchar(30)
)
GO
create table acc_levelset (
  [id] counter primary key,
  [level_name] varchar(30),
  [level_timeseg_id] int
)
GO
create table acc_levelset_emp (
  [id] counter primary key,
  [acclevelset_id] int,
  [employee_id] int
)
GO
create table Machines (
  [ID] counter primary key,
  [MachineAlias] varchar(50),
  [ConnectType] int,
  [IP] varchar(50),
  [SerialPort] int,
  [Port] int,
  [Baudrate] int,
  [MachineNumber] int,
  [IsHost] bit,
  [Enabled] bit,
  [CommPassword] varchar(50),
  [UILanguage] smallint,
  [DateFormat] smallint,
  [InOutRecordWarn] smallint,
  [Idle] smallint,
  [Voice] smallint,
  [managercount] int,
  [usercount] int,
  [fingercount] int,
  [SecretCount] int,
  [FirmwareVersion] varchar(50),
  [ProductType] varchar(50),
  [LockControl] smallint,
  [Purpose] smallint,
  [ProduceKind] int,
  [sn] varchar(50),
  [PhotoStamp] varchar(50),
  [IsIfChangeConfigServer2] int,
  [pushver] int,
  [change_operator] varchar(50),
  [change_time] datetime,
  [create_operator] varchar(50),
  [create_time] datetime,
  [delete_operator] varchar(50),
  [delete_time] datetime,
  [status] int,
  [device_type] int,
  [last_activity] datetime,
  [trans_times] varchar(50),
  [TransInterval] int,
  [log_stamp] varchar(50),
  [oplog_stamp] image,
  [photo_stamp] image,
  [UpdateDB] varchar(50),
  [device_name] varchar(50),
  [transaction_count] int,
  [main_time] varchar(50),
  [max_user_count] int,
  [max_finger_count] int,
  [max_attlog_count] int,
  [alg_ver] varchar(50),
  [flash_size] varchar(50),
  [free_flash_size] varchar(50),
  [language] varchar(50),
  [lng_encode] varchar(50),
  [volume] int,
  [is_tft] varchar(50),
  [platform] varchar(50),
  [brightness] varchar(50),
  [oem_vendor] varchar(50),
  [city] varchar(50),
  [AccFun] int,
  [TZAdj] int,
  [comm_type] int,
  [agent_ipaddress] varchar(50),
  [subnet_mask] varchar(50),
  [gateway] varchar(50),
  [area_id] int,
  [acpanel_type] int,
  [sync_time] bit,
  [four_to_two] bit,
  [video_login] varchar(50),
  [fp_mthreshold] int,
  [Fpversion] int,
  [max_comm_size] int,
  [max_comm_count] int,
  [realtime] bit,
  [delay] int,
  [encrypt] bit,
  [dstime_id] int,
  [door_count] int,
  [reader_count] int,
  [aux_in_count] int,
  [aux_out_count] int,
  [IsOnlyRFMachine] int,
  [alias] varchar(50),
  [ipaddress] varchar(50),
  [com_port] int,
  [com_address] int,
  [SimpleEventType] int,
  [FvFunOn] int,
  [fvcount] int,
  [deviceOption] image,
  [DevSDKType] int,
  [UTableDesc] image,
  [IsTFTMachine] bit,
  [PinWidth] int,
  [UserExtFmt] int,
  [FP1_NThreshold] int,
  [FP1_1Threshold] int,
  [Face1_NThreshold] int,
  [Face1_1Threshold] int,
  [Only1_1Mode] int,
  [OnlyCheckCard] int,
  [MifireMustRegistered] int,
  [RFCardOn] int,
  [Mifire] int,
  [MifireId] int,
  [NetOn] int,
  [RS232On] int,
  [RS485On] int,
  [FreeType] int,
  [FreeTime] int,
  [NoDisplayFun] int,
  [VoiceTipsOn] int,
  [TOMenu] int,
  [StdVolume] int,
  [BiometricType] varchar(100),
  [BiometricVersion] varchar(100),
  [BiometricMaxCount] varchar(100),
  [BiometricUsedCount] varchar(100),
  [VRYVH] int,
  [KeyPadBeep] int,
  [BatchUpdate] bit,
  [CardFun] int,
  [FaceFunOn] int,
  [FaceCount] int,
  [FingerFunOn] varchar(50),
  [CompatOldFirmware] varchar(50),
  [ParamValues] image,
  [ACFun] int,
  [WirelessSSID] varchar(50),
  [WirelessKey] varchar(50),
  [WirelessAddr] varchar(50),
  [WirelessMask] varchar(50),
  [WirelessGateWay] varchar(50),
  [IsWireless] bit,
  [WIFI] int,
  [WIFIOn] int,
  [WIFIDHCP] int
)
GO
create table devcmds (
  [id] counter primary key,
  [SN_id] int,
  [status] int
)
GO
create table acc_linkageio (
  [id] counter primary key,
  [device_id] int
)
GO
create table acc_antiback (
  [id] counter primary key,
  [device_id] int
)
GO
create table acc_interlock (
  [id] counter primary key,
  [device_id] int
)
GO
create table acc_auxiliary (
  [id] counter primary key,
  [device_id] int
)
