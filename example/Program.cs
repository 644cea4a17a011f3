/*
 * Runs a console walk-through of clsEdex_sb_serienbrief against the configured database. It
 * inserts two letters, loads one back by number, renames and updates it, deletes the other, and
 * lists the table after each change. It then inserts a draft through a shared
 * clsConnectionProvider inside a transaction and rolls that back. The exit code is 0 on success
 * and 1 on any exception.
 */
using System;
using System.Data;

namespace edoka_dms
{
  public class Program
  {
    public static int Main()
    {
      try
      {
        // The two letters get teams 1 and 2 so the listings can tell them apart.
        clsEdex_sb_serienbrief sbErster = NewSerienbrief("Einladung Generalversammlung", 1);
        clsEdex_sb_serienbrief sbZweiter = NewSerienbrief("Jahresrechnung", 2);
        Console.WriteLine("Inserted Serienbrief " + sbErster.iSerienbriefnr + " and " + sbZweiter.iSerienbriefnr);

        // Only the number is copied into a fresh object; the fields printed below are whatever
        // SelectOne loads for that number.
        clsEdex_sb_serienbrief sbGeladen = new clsEdex_sb_serienbrief();
        sbGeladen.iSerienbriefnr = sbErster.iSerienbriefnr;
        sbGeladen.SelectOne();
        Console.WriteLine($"SelectOne {sbGeladen.iSerienbriefnr}: {sbGeladen.sBezeichnung}, {sbGeladen.daDokumentdatum}, {sbGeladen.sBemerkung}, "
          + $"aktiv {sbGeladen.bAktiv}, verantwortlich {sbGeladen.iVerantwortlich}, team {sbGeladen.iTeam}, termin {sbGeladen.daTermin}");

        sbGeladen.sBezeichnung = "Einladung Generalversammlung 2027";
        sbGeladen.Update();
        // Reading again after Update prints the stored name rather than the value still held in
        // memory.
        sbGeladen.SelectOne();
        Console.WriteLine("After Update: " + sbGeladen.sBezeichnung);

        PrintAll("SelectAll");
        // Delete relies on the number that Insert left in sbZweiter.
        sbZweiter.Delete();
        PrintAll("SelectAll after deleting " + sbZweiter.iSerienbriefnr);

        clsConnectionProvider cpProvider = new clsConnectionProvider();
        cpProvider.OpenConnection();
        cpProvider.BeginTransaction();
        clsEdex_sb_serienbrief sbDritter = new clsEdex_sb_serienbrief();
        // The setter swaps the object's own connection for the provider's opened one, so the
        // transaction has to be begun on the provider first.
        sbDritter.cpMainConnectionProvider = cpProvider;
        sbDritter.sBezeichnung = "Entwurf";
        sbDritter.Insert();
        Console.WriteLine("Inserted Serienbrief " + sbDritter.iSerienbriefnr + " inside a transaction; rolling it back");
        // PrintAll's objects get no provider and use their own connections, so the listing shows
        // what remains after the rollback.
        cpProvider.RollbackTransaction();
        cpProvider.CloseConnection();
        PrintAll("SelectAll after the rollback");
        return 0;
      }
      catch (Exception ex)
      {
        // With no inner exception the ?. yields null, which the concatenation turns into an empty
        // string.
        Console.Error.WriteLine(ex.Message + " " + ex.InnerException?.Message);
        return 1;
      }
    }

    /// <summary>
    /// Only the name and team vary; the date, remark, active flag and responsible id 7 are the same
    /// for every letter.
    /// </summary>
    private static clsEdex_sb_serienbrief NewSerienbrief(string sBezeichnung, int iTeam)
    {
      clsEdex_sb_serienbrief sbBrief = new clsEdex_sb_serienbrief();
      sbBrief.sBezeichnung = sBezeichnung;
      sbBrief.daDokumentdatum = new DateTime(2026, 12, 11);
      sbBrief.sBemerkung = "Versand per Post";
      sbBrief.bAktiv = true;
      sbBrief.iVerantwortlich = 7;
      sbBrief.iTeam = iTeam;
      sbBrief.Insert();
      return sbBrief;
    }

    private static void PrintAll(string sTitle)
    {
      Console.WriteLine(sTitle + ":");
      // A new object per call lists the whole table; the columns are read by the names
      // serienbriefnr, bezeichnung and team.
      foreach (DataRow drRow in new clsEdex_sb_serienbrief().SelectAll().Rows)
      {
        Console.WriteLine("  " + drRow["serienbriefnr"] + " " + drRow["bezeichnung"] + " (team " + drRow["team"] + ")");
      }
    }
  }
}
