-- Tables of the host's install machinery (CLS_AssemblyStructure and what it uses): book templates,
-- the books each module registered, the procedures catalogue, the report catalogue, the menu and
-- the ribbon. All live in the eBook/system database (CONFIG.CONN_STRING_BOOK) except MENU and
-- the Ribbon* tables, which live in the Estuder database (CONFIG.CONN_STRING_SIST).
-- Run by the example's schema mode: batches are split on lines holding only GO.

IF OBJECT_ID('dbo.Template', 'U') IS NULL
CREATE TABLE dbo.Template (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    BookId INT NOT NULL,
    Description NVARCHAR(255) NULL,
    Version NVARCHAR(50) NULL,
    TemplateType INT NOT NULL DEFAULT 0
)
GO

IF OBJECT_ID('dbo.TemplateField', 'U') IS NULL
CREATE TABLE dbo.TemplateField (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    TemplateId INT NOT NULL,
    FieldName NVARCHAR(128) NOT NULL,
    Description NVARCHAR(255) NULL,
    FieldType NVARCHAR(50) NULL,
    Length INT NOT NULL DEFAULT 0,
    SectionType NCHAR(1) NULL,
    TabIndex INT NOT NULL DEFAULT 0,
    Hide BIT NOT NULL DEFAULT 0,
    isMandatory BIT NOT NULL DEFAULT 0,
    Read_Only BIT NOT NULL DEFAULT 0,
    DefaultValue NVARCHAR(255) NULL
)
GO

IF OBJECT_ID('dbo.AppExtAssemblyBookConfig', 'U') IS NULL
CREATE TABLE dbo.AppExtAssemblyBookConfig (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    AssemblyName NVARCHAR(128) NOT NULL,
    BookId INT NOT NULL,
    TemplateId INT NOT NULL,
    TemplateName NVARCHAR(255) NULL
)
GO

IF OBJECT_ID('dbo.ProceduresDb', 'U') IS NULL
CREATE TABLE dbo.ProceduresDb (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    Name NVARCHAR(128) NOT NULL UNIQUE,
    Description NVARCHAR(255) NULL,
    Code NVARCHAR(128) NULL,
    StoredProcedure NVARCHAR(MAX) NULL,
    BaseStoredProcedure NVARCHAR(MAX) NULL
)
GO

IF OBJECT_ID('dbo.ProgramParameters', 'U') IS NULL
CREATE TABLE dbo.ProgramParameters (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    ProcedureId INT NOT NULL,
    Name NVARCHAR(128) NOT NULL,
    DataType NVARCHAR(50) NULL,
    DefaultValue NVARCHAR(255) NULL
)
GO

IF OBJECT_ID('dbo.Reports', 'U') IS NULL
CREATE TABLE dbo.Reports (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    Name NVARCHAR(128) NOT NULL UNIQUE,
    Description NVARCHAR(255) NULL,
    ReportType INT NOT NULL DEFAULT 0,
    SQLStatement NVARCHAR(MAX) NULL,
    ActualizarPorChk BIT NOT NULL DEFAULT 1
)
GO

IF OBJECT_ID('dbo.ReportQuestions', 'U') IS NULL
CREATE TABLE dbo.ReportQuestions (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    ReportId INT NOT NULL,
    Orden INT NOT NULL DEFAULT 0,
    FilterName NVARCHAR(128) NULL,
    FilterPrompt NVARCHAR(255) NULL,
    FieldType NVARCHAR(50) NULL,
    CompareOperator NVARCHAR(10) NULL,
    Obligatorio BIT NOT NULL DEFAULT 0
)
GO

IF OBJECT_ID('dbo.MENU', 'U') IS NULL
CREATE TABLE dbo.MENU (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    ParentId INT NOT NULL DEFAULT 0,
    Caption NVARCHAR(255) NOT NULL,
    Description NVARCHAR(255) NULL,
    ProgramCode NVARCHAR(128) NULL,
    OptionType NVARCHAR(50) NULL,
    OptionId INT NOT NULL DEFAULT 0,
    AssemblyPath NVARCHAR(255) NULL,
    Parameters NVARCHAR(255) NULL,
    Icon VARBINARY(MAX) NULL,
    UrlDocumentation NVARCHAR(255) NULL,
    Shortcut NVARCHAR(50) NULL
)
GO

IF OBJECT_ID('dbo.RibbonPage', 'U') IS NULL
CREATE TABLE dbo.RibbonPage (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    Caption NVARCHAR(255) NOT NULL,
    ProgramCode NVARCHAR(128) NULL
)
GO

IF OBJECT_ID('dbo.RibbonGroup', 'U') IS NULL
CREATE TABLE dbo.RibbonGroup (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    PageId INT NOT NULL,
    Orden INT NOT NULL DEFAULT 0,
    Caption NVARCHAR(255) NOT NULL,
    ProgramCode NVARCHAR(128) NULL
)
GO

IF OBJECT_ID('dbo.RibbonItem', 'U') IS NULL
CREATE TABLE dbo.RibbonItem (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    GroupId INT NOT NULL,
    Orden INT NOT NULL DEFAULT 0,
    Caption NVARCHAR(255) NOT NULL,
    MenuId INT NOT NULL DEFAULT 0,
    ProgramCode NVARCHAR(128) NULL
)
GO
