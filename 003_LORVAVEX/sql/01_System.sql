-- System tables of the host that the satellite's start path reads (issue 5):
--   Usuarios: the users that sign in (CLS_USUARIO: ExistUsuario_, GetUsuaurioByLogin_, GetAllUsuarioDbMinetra).
--             Password holds the upper-case hex SHA-256 of the password text.
--   GroupRelations: the business positions of each group of users (CLS_GROUP.GetAllRelations).
--   Projects: the projects (companies) of this system and their databases (CLS_Project.GetProjectFromSys,
--             used by the project switch of CLS_Execute.ValidateProject and BlackListsMenuOption.LoadProject).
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
