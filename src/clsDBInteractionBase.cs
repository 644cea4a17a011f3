/*
 * Abstract base for the table classes. Each instance creates its own connection from
 * Main.ConnectionString until a clsConnectionProvider is assigned. Subclasses implement the five
 * operations, which return a success flag or a DataTable.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace edoka_dms
{
  public abstract class clsDBInteractionBase
  {

    #region Member Variables

    protected SqlConnection m_scoMainConnection;
    /// <summary>
    /// True while the connection is the one this object created; assigning a provider sets it to
    /// false.
    /// </summary>
    protected bool m_bMainConnectionIsCreatedLocal;
    protected clsConnectionProvider m_cpMainConnectionProvider;
    protected int m_iRowsAffected;
    protected Int32 m_iErrorCode;
    #endregion

    public clsDBInteractionBase()
    {
      m_scoMainConnection = new SqlConnection(ConfigurationManager.AppSettings["Main.ConnectionString"]);
      m_bMainConnectionIsCreatedLocal = true;
    }

    public clsConnectionProvider cpMainConnectionProvider
    {
      set
      {
        m_cpMainConnectionProvider = value;
        // The connection made in the constructor is replaced, never opened. A null provider throws
        // NullReferenceException here.
        m_scoMainConnection = value.scoDBConnection;
        m_bMainConnectionIsCreatedLocal = false;
      }
    }

    #region Member Functions

    public abstract Boolean Insert();
    public abstract Boolean Update();
    public abstract Boolean Delete();
    public abstract DataTable SelectOne();
    public abstract DataTable SelectAll();

    #endregion

  }
}
