-- Table and stored procedures of clsEdex_sb_serienbrief, for SQL Server.
-- Install: sqlcmd -S <server> -d edoka -i sql/edex_sb_serienbrief.sql

CREATE TABLE dbo.edex_sb_serienbrief
(
  serienbriefnr int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  bezeichnung varchar(255) NULL,
  verantwortlich int NULL,
  postzustellung int NULL,
  dokumentdatum datetime NULL,
  zustaendig int NULL,
  unterschriftlinks int NULL,
  unterschriftrechts int NULL,
  team int NULL,
  archivdatum datetime NULL,
  termin datetime NULL,
  bemerkung varchar(1024) NULL,
  erstellt_am datetime NULL,
  mutiert_am datetime NULL,
  mutierer int NULL,
  aktiv bit NULL,
  status int NULL,
  dokumenttypnr int NULL,
  windowwidth int NULL,
  windowheight int NULL,
  treewidth int NULL,
  fehlerhaft int NULL,
  inBearbeitung int NULL,
  erstellt int NULL,
  gedruckt int NULL,
  bestaetigt int NULL,
  ausgeloest int NULL,
  bldossier int NULL
)
GO

CREATE PROCEDURE dbo.[pr_edex_sb_serienbrief_Insert]
  @sbezeichnung varchar(255),
  @iverantwortlich int,
  @ipostzustellung int,
  @dadokumentdatum datetime,
  @izustaendig int,
  @iunterschriftlinks int,
  @iunterschriftrechts int,
  @iteam int,
  @daarchivdatum datetime,
  @datermin datetime,
  @sbemerkung varchar(1024),
  @daerstellt_am datetime,
  @damutiert_am datetime,
  @imutierer int,
  @baktiv bit,
  @istatus int,
  @idokumenttypnr int,
  @iwindowwidth int,
  @iwindowheight int,
  @itreewidth int,
  @ifehlerhaft int,
  @iinBearbeitung int,
  @ierstellt int,
  @igedruckt int,
  @ibestaetigt int,
  @iausgeloest int,
  @ibldossier int,
  @iserienbriefnr int OUTPUT,
  @iErrorCode int OUTPUT
AS
INSERT INTO dbo.edex_sb_serienbrief (bezeichnung, verantwortlich, postzustellung, dokumentdatum, zustaendig, unterschriftlinks, unterschriftrechts, team, archivdatum, termin, bemerkung, erstellt_am, mutiert_am, mutierer, aktiv, status, dokumenttypnr, windowwidth, windowheight, treewidth, fehlerhaft, inBearbeitung, erstellt, gedruckt, bestaetigt, ausgeloest, bldossier)
VALUES (@sbezeichnung, @iverantwortlich, @ipostzustellung, @dadokumentdatum, @izustaendig, @iunterschriftlinks, @iunterschriftrechts, @iteam, @daarchivdatum, @datermin, @sbemerkung, @daerstellt_am, @damutiert_am, @imutierer, @baktiv, @istatus, @idokumenttypnr, @iwindowwidth, @iwindowheight, @itreewidth, @ifehlerhaft, @iinBearbeitung, @ierstellt, @igedruckt, @ibestaetigt, @iausgeloest, @ibldossier)
SELECT @iErrorCode = @@ERROR, @iserienbriefnr = SCOPE_IDENTITY()
GO

CREATE PROCEDURE dbo.[pr_edex_sb_serienbrief_Update]
  @iserienbriefnr int,
  @sbezeichnung varchar(255),
  @iverantwortlich int,
  @ipostzustellung int,
  @dadokumentdatum datetime,
  @izustaendig int,
  @iunterschriftlinks int,
  @iunterschriftrechts int,
  @iteam int,
  @daarchivdatum datetime,
  @datermin datetime,
  @sbemerkung varchar(1024),
  @daerstellt_am datetime,
  @damutiert_am datetime,
  @imutierer int,
  @baktiv bit,
  @istatus int,
  @idokumenttypnr int,
  @iwindowwidth int,
  @iwindowheight int,
  @itreewidth int,
  @ifehlerhaft int,
  @iinBearbeitung int,
  @ierstellt int,
  @igedruckt int,
  @ibestaetigt int,
  @iausgeloest int,
  @ibldossier int,
  @iErrorCode int OUTPUT
AS
UPDATE dbo.edex_sb_serienbrief SET
  bezeichnung = @sbezeichnung,
  verantwortlich = @iverantwortlich,
  postzustellung = @ipostzustellung,
  dokumentdatum = @dadokumentdatum,
  zustaendig = @izustaendig,
  unterschriftlinks = @iunterschriftlinks,
  unterschriftrechts = @iunterschriftrechts,
  team = @iteam,
  archivdatum = @daarchivdatum,
  termin = @datermin,
  bemerkung = @sbemerkung,
  erstellt_am = @daerstellt_am,
  mutiert_am = @damutiert_am,
  mutierer = @imutierer,
  aktiv = @baktiv,
  status = @istatus,
  dokumenttypnr = @idokumenttypnr,
  windowwidth = @iwindowwidth,
  windowheight = @iwindowheight,
  treewidth = @itreewidth,
  fehlerhaft = @ifehlerhaft,
  inBearbeitung = @iinBearbeitung,
  erstellt = @ierstellt,
  gedruckt = @igedruckt,
  bestaetigt = @ibestaetigt,
  ausgeloest = @iausgeloest,
  bldossier = @ibldossier
WHERE serienbriefnr = @iserienbriefnr
SET @iErrorCode = @@ERROR
GO

CREATE PROCEDURE dbo.[pr_edex_sb_serienbrief_Delete]
  @iserienbriefnr int,
  @iErrorCode int OUTPUT
AS
DELETE FROM dbo.edex_sb_serienbrief WHERE serienbriefnr = @iserienbriefnr
SET @iErrorCode = @@ERROR
GO

CREATE PROCEDURE dbo.[pr_edex_sb_serienbrief_SelectOne]
  @iserienbriefnr int,
  @iErrorCode int OUTPUT
AS
SELECT serienbriefnr, bezeichnung, verantwortlich, postzustellung, dokumentdatum, zustaendig, unterschriftlinks, unterschriftrechts, team, archivdatum, termin, bemerkung, erstellt_am, mutiert_am, mutierer, aktiv, status, dokumenttypnr, windowwidth, windowheight, treewidth, fehlerhaft, inBearbeitung, erstellt, gedruckt, bestaetigt, ausgeloest, bldossier
FROM dbo.edex_sb_serienbrief WHERE serienbriefnr = @iserienbriefnr
SET @iErrorCode = @@ERROR
GO

CREATE PROCEDURE dbo.[pr_edex_sb_serienbrief_SelectAll]
  @iErrorCode int OUTPUT
AS
SELECT serienbriefnr, bezeichnung, verantwortlich, postzustellung, dokumentdatum, zustaendig, unterschriftlinks, unterschriftrechts, team, archivdatum, termin, bemerkung, erstellt_am, mutiert_am, mutierer, aktiv, status, dokumenttypnr, windowwidth, windowheight, treewidth, fehlerhaft, inBearbeitung, erstellt, gedruckt, bestaetigt, ausgeloest, bldossier
FROM dbo.edex_sb_serienbrief ORDER BY serienbriefnr
SET @iErrorCode = @@ERROR
GO
