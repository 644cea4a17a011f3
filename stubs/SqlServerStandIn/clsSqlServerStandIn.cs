// A stand-in for Microsoft SQL Server, not SQL Server itself: it is there only to run the
// edoka_dms library on a machine without one. It speaks as much TDS 7.4 as
// System.Data.SqlClient needs for the library's calls, on 127.0.0.1 only, accepts any login,
// has no TLS, keeps its tables in memory (gone when it stops) and runs the procedures
// dbo.[pr_<table>_<Insert|Update|Delete|SelectOne|SelectAll>] on them.
// Start: dotnet run --project stubs/SqlServerStandIn -- 14330
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
  // a stored column: its name, its TYPE_INFO and its value, both as TDS bytes
  public record clsColumn(string sName, byte[] abType, byte[] abValue);

  public class clsSqlServerStandIn
  {

    #region Member Variables

    private TcpListener m_tlListener;
    private object m_oLock = new object();
    private Dictionary<string, SortedDictionary<int, clsColumn[]>> m_dTables = new();
    private Dictionary<string, clsColumn[]> m_dLayouts = new();
    private Dictionary<string, int> m_dLastNumbers = new();
    private long m_lLastTransaction;
    #endregion

    public clsSqlServerStandIn(int iPort)
    {
      m_tlListener = new TcpListener(IPAddress.Loopback, iPort);
    }

    public static void Main(string[] args)
    {
      int iPort = args.Length > 0 ? int.Parse(args[0]) : 14330;
      new clsSqlServerStandIn(iPort).Start();
      Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + iPort);
      Thread.Sleep(Timeout.Infinite);
    }

    #region Member Functions

    public void Start()
    {
      m_tlListener.Start();
      new Thread(() =>
      {
        try
        {
          while (true)
          {
            TcpClient tcClient = m_tlListener.AcceptTcpClient();
            new Thread(() => Serve(tcClient)) { IsBackground = true }.Start();
          }
        }
        catch (SocketException)
        {
          // Stop() ends the loop
        }
      }) { IsBackground = true }.Start();
    }

    public void Stop()
    {
      m_tlListener.Stop();
    }

    private void Serve(TcpClient tcClient)
    {
      Dictionary<string, SortedDictionary<int, clsColumn[]>> dSnapshot = null;
      byte[] abTransaction = null;
      using (tcClient)
      {
        try
        {
          NetworkStream nsStream = tcClient.GetStream();
          byte[] abRequest;
          while ((abRequest = ReadMessage(nsStream, out byte bType)) != null)
          {
            MemoryStream msReply = new MemoryStream();
            BinaryWriter bwReply = new BinaryWriter(msReply);
            if (bType == 0x12)
            {
              // PRELOGIN: ENCRYPTION = not supported, so no TLS at all
              bwReply.Write(new byte[] { 0x01, 0x00, 0x06, 0x00, 0x01, 0xFF, 0x02 });
            }
            else if (bType == 0x10)
            {
              // LOGIN7: collation ENVCHANGE, LOGINACK, DONE
              bwReply.Write(new byte[] { 0xE3, 0x08, 0x00, 0x07, 0x05, 0x09, 0x04, 0xD0, 0x00, 0x34, 0x00 });
              byte[] abProgram = Encoding.Unicode.GetBytes("SqlServerStandIn");
              bwReply.Write((byte)0xAD);
              bwReply.Write((ushort)(abProgram.Length + 10));
              bwReply.Write(new byte[] { 0x01, 0x74, 0x00, 0x00, 0x04, (byte)(abProgram.Length / 2) });
              bwReply.Write(abProgram);
              bwReply.Write(new byte[] { 16, 0, 0, 0 });
              WriteDone(bwReply, 0xFD, 0);
            }
            else if (bType == 0x0E)
            {
              // transaction manager request: 5 begin, 7 commit, 8 rollback
              int iRequest = BitConverter.ToUInt16(abRequest, BitConverter.ToInt32(abRequest, 0));
              bwReply.Write(new byte[] { 0xE3, 11, 0 });
              lock (m_oLock)
              {
                if (iRequest == 5)
                {
                  // Begin copies the row dictionary of every table.
                  dSnapshot = m_dTables.ToDictionary(kv => kv.Key, kv => new SortedDictionary<int, clsColumn[]>(kv.Value));
                  abTransaction = BitConverter.GetBytes(Interlocked.Increment(ref m_lLastTransaction));
                  bwReply.Write(new byte[] { 8, 8 });
                  bwReply.Write(abTransaction);
                  bwReply.Write((byte)0);
                }
                else
                {
                  if (iRequest == 8)
                  {
                    // Rollback puts back the copy of every table made at begin. It therefore also
                    // discards rows written in the meantime by other connections, unlike SQL
                    // Server, which undoes only this transaction's own changes.
                    m_dTables = dSnapshot;
                  }
                  bwReply.Write(new byte[] { (byte)(iRequest == 8 ? 10 : 9), 0, 8 });
                  bwReply.Write(abTransaction);
                  dSnapshot = null;
                }
              }
              WriteDone(bwReply, 0xFD, 0);
            }
            else if (bType == 0x03)
            {
              Execute(abRequest, bwReply);
            }
            WriteMessage(nsStream, msReply.ToArray());
          }
        }
        catch (IOException)
        {
          // the client went away
        }
      }
    }

    private void Execute(byte[] abRequest, BinaryWriter bwReply)
    {
      BinaryReader brRequest = new BinaryReader(new MemoryStream(abRequest));
      brRequest.BaseStream.Position = BitConverter.ToInt32(abRequest, 0);
      string sProcedure = Encoding.Unicode.GetString(brRequest.ReadBytes(brRequest.ReadUInt16() * 2));
      brRequest.ReadUInt16();
      List<(string sName, bool bOutput, byte[] abType, byte[] abValue)> lParameters = new();
      while (brRequest.BaseStream.Position < abRequest.Length)
      {
        string sName = Encoding.Unicode.GetString(brRequest.ReadBytes(brRequest.ReadByte() * 2));
        bool bOutput = (brRequest.ReadByte() & 0x01) != 0;
        byte bType = brRequest.ReadByte();
        byte[] abType = [bType, .. brRequest.ReadBytes(bType == 0xA7 ? 7 : 1)];
        int iStart = (int)brRequest.BaseStream.Position;
        int iLength = bType == 0xA7 ? brRequest.ReadUInt16() : brRequest.ReadByte();
        brRequest.ReadBytes(iLength == 0xFFFF ? 0 : iLength);
        lParameters.Add((sName, bOutput, abType, abRequest[iStart..(int)brRequest.BaseStream.Position]));
      }

      Match mProcedure = Regex.Match(sProcedure, @"^dbo\.\[pr_(\w+)_(Insert|Update|Delete|SelectOne|SelectAll)\]$");
      if (!mProcedure.Success)
      {
        byte[] abMessage = Encoding.Unicode.GetBytes("Could not find stored procedure '" + sProcedure + "'.");
        bwReply.Write((byte)0xAA);
        bwReply.Write((ushort)(abMessage.Length + 14));
        bwReply.Write(2812);
        bwReply.Write(new byte[] { 62, 16 });
        bwReply.Write((ushort)(abMessage.Length / 2));
        bwReply.Write(abMessage);
        bwReply.Write(new byte[] { 0, 0, 0, 0, 0, 0 });
        WriteDone(bwReply, 0xFE, 2);
        return;
      }
      string sTable = mProcedure.Groups[1].Value;
      string sOperation = mProcedure.Groups[2].Value;
      clsColumn[] aInputs = lParameters.Where(p => !p.bOutput).Select(p => new clsColumn(ColumnName(p.sName), p.abType, p.abValue)).ToArray();
      int iNumber = aInputs.Length > 0 && aInputs[0].abValue.Length == 5 ? BitConverter.ToInt32(aInputs[0].abValue, 1) : 0;
      byte[] abNumber = null;

      // All connections share these tables under one lock, so uncommitted rows are visible to
      // other connections at once, unlike SQL Server under its default read committed isolation.
      lock (m_oLock)
      {
        if (!m_dTables.TryGetValue(sTable, out SortedDictionary<int, clsColumn[]> dRows))
        {
          dRows = m_dTables[sTable] = new();
        }
        m_dLayouts.TryGetValue(sTable, out clsColumn[] aLayout);
        switch (sOperation)
        {
          case "Insert":
            iNumber = m_dLastNumbers[sTable] = m_dLastNumbers.GetValueOrDefault(sTable) + 1;
            abNumber = [4, .. BitConverter.GetBytes(iNumber)];
            var pKey = lParameters.First(p => p.bOutput && p.sName != "@iErrorCode");
            dRows[iNumber] = m_dLayouts[sTable] = [new clsColumn(ColumnName(pKey.sName), pKey.abType, abNumber), .. aInputs];
            break;
          case "Update":
            if (dRows.ContainsKey(iNumber))
            {
              dRows[iNumber] = aInputs;
            }
            break;
          case "Delete":
            dRows.Remove(iNumber);
            break;
          case "SelectOne":
            WriteResult(bwReply, aLayout, dRows.Where(kv => kv.Key == iNumber).Select(kv => kv.Value));
            break;
          case "SelectAll":
            WriteResult(bwReply, aLayout, dRows.Values);
            break;
        }
      }

      for (int i = 0; i < lParameters.Count; i++)
      {
        if (lParameters[i].bOutput)
        {
          bwReply.Write((byte)0xAC);
          bwReply.Write((ushort)i);
          WriteBVarChar(bwReply, lParameters[i].sName);
          bwReply.Write(new byte[] { 0x01, 0, 0, 0, 0, 0x01, 0 });
          bwReply.Write(lParameters[i].abType);
          bwReply.Write(lParameters[i].sName == "@iErrorCode" ? [4, 0, 0, 0, 0] : abNumber ?? lParameters[i].abValue);
        }
      }
      WriteDone(bwReply, 0xFE, 0);
    }

    // @sbezeichnung -> bezeichnung: without '@' and the type prefix of the parameter's name
    private static string ColumnName(string sParameter)
    {
      return Regex.Replace(sParameter, "^@(da|i|s|b)", "");
    }

    private static void WriteResult(BinaryWriter bwReply, clsColumn[] aLayout, IEnumerable<clsColumn[]> eRows)
    {
      // Column names and types are learned only from a table's first Insert. Before that the stub
      // sends no result set at all, whereas a SELECT in SQL Server sends column metadata even when
      // it returns no rows.
      if (aLayout == null)
      {
        return;
      }
      bwReply.Write((byte)0x81);
      bwReply.Write((ushort)aLayout.Length);
      foreach (var cColumn in aLayout)
      {
        bwReply.Write(new byte[] { 0, 0, 0, 0, 0x01, 0 });
        bwReply.Write(cColumn.abType);
        WriteBVarChar(bwReply, cColumn.sName);
      }
      foreach (var aRow in eRows)
      {
        bwReply.Write((byte)0xD1);
        foreach (var cColumn in aRow)
        {
          bwReply.Write(cColumn.abValue);
        }
      }
    }

    private static void WriteBVarChar(BinaryWriter bwReply, string sText)
    {
      bwReply.Write((byte)sText.Length);
      bwReply.Write(Encoding.Unicode.GetBytes(sText));
    }

    private static void WriteDone(BinaryWriter bwReply, byte bToken, ushort iStatus)
    {
      bwReply.Write(bToken);
      bwReply.Write(iStatus);
      bwReply.Write((ushort)0);
      bwReply.Write(0L);
    }

    private static byte[] ReadMessage(Stream sStream, out byte bType)
    {
      MemoryStream msPayload = new MemoryStream();
      byte[] abHeader = new byte[8];
      bType = 0;
      do
      {
        if (sStream.ReadAtLeast(abHeader, 8, false) < 8)
        {
          return null;
        }
        byte[] abPacket = new byte[((abHeader[2] << 8) | abHeader[3]) - 8];
        sStream.ReadExactly(abPacket);
        msPayload.Write(abPacket);
      }
      while ((abHeader[1] & 0x01) == 0);
      bType = abHeader[0];
      return msPayload.ToArray();
    }

    private static void WriteMessage(Stream sStream, byte[] abPayload)
    {
      byte bPacket = 1;
      for (int iOffset = 0; iOffset < abPayload.Length; iOffset += 4088)
      {
        int iLength = Math.Min(4088, abPayload.Length - iOffset);
        byte bStatus = (byte)(iOffset + iLength == abPayload.Length ? 0x01 : 0x00);
        sStream.Write([0x04, bStatus, (byte)((iLength + 8) >> 8), (byte)(iLength + 8), 0, 0, bPacket++, 0]);
        sStream.Write(abPayload, iOffset, iLength);
      }
    }

    #endregion

  }
}
