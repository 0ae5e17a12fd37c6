-- The host's invoice books that the CFDI tools of the menu read (ComprobantesDAL: GetResult, GetIDByUUID),
-- filled by the host's invoice modules, not by this program:
--   FR: GuardaTa's invoices, in the system database (dbo).
--   CL: AuditaNET's invoices, in the database [minetra-audit-viewer].
-- Both are registered in the system database's Book catalogue under the aliases the DAL looks up.
-- Run by the example's schema mode: batches are split on lines holding only GO.

IF OBJECT_ID('dbo.FR', 'U') IS NULL
CREATE TABLE dbo.FR (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    UUID NVARCHAR(40) NULL,
    Serie NVARCHAR(25) NULL,
    Folio NVARCHAR(40) NULL,
    emisor NVARCHAR(255) NULL,
    EmisorRFC NVARCHAR(13) NULL,
    ReceptorRFC NVARCHAR(13) NULL,
    VersionCFDI NVARCHAR(5) NULL,
    Total DECIMAL(18,2) NULL,
    TipoCambio DECIMAL(18,6) NULL,
    XMLGENERATED NVARCHAR(MAX) NULL
)
GO

IF OBJECT_ID('[minetra-audit-viewer].dbo.CL', 'U') IS NULL
CREATE TABLE [minetra-audit-viewer].dbo.CL (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    UUID NVARCHAR(40) NULL,
    Serie NVARCHAR(25) NULL,
    Folio NVARCHAR(40) NULL,
    emisor NVARCHAR(255) NULL,
    EmisorRFC NVARCHAR(13) NULL,
    ReceptorRFC NVARCHAR(13) NULL,
    VersionCFDI NVARCHAR(5) NULL,
    Total DECIMAL(18,2) NULL,
    TipoCambio DECIMAL(18,6) NULL,
    XMLGENERATED NVARCHAR(MAX) NULL
)
GO

IF NOT EXISTS (SELECT 1 FROM dbo.Book WHERE Name = 'FR')
INSERT INTO dbo.Book (Name, Description, HeaderTableName, DetailTableName, FolioActual) VALUES ('FR', 'Comprobantes de GuardaTa', 'FR', NULL, 0)
GO

IF NOT EXISTS (SELECT 1 FROM dbo.Book WHERE Name = 'CL')
INSERT INTO dbo.Book (Name, Description, HeaderTableName, DetailTableName, FolioActual) VALUES ('CL', 'Comprobantes de AuditaNET', 'CL', NULL, 0)
GO
