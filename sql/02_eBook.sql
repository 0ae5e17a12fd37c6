-- Tables of the host's eBook framework that the CoreFoundation classes read and write.
-- System (eBook) database, GLOBAL.CONFIG.SystemConnectionString:
--   Book: the book catalogue (CLS_MAESTRA, CLS_Book, Functions.InsertinBook/UpdateinBook; the
--         install's CLS_BookStructureDAL adds the module's books). FolioActual is the last folio
--         given to a document of the book.
--   Compania, Clientes, Proveedores, Otros, ListadoAN_69B, eBOOK_TIPOS: the host's own books (header
--         tables: Id, NUM_DOC and the fields) with their catalogue rows. Otros is the individual RFC list.
--   gMaestraSat: the host's invoice master, filled by the host's invoice modules (the columns this
--         program reads: the invoices' origin, amounts, date and RFCs).
--   BookCatalog_Aliases: the descriptions of the books' columns.
--   EmailTemplate, Subset, IntegradorConfig, Button, Satellite, sysFileAttach.
-- Estuder database, GLOBAL.CONFIG.EstuderConnectionString:
--   ClientConfiguration (SMTP settings, administrator e-mail), Bitacora (activity log).
-- Run by the example's schema mode: batches are split on lines holding only GO.

IF OBJECT_ID('dbo.Book', 'U') IS NULL
CREATE TABLE dbo.Book (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    Name NVARCHAR(100) UNIQUE,
    Description NVARCHAR(255) NULL,
    HeaderTableName NVARCHAR(128) NULL,
    DetailTableName NVARCHAR(128) NULL,
    FolioActual INT NOT NULL DEFAULT 0
)
GO

IF OBJECT_ID('dbo.BookCatalog_Aliases', 'U') IS NULL
CREATE TABLE dbo.BookCatalog_Aliases (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    Tabla NVARCHAR(128) NOT NULL,
    Columna NVARCHAR(128) NOT NULL,
    Descripcion NVARCHAR(255) NULL,
    for_xml_auxiliar BIT NOT NULL DEFAULT 0
)
GO

IF OBJECT_ID('dbo.Compania', 'U') IS NULL
CREATE TABLE dbo.Compania (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    NUM_DOC INT NULL,
    Rfc NVARCHAR(255) NULL,
    RazonSocial NVARCHAR(255) NULL,
    NombreComercial NVARCHAR(255) NULL
)
GO

IF OBJECT_ID('dbo.Clientes', 'U') IS NULL
CREATE TABLE dbo.Clientes (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    NUM_DOC INT NULL,
    RFC NVARCHAR(255) NULL,
    RazonSocial NVARCHAR(255) NULL,
    NombreComercial NVARCHAR(255) NULL,
    TipoDeUsoCFDI NVARCHAR(255) NULL
)
GO

IF OBJECT_ID('dbo.Proveedores', 'U') IS NULL
CREATE TABLE dbo.Proveedores (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    NUM_DOC INT NULL,
    RFC NVARCHAR(255) NULL,
    RazonSocial NVARCHAR(255) NULL,
    NombreComercial NVARCHAR(255) NULL,
    TipoDeUsoCFDI NVARCHAR(255) NULL
)
GO

IF OBJECT_ID('dbo.Otros', 'U') IS NULL
CREATE TABLE dbo.Otros (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    NUM_DOC INT NULL,
    RFC NVARCHAR(255) NULL,
    RazonSocial NVARCHAR(255) NULL,
    NombreComercial NVARCHAR(255) NULL,
    TipoDeUsoCFDI NVARCHAR(255) NULL
)
GO

IF OBJECT_ID('dbo.gMaestraSat', 'U') IS NULL
CREATE TABLE dbo.gMaestraSat (
    Num_doc INT NULL,
    UUIDSAT NVARCHAR(40) NULL,
    origensat NVARCHAR(50) NULL,
    TotalSAT DECIMAL(18,2) NULL,
    IvaSAT DECIMAL(18,2) NULL,
    SubtotalSAT DECIMAL(18,2) NULL,
    FechaFacturacionSAT DATETIME NULL,
    rfcemisorsat NVARCHAR(13) NULL,
    rfcRECEPTORSAT NVARCHAR(13) NULL
)
GO

IF OBJECT_ID('dbo.ListadoAN_69B', 'U') IS NULL
CREATE TABLE dbo.ListadoAN_69B (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    NUM_DOC INT NULL,
    EntCveEnt NVARCHAR(50) NULL,
    by_Nopublicado BIT NOT NULL DEFAULT 0
)
GO

IF OBJECT_ID('dbo.eBOOK_TIPOS', 'U') IS NULL
CREATE TABLE dbo.eBOOK_TIPOS (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    NUM_DOC INT NULL,
    EntCveEnt NVARCHAR(50) NULL,
    by_Nopublicado BIT NOT NULL DEFAULT 0
)
GO

IF NOT EXISTS (SELECT 1 FROM dbo.Book WHERE Name = 'Compania')
INSERT INTO dbo.Book (Name, Description, HeaderTableName, DetailTableName, FolioActual) VALUES ('Compania', 'Datos de la compañía', 'Compania', NULL, 1)
GO

IF NOT EXISTS (SELECT 1 FROM dbo.Book WHERE Name = 'Clientes')
INSERT INTO dbo.Book (Name, Description, HeaderTableName, DetailTableName, FolioActual) VALUES ('Clientes', 'Clientes', 'Clientes', NULL, 0)
GO

IF NOT EXISTS (SELECT 1 FROM dbo.Book WHERE Name = 'Proveedores')
INSERT INTO dbo.Book (Name, Description, HeaderTableName, DetailTableName, FolioActual) VALUES ('Proveedores', 'Proveedores', 'Proveedores', NULL, 0)
GO

IF NOT EXISTS (SELECT 1 FROM dbo.Book WHERE Name = 'Otros')
INSERT INTO dbo.Book (Name, Description, HeaderTableName, DetailTableName, FolioActual) VALUES ('Otros', 'Otros', 'Otros', NULL, 0)
GO

IF NOT EXISTS (SELECT 1 FROM dbo.Book WHERE Name = 'ListadoAN_69B')
INSERT INTO dbo.Book (Name, Description, HeaderTableName, DetailTableName, FolioActual) VALUES ('ListadoAN_69B', 'Publicaciones del listado 69-B', 'ListadoAN_69B', NULL, 0)
GO

IF NOT EXISTS (SELECT 1 FROM dbo.Book WHERE Name = 'eBOOK_TIPOS')
INSERT INTO dbo.Book (Name, Description, HeaderTableName, DetailTableName, FolioActual) VALUES ('eBOOK_TIPOS', 'Tipos de notificación', 'eBOOK_TIPOS', NULL, 0)
GO

-- The example's company: document 1 of the Compania book.
IF NOT EXISTS (SELECT 1 FROM dbo.Compania)
INSERT INTO dbo.Compania (NUM_DOC, Rfc, RazonSocial, NombreComercial) VALUES (1, 'AAA010101AAA', 'EMPRESA DE EJEMPLO SA DE CV', 'EMPRESA DE EJEMPLO')
GO

IF OBJECT_ID('dbo.EmailTemplate', 'U') IS NULL
CREATE TABLE dbo.EmailTemplate (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    Name NVARCHAR(128) NOT NULL UNIQUE,
    EmailSender NVARCHAR(255) NULL,
    DisplayName NVARCHAR(255) NULL,
    Subject NVARCHAR(255) NULL,
    Body NVARCHAR(MAX) NULL
)
GO

IF OBJECT_ID('dbo.Subset', 'U') IS NULL
CREATE TABLE dbo.Subset (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    Name NVARCHAR(128) NOT NULL UNIQUE,
    BookName NVARCHAR(100) NULL,
    Description NVARCHAR(255) NULL
)
GO

IF OBJECT_ID('dbo.IntegradorConfig', 'U') IS NULL
CREATE TABLE dbo.IntegradorConfig (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    ConfigKey NVARCHAR(128) NOT NULL UNIQUE,
    BookName NVARCHAR(100) NULL
)
GO

IF OBJECT_ID('dbo.Button', 'U') IS NULL
CREATE TABLE dbo.Button (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    IdConfiguracion INT NOT NULL,
    ProgramName NVARCHAR(128) NOT NULL,
    ProgramSectionName NVARCHAR(128) NOT NULL,
    Prompt NVARCHAR(255) NOT NULL,
    Description NVARCHAR(255) NULL,
    Enabled BIT NOT NULL DEFAULT 1,
    Orden INT NOT NULL DEFAULT 0,
    MinetraOptionType NVARCHAR(50) NOT NULL,
    ProcessType NVARCHAR(50) NOT NULL,
    MinetraParameters NVARCHAR(255) NULL,
    OptionTypeId NVARCHAR(50) NULL,
    ExeFullPath NVARCHAR(255) NULL,
    ExeParameters NVARCHAR(255) NULL,
    IconPath NVARCHAR(255) NULL,
    Icon VARBINARY(MAX) NULL,
    LastUser NVARCHAR(50) NULL
)
GO

IF OBJECT_ID('dbo.Satellite', 'U') IS NULL
CREATE TABLE dbo.Satellite (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    KeyValueName NVARCHAR(128) NOT NULL UNIQUE,
    Name NVARCHAR(128) NULL
)
GO

-- This satellite, registered as the host registers the modules it loads. Other modules' keys
-- (AuditaNET, Guardata) are absent: those modules are not installed.
IF NOT EXISTS (SELECT 1 FROM dbo.Satellite WHERE KeyValueName = 'BLACKLISTS_3.0')
INSERT INTO dbo.Satellite (KeyValueName, Name) VALUES ('BLACKLISTS_3.0', 'BlackListsNET')
GO

IF OBJECT_ID('dbo.sysFileAttach', 'U') IS NULL
CREATE TABLE dbo.sysFileAttach (
    FileAttach_Id INT IDENTITY(1,1) PRIMARY KEY,
    IdSec INT NOT NULL,
    ProgramSec NVARCHAR(128) NOT NULL,
    FileData VARBINARY(MAX) NULL,
    FileName NVARCHAR(255) NULL,
    ContentType NVARCHAR(128) NULL,
    AttachDate DATETIME NULL
)
GO

IF OBJECT_ID('dbo.ClientConfiguration', 'U') IS NULL
CREATE TABLE dbo.ClientConfiguration (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    ClientName NVARCHAR(255) NULL,
    SmtpServer NVARCHAR(255) NULL,
    SmtpPort INT NOT NULL DEFAULT 25,
    SmtpLogin NVARCHAR(255) NULL,
    SmtpPass NVARCHAR(255) NULL,
    SmtpSSL BIT NOT NULL DEFAULT 0,
    AdministratorEmail NVARCHAR(500) NULL,
    BackgroundImage NVARCHAR(500) NULL
)
GO

-- The host's configuration as installed: SMTP on this machine, login and administrator still the
-- placeholder address, which the product reads as "mail not configured yet".
IF NOT EXISTS (SELECT 1 FROM dbo.ClientConfiguration)
INSERT INTO dbo.ClientConfiguration (ClientName, SmtpServer, SmtpPort, SmtpLogin, SmtpPass, SmtpSSL, AdministratorEmail) VALUES ('MINETRA', '127.0.0.1', 25, 'admin@email.com', '', 0, 'admin@email.com')
GO

IF OBJECT_ID('dbo.Bitacora', 'U') IS NULL
CREATE TABLE dbo.Bitacora (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    IdUsuario INT NOT NULL,
    Tipo NVARCHAR(50) NOT NULL,
    Descripcion NVARCHAR(MAX) NULL,
    Fecha DATETIME NOT NULL
)
GO
