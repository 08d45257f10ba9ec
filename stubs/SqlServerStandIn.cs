// Stand-in for SQL Server, for the tests on machines where SQL Server can't run.
// EF6's own SQL Server provider (SqlProviderServices) writes the T-SQL and the database script;
// this file turns that T-SQL into SQLite's dialect and runs it on a SQLite file through Microsoft.Data.Sqlite.
// The program itself knows nothing of it: EF picks up StandInConfiguration in the test assembly.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.SqlServer;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public class StandInConfiguration : DbConfiguration
    {
        public const string InvariantName = "SqlServerStandIn";

        public StandInConfiguration()
        {
            SetProviderFactory(InvariantName, StandInFactory.Instance);
            SetProviderServices(InvariantName, StandInServices.Instance);
            SetDefaultConnectionFactory(new StandInConnectionFactory());
        }
    }

    /// <summary>Opens a database named after the context as a SQLite file in the working folder.</summary>
    public class StandInConnectionFactory : IDbConnectionFactory
    {
        public DbConnection CreateConnection(string nameOrConnectionString)
            => new StandInConnection("Data Source=" + nameOrConnectionString + ".db");
    }

    public class StandInFactory : DbProviderFactory
    {
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection() => new StandInConnection();
    }

    public class StandInServices : DbProviderServices
    {
        public static readonly StandInServices Instance = new StandInServices();

        /// <summary>The SQL Server version whose T-SQL SqlProviderServices writes.</summary>
        private const string ManifestToken = "2012";

        /// <summary>
        /// The token is fixed at 2012 whatever the connection, whereas SqlProviderServices reads it
        /// from the server's version, so the manifest and the T-SQL are always those for SQL Server
        /// 2012.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) => ManifestToken;

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
            => SqlProviderServices.Instance.GetProviderManifest(manifestToken);

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
            => CreateCommandDefinition(SqlProviderServices.Instance.CreateCommandDefinition(providerManifest, commandTree).CreateCommand());

        /// <summary>Each command EF asks for is a stand-in copy of the SqlCommand that SqlProviderServices wrote.</summary>
        protected override DbCommand CloneDbCommand(DbCommand fromDbCommand)
        {
            StandInCommand command = new StandInCommand { CommandText = fromDbCommand.CommandText };
            foreach (DbParameter parameter in fromDbCommand.Parameters)
                command.Parameters.Add(StandInParameters.ToSqlite(parameter));
            return command;
        }

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
            => SqlProviderServices.Instance.CreateDatabaseScript(providerManifestToken, storeItemCollection);

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            using (StandInConnection database = new StandInConnection(connection.ConnectionString))
            {
                database.Open();
                foreach (string statement in DbCreateDatabaseScript(ManifestToken, storeItemCollection).Split(';'))
                {
                    string sql = statement.Trim();
                    // Statements starting with alter table are skipped, so the foreign keys that
                    // the SQL Server script adds that way never reach the SQLite file and are not
                    // enforced, unlike on SQL Server; no CREATE DATABASE is sent either, as
                    // opening the connection creates the file.
                    if (sql.Length == 0 || sql.StartsWith("alter table", StringComparison.OrdinalIgnoreCase))
                        continue;
                    using (DbCommand command = database.CreateCommand())
                    {
                        command.CommandText = sql;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
            => File.Exists(FileOf(connection));

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            // Pooled SQLite connections keep the file open, so the pools are cleared first or the
            // delete could fail on a file in use; unlike dropping a SQL Server database, this only
            // removes the file, and a missing file raises no error.
            SqliteConnection.ClearAllPools();
            File.Delete(FileOf(connection));
        }

        private static string FileOf(DbConnection connection)
            => new SqliteConnectionStringBuilder(connection.ConnectionString).DataSource;
    }

    public class StandInConnection : SqliteConnection
    {
        public StandInConnection()
        {
        }

        public StandInConnection(string connectionString) : base(connectionString)
        {
        }

        protected override DbProviderFactory DbProviderFactory => StandInFactory.Instance;

        public override SqliteCommand CreateCommand()
            => new StandInCommand { Connection = this, Transaction = Transaction };

        public override void Open()
        {
            base.Open();
            CreateFunction("GETDATE", () => DateTime.Now);
            CreateFunction("MONTH", (DateTime date) => date.Month);
            CreateFunction("YEAR", (DateTime date) => date.Year);
        }
    }

    public class StandInCommand : SqliteCommand
    {
        private StandInParameters parameters;

        public override string CommandText
        {
            get => base.CommandText;
            set => base.CommandText = TSql.ToSqlite(value);
        }

        protected override DbParameterCollection DbParameterCollection
            => parameters ?? (parameters = new StandInParameters(Parameters));

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
            => new StandInReader(ExecuteReader(behavior));
    }

    /// <summary>Rewrites the T-SQL that EF6's SQL Server provider and Data.cs send into SQLite's dialect.</summary>
    public static class TSql
    {
        private static readonly Regex Top = new Regex(@"SELECT\s+TOP\s*(?:\(\s*(\d+)\s*\)|(\d+))", RegexOptions.IgnoreCase);

        public static string ToSqlite(string sql)
        {
            if (string.IsNullOrEmpty(sql))
                return sql;
            sql = sql.Replace("[dbo].", "").Replace("@@ROWCOUNT", "changes()").Replace("(max)", "");
            sql = Regex.Replace(sql, @"\bN'", "'");
            sql = Regex.Replace(sql, @"scope_identity\(\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[int\] not null identity", "integer not null", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"^(\s*)DELETE\s+(?!FROM\b)", "$1DELETE FROM ", RegexOptions.IgnoreCase);
            if (Regex.IsMatch(sql, @"^\s*INSERT\s", RegexOptions.IgnoreCase))
            {
                sql = Regex.Replace(sql, @"^(\s*)INSERT\s+(?!INTO\b)", "$1INSERT INTO ", RegexOptions.IgnoreCase);
                sql = Regex.Replace(sql, @"(?m)^SELECT\b", ";SELECT");
            }
            for (Match top = Top.Match(sql); top.Success; top = Top.Match(sql))
            {
                string count = top.Groups[1].Success ? top.Groups[1].Value : top.Groups[2].Value;
                int end = EndOfLevel(sql, top.Index + top.Length);
                sql = sql.Substring(0, end) + " LIMIT " + count + " " + sql.Substring(end);
                sql = sql.Substring(0, top.Index) + "SELECT" + sql.Substring(top.Index + top.Length);
            }
            return sql;
        }

        /// <summary>Where the SELECT that starts before <paramref name="from"/> ends: its closing bracket or the end of the text.</summary>
        private static int EndOfLevel(string sql, int from)
        {
            int depth = 0;
            for (int i = from; i < sql.Length; i++)
            {
                if (sql[i] == '(')
                    depth++;
                else if (sql[i] == ')' && depth-- == 0)
                    return i;
            }
            return sql.Length;
        }
    }

    /// <summary>The command's parameters, taking any DbParameter (Data.cs passes SqlParameter) as an equal SqliteParameter.</summary>
    public class StandInParameters : DbParameterCollection
    {
        private readonly SqliteParameterCollection inner;

        public StandInParameters(SqliteParameterCollection inner)
        {
            this.inner = inner;
        }

        public static SqliteParameter ToSqlite(object parameter)
        {
            if (parameter is SqliteParameter sqlite)
                return sqlite;
            DbParameter other = (DbParameter)parameter;
            // Only the name and value are copied, while direction, DbType and size are dropped, so
            // output parameters get nothing back; a null value becomes DBNull, where SqlClient
            // would report the parameter as not supplied.
            return new SqliteParameter(other.ParameterName, other.Value ?? DBNull.Value);
        }

        public override int Count => inner.Count;
        public override object SyncRoot => inner.SyncRoot;
        public override int Add(object value) => inner.Add((object)ToSqlite(value));
        public override void AddRange(Array values)
        {
            foreach (object value in values)
                Add(value);
        }
        public override void Clear() => inner.Clear();
        public override bool Contains(object value) => inner.Contains(value);
        public override bool Contains(string value) => inner.Contains(value);
        public override void CopyTo(Array array, int index) => inner.CopyTo(array, index);
        public override IEnumerator GetEnumerator() => inner.GetEnumerator();
        public override int IndexOf(object value) => inner.IndexOf(value);
        public override int IndexOf(string parameterName) => inner.IndexOf(parameterName);
        public override void Insert(int index, object value) => inner.Insert(index, ToSqlite(value));
        public override void Remove(object value) => inner.Remove(value);
        public override void RemoveAt(int index) => inner.RemoveAt(index);
        public override void RemoveAt(string parameterName) => inner.RemoveAt(parameterName);
        protected override DbParameter GetParameter(int index) => inner[index];
        protected override DbParameter GetParameter(string parameterName) => inner[parameterName];
        protected override void SetParameter(int index, DbParameter value) => inner[index] = ToSqlite(value);
        protected override void SetParameter(string parameterName, DbParameter value) => inner[parameterName] = ToSqlite(value);
    }

    /// <summary>Hands values out as SQL Server's reader does for EF6: integers as int, datetime columns as DateTime.</summary>
    public class StandInReader : DbDataReader
    {
        private readonly SqliteDataReader inner;

        public StandInReader(SqliteDataReader inner)
        {
            this.inner = inner;
        }

        public override object GetValue(int ordinal)
        {
            if (inner.IsDBNull(ordinal))
                return DBNull.Value;
            if (IsDateTime(ordinal))
                return inner.GetDateTime(ordinal);
            object value = inner.GetValue(ordinal);
            // SQLite hands every integer out as long, and here it is narrowed to int, so a value
            // beyond int's range throws OverflowException, and bit and bigint columns come back as
            // int, where SqlDataReader gives bool and long.
            return value is long number ? (object)checked((int)number) : value;
        }

        public override Type GetFieldType(int ordinal) => inner.GetFieldType(ordinal);

        private bool IsDateTime(int ordinal)
            => inner.GetDataTypeName(ordinal).IndexOf("datetime", StringComparison.OrdinalIgnoreCase) >= 0;

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
                values[i] = GetValue(i);
            return count;
        }

        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));
        public override int Depth => inner.Depth;
        public override int FieldCount => inner.FieldCount;
        public override bool HasRows => inner.HasRows;
        public override bool IsClosed => inner.IsClosed;
        public override int RecordsAffected => inner.RecordsAffected;
        public override bool Read() => inner.Read();
        public override bool NextResult() => inner.NextResult();
        public override void Close() => inner.Close();
        public override bool IsDBNull(int ordinal) => inner.IsDBNull(ordinal);
        public override string GetName(int ordinal) => inner.GetName(ordinal);
        public override int GetOrdinal(string name) => inner.GetOrdinal(name);
        public override string GetDataTypeName(int ordinal) => inner.GetDataTypeName(ordinal);
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
        public override bool GetBoolean(int ordinal) => inner.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => inner.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
            => inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => inner.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
            => inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override DateTime GetDateTime(int ordinal) => inner.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => inner.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => inner.GetDouble(ordinal);
        public override float GetFloat(int ordinal) => inner.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => inner.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => inner.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => inner.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => inner.GetInt64(ordinal);
        public override string GetString(int ordinal) => inner.GetString(ordinal);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
