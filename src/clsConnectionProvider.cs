/*
 * Holds one SqlConnection built from the Main.ConnectionString app setting, plus at most one
 * current transaction on it. Callers open it, begin a transaction, hand the provider to data
 * objects, then commit or roll back and close.
 */
using System.Configuration;
using System.Data.SqlClient;

namespace edoka_dms
{
  public class clsConnectionProvider
  {

    #region Member Variables

    private SqlConnection m_scoDBConnection;
    private SqlTransaction m_stCurrentTransaction;
    #endregion

    public clsConnectionProvider()
    {
      m_scoDBConnection = new SqlConnection(ConfigurationManager.AppSettings["Main.ConnectionString"]);
    }

    public SqlConnection scoDBConnection
    {
      get { return m_scoDBConnection; }
    }

    public bool bIsTransactionPending
    {
      // This is true from BeginTransaction until CommitTransaction or RollbackTransaction clears
      // the field.
      get { return m_stCurrentTransaction != null; }
    }

    public SqlTransaction stCurrentTransaction
    {
      get { return m_stCurrentTransaction; }
    }

    #region Member Functions

    public void OpenConnection()
    {
      m_scoDBConnection.Open();
    }

    public void CloseConnection()
    {
      m_scoDBConnection.Close();
    }

    public void BeginTransaction()
    {
      // The connection must already be open.
      m_stCurrentTransaction = m_scoDBConnection.BeginTransaction();
    }

    public void CommitTransaction()
    {
      // With no transaction pending the field is null, so this call throws NullReferenceException;
      // RollbackTransaction behaves the same way.
      m_stCurrentTransaction.Commit();
      m_stCurrentTransaction = null;
    }

    public void RollbackTransaction()
    {
      m_stCurrentTransaction.Rollback();
      m_stCurrentTransaction = null;
    }

    #endregion

  }
}
