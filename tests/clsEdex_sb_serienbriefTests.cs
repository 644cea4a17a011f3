/*
 * xUnit tests drive clsEdex_sb_serienbrief's Insert, SelectOne, SelectAll, Update and Delete
 * against a clsSqlServerStandIn server. The server is started once per test class through a class
 * fixture. Three helpers insert a letter with fixed values, reload one by number, and filter
 * SelectAll's rows by number. The tests share one database and leave their rows behind, so each
 * test checks only the numbers its own inserts produced and never counts all rows.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using SqlServerStandIn;
using Xunit;

namespace edoka_dms
{
  // Starts the SQL Server stand-in on the port that App.config's Main.ConnectionString names.
  public class clsStandInFixture : IDisposable
  {
    /// <summary>
    /// xUnit builds this fixture once for the test class, so the server starts before the first
    /// test and stops in Dispose after the last one.
    /// </summary>
    private clsSqlServerStandIn m_ssStandIn = new clsSqlServerStandIn(14331);

    public clsStandInFixture()
    {
      m_ssStandIn.Start();
    }

    public void Dispose()
    {
      m_ssStandIn.Stop();
    }
  }

  public class clsEdex_sb_serienbriefTests : IClassFixture<clsStandInFixture>
  {
    /// <summary>
    /// sBemerkung, daTermin and iTeam are left unset so they can later be checked for NULL. The
    /// assert stops the calling test here if Insert fails.
    /// </summary>
    private static clsEdex_sb_serienbrief Inserted(string sBezeichnung)
    {
      clsEdex_sb_serienbrief sbBrief = new clsEdex_sb_serienbrief();
      sbBrief.sBezeichnung = sBezeichnung;
      sbBrief.daDokumentdatum = new DateTime(2026, 12, 11, 9, 30, 0);
      sbBrief.bAktiv = true;
      sbBrief.iVerantwortlich = 7;
      sbBrief.iInBearbeitung = 1;
      Assert.True(sbBrief.Insert());
      return sbBrief;
    }

    /// <summary>
    /// Only the key is set before SelectOne, so every other value the tests read afterwards has to
    /// come from the stored row.
    /// </summary>
    private static clsEdex_sb_serienbrief Loaded(SqlInt32 iSerienbriefnr)
    {
      clsEdex_sb_serienbrief sbBrief = new clsEdex_sb_serienbrief();
      sbBrief.iSerienbriefnr = iSerienbriefnr;
      sbBrief.SelectOne();
      return sbBrief;
    }

    private static DataRow[] RowsOf(SqlInt32 iSerienbriefnr)
    {
      // DataTable.Select filters in memory; for number 5 the filter is "serienbriefnr = 5".
      return new clsEdex_sb_serienbrief().SelectAll().Select("serienbriefnr = " + iSerienbriefnr.Value);
    }

    [Fact]
    public void InsertGivesEachLetterItsOwnNumber()
    {
      // If Insert handed out the same number twice, these two values would be equal.
      Assert.NotEqual(Inserted("Erster").iSerienbriefnr.Value, Inserted("Zweiter").iSerienbriefnr.Value);
    }

    [Fact]
    public void SelectOneFillsTheStoredFieldsAndNulls()
    {
      clsEdex_sb_serienbrief sbBrief = Loaded(Inserted("Einladung").iSerienbriefnr);

      Assert.Equal("Einladung", sbBrief.sBezeichnung.Value);
      Assert.Equal(new DateTime(2026, 12, 11, 9, 30, 0), sbBrief.daDokumentdatum.Value);
      Assert.True(sbBrief.bAktiv.Value);
      Assert.Equal(7, sbBrief.iVerantwortlich.Value);
      Assert.Equal(1, sbBrief.iInBearbeitung.Value);
      // Inserted never set these three fields, so they must come back as SQL NULL.
      Assert.True(sbBrief.sBemerkung.IsNull);
      Assert.True(sbBrief.daTermin.IsNull);
      Assert.True(sbBrief.iTeam.IsNull);
    }

    [Fact]
    public void UpdateChangesOnlyWhatWasChanged()
    {
      // Loading first gives the object every stored value, so the Update writes back the unchanged
      // fields that are checked below.
      clsEdex_sb_serienbrief sbBrief = Loaded(Inserted("Entwurf").iSerienbriefnr);
      sbBrief.sBezeichnung = "Endfassung";
      Assert.True(sbBrief.Update());

      clsEdex_sb_serienbrief sbGeladen = Loaded(sbBrief.iSerienbriefnr);
      Assert.Equal("Endfassung", sbGeladen.sBezeichnung.Value);
      Assert.Equal(7, sbGeladen.iVerantwortlich.Value);
      Assert.True(sbGeladen.bAktiv.Value);
    }

    [Fact]
    public void DeleteRemovesTheRow()
    {
      clsEdex_sb_serienbrief sbBrief = Inserted("Veraltet");
      Assert.True(sbBrief.Delete());

      Assert.Empty(RowsOf(sbBrief.iSerienbriefnr));
      // This checks both read paths: the row is gone from SelectAll, and SelectOne on that number
      // returns an empty table.
      Assert.Equal(0, Loaded(sbBrief.iSerienbriefnr).SelectOne().Rows.Count);
    }

    [Fact]
    public void SelectAllReturnsEveryStoredRowWithSelectOnesColumns()
    {
      SqlInt32 iErster = Inserted("Liste A").iSerienbriefnr;
      SqlInt32 iZweiter = Inserted("Liste B").iSerienbriefnr;

      DataTable dtAlle = new clsEdex_sb_serienbrief().SelectAll();
      Assert.Equal("Liste A", RowsOf(iErster).Single()["bezeichnung"]);
      Assert.Equal("Liste B", RowsOf(iZweiter).Single()["bezeichnung"]);
      // Assert.Equal compares the two sequences in order, so both queries must return the same
      // columns in the same order.
      Assert.Equal(Loaded(iErster).SelectOne().Columns.Cast<DataColumn>().Select(dc => dc.ColumnName), dtAlle.Columns.Cast<DataColumn>().Select(dc => dc.ColumnName));
    }

    [Fact]
    public void TransactionKeepsACommittedInsertAndDropsARolledBackOne()
    {
      // Both objects share one provider that is opened once. Each insert runs in its own
      // transaction: the first is rolled back and the second is committed.
      clsConnectionProvider cpProvider = new clsConnectionProvider();
      cpProvider.OpenConnection();
      clsEdex_sb_serienbrief sbZurueck = new clsEdex_sb_serienbrief();
      sbZurueck.cpMainConnectionProvider = cpProvider;
      cpProvider.BeginTransaction();
      sbZurueck.Insert();
      cpProvider.RollbackTransaction();

      clsEdex_sb_serienbrief sbBleibt = new clsEdex_sb_serienbrief();
      sbBleibt.cpMainConnectionProvider = cpProvider;
      cpProvider.BeginTransaction();
      sbBleibt.Insert();
      cpProvider.CommitTransaction();
      cpProvider.CloseConnection();

      Assert.False(cpProvider.bIsTransactionPending);
      // The test still reads sZurueck's number after the rollback, so it relies on Insert having
      // set that number.
      Assert.Empty(RowsOf(sbZurueck.iSerienbriefnr));
      Assert.Single(RowsOf(sbBleibt.iSerienbriefnr));
    }

    [Fact]
    public void SerienbriefnrCannotBeNull()
    {
      Assert.Throws<ArgumentOutOfRangeException>(() => new clsEdex_sb_serienbrief().iSerienbriefnr = SqlInt32.Null);
    }

    // SelectOne and SelectAll are left out: SqlDataAdapter.Fill opens a closed connection itself.
    [Fact]
    public void EachWriteThroughAnUnopenedProviderThrowsTheClassException()
    {
      // The provider is never opened, so every write fails. Assert.Throws<Exception> requires
      // exactly Exception, which wraps an InvalidOperationException. For Update, the expected
      // message is "clsEdex_sb_serienbrief::Update::Error occured.".
      clsEdex_sb_serienbrief sbBrief = new clsEdex_sb_serienbrief();
      sbBrief.cpMainConnectionProvider = new clsConnectionProvider();
      foreach ((string sOperation, Action aCall) in new (string, Action)[] { ("Insert", () => sbBrief.Insert()), ("Update", () => sbBrief.Update()),
        ("Delete", () => sbBrief.Delete()) })
      {
        Exception ex = Assert.Throws<Exception>(aCall);
        Assert.Equal("clsEdex_sb_serienbrief::" + sOperation + "::Error occured.", ex.Message);
        Assert.IsType<InvalidOperationException>(ex.InnerException);
      }
    }
  }
}
