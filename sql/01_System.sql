-- System tables of the host that the satellite's start path reads:
--   Usuarios: the users that sign in (CLS_USUARIO: ExistUsuario_, GetUsuaurioByLogin_, GetAllUsuarioDbMinetra).
--             Password holds the upper-case hex SHA-256 of the password text.
--   GroupRelations: the business positions of each group of users (CLS_GROUP.GetAllRelations).
--   Projects: the projects (companies) of this system and their databases (CLS_Project.GetProjectFromSys,
--             used by the project switch of CLS_Execute.ValidateProject and BlackListsMenuOption.LoadProject).
--   DEF_PROYECTOS, PROGRAMAS: the corporate database's companies and their programs (CLS_VerificationDAL.GetProyectCorp,
--             read through Data/procnasa.xml for the concentrated reports).
-- Run by the example's schema mode: batches are split on lines holding only GO.

IF OBJECT_ID('dbo.Usuarios', 'U') IS NULL
CREATE TABLE dbo.Usuarios (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Login NVARCHAR(50) NOT NULL UNIQUE,
    Password NVARCHAR(64) NOT NULL,
    Nombre NVARCHAR(150) NULL,
    Iniciales NVARCHAR(20) NULL,
    GroupCode NVARCHAR(50) NULL,
    BussinessPosition NVARCHAR(50) NULL,
    Email1 NVARCHAR(150) NULL,
    Activo BIT NOT NULL DEFAULT 1
)
GO

IF OBJECT_ID('dbo.GroupRelations', 'U') IS NULL
CREATE TABLE dbo.GroupRelations (
    GroupCode NVARCHAR(50) NOT NULL,
    BussinessPosition NVARCHAR(50) NOT NULL,
    PRIMARY KEY (GroupCode, BussinessPosition)
)
GO

IF OBJECT_ID('dbo.Projects', 'U') IS NULL
CREATE TABLE dbo.Projects (
    Id INT PRIMARY KEY,
    IdSerial INT NOT NULL DEFAULT 0,
    ConfigurationName NVARCHAR(100) NOT NULL,
    LicenseObjectId NVARCHAR(50) NULL,
    LicenseSerial NVARCHAR(50) NULL,
    EbookServer NVARCHAR(128) NULL,
    EbookDatabase NVARCHAR(128) NULL,
    EbookUser NVARCHAR(128) NULL,
    EbookPassword NVARCHAR(128) NULL,
    EstuderServer NVARCHAR(128) NULL,
    EstuderDatabase NVARCHAR(128) NULL,
    EstuderUser NVARCHAR(128) NULL,
    EstuderPassword NVARCHAR(128) NULL,
    PasswordServer NVARCHAR(128) NULL,
    PasswordDatabase NVARCHAR(128) NULL,
    PasswordUser NVARCHAR(128) NULL,
    PasswordPassword NVARCHAR(128) NULL
)
GO

-- The example's user: login ADMIN, password Admin.2026.
IF NOT EXISTS (SELECT 1 FROM dbo.Usuarios WHERE Login = 'ADMIN')
INSERT INTO dbo.Usuarios (Login, Password, Nombre, Iniciales, GroupCode, BussinessPosition, Email1, Activo)
VALUES ('ADMIN', '764D182BDB1E48B65D7372FBD4DE3DC9241774513BC61B3BDB66863B891879EA', 'Administrador', 'ADMIN', 'ADMIN', 'ADMIN', 'admin@example.com', 1)
GO

-- The example's project 1: every database of the project is the stand-in's MINETRA database.
IF NOT EXISTS (SELECT 1 FROM dbo.Projects WHERE Id = 1)
INSERT INTO dbo.Projects (Id, IdSerial, ConfigurationName, LicenseObjectId, LicenseSerial,
    EbookServer, EbookDatabase, EbookUser, EbookPassword,
    EstuderServer, EstuderDatabase, EstuderUser, EstuderPassword,
    PasswordServer, PasswordDatabase, PasswordUser, PasswordPassword)
VALUES (1, 1, 'MINETRA', '1', '1',
    '127.0.0.1,14330', 'MINETRA', 'sa', 'BlackLists.2026',
    '127.0.0.1,14330', 'MINETRA', 'sa', 'BlackLists.2026',
    '127.0.0.1,14330', 'MINETRA', 'sa', 'BlackLists.2026')
GO

IF OBJECT_ID('dbo.DEF_PROYECTOS', 'U') IS NULL
CREATE TABLE dbo.DEF_PROYECTOS (
    COD_PRO NVARCHAR(20) PRIMARY KEY,
    NOM_PROY NVARCHAR(150) NULL,
    BD_EMPRESA NVARCHAR(128) NULL,
    NOM_EMPRESA NVARCHAR(250) NULL,
    DIRECCION1 NVARCHAR(250) NULL,
    BASE_DATOS NVARCHAR(128) NULL
)
GO

IF OBJECT_ID('dbo.PROGRAMAS', 'U') IS NULL
CREATE TABLE dbo.PROGRAMAS (
    COD_PRO NVARCHAR(20) NOT NULL,
    Tema NVARCHAR(100) NULL,
    Skin NVARCHAR(100) NULL,
    Empresa NVARCHAR(250) NULL,
    Logotipo VARBINARY(MAX) NULL,
    Color NVARCHAR(50) NULL,
    NombreCorto NVARCHAR(50) NULL,
    DescrBase NVARCHAR(250) NULL
)
GO

-- Project 1 as a company of the corporate database.
IF NOT EXISTS (SELECT 1 FROM dbo.DEF_PROYECTOS WHERE COD_PRO = '1')
INSERT INTO dbo.DEF_PROYECTOS (COD_PRO, NOM_PROY, BD_EMPRESA, NOM_EMPRESA, DIRECCION1, BASE_DATOS)
VALUES ('1', 'MINETRA', 'MINETRA', 'Empresa de ejemplo', '', 'MINETRA')
GO

IF NOT EXISTS (SELECT 1 FROM dbo.PROGRAMAS WHERE COD_PRO = '1')
INSERT INTO dbo.PROGRAMAS (COD_PRO, Tema, Skin, Empresa, Color, NombreCorto, DescrBase)
VALUES ('1', '', '', 'Empresa de ejemplo', '', 'EJEMPLO', 'MINETRA')
GO
