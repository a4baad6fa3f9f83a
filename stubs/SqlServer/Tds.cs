// Stand-in for Microsoft SQL Server for this project: own code, speaks TDS 7.4, runs on SQLite.
// This file: the TDS layer (MS-TDS): packets, the tokens the server sends, and the values the client sends.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    static class TdsType
    {
        public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, DecimalN = 0x6A, NumericN = 0x6C, MoneyN = 0x6E,
            DateTimeN = 0x6F, DateTime2N = 0x2A, DateN = 0x28, GuidN = 0x24, NVarChar = 0xE7, NChar = 0xEF,
            VarChar = 0xA7, Char = 0xAF, VarBinary = 0xA5, Binary = 0xAD, NText = 0x63, Text = 0x23, Image = 0x22;
    }

    /// <summary>A result column: its name and the TDS type it is sent as.</summary>
    class Column
    {
        public string Name;
        public byte Type, Len, Prec, Scale;
        public Column(string name, byte type, byte len = 0, byte prec = 0, byte scale = 0)
        { Name = name; Type = type; Len = len; Prec = prec; Scale = scale; }
    }

    /// <summary>Reads whole messages (one or more packets up to end-of-message) and writes replies.</summary>
    class PacketStream
    {
        readonly Stream s;
        byte packetId;
        /// <summary>
        /// Packets are always cut at 4096 bytes, and the size the client asks for at login is not
        /// taken up, unlike SQL Server, which agrees to the requested size.
        /// </summary>
        public int PacketSize = 4096;
        public PacketStream(Stream s) { this.s = s; }

        /// <summary>The payload of the next message, or null when the client has gone.</summary>
        public byte[] Read(out byte type, out bool reset)
        {
            var body = new MemoryStream();
            var h = new byte[8];
            type = 0; reset = false;
            while (true)
            {
                if (!Fill(h)) return null;
                type = h[0];
                if ((h[1] & 0x08) != 0) reset = true; // RESETCONNECTION: a pooled connection reused
                var b = new byte[((h[2] << 8) | h[3]) - 8];
                if (!Fill(b)) return null;
                body.Write(b, 0, b.Length);
                if ((h[1] & 0x01) != 0) return body.ToArray();
            }
        }

        bool Fill(byte[] b)
        {
            for (int o = 0, n; o < b.Length; o += n)
                if ((n = s.Read(b, o, b.Length - o)) <= 0) return false;
            return true;
        }

        public void Write(byte[] data, byte type = 0x04)
        {
            int off = 0;
            do
            {
                int n = Math.Min(PacketSize - 8, data.Length - off), len = n + 8;
                bool last = off + n == data.Length;
                // The header's SPID field is always 0 here, where SQL Server puts the session id
                // of the connection.
                s.Write(new byte[] { type, (byte)(last ? 1 : 0), (byte)(len >> 8), (byte)len, 0, 0, ++packetId, 0 }, 0, 8);
                s.Write(data, off, n);
                off += n;
            } while (off < data.Length);
            s.Flush();
        }
    }

    /// <summary>Builds the tokens of one reply.</summary>
    class TokenWriter
    {
        // SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, case/accent/kana/width flags, sort id 52.
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        public const ushort More = 0x01, Failed = 0x02, Count = 0x10, Attention = 0x20;
        readonly MemoryStream ms = new MemoryStream();
        readonly BinaryWriter w;
        public TokenWriter() { w = new BinaryWriter(ms); }
        public byte[] ToArray() => ms.ToArray();

        void BVarChar(string s) { w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            w.Write((byte)0xE3); w.Write((ushort)(3 + 2 * (newValue.Length + oldValue.Length))); w.Write(type);
            BVarChar(newValue); BVarChar(oldValue);
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            w.Write((byte)0xE3); w.Write((ushort)(3 + newValue.Length + oldValue.Length)); w.Write(type);
            w.Write((byte)newValue.Length); w.Write(newValue); w.Write((byte)oldValue.Length); w.Write(oldValue);
        }

        public void LoginAck()
        {
            const string name = "SqlServer stand-in";
            w.Write((byte)0xAD); w.Write((ushort)(10 + 2 * name.Length));
            w.Write((byte)1); // interface: T-SQL
            // TDS 7.4 is acknowledged whatever version the client asked for, where SQL Server
            // answers with the version both sides support.
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
            BVarChar(name);
            w.Write(new byte[] { 12, 0, 0x07, 0xD0 }); // version 12.0.2000
        }

        public void Error(int number, byte cls, string message)
        {
            if (message.Length > 4000) message = message.Substring(0, 4000);
            // The state is always 1, the server and procedure names are empty and the line number
            // is always 1, whatever the failing statement was.
            w.Write((byte)0xAA); w.Write((ushort)(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 1 + 4));
            w.Write(number); w.Write((byte)1); w.Write(cls);
            w.Write((ushort)message.Length); w.Write(Encoding.Unicode.GetBytes(message));
            BVarChar(""); BVarChar(""); w.Write(1);
        }

        /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF).</summary>
        public void Done(byte token, ushort status, ushort curCmd = 0, long rows = 0)
        {
            w.Write(token); w.Write(status); w.Write(curCmd); w.Write(rows);
        }

        public void ReturnStatus(int value) { w.Write((byte)0x79); w.Write(value); }

        public void ColMetadata(Column[] cols)
        {
            w.Write((byte)0x81); w.Write((ushort)cols.Length);
            foreach (var c in cols)
            {
                // Every column is sent as nullable and without identity, key or updatable flags,
                // whatever the schema declares.
                w.Write(0u); w.Write((ushort)0x0001); // user type; flags: nullable
                w.Write(c.Type);
                switch (c.Type)
                {
                    case TdsType.NVarChar: w.Write((ushort)0xFFFF); w.Write(Collation); break; // NVARCHAR(MAX)
                    case TdsType.VarBinary: w.Write((ushort)0xFFFF); break;                  // VARBINARY(MAX)
                    case TdsType.DateTime2N: w.Write(c.Scale); break;
                    case TdsType.DecimalN: w.Write(c.Len); w.Write(c.Prec); w.Write(c.Scale); break;
                    default: w.Write(c.Len); break;
                }
                BVarChar(c.Name);
            }
        }

        public void Row(Column[] cols, object[] values)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < cols.Length; i++) Value(cols[i], values[i]);
        }

        void Value(Column c, object v)
        {
            bool plp = c.Type == TdsType.NVarChar || c.Type == TdsType.VarBinary;
            if (v == null || v is DBNull) { if (plp) w.Write(ulong.MaxValue); else w.Write((byte)0); return; }
            switch (c.Type)
            {
                case TdsType.NVarChar:
                case TdsType.VarBinary:
                    var b = c.Type == TdsType.VarBinary ? (byte[])v : Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                    w.Write((ulong)b.Length);
                    if (b.Length > 0) { w.Write((uint)b.Length); w.Write(b); }
                    w.Write(0u);
                    break;
                case TdsType.IntN:
                    long n = Convert.ToInt64(v);
                    w.Write(c.Len);
                    if (c.Len == 8) w.Write(n); else if (c.Len == 4) w.Write((int)n); else if (c.Len == 2) w.Write((short)n); else w.Write((byte)n);
                    break;
                case TdsType.BitN: w.Write((byte)1); w.Write((byte)(Convert.ToBoolean(v) ? 1 : 0)); break;
                case TdsType.FltN:
                    w.Write(c.Len);
                    if (c.Len == 8) w.Write(Convert.ToDouble(v)); else w.Write(Convert.ToSingle(v));
                    break;
                case TdsType.DecimalN:
                    decimal d = decimal.Truncate(decimal.Round(Convert.ToDecimal(v), c.Scale) * (decimal)Math.Pow(10, c.Scale));
                    int[] bits = decimal.GetBits(Math.Abs(d));
                    w.Write((byte)17); w.Write((byte)(d >= 0 ? 1 : 0));
                    w.Write(bits[0]); w.Write(bits[1]); w.Write(bits[2]); w.Write(0);
                    break;
                case TdsType.DateTimeN:
                    var t = ToDateTime(v);
                    int days = (t.Date - new DateTime(1900, 1, 1)).Days;
                    long ticks = (long)Math.Round(t.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                    if (ticks >= 300L * 86400) { days++; ticks = 0; }
                    w.Write((byte)8); w.Write(days); w.Write((uint)ticks);
                    break;
                case TdsType.DateTime2N: // scale 7: 5 bytes of 100ns units, 3 bytes of days since 0001-01-01
                    var t2 = ToDateTime(v);
                    long units = t2.TimeOfDay.Ticks; int d2 = (t2.Date - DateTime.MinValue).Days;
                    w.Write((byte)8); w.Write((uint)units); w.Write((byte)(units >> 32));
                    w.Write((ushort)d2); w.Write((byte)(d2 >> 16));
                    break;
                case TdsType.GuidN:
                    w.Write((byte)16);
                    w.Write((v is Guid g ? g : v is byte[] gb ? new Guid(gb) : new Guid(v.ToString())).ToByteArray());
                    break;
            }
        }

        static DateTime ToDateTime(object v) =>
            v is DateTime d ? d : DateTime.Parse(Convert.ToString(v, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
    }

    /// <summary>Reads what the client sends: LOGIN7 fields, RPC parameters, B_VARCHARs.</summary>
    class PayloadReader : BinaryReader
    {
        public PayloadReader(byte[] payload) : base(new MemoryStream(payload)) { }
        public bool More => BaseStream.Position < BaseStream.Length;
        public string Chars(int n) => Encoding.Unicode.GetString(ReadBytes(2 * n));
        public string BVarChar() => Chars(ReadByte());
        public void SkipAllHeaders() { BaseStream.Position = ReadInt32(); } // ALL_HEADERS holds its own total length

        /// <summary>A parameter's TYPE_INFO followed by its value, as a .NET value (DBNull for NULL).</summary>
        public object ReadValue()
        {
            byte t = ReadByte();
            switch (t)
            {
                // Only these parameter types are read; others, such as TIME, DATETIMEOFFSET, XML
                // or table-valued parameters, throw NotSupportedException, where SQL Server
                // accepts them.
                case TdsType.IntN: case TdsType.BitN: case TdsType.FltN: case TdsType.DateTimeN: case TdsType.GuidN: case TdsType.MoneyN:
                    {
                        ReadByte();
                        int n = ReadByte();
                        return n == 0 ? DBNull.Value : Fixed(t, ReadBytes(n));
                    }
                case TdsType.DecimalN: case TdsType.NumericN:
                    {
                        ReadByte(); ReadByte();
                        byte scale = ReadByte();
                        int n = ReadByte();
                        if (n == 0) return DBNull.Value;
                        bool positive = ReadByte() == 1;
                        var ints = new int[4];
                        Buffer.BlockCopy(ReadBytes(n - 1), 0, ints, 0, Math.Min(12, n - 1));
                        return new decimal(ints[0], ints[1], ints[2], !positive, scale);
                    }
                case TdsType.NVarChar: case TdsType.NChar: case TdsType.VarChar: case TdsType.Char: case TdsType.VarBinary: case TdsType.Binary:
                    {
                        int max = ReadUInt16();
                        if (t != TdsType.VarBinary && t != TdsType.Binary) ReadBytes(5);
                        byte[] b;
                        if (max == 0xFFFF) b = ReadPlp();
                        else { int n = ReadUInt16(); b = n == 0xFFFF ? null : ReadBytes(n); }
                        return Text(t, b);
                    }
                case TdsType.NText: case TdsType.Text: case TdsType.Image:
                    {
                        ReadInt32();
                        if (t != TdsType.Image) ReadBytes(5);
                        int n = ReadInt32();
                        return Text(t, n == -1 ? null : ReadBytes(n));
                    }
                case TdsType.DateTime2N: case TdsType.DateN:
                    {
                        int scale = t == TdsType.DateN ? 0 : ReadByte(), n = ReadByte();
                        if (n == 0) return DBNull.Value;
                        var b = ReadBytes(n);
                        long time = 0;
                        for (int i = n - 4; i >= 0 && t == TdsType.DateTime2N; i--) time = (time << 8) | b[i];
                        int days = b[n - 3] | (b[n - 2] << 8) | (b[n - 1] << 16);
                        return DateTime.MinValue.AddDays(days).AddTicks(time * (long)Math.Pow(10, 7 - scale));
                    }
                default:
                    throw new NotSupportedException("parameter type 0x" + t.ToString("X2") + " is not supported");
            }
        }

        static object Text(byte t, byte[] b)
        {
            if (b == null) return DBNull.Value;
            if (t == TdsType.VarBinary || t == TdsType.Binary || t == TdsType.Image) return b;
            // Non-Unicode text is always decoded as code page 1252; the collation sent with the
            // parameter is skipped, where SQL Server decodes the text by that collation.
            return t == TdsType.NVarChar || t == TdsType.NChar || t == TdsType.NText ? Encoding.Unicode.GetString(b) : Encoding.GetEncoding(1252).GetString(b);
        }

        static object Fixed(byte t, byte[] b)
        {
            switch (t)
            {
                case TdsType.IntN: return b.Length == 1 ? b[0] : b.Length == 2 ? BitConverter.ToInt16(b, 0) : b.Length == 4 ? BitConverter.ToInt32(b, 0) : (object)BitConverter.ToInt64(b, 0);
                case TdsType.BitN: return b[0] != 0;
                case TdsType.FltN: return b.Length == 4 ? BitConverter.ToSingle(b, 0) : (object)BitConverter.ToDouble(b, 0);
                case TdsType.GuidN: return new Guid(b);
                case TdsType.MoneyN:
                    long m = b.Length == 4 ? BitConverter.ToInt32(b, 0) : ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4);
                    return m / 10000m;
                default: // DATETIMN: days since 1900 and 1/300 s, or SMALLDATETIME: days and minutes
                    var epoch = new DateTime(1900, 1, 1);
                    if (b.Length == 4) return epoch.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                    return epoch.AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0));
            }
        }

        byte[] ReadPlp()
        {
            if (ReadUInt64() == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            for (int n; (n = ReadInt32()) > 0;) ms.Write(ReadBytes(n), 0, n);
            return ms.ToArray();
        }
    }
}
