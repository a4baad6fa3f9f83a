// Stand-in for Microsoft SQL Server for this project: own code, speaks TDS 7.4, runs on SQLite.
// This file: one client connection: login, SQL batches, sp_executesql, transactions; runs statements on SQLite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    class Session
    {
        const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        readonly TcpClient client;
        readonly PacketStream packets;
        readonly int spid;
        string database, login;
        SqliteConnection db;
        long transaction; // the descriptor of the open transaction, 0 when none

        public Session(TcpClient client, int spid)
        {
            this.client = client;
            this.spid = spid;
            packets = new PacketStream(client.GetStream());
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    var payload = packets.Read(out byte type, out bool reset);
                    if (payload == null) break;
                    var reply = new TokenWriter();
                    if (reset)
                    {
                        Rollback();
                        reply.EnvChange(18, new byte[0], new byte[0]); // reset-connection acknowledged
                    }
                    switch (type)
                    {
                        // Encryption is answered as not supported and no TLS handshake follows,
                        // unlike SQL Server; a client that demands encryption cannot connect.
                        case 0x12: packets.Write(PreloginReply()); continue;
                        case 0x10: if (!Login(payload, reply)) { packets.Write(reply.ToArray()); return; } break;
                        case 0x01: Batch(payload, reply); break;
                        case 0x03: Rpc(payload, reply); break;
                        case 0x0E: TransactionRequest(payload, reply); break;
                        case 0x06: reply.Done(Done, TokenWriter.Attention); break;
                        default: reply.Error(50000, 16, "request type " + type + " is not supported"); reply.Done(Done, TokenWriter.Failed); break;
                    }
                    packets.Write(reply.ToArray());
                }
            }
            catch (IOException) { }
            finally
            {
                Rollback();
                db?.Dispose();
                client.Close();
            }
        }

        static byte[] PreloginReply()
        {
            // options: VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS; then their data.
            byte[][] data = { new byte[] { 12, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            var ms = new MemoryStream();
            int offset = data.Length * 5 + 1;
            for (int i = 0; i < data.Length; i++)
            {
                ms.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)data[i].Length }, 0, 5);
                offset += data[i].Length;
            }
            ms.WriteByte(0xFF);
            foreach (var d in data) ms.Write(d, 0, d.Length);
            return ms.ToArray();
        }

        bool Login(byte[] p, TokenWriter reply)
        {
            string Field(int at, bool password = false)
            {
                int offset = BitConverter.ToUInt16(p, at), chars = BitConverter.ToUInt16(p, at + 2);
                var b = new byte[chars * 2];
                Array.Copy(p, offset, b, 0, b.Length);
                if (password) // the client swapped the nibbles of each byte, then XORed it with 0xA5
                    for (int i = 0; i < b.Length; i++) { int x = b[i] ^ 0xA5; b[i] = (byte)(((x & 0x0F) << 4) | (x >> 4)); }
                return Encoding.Unicode.GetString(b);
            }
            login = Field(40);
            database = Field(68);
            // A login that names no database gets SYDELIO, not a default database stored for the
            // login as in SQL Server.
            if (database.Length == 0) database = "SYDELIO";
            // There is one login and password, taken from the settings; there is no Windows
            // authentication and no per-login permission.
            if (login != Program.Login || Field(44, true) != Program.Password)
            {
                reply.Error(18456, 14, $"Login failed for user '{login}'.");
                reply.Done(Done, TokenWriter.Failed);
                return false;
            }
            try
            {
                // Each database is a SQLite file named after the lower-cased database name; SQLite
                // creates a missing file, where SQL Server refuses an unknown database with error
                // 4060.
                string file = Path.Combine(Program.DataFolder, database.ToLowerInvariant() + ".db");
                // Journal Mode in the connection string: Open sets it on every connection, and setting
                // another mode than the database's waits for every other connection to close.
                db = new SqliteConnection("Data Source=" + file + ";Journal Mode=Wal");
                db.Open();
                Exec("PRAGMA busy_timeout=30000;");
            }
            catch (Exception e)
            {
                reply.Error(4060, 11, $"Cannot open database \"{database}\" requested by the login. {e.Message}");
                reply.Done(Done, TokenWriter.Failed);
                return false;
            }
            reply.EnvChange(1, database, "master");
            reply.EnvChange(7, TokenWriter.Collation, new byte[0]);
            reply.LoginAck();
            reply.EnvChange(4, packets.PacketSize.ToString(), packets.PacketSize.ToString());
            reply.Done(Done, 0);
            return true;
        }

        void Exec(string sql)
        {
            using (var cmd = new SqliteCommand(sql, db)) cmd.ExecuteNonQuery();
        }

        void Rollback()
        {
            if (transaction == 0) return;
            transaction = 0;
            try { Exec("ROLLBACK"); } catch (SqliteException) { }
        }

        void Batch(byte[] payload, TokenWriter reply)
        {
            var r = new PayloadReader(payload);
            r.SkipAllHeaders();
            string sql = Encoding.Unicode.GetString(payload, (int)r.BaseStream.Position, payload.Length - (int)r.BaseStream.Position);
            if (Run(sql, new Dictionary<string, object>(), reply, Done)) reply.Done(Done, 0);
        }

        /// <summary>sp_executesql: @stmt, @params (declarations, not needed), then the named values.</summary>
        void Rpc(byte[] payload, TokenWriter reply)
        {
            var r = new PayloadReader(payload);
            r.SkipAllHeaders();
            int nameLength = r.ReadUInt16();
            string proc = nameLength == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "?") : r.Chars(nameLength);
            r.ReadUInt16(); // option flags
            // Only sp_executesql, by name or by its procedure id 10, is run; every other procedure
            // call gets error 2812, even ones SQL Server has built in.
            if (proc != "sp_executesql")
            {
                reply.Error(2812, 16, $"Could not find stored procedure '{proc}'.");
                reply.Done(DoneProc, TokenWriter.Failed);
                return;
            }
            var values = new List<KeyValuePair<string, object>>();
            while (r.More)
            {
                string name = r.BVarChar();
                r.ReadByte(); // status flags
                values.Add(new KeyValuePair<string, object>(name, r.ReadValue()));
            }
            var parameters = new Dictionary<string, object>();
            foreach (var v in values.Skip(2)) parameters[v.Key.TrimStart('@').ToLowerInvariant()] = v.Value;
            if (Run((string)values[0].Value, parameters, reply, DoneInProc))
            {
                reply.ReturnStatus(0);
                reply.Done(DoneProc, 0);
            }
        }

        void TransactionRequest(byte[] payload, TokenWriter reply)
        {
            var r = new PayloadReader(payload);
            r.SkipAllHeaders();
            int request = r.ReadUInt16(); // 5 begin, 7 commit, 8 rollback
            try
            {
                if (request == 5)
                {
                    // BEGIN IMMEDIATE takes SQLite's write lock on the whole database, so another
                    // session's writes wait, up to the 30-second busy timeout, until this
                    // transaction ends, unlike SQL Server's row and page locks; a nested begin
                    // fails instead of raising the transaction count.
                    Exec("BEGIN IMMEDIATE");
                    transaction = spid * 1000000L + DateTime.Now.Ticks % 1000000;
                    reply.EnvChange(8, BitConverter.GetBytes(transaction), new byte[0]);
                }
                else if (request == 7 || request == 8)
                {
                    long old = transaction;
                    transaction = 0;
                    Exec(request == 7 ? "COMMIT" : "ROLLBACK");
                    reply.EnvChange((byte)(request == 7 ? 9 : 10), new byte[0], BitConverter.GetBytes(old));
                }
                else throw new NotSupportedException("transaction request " + request + " is not supported");
                reply.Done(Done, 0);
            }
            catch (Exception e)
            {
                reply.Error(3902, 16, Message(e));
                reply.Done(Done, TokenWriter.Failed);
            }
        }

        /// <summary>Runs each statement of a batch; false after an error (the error and the final DONE are written).</summary>
        bool Run(string batch, Dictionary<string, object> parameters, TokenWriter reply, byte doneToken)
        {
            foreach (var statement in Translator.Split(batch))
            {
                try
                {
                    Statement(Translator.Translate(statement, database, spid, login), parameters, reply, doneToken);
                }
                catch (Exception e)
                {
                    string m = Message(e);
                    // Error numbers are guessed from SQLite's message text; any other message gets
                    // 50000, and every error is sent with severity 16.
                    int number = m.Contains("UNIQUE constraint") ? 2627 : m.Contains("NOT NULL constraint") ? 515
                        : m.Contains("no such table") ? 208 : m.Contains("syntax error") ? 102 : 50000;
                    reply.Error(number, 16, m);
                    reply.Done(doneToken == DoneInProc ? DoneProc : Done, TokenWriter.Failed);
                    return false;
                }
            }
            return true;
        }

        // SQLite's messages are "<kind of error>\n<detail>": keep the detail.
        static string Message(Exception e) =>
            e is SqliteException ? e.Message.Split('\n').Last(line => line.Trim().Length > 0).Trim() : e.Message;

        void Statement(string sql, Dictionary<string, object> parameters, TokenWriter reply, byte doneToken)
        {
            using (var cmd = new SqliteCommand(sql, db))
            {
                foreach (Match m in Regex.Matches(sql, @"@(\w+)"))
                    if (parameters.TryGetValue(m.Groups[1].Value, out var v) && !cmd.Parameters.Contains(m.Value))
                        cmd.Parameters.Add(new SqliteParameter(m.Value, ToSqlite(v)));
                string verb = Regex.Match(sql, @"^\w+").Value.ToUpperInvariant();
                using (var r = cmd.ExecuteReader())
                {
                    if (r.FieldCount == 0)
                    {
                        ushort cmdCode = verb == "INSERT" ? (ushort)0xC3 : verb == "DELETE" ? (ushort)0xC4 : verb == "UPDATE" ? (ushort)0xC5 : (ushort)0;
                        reply.Done(doneToken, (ushort)(TokenWriter.More | (cmdCode != 0 ? TokenWriter.Count : 0)), cmdCode, Math.Max(0, r.RecordsAffected));
                        return;
                    }
                    var rows = new List<object[]>();
                    // The whole result set is read into memory before any of it is sent, where SQL
                    // Server streams the rows.
                    while (r.Read())
                    {
                        var row = new object[r.FieldCount];
                        for (int i = 0; i < row.Length; i++) row[i] = r.GetValue(i);
                        rows.Add(row);
                    }
                    var cols = new Column[r.FieldCount];
                    for (int i = 0; i < cols.Length; i++) cols[i] = Describe(r.GetName(i), r.GetDataTypeName(i), rows, i);
                    reply.ColMetadata(cols);
                    foreach (var row in rows) reply.Row(cols, row);
                    reply.Done(doneToken, TokenWriter.More | TokenWriter.Count, 0xC1, rows.Count);
                }
            }
        }

        /// <summary>
        /// Decimals are stored as double, so digits beyond double precision are lost, unlike SQL
        /// Server's exact decimal; dates become text and bools become 0 or 1.
        /// </summary>
        static object ToSqlite(object v) =>
            v is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)
            : v is bool b ? (b ? 1L : 0L)
            : v is Guid g ? g.ToString().ToUpperInvariant()
            : v is decimal m ? (double)m
            : v;

        /// <summary>The TDS type of a result column: from the SQL Server type declared in the schema, else from the values.</summary>
        static Column Describe(string name, string declared, List<object[]> rows, int i)
        {
            var t = Regex.Match(declared ?? "", @"^\s*(\w+)\s*(?:\(\s*(\d+)\s*(?:,\s*(\d+))?)?", RegexOptions.IgnoreCase);
            string type = t.Groups[1].Value.ToUpperInvariant();
            switch (type)
            {
                case "INT": case "INTEGER": return new Column(name, TdsType.IntN, 4);
                case "BIGINT": return new Column(name, TdsType.IntN, 8);
                case "SMALLINT": return new Column(name, TdsType.IntN, 2);
                case "TINYINT": return new Column(name, TdsType.IntN, 1);
                case "BIT": return new Column(name, TdsType.BitN, 1);
                case "FLOAT": case "DOUBLE": return new Column(name, TdsType.FltN, 8);
                case "REAL": return new Column(name, TdsType.FltN, 4);
                case "DECIMAL": case "NUMERIC": case "MONEY":
                    byte p = byte.TryParse(t.Groups[2].Value, out var pp) ? pp : (byte)(type == "MONEY" ? 19 : 18);
                    byte s = byte.TryParse(t.Groups[3].Value, out var ss) ? ss : (byte)(type == "MONEY" ? 4 : 0);
                    return new Column(name, TdsType.DecimalN, 17, p, s);
                case "DATETIME": case "SMALLDATETIME": case "DATE": return new Column(name, TdsType.DateTimeN, 8);
                case "DATETIME2": return new Column(name, TdsType.DateTime2N, 8, 0, 7);
                case "UNIQUEIDENTIFIER": return new Column(name, TdsType.GuidN, 16);
                case "VARBINARY": case "BINARY": case "IMAGE": case "BLOB": return new Column(name, TdsType.VarBinary);
            }
            // Every character type is sent as NVARCHAR(MAX), whatever its declared length and
            // whether or not it is Unicode.
            if (type.Length > 0) return new Column(name, TdsType.NVarChar); // CHAR, NVARCHAR, NTEXT, TEXT, ...
            // A computed column: SQL Server leaves an unnamed expression nameless; SCOPE_IDENTITY() is numeric(38,0).
            string shown = name.Contains("(") ? "" : name;
            if (name == "last_insert_rowid()") return new Column(shown, TdsType.DecimalN, 17, 38, 0);
            var sample = rows.Select(row => row[i]).FirstOrDefault(v => v != null && !(v is DBNull));
            if (sample is long) return new Column(shown, TdsType.IntN, rows.All(row => !(row[i] is long l) || l == (int)l) ? (byte)4 : (byte)8);
            if (sample is double) return new Column(shown, TdsType.FltN, 8);
            if (sample is byte[]) return new Column(shown, TdsType.VarBinary);
            return new Column(shown, TdsType.NVarChar);
        }
    }
}
