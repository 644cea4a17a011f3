/*
 * Moves one record of the edex_sb_serienbrief table between typed in-memory fields and SQL Server,
 * using only stored procedures. Insert, Update, Delete, SelectOne and SelectAll share one pattern.
 * Each builds a SqlCommand on the inherited m_scoMainConnection, binds the fields as parameters
 * plus an @iErrorCode output, runs the command and throws if that code is nonzero. When
 * m_bMainConnectionIsCreatedLocal is set, each call opens and closes the connection itself.
 * Otherwise it leaves the connection alone and joins the provider's pending transaction, if there
 * is one. Insert writes the new key back into iSerienbriefnr, and SelectOne loads the row for that
 * key into every field, so the key field links all five operations.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace edoka_dms
{
  /// <summary>
  /// Every property wraps a System.Data.SqlTypes value, so "no value" is the type's Null (IsNull
  /// true), not a C# null, and passes through to the database as SQL NULL.
  /// </summary>
  public class clsEdex_sb_serienbrief : clsDBInteractionBase
  {

    #region Member Variables

    /// <summary>
    /// This key is the only input to SelectOne and Delete and the WHERE key for Update, so set it
    /// before calling any of them; Insert overwrites it with the key the procedure generates.
    /// </summary>
    public SqlInt32 iSerienbriefnr
    { 
      get { return m_iSerienbriefnr; }
      set
      {
        // Only this setter refuses Null; a field that was never assigned is still Null, so the
        // check only blocks explicit Null assignments, not a missing key.
        if (value.IsNull) throw (new System.ArgumentOutOfRangeException("iSerienbriefnr", "iSerienbriefnr can't be NULL"));
        m_iSerienbriefnr = value;
      }
    }

    /// <summary>
    /// Sent as VarChar with size 255 in Insert and Update; SelectOne loads it from the bezeichnung
    /// column.
    /// </summary>
    public SqlString sBezeichnung
    { 
      get { return m_sBezeichnung; }
      set { m_sBezeichnung = value; }
    }

    /// <summary>
    /// Like the other plain SqlInt32 properties below, this one has no range check; any value, Null
    /// included, is sent unchanged as an Int parameter.
    /// </summary>
    public SqlInt32 iVerantwortlich
    { 
      get { return m_iVerantwortlich; }
      set { m_iVerantwortlich = value; }
    }

    public SqlInt32 iPostzustellung
    { 
      get { return m_iPostzustellung; }
      set { m_iPostzustellung = value; }
    }

    /// <summary>
    /// Null and non-null SqlDateTime values pass to the DateTime parameter as they stand; SelectOne
    /// turns a DBNull column back into SqlDateTime.Null.
    /// </summary>
    public SqlDateTime daDokumentdatum
    { 
      get { return m_daDokumentdatum; }
      set { m_daDokumentdatum = value; }
    }

    public SqlInt32 iZustaendig
    { 
      get { return m_iZustaendig; }
      set { m_iZustaendig = value; }
    }

    public SqlInt32 iUnterschriftlinks
    { 
      get { return m_iUnterschriftlinks; }
      set { m_iUnterschriftlinks = value; }
    }

    public SqlInt32 iUnterschriftrechts
    { 
      get { return m_iUnterschriftrechts; }
      set { m_iUnterschriftrechts = value; }
    }

    public SqlInt32 iTeam
    { 
      get { return m_iTeam; }
      set { m_iTeam = value; }
    }

    public SqlDateTime daArchivdatum
    { 
      get { return m_daArchivdatum; }
      set { m_daArchivdatum = value; }
    }

    public SqlDateTime daTermin
    { 
      get { return m_daTermin; }
      set { m_daTermin = value; }
    }

    /// <summary>
    /// Bound with size 1024 in Insert and Update, four times the size used for sBezeichnung.
    /// </summary>
    public SqlString sBemerkung
    { 
      get { return m_sBemerkung; }
      set { m_sBemerkung = value; }
    }

    /// <summary>
    /// Kept as a plain settable value: Insert and Update send whatever the caller put here and set
    /// no timestamp themselves.
    /// </summary>
    public SqlDateTime daErstellt_am
    { 
      get { return m_daErstellt_am; }
      set { m_daErstellt_am = value; }
    }

    public SqlDateTime daMutiert_am
    { 
      get { return m_daMutiert_am; }
      set { m_daMutiert_am = value; }
    }

    public SqlInt32 iMutierer
    { 
      get { return m_iMutierer; }
      set { m_iMutierer = value; }
    }

    /// <summary>
    /// Bound as a Bit parameter; SelectOne reads the aktiv column by unboxing it as Boolean.
    /// </summary>
    public SqlBoolean bAktiv
    { 
      get { return m_bAktiv; }
      set { m_bAktiv = value; }
    }

    public SqlInt32 iStatus
    { 
      get { return m_iStatus; }
      set { m_iStatus = value; }
    }

    public SqlInt32 iDokumenttypnr
    { 
      get { return m_iDokumenttypnr; }
      set { m_iDokumenttypnr = value; }
    }

    /// <summary>
    /// This property and the two after it hold integer sizes that are stored with the record, the
    /// same as its other Int columns.
    /// </summary>
    public SqlInt32 iWindowwidth
    { 
      get { return m_iWindowwidth; }
      set { m_iWindowwidth = value; }
    }

    public SqlInt32 iWindowheight
    { 
      get { return m_iWindowheight; }
      set { m_iWindowheight = value; }
    }

    public SqlInt32 iTreewidth
    { 
      get { return m_iTreewidth; }
      set { m_iTreewidth = value; }
    }

    public SqlInt32 iFehlerhaft
    { 
      get { return m_iFehlerhaft; }
      set { m_iFehlerhaft = value; }
    }

    public SqlInt32 iInBearbeitung
    { 
      get { return m_iInBearbeitung; }
      set { m_iInBearbeitung = value; }
    }

    public SqlInt32 iErstellt
    { 
      get { return m_iErstellt; }
      set { m_iErstellt = value; }
    }

    public SqlInt32 iGedruckt
    { 
      get { return m_iGedruckt; }
      set { m_iGedruckt = value; }
    }

    public SqlInt32 iBestaetigt
    { 
      get { return m_iBestaetigt; }
      set { m_iBestaetigt = value; }
    }

    public SqlInt32 iAusgeloest
    { 
      get { return m_iAusgeloest; }
      set { m_iAusgeloest = value; }
    }

    public SqlInt32 iBldossier
    { 
      get { return m_iBldossier; }
      set { m_iBldossier = value; }
    }


    /// <summary>
    /// Backing fields for the properties. SqlTypes structs default to their Null value, so every
    /// field starts out as NULL until set or loaded by SelectOne.
    /// </summary>
    private SqlBoolean m_bAktiv;
    private SqlDateTime m_daMutiert_am;
    private SqlDateTime m_daDokumentdatum;
    private SqlDateTime m_daArchivdatum;
    private SqlDateTime m_daTermin;
    private SqlDateTime m_daErstellt_am;
    private SqlInt32 m_iBestaetigt;
    private SqlInt32 m_iGedruckt;
    private SqlInt32 m_iErstellt;
    private SqlInt32 m_iInBearbeitung;
    private SqlInt32 m_iFehlerhaft;
    private SqlInt32 m_iTreewidth;
    private SqlInt32 m_iWindowheight;
    private SqlInt32 m_iWindowwidth;
    private SqlInt32 m_iDokumenttypnr;
    private SqlInt32 m_iStatus;
    private SqlInt32 m_iSerienbriefnr;
    private SqlInt32 m_iAusgeloest;
    private SqlInt32 m_iTeam;
    private SqlInt32 m_iUnterschriftrechts;
    private SqlInt32 m_iUnterschriftlinks;
    private SqlInt32 m_iZustaendig;
    private SqlInt32 m_iPostzustellung;
    private SqlInt32 m_iVerantwortlich;
    private SqlInt32 m_iMutierer;
    private SqlInt32 m_iBldossier;
    private SqlString m_sBemerkung;
    private SqlString m_sBezeichnung;
    #endregion

    /// <summary>
    /// Adds no setup; the connection, provider and error-code members used below all come from
    /// clsDBInteractionBase.
    /// </summary>
    public clsEdex_sb_serienbrief()
    {
    }

    #region Member Functions

    /// <summary>
    /// Inserts a new row from the current fields and returns true on success; it never returns
    /// false, because every failure becomes an exception.
    /// </summary>
    public override Boolean Insert()
    {
      // The command is created outside the try block so the finally block can always dispose of
      // it, even when binding the parameters fails.
      SqlCommand cmdInsertCommand = new SqlCommand();
      cmdInsertCommand.CommandText = "dbo.[pr_edex_sb_serienbrief_Insert]";
      cmdInsertCommand.CommandType = CommandType.StoredProcedure;
      cmdInsertCommand.Connection = m_scoMainConnection;

      try
      {
        // Arguments are name, type, size, direction, isNullable, precision, scale, source column,
        // row version and value; only direction and value matter for a plain stored-procedure
        // call, and Null Sql values go out as SQL NULL.
        cmdInsertCommand.Parameters.Add(new SqlParameter("@sbezeichnung", SqlDbType.VarChar, 255, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Proposed, m_sBezeichnung));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@iverantwortlich", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iVerantwortlich));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@ipostzustellung", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iPostzustellung));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@dadokumentdatum", SqlDbType.DateTime, 8, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Proposed, m_daDokumentdatum));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@izustaendig", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iZustaendig));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@iunterschriftlinks", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iUnterschriftlinks));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@iunterschriftrechts", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iUnterschriftrechts));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@iteam", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iTeam));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@daarchivdatum", SqlDbType.DateTime, 8, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Proposed, m_daArchivdatum));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@datermin", SqlDbType.DateTime, 8, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Proposed, m_daTermin));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@sbemerkung", SqlDbType.VarChar, 1024, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Proposed, m_sBemerkung));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@daerstellt_am", SqlDbType.DateTime, 8, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Proposed, m_daErstellt_am));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@damutiert_am", SqlDbType.DateTime, 8, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Proposed, m_daMutiert_am));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@imutierer", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iMutierer));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@baktiv", SqlDbType.Bit, 1, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Proposed, m_bAktiv));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@istatus", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iStatus));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@idokumenttypnr", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iDokumenttypnr));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@iwindowwidth", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iWindowwidth));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@iwindowheight", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iWindowheight));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@itreewidth", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iTreewidth));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@ifehlerhaft", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iFehlerhaft));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@iinBearbeitung", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iInBearbeitung));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@ierstellt", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iErstellt));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@igedruckt", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iGedruckt));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@ibestaetigt", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iBestaetigt));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@iausgeloest", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iAusgeloest));
        cmdInsertCommand.Parameters.Add(new SqlParameter("@ibldossier", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iBldossier));

        // Output direction: the current field value is not sent, and the procedure fills this
        // parameter with the key of the new row.
        cmdInsertCommand.Parameters.Add(new SqlParameter("@iserienbriefnr", SqlDbType.Int, 4, ParameterDirection.Output, true, 10, 0, "", DataRowVersion.Proposed, m_iSerienbriefnr));
        // The procedure reports its own failures here; reading it after execution is the only
        // failure check besides exceptions from the driver.
        cmdInsertCommand.Parameters.Add(new SqlParameter("@iErrorCode", SqlDbType.Int, 4, ParameterDirection.Output, true, 10, 0, "", DataRowVersion.Proposed, m_iErrorCode));

        // A connection owned by this object is opened here and closed in finally; a shared
        // connection is assumed to be opened already by its provider.
        if (m_bMainConnectionIsCreatedLocal)
        {
          m_scoMainConnection.Open();
        }
        else
        {
          // Without this assignment, SqlClient rejects a command on a connection that has an open
          // transaction, so the command must join the provider's current transaction.
          if (m_cpMainConnectionProvider.bIsTransactionPending)
          {
            cmdInsertCommand.Transaction = m_cpMainConnectionProvider.stCurrentTransaction;
          }
        }

        // Procedure output parameters can be read only after execution, so the key and error code
        // are read below this call.
        m_iRowsAffected = cmdInsertCommand.ExecuteNonQuery();

        // The value goes through ToString and Convert.ToInt32, so a boxed 42 becomes "42" and then
        // 42. A DBNull key becomes "" and raises a FormatException, which happens before the error
        // code is checked.
        m_iSerienbriefnr = Convert.ToInt32(cmdInsertCommand.Parameters["@iserienbriefnr"].Value.ToString());
        m_iErrorCode = Convert.ToInt32(cmdInsertCommand.Parameters["@iErrorCode"].Value.ToString());
        // This exception is thrown inside the try, so the catch below wraps it; callers see the
        // generic Insert message, with the procedure's code kept in InnerException.
        if (m_iErrorCode != 0)
        {
          throw(new Exception("Stored Procedure 'pr_edex_sb_serienbrief_Insert' reported the ErrorCode: " + m_iErrorCode.ToString()));
        }
        return true;
      }
      catch (Exception ex)
      {
        // Every failure, whether driver, conversion or error code, comes out as one plain
        // Exception type, with the original cause kept as InnerException.
        throw(new Exception("clsEdex_sb_serienbrief::Insert::Error occured.", ex));
      }
      finally
      {
        // Runs on success and on failure alike; only a connection this object opened is closed,
        // and a provider's connection and transaction stay open for the caller.
        if (m_bMainConnectionIsCreatedLocal)
        {
          m_scoMainConnection.Close();
        }
        cmdInsertCommand.Dispose();
      }
    }

    /// <summary>
    /// Writes all fields to the row matching iSerienbriefnr and returns true on success. The number
    /// of rows affected is stored but not checked, so an update that matches no row still succeeds
    /// unless the procedure sets an error code.
    /// </summary>
    public override Boolean Update()
    {
      SqlCommand cmdUpdateCommand = new SqlCommand();
      cmdUpdateCommand.CommandText = "dbo.[pr_edex_sb_serienbrief_Update]";
      cmdUpdateCommand.CommandType = CommandType.StoredProcedure;
      cmdUpdateCommand.Connection = m_scoMainConnection;

      try
      {
        // The key is passed first and as input only; unlike Insert, no output value is read back.
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@iserienbriefnr", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, "", DataRowVersion.Proposed, m_iSerienbriefnr));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@sbezeichnung", SqlDbType.VarChar, 255, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Proposed, m_sBezeichnung));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@iverantwortlich", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iVerantwortlich));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@ipostzustellung", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iPostzustellung));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@dadokumentdatum", SqlDbType.DateTime, 8, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Proposed, m_daDokumentdatum));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@izustaendig", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iZustaendig));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@iunterschriftlinks", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iUnterschriftlinks));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@iunterschriftrechts", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iUnterschriftrechts));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@iteam", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iTeam));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@daarchivdatum", SqlDbType.DateTime, 8, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Proposed, m_daArchivdatum));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@datermin", SqlDbType.DateTime, 8, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Proposed, m_daTermin));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@sbemerkung", SqlDbType.VarChar, 1024, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Proposed, m_sBemerkung));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@daerstellt_am", SqlDbType.DateTime, 8, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Proposed, m_daErstellt_am));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@damutiert_am", SqlDbType.DateTime, 8, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Proposed, m_daMutiert_am));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@imutierer", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iMutierer));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@baktiv", SqlDbType.Bit, 1, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Proposed, m_bAktiv));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@istatus", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iStatus));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@idokumenttypnr", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iDokumenttypnr));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@iwindowwidth", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iWindowwidth));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@iwindowheight", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iWindowheight));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@itreewidth", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iTreewidth));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@ifehlerhaft", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iFehlerhaft));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@iinBearbeitung", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iInBearbeitung));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@ierstellt", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iErstellt));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@igedruckt", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iGedruckt));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@ibestaetigt", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iBestaetigt));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@iausgeloest", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iAusgeloest));
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@ibldossier", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, "", DataRowVersion.Proposed, m_iBldossier));

        // Same error-code contract as Insert: the value sent in is ignored, and the procedure's
        // output decides success.
        cmdUpdateCommand.Parameters.Add(new SqlParameter("@iErrorCode", SqlDbType.Int, 4, ParameterDirection.Output, true, 10, 0, "", DataRowVersion.Proposed, m_iErrorCode));

        // Connection and transaction handling is the same as in Insert and must stay in this
        // order, so that the command is fully set up before ExecuteNonQuery.
        if (m_bMainConnectionIsCreatedLocal)
        {
          m_scoMainConnection.Open();
        }
        else
        {
          if (m_cpMainConnectionProvider.bIsTransactionPending)
          {
            cmdUpdateCommand.Transaction = m_cpMainConnectionProvider.stCurrentTransaction;
          }
        }

        m_iRowsAffected = cmdUpdateCommand.ExecuteNonQuery();

        // Converted through ToString as in Insert, so a boxed int of any value parses, and a
        // DBNull output raises a FormatException that the catch wraps.
        m_iErrorCode = Convert.ToInt32(cmdUpdateCommand.Parameters["@iErrorCode"].Value.ToString());
        if (m_iErrorCode != 0)
        {
          throw(new Exception("Stored Procedure 'pr_edex_sb_serienbrief_Update' reported the ErrorCode: " + m_iErrorCode.ToString()));
        }
        return true;
      }
      catch (Exception ex)
      {
        throw(new Exception("clsEdex_sb_serienbrief::Update::Error occured.", ex));
      }
      finally
      {
        if (m_bMainConnectionIsCreatedLocal)
        {
          m_scoMainConnection.Close();
        }
        cmdUpdateCommand.Dispose();
      }
    }

    /// <summary>
    /// Deletes the row identified by iSerienbriefnr. The fields stay as they are afterwards, so the
    /// object still holds the deleted values.
    /// </summary>
    public override Boolean Delete()
    {
      SqlCommand cmdDeleteCommand = new SqlCommand();
      cmdDeleteCommand.CommandText = "dbo.[pr_edex_sb_serienbrief_Delete]";
      cmdDeleteCommand.CommandType = CommandType.StoredProcedure;
      cmdDeleteCommand.Connection = m_scoMainConnection;

      try
      {
        cmdDeleteCommand.Parameters.Add(new SqlParameter("@iserienbriefnr", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, "", DataRowVersion.Proposed, m_iSerienbriefnr));

        cmdDeleteCommand.Parameters.Add(new SqlParameter("@iErrorCode", SqlDbType.Int, 4, ParameterDirection.Output, true, 10, 0, "", DataRowVersion.Proposed, m_iErrorCode));

        if (m_bMainConnectionIsCreatedLocal)
        {
          m_scoMainConnection.Open();
        }
        else
        {
          if (m_cpMainConnectionProvider.bIsTransactionPending)
          {
            cmdDeleteCommand.Transaction = m_cpMainConnectionProvider.stCurrentTransaction;
          }
        }

        // The count of rows affected is stored but not checked; deleting a key that does not exist
        // succeeds unless the procedure reports an error code.
        m_iRowsAffected = cmdDeleteCommand.ExecuteNonQuery();

        // A direct unboxing cast, unlike the Convert-based reads in Insert and Update: it works
        // only when the output holds a boxed Int32, and DBNull raises an InvalidCastException,
        // which the catch wraps.
        m_iErrorCode = (Int32)cmdDeleteCommand.Parameters["@iErrorCode"].Value;
        if (m_iErrorCode != 0)
        {
          throw(new Exception("Stored Procedure 'pr_edex_sb_serienbrief_Delete' reported the ErrorCode: " + m_iErrorCode.ToString()));
        }
        return true;
      }
      catch (Exception ex)
      {
        throw(new Exception("clsEdex_sb_serienbrief::Delete::Error occured.", ex));
      }
      finally
      {
        if (m_bMainConnectionIsCreatedLocal)
        {
          m_scoMainConnection.Close();
        }
        cmdDeleteCommand.Dispose();
      }
    }

    /// <summary>
    /// Loads the row for iSerienbriefnr into this object's fields and also returns it as a
    /// DataTable named edex_sb_serienbrief.
    /// </summary>
    public override DataTable SelectOne()
    {
      SqlCommand cmdSelectCommand = new SqlCommand();
      cmdSelectCommand.CommandText = "dbo.[pr_edex_sb_serienbrief_SelectOne]";
      cmdSelectCommand.CommandType = CommandType.StoredProcedure;

      DataTable dtReturnTable = new DataTable("edex_sb_serienbrief");
      // The adapter keeps a reference to this same command object, so the Connection, parameters
      // and Transaction set later still apply when Fill runs.
      SqlDataAdapter sdaDataAdapter = new SqlDataAdapter(cmdSelectCommand);

      cmdSelectCommand.Connection = m_scoMainConnection;

      try
      {
        cmdSelectCommand.Parameters.Add(new SqlParameter("@iserienbriefnr", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, "", DataRowVersion.Proposed, m_iSerienbriefnr));

        cmdSelectCommand.Parameters.Add(new SqlParameter("@iErrorCode", SqlDbType.Int, 4, ParameterDirection.Output, true, 10, 0, "", DataRowVersion.Proposed, m_iErrorCode));

        if (m_bMainConnectionIsCreatedLocal)
        {
          m_scoMainConnection.Open();
        }
        else
        {
          if (m_cpMainConnectionProvider.bIsTransactionPending)
          {
            cmdSelectCommand.Transaction = m_cpMainConnectionProvider.stCurrentTransaction;
          }
        }

        // If a shared connection is closed, Fill opens it and closes it again; if it is already
        // open, Fill leaves it open. Output parameters are filled only once Fill has finished
        // reading the results.
        sdaDataAdapter.Fill(dtReturnTable);

        m_iErrorCode = Convert.ToInt32(cmdSelectCommand.Parameters["@iErrorCode"].Value.ToString());
        if (m_iErrorCode != 0)
        {
          throw(new Exception("Stored Procedure 'pr_edex_sb_serienbrief_SelectOne' reported the ErrorCode: " + m_iErrorCode.ToString()));
        }

        // Zero rows is not an error: the table comes back empty and every field keeps its earlier
        // value. With several rows, only the first is copied into the fields.
        if (dtReturnTable.Rows.Count > 0)
        {
          // The key column is cast with no DBNull check, because the row was found by this key and
          // is expected to carry it.
          m_iSerienbriefnr = (Int32)dtReturnTable.Rows[0]["serienbriefnr"];
          // Each column follows the same rule: DBNull becomes the SqlTypes Null, and any other
          // value is unboxed and converted implicitly. For example, a bezeichnung of "A" becomes
          // SqlString "A", and DBNull becomes SqlString.Null.
          m_sBezeichnung = (dtReturnTable.Rows[0]["bezeichnung"] != DBNull.Value)?(String)dtReturnTable.Rows[0]["bezeichnung"]:SqlString.Null;
          m_iVerantwortlich = (dtReturnTable.Rows[0]["verantwortlich"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["verantwortlich"]:SqlInt32.Null;
          m_iPostzustellung = (dtReturnTable.Rows[0]["postzustellung"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["postzustellung"]:SqlInt32.Null;
          // DateTime columns are unboxed straight into SqlDateTime; a stored value outside the
          // SqlDateTime range would throw here, and the catch wraps that as a SelectOne error.
          m_daDokumentdatum = (dtReturnTable.Rows[0]["dokumentdatum"] != DBNull.Value)?(DateTime)dtReturnTable.Rows[0]["dokumentdatum"]:SqlDateTime.Null;
          m_iZustaendig = (dtReturnTable.Rows[0]["zustaendig"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["zustaendig"]:SqlInt32.Null;
          m_iUnterschriftlinks = (dtReturnTable.Rows[0]["unterschriftlinks"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["unterschriftlinks"]:SqlInt32.Null;
          m_iUnterschriftrechts = (dtReturnTable.Rows[0]["unterschriftrechts"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["unterschriftrechts"]:SqlInt32.Null;
          m_iTeam = (dtReturnTable.Rows[0]["team"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["team"]:SqlInt32.Null;
          m_daArchivdatum = (dtReturnTable.Rows[0]["archivdatum"] != DBNull.Value)?(DateTime)dtReturnTable.Rows[0]["archivdatum"]:SqlDateTime.Null;
          m_daTermin = (dtReturnTable.Rows[0]["termin"] != DBNull.Value)?(DateTime)dtReturnTable.Rows[0]["termin"]:SqlDateTime.Null;
          m_sBemerkung = (dtReturnTable.Rows[0]["bemerkung"] != DBNull.Value)?(String)dtReturnTable.Rows[0]["bemerkung"]:SqlString.Null;
          m_daErstellt_am = (dtReturnTable.Rows[0]["erstellt_am"] != DBNull.Value)?(DateTime)dtReturnTable.Rows[0]["erstellt_am"]:SqlDateTime.Null;
          m_daMutiert_am = (dtReturnTable.Rows[0]["mutiert_am"] != DBNull.Value)?(DateTime)dtReturnTable.Rows[0]["mutiert_am"]:SqlDateTime.Null;
          m_iMutierer = (dtReturnTable.Rows[0]["mutierer"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["mutierer"]:SqlInt32.Null;
          // A bit column arrives as a boxed Boolean, so this unboxing cast matches the Bit
          // parameter that Insert and Update send.
          m_bAktiv = (dtReturnTable.Rows[0]["aktiv"] != DBNull.Value)?(Boolean)dtReturnTable.Rows[0]["aktiv"]:SqlBoolean.Null;
          m_iStatus = (dtReturnTable.Rows[0]["status"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["status"]:SqlInt32.Null;
          m_iDokumenttypnr = (dtReturnTable.Rows[0]["dokumenttypnr"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["dokumenttypnr"]:SqlInt32.Null;
          m_iWindowwidth = (dtReturnTable.Rows[0]["windowwidth"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["windowwidth"]:SqlInt32.Null;
          m_iWindowheight = (dtReturnTable.Rows[0]["windowheight"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["windowheight"]:SqlInt32.Null;
          m_iTreewidth = (dtReturnTable.Rows[0]["treewidth"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["treewidth"]:SqlInt32.Null;
          m_iFehlerhaft = (dtReturnTable.Rows[0]["fehlerhaft"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["fehlerhaft"]:SqlInt32.Null;
          // The column name is mixed case here, like the @iinBearbeitung parameter; DataRow lookup
          // by name falls back to a case-insensitive match.
          m_iInBearbeitung = (dtReturnTable.Rows[0]["inBearbeitung"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["inBearbeitung"]:SqlInt32.Null;
          m_iErstellt = (dtReturnTable.Rows[0]["erstellt"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["erstellt"]:SqlInt32.Null;
          m_iGedruckt = (dtReturnTable.Rows[0]["gedruckt"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["gedruckt"]:SqlInt32.Null;
          m_iBestaetigt = (dtReturnTable.Rows[0]["bestaetigt"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["bestaetigt"]:SqlInt32.Null;
          m_iAusgeloest = (dtReturnTable.Rows[0]["ausgeloest"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["ausgeloest"]:SqlInt32.Null;
          m_iBldossier = (dtReturnTable.Rows[0]["bldossier"] != DBNull.Value)?(Int32)dtReturnTable.Rows[0]["bldossier"]:SqlInt32.Null;
        }

        // The caller gets the same table the fields were copied from, so changing it afterwards
        // does not change this object.
        return dtReturnTable;
      }
      catch (Exception ex)
      {
        throw(new Exception("clsEdex_sb_serienbrief::SelectOne::Error occured.", ex));
      }
      finally
      {
        // Cleanup is the same as in the write methods; the adapter is disposed along with the
        // command, because it holds that command.
        if (m_bMainConnectionIsCreatedLocal)
        {
          m_scoMainConnection.Close();
        }
        cmdSelectCommand.Dispose();
        sdaDataAdapter.Dispose();
      }
    }

    /// <summary>
    /// Returns every row the procedure delivers as a new DataTable; unlike SelectOne, it does not
    /// read or change any of this object's fields.
    /// </summary>
    public override DataTable SelectAll()
    {
      SqlCommand cmdSelectCommand = new SqlCommand();
      cmdSelectCommand.CommandText = "dbo.[pr_edex_sb_serienbrief_SelectAll]";
      cmdSelectCommand.CommandType = CommandType.StoredProcedure;

      DataTable dtReturnTable = new DataTable("edex_sb_serienbrief");
      SqlDataAdapter sdaDataAdapter = new SqlDataAdapter(cmdSelectCommand);

      cmdSelectCommand.Connection = m_scoMainConnection;

      try
      {
        // The only parameter: the procedure takes no filter, so the result depends on the
        // procedure alone.
        cmdSelectCommand.Parameters.Add(new SqlParameter("@iErrorCode", SqlDbType.Int, 4, ParameterDirection.Output, true, 10, 0, "", DataRowVersion.Proposed, m_iErrorCode));

        if (m_bMainConnectionIsCreatedLocal)
        {
          m_scoMainConnection.Open();
        }
        else
        {
          if (m_cpMainConnectionProvider.bIsTransactionPending)
          {
            cmdSelectCommand.Transaction = m_cpMainConnectionProvider.stCurrentTransaction;
          }
        }

        // Fill reads all result rows into the table before the output error code becomes
        // available.
        sdaDataAdapter.Fill(dtReturnTable);

        // A direct cast, as in Delete: a DBNull error code raises an InvalidCastException, which
        // the catch below wraps.
        m_iErrorCode = (Int32)cmdSelectCommand.Parameters["@iErrorCode"].Value;
        if (m_iErrorCode != 0)
        {
          throw(new Exception("Stored Procedure 'pr_edex_sb_serienbrief_SelectAll' reported the ErrorCode: " + m_iErrorCode.ToString()));
        }

        return dtReturnTable;
      }
      catch (Exception ex)
      {
        throw(new Exception("clsEdex_sb_serienbrief::SelectAll::Error occured.", ex));
      }
      finally
      {
        if (m_bMainConnectionIsCreatedLocal)
        {
          m_scoMainConnection.Close();
        }
        cmdSelectCommand.Dispose();
        sdaDataAdapter.Dispose();
      }
    }

    #endregion

  }
}
