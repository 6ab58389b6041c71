/*
 * Wraps OLE DB access in static helpers that run SQL text or stored procedures. They return a row
 * count, an int, a raw scalar, a DataReader, a filled DataTable or a batch success flag. Overloads
 * differ in where the connection comes from: a connection string, for which the helper opens and
 * disposes its own connection; an existing connection, which is opened if needed; or a
 * transaction, whose connection and transaction are attached to the command. Parameterised paths
 * go through PrepareCommand, and most clear the command's parameters after a successful run. A
 * synchronized Hashtable caches parameter arrays by key and hands out clones.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Collections;


namespace ValveSql
{
    /// <summary>
    /// Declared abstract and holding only static members, so it is used through the type name and
    /// is never instantiated.
    /// </summary>
    public abstract class OleDbHelper
    {
        /// <summary>
        /// Hashtable.Synchronized makes each single read or write thread-safe. Callers only ever
        /// receive clones of the cached parameters, never the cached objects themselves.
        /// </summary>
        private static Hashtable parmCache = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// Opens a connection from the string, runs the command and converts the first column of
        /// the first row to int; the connection is disposed on return. For example, a long 42 gives
        /// 42 and a decimal 3.6 rounds to 4. A numeric string is parsed, while a non-numeric one
        /// throws FormatException and a value beyond the int range throws OverflowException.
        /// </summary>
        public static int ExecuteScaNum(string connectionString, CommandType cmdType, string cmdText, params OleDbParameter[] commandParameters)
        {
            OleDbCommand cmd = new OleDbCommand();
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                int val ;
                try
                {
                    // No rows or a NULL value give 0; other numeric types such as long or decimal
                    // are converted.
                    object obj = cmd.ExecuteScalar();
                    val = Convert.IsDBNull(obj) ? 0 : Convert.ToInt32(obj);
                }
                catch
                {
                    // A bare throw keeps the original exception and its stack trace. When it
                    // happens, the parameter clear below is skipped.
                    throw;
                }
                // An OleDbParameter can belong to only one parameter collection at a time.
                // Clearing detaches the caller's parameters so they can be added to another
                // command.
                cmd.Parameters.Clear();
                return val;
            }
           
        }

  
        /// <summary>
        /// Uses the caller's connection, opening it through PrepareCommand if it is not open, and
        /// leaves it open afterwards; closing it is up to the caller.
        /// </summary>
        public static int ExecuteScaNum(OleDbConnection connection, CommandType cmdType, string cmdText, params OleDbParameter[] commandParameters)
        {

            OleDbCommand cmd = new OleDbCommand();
            PrepareCommand(cmd, connection, null, cmdType, cmdText, commandParameters);
            int val ;
            try
            {
                object obj = cmd.ExecuteScalar();
                val = Convert.IsDBNull(obj) ? 0 : Convert.ToInt32(obj);
            }
            catch
            {
                throw;
            }
            cmd.Parameters.Clear();
            return val;
        }


        /// <summary>
        /// Runs on trans.Connection inside the given transaction. Committing or rolling back is
        /// left to the caller.
        /// </summary>
        public static int ExecuteScaNum(OleDbTransaction trans, CommandType cmdType, string cmdText, params OleDbParameter[] commandParameters)
        {

            OleDbCommand cmd = new OleDbCommand();
            PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, commandParameters);
            int val ;
            try
            {
                object obj = cmd.ExecuteScalar();
                val = Convert.IsDBNull(obj) ? 0 : Convert.ToInt32(obj);
            }
            catch
            {
                throw;
            }
            cmd.Parameters.Clear();
            return val;
        }
        /// <summary>
        /// Variant without parameters: it opens the connection itself if needed and builds the
        /// command directly instead of calling PrepareCommand.
        /// </summary>
        public static int ExecuteScaNum(OleDbConnection connection, CommandType cmdType, string cmdText)
        {
            if (connection.State != ConnectionState.Open)
                connection.Open();

            OleDbCommand cmd = new OleDbCommand(cmdText, connection);
            cmd.CommandType = cmdType;
            int val ;
            try
            {
                object obj = cmd.ExecuteScalar();
                val = Convert.IsDBNull(obj) ? 0 : Convert.ToInt32(obj);
            }
            catch
            {
                throw;
            }
            cmd.Parameters.Clear();
            return val;
        }


        /// <summary>
        /// 执行SQL语句并返回受影响的行数
        /// </summary>
        /// <param name="cmdType">语句类型</param>
        /// <param name="cmdText">语句内容</param>
        /// <param name="commandParameters">SqlParameter参数</param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string connectionString, CommandType cmdType, string cmdText, params OleDbParameter[] commandParameters)
        {
            OleDbCommand cmd = new OleDbCommand();
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                int val ;
                try
                {
                    // Returns the number of affected rows for INSERT, UPDATE and DELETE; for other
                    // statements the result is -1.
                    val = cmd.ExecuteNonQuery();
                }
                catch
                {
                    throw;
                }
                cmd.Parameters.Clear();
                return val;
            }
        }

        /// <summary>
        /// 执行SQL语句并返回受影响的行数
        /// </summary>
        /// <param name="cmdType">语句类型</param>
        /// <param name="cmdText">语句内容</param>
        /// <param name="commandParameters">SqlParameter参数</param>
        /// <returns></returns>
        public static int ExecuteNonQuery(OleDbConnection connection, CommandType cmdType, string cmdText, params OleDbParameter[] commandParameters)
        {

            OleDbCommand cmd = new OleDbCommand();
            PrepareCommand(cmd, connection, null, cmdType, cmdText, commandParameters);
            int val ;
            try
            {
                val = cmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
            cmd.Parameters.Clear();
            return val;
        }


        /// <summary>
        /// 执行SQL语句并返回受影响的行数
        /// </summary>
        /// <param name="trans">事务</param>
        /// <param name="cmdType">语句类型</param>
        /// <param name="cmdText">语句内容</param>
        /// <param name="commandParameters">SqlParameter参数</param>
        /// <returns></returns>
        public static int ExecuteNonQuery(OleDbTransaction trans, CommandType cmdType, string cmdText, params OleDbParameter[] commandParameters)
        {

            OleDbCommand cmd = new OleDbCommand();
            PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, commandParameters);
            int val ;
            try
            {
                val = cmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
            cmd.Parameters.Clear();
            return val;
        }
        /// <summary>
        /// Like the no-parameter ExecuteScaNum, this opens the caller's connection if needed and
        /// leaves it open.
        /// </summary>
        public static int ExecuteNonQuery(OleDbConnection connection, CommandType cmdType, string cmdText)
        {
            if (connection.State != ConnectionState.Open)
                connection.Open();

            OleDbCommand cmd = new OleDbCommand(cmdText, connection);
            cmd.CommandType = cmdType;
            int val ;

            try
            {
                val = cmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
            cmd.Parameters.Clear();
            return val;
        }

        /// <summary>
        /// 批量执行SQL语句，成功返回true
        /// </summary>     
        /// <param name="al">arraylist</param>
        /// <returns></returns>
        public static bool ExecuteNonQuery(string connectionString, ArrayList al)
        {
            // All statements run in one transaction: either every one is committed, or all are
            // rolled back at the first failure.
            bool failed = false;
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                // A connection that was just created is always Closed, so this block runs on every
                // call.
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                    OleDbTransaction trans =
                    conn.BeginTransaction();
                    try
                    {
                        OleDbCommand cmd = conn.CreateCommand();
                        // One command object is reused, and each element's ToString() becomes the
                        // SQL text. A null element throws inside the try and rolls the batch back.
                        // An empty list commits an empty transaction and returns true.
                        for (int i = 0; i < al.Count; i++)
                        {
                            cmd.CommandText = al[i].ToString();
                            cmd.Transaction = trans;
                            cmd.ExecuteNonQuery();
                        }
                        cmd.Dispose();
                    }
                    catch (System.Exception e)
                    {
                        failed = true;
                        // Only the message survives, because the rethrown exception is a plain
                        // Exception without the original type or stack trace. Callers see a
                        // failure as this exception rather than as a false result.
                        throw new Exception(e.Message);
                    }
                    finally
                    {
                        // Runs after success and after the rethrow above. Either way the
                        // transaction is finished and the connection closed before control leaves.
                        if (failed)
                            trans.Rollback();
                        else
                            trans.Commit();
                        conn.Close();
                        trans.Dispose();
                        conn.Dispose();
                    }
                }

                return !failed;
            }

        }
        /// <summary>
        /// 批量执行SQL语句，成功返回true
        /// </summary>                      
        /// <param name="OleDbList">string数组</param>
        /// <returns></returns>
        public static bool ExecuteNonQuery(string connectionString, string[] OleDbList)
        {
            bool failed = false;
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                    OleDbTransaction trans =
                    conn.BeginTransaction();
                    try
                    {
                        OleDbCommand cmd;
                        // Unlike the ArrayList overload, each statement gets its own command,
                        // which is disposed after it runs. A null array fails inside the try and
                        // is rolled back like any statement error.
                        foreach (string cmdText in OleDbList)
                        {
                            cmd = conn.CreateCommand();
                            cmd.CommandText = cmdText;
                            cmd.Transaction = trans;
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                        }
                    }
                    catch (System.Exception e)
                    {
                        failed = true;
                        throw new Exception(e.Message);
                    }
                    finally
                    {
                        if (failed)
                            trans.Rollback();
                        else
                            trans.Commit();
                        conn.Close();
                        trans.Dispose();
                        conn.Dispose();
                    }
                }

                return !failed;
            }

        }


        /// <summary>
        /// 执行一条返回结果集的OleDbDataReader
        /// </summary>
        /// <param name="cmdType">语句类型</param>
        /// <param name="cmdText">语句内容</param>
        /// <param name="commandParameters">SqlParameter参数</param>
        /// <returns></returns>
        public static OleDbDataReader ExecuteReader(string connectionString, CommandType cmdType, string cmdText, params OleDbParameter[] commandParameters)
        {
            OleDbCommand cmd = new OleDbCommand();
            // The connection is not in a using block because it must stay open while the caller
            // reads. CommandBehavior.CloseConnection closes it when the returned reader is closed,
            // so callers must close or dispose the reader.
            OleDbConnection conn = new OleDbConnection(connectionString);
            try
            {
                //调用 PrepareCommand 方法，对 SqlCommand 对象设置参数
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                OleDbDataReader myReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return myReader;
            }
            catch
            {
                // On failure no reader exists to close the connection, so it is closed here before
                // rethrowing.
                conn.Close();
                throw;
            }

        }

        /// <summary>
        /// 执行一条返回结果集的OleDbDataReader
        /// </summary>
        /// <param name="cmdType">语句类型</param>
        /// <param name="cmdText">语句内容</param>
        /// <param name="commandParameters">SqlParameter参数</param>
        /// <returns></returns>
        public static OleDbDataReader ExecuteReader(OleDbConnection conn, CommandType cmdType, string cmdText, params OleDbParameter[] commandParameters)
        {
            OleDbCommand cmd = new OleDbCommand();
            try
            {
                //调用 PrepareCommand 方法，对 SqlCommand 对象设置参数
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                // With CloseConnection, closing the returned reader also closes the caller's
                // connection. Helpers that go through PrepareCommand reopen it if it is closed.
                OleDbDataReader myReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return myReader;
            }
            catch
            {
                conn.Close();
                throw;
            }

        }

        public static OleDbDataReader ExecuteReader(OleDbConnection conn, CommandType cmdType, string cmdText)
        {
            try
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                OleDbCommand cmd = new OleDbCommand(cmdText, conn);
                cmd.CommandType = cmdType;
                // Same rule as above: closing the reader closes the caller's connection.
                OleDbDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return dr;
            }
            catch
            {
                conn.Close();
                throw;
            }

        }

        /// <summary>
        /// 执行一条返回DataTable的DataTabld
        /// </summary>
        /// <param name="cmdType">语句类型</param>
        /// <param name="cmdText">语句内容</param>
        /// <returns></returns>
        public static DataTable ExecuteDataTable(string connectionString, CommandType cmdType, string cmdText)
        {
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                try
                {
                    DataTable dt = new DataTable();
                    OleDbCommand cmd = new OleDbCommand();
                    PrepareCommand(cmd, conn, null, cmdType, cmdText, null);
                    OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                    // Fill would open and close a closed connection by itself. PrepareCommand has
                    // already opened it, so the adapter leaves it open and the using block closes
                    // it. A query with no rows yields a table with its columns and zero rows.
                    da.Fill(dt);
                    return dt;
                }
                catch
                {
                    conn.Close();
                    throw;
                }
            }
       
        }
        /// <summary>
        /// 执行一条返回DataTable的DataTabld
        /// </summary>
        /// <param name="cmdType">语句类型</param>
        /// <param name="cmdText">语句内容</param>
        /// <param name="commandParameters">SqlParameter参数</param>
        /// <returns></returns>
        public static DataTable ExecuteDataTable(OleDbConnection conn, CommandType cmdType, string cmdText, params OleDbParameter[] commandParameters)
        {
            // Leaves the caller's connection open on success and closes it on failure.
            try
            {
                DataTable dt = new DataTable();
                OleDbCommand cmd = new OleDbCommand();
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                da.Fill(dt);
                cmd.Parameters.Clear();
                return dt;
            }
            catch
            {
                conn.Close();
                throw;
            }

        }


        /// <summary>
        /// 执行一条返回DataTable的DataTabld
        /// </summary>
        /// <param name="cmdType">语句类型</param>
        /// <param name="cmdText">语句内容</param>
        /// <param name="commandParameters">SqlParameter参数</param>
        /// <returns></returns>
        public static DataTable ExecuteDataTable(string connectionString, CommandType cmdType, string cmdText, params OleDbParameter[] commandParameters)
        {
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                try
                {
                    DataTable dt = new DataTable();
                    OleDbCommand cmd = new OleDbCommand();
                    PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                    OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                    da.Fill(dt);
                    cmd.Parameters.Clear();
                    return dt;
                }
                catch
                {
                    conn.Close();
                    throw;
                }
            }
       
        }

        /// <summary>
        /// 执行一条返回第一行第一列的object
        /// </summary>
        /// <param name="cmdType">语句类型</param>
        /// <param name="cmdText">语句内容</param>
        /// <param name="commandParameters">SqlParameter参数</param>
        /// <returns></returns>
        public static object ExecuteScalar(string connectionString, CommandType cmdType, string cmdText, params OleDbParameter[] commandParameters)
        {
            OleDbCommand cmd = new OleDbCommand();
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                try
                {
                    PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                    // Returns null when there are no rows and DBNull.Value when the first column
                    // is NULL; ExecuteScaNum maps both of these to 0 instead.
                    object val = cmd.ExecuteScalar();
                    cmd.Parameters.Clear();
                    return val;
                }
                catch
                {
                    conn.Close();
                    throw;
                }
            } 
        }

        /// <summary>
        /// 执行一条返回第一行第一列的object
        /// </summary>
        /// <param name="cmdType">语句类型</param>
        /// <param name="cmdText">语句内容</param>
        /// <param name="commandParameters">SqlParameter参数</param>
        /// <returns></returns>
        public static object ExecuteScalar(OleDbConnection connection, CommandType cmdType, string cmdText, params OleDbParameter[] commandParameters)
        {
            try
            {
                OleDbCommand cmd = new OleDbCommand();
                PrepareCommand(cmd, connection, null, cmdType, cmdText, commandParameters);
                object val = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                return val;
            }
            catch
            {
                // Closes the caller's connection when the command fails, then rethrows.
                connection.Close();
                throw;
            }

        }

        /// <summary>
        /// 把参数放在HASHTABLE 里
        /// </summary>
        /// <param name="cacheKey">参数名</param>
        /// <param name="commandParameters">参数</param>
        public static void CacheParameters(string cacheKey, params OleDbParameter[] commandParameters)
        {
            // Stores the array itself under the key, replacing any earlier entry. Later changes to
            // those parameter objects appear in every clone made afterwards.
            parmCache[cacheKey] = commandParameters;
        }

        /// <summary>
        /// 获取对应参数名的值
        /// </summary>
        /// <param name="cacheKey">参数名</param>
        /// <returns></returns>
        public static OleDbParameter[] GetCachedParameters(string cacheKey)
        {
            // An unknown key gives null from the Hashtable, and that null is returned as is.
            OleDbParameter[] cachedParms = (OleDbParameter[])parmCache[cacheKey];

            if (cachedParms == null)
                return null;

            // Each parameter is cloned, so callers can set values and add them to commands without
            // changing the cached ones. Clones also avoid the one-collection-per-parameter rule.
            OleDbParameter[] clonedParms = new OleDbParameter[cachedParms.Length];
            for (int i = 0, j = cachedParms.Length; i < j; i++)
                clonedParms[i] = (OleDbParameter)((ICloneable)cachedParms[i]).Clone();

            return clonedParms;
        }

        /// <summary>
        /// 准备执行一个命令
        /// </summary>
        /// <param name="cmdType">sql语句类型</param>
        /// <param name="cmdText">sql语句</param>
        /// <param name="cmdParms">SqlParameter参数</param>
        private static void PrepareCommand(OleDbCommand cmd, OleDbConnection conn, OleDbTransaction trans, CommandType cmdType, string cmdText, OleDbParameter[] cmdParms)
        {
            // Opens only when the connection is not already open, so a caller's open connection is
            // reused as it is.
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;

            if (trans != null)
                cmd.Transaction = trans;

            cmd.CommandType = cmdType;

            // A null array adds nothing. Parameters are added in array order, and for
            // CommandType.Text the OLE DB provider binds them by position to the ? placeholders,
            // not by name, so the array order must match the SQL.
            if (cmdParms != null)
            {
                foreach (OleDbParameter parm in cmdParms)
                    cmd.Parameters.Add(parm);
            }
        }

        #region 拆分字符串
        /// <summary>
        /// 拆分字符串,并拼接数据命令文本
        /// </summary>
        /// <param name="Str">需要拆分的字符串</param>
        /// <param name="chr">分割符</param>
        /// <returns></returns>
        public static string[] PrePare(string Str, char chr)
        {
            // For example, "a,b" with ',' gives ["a:Actions", "b:Actions"]. An empty string gives
            // the single element ":Actions", and a trailing separator adds a ":Actions" element of
            // its own. A null Str throws NullReferenceException.
            string[] strArray = Str.Split(chr);

            // GetLongLength(0) on this one-dimensional array equals its Length.
            for (int i = 0; i < strArray.GetLongLength(0); i++)
            {
                strArray[i] = strArray[i] + ":Actions";
            }
            return strArray;
        } 
        #endregion
    }
}
