-- The program's SQL Server tables; DatabaseUpdate creates each one that is missing.
GO
create table operators (
  [id] int identity(1,1) primary key,
  [name] nvarchar(50) not null,
  [password] nvarchar(50) not null
)
GO
insert into operators ([name], [password]) values ('admin', 'admin')
GO
create table UserInfo (
  [USERID] int identity(1,1) primary key,
  [Badgenumber] nvarchar(24),
  [Name] nvarchar(40),
  [lastname] nvarchar(40),
  [Gender] nvarchar(8),
  [CardNo] nvarchar(20),
  [DEFAULTDEPTID] int
)
GO
create table BioTemplate (
  [ID] int identity(1,1) primary key,
  [UserID] int,
  [BadgeNumber] nvarchar(24),
  [TemplateNO] int,
  [TemplateNOIndex] int,
  [ValidFlag] nvarchar(8),
  [IsDuress] nvarchar(8),
  [BioType] int,
  [Version] nvarchar(20),
  [DataFormat] int,
  [TemplateData] ntext,
  [nOldType] int
)
GO
create table acc_timeseg (
  [id] int identity(1,1) primary key,
  [timeseg_name] nvarchar(30)
)
GO
create table acc_levelset (
  [id] int identity(1,1) primary key,
  [level_name] nvarchar(30),
  [level_timeseg_id] int
)
GO
create table acc_levelset_emp (
  [id] int identity(1,1) primary key,
  [acclevelset_id] int,
  [employee_id] int
)
