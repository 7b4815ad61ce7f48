// Stand-in for Microsoft SQL Server, which can't be had here. It speaks as much TDS as the SqlClient
// calls of the project need: PRELOGIN, LOGIN7 (one login and password), the batch
// "SELECT name FROM sys.databases" and ExecBak's parameterized BACKUP DATABASE (an RPC of
// sp_executesql), which copies the database's file to the backup file. Its databases are the
// files <name>.mdf in its data folder.
// Usage: mono SqlServer.exe <data folder> <login> <password> [port, 1433 when none]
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
    static class Program
    {
        static string dataFolder, login, password;
        static readonly byte[] collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("Usage: SqlServer.exe <data folder> <login> <password> [port]");
                return 2;
            }
            dataFolder = args[0];
            login = args[1];
            password = args[2];
            int port = args.Length > 3 ? int.Parse(args[3]) : 1433;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + port + ", databases in " + Path.GetFullPath(dataFolder));
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread t = new Thread(Serve);
                t.IsBackground = true;
                t.Start(client);
            }
        }

        static void Serve(object o)
        {
            using (TcpClient client = (TcpClient)o)
            {
                NetworkStream s = client.GetStream();
                try
                {
                    byte type;
                    byte[] msg;
                    while (ReadMessage(s, out type, out msg))
                    {
                        // Any other message type gets no reply in this stub, including an
                        // attention (type 6); SQL Server answers an attention with a DONE token
                        // that acknowledges it.
                        if (type == 0x12)
                            Send(s, PreloginReply());
                        else if (type == 0x10)
                            Send(s, LoginReply(msg));
                        else if (type == 0x01)
                            Send(s, BatchReply(Encoding.Unicode.GetString(msg, HeadersLength(msg), msg.Length - HeadersLength(msg))));
                        else if (type == 0x03)
                            Send(s, RpcReply(msg));
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>Reads the packets of one message; false when the client has gone.</summary>
        static bool ReadMessage(Stream s, out byte type, out byte[] msg)
        {
            MemoryStream all = new MemoryStream();
            type = 0;
            msg = null;
            while (true)
            {
                byte[] head = ReadExactly(s, 8);
                if (head == null)
                    return false;
                type = head[0];
                int length = (head[2] << 8) | head[3];
                byte[] body = ReadExactly(s, length - 8);
                if (body == null)
                    return false;
                all.Write(body, 0, body.Length);
                if ((head[1] & 0x01) != 0)
                    break;
            }
            msg = all.ToArray();
            return true;
        }

        static byte[] ReadExactly(Stream s, int n)
        {
            byte[] buf = new byte[n];
            for (int got = 0; got < n; )
            {
                int r = s.Read(buf, got, n - got);
                if (r <= 0)
                    return null;
                got += r;
            }
            return buf;
        }

        /// <summary>Sends a reply (type 4) in packets of at most 4096 bytes.</summary>
        static void Send(Stream s, byte[] data)
        {
            int off = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(4096 - 8, data.Length - off);
                bool last = off + n == data.Length;
                byte[] packet = new byte[n + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[6] = id++;
                Buffer.BlockCopy(data, off, packet, 8, n);
                s.Write(packet, 0, packet.Length);
                off += n;
            } while (off < data.Length);
            s.Flush();
        }

        static byte[] PreloginReply()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off), then the terminator.
            byte[][] values = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            MemoryStream m = new MemoryStream();
            int offset = values.Length * 5 + 1;
            for (int i = 0; i < values.Length; i++)
            {
                m.WriteByte((byte)i);
                m.WriteByte((byte)(offset >> 8));
                m.WriteByte((byte)offset);
                m.WriteByte((byte)(values[i].Length >> 8));
                m.WriteByte((byte)values[i].Length);
                offset += values[i].Length;
            }
            m.WriteByte(0xFF);
            foreach (byte[] v in values)
                m.Write(v, 0, v.Length);
            return m.ToArray();
        }

        static byte[] LoginReply(byte[] msg)
        {
            // Only the user name and password of LOGIN7 are checked. Its other fields, such as the
            // initial database, are ignored in this stub, while SQL Server switches to that
            // database and reports it in an ENVCHANGE.
            string user = Encoding.Unicode.GetString(msg, BitConverter.ToUInt16(msg, 40), 2 * BitConverter.ToUInt16(msg, 42));
            byte[] pass = new byte[2 * BitConverter.ToUInt16(msg, 46)];
            Buffer.BlockCopy(msg, BitConverter.ToUInt16(msg, 44), pass, 0, pass.Length);
            for (int i = 0; i < pass.Length; i++)
            {
                int b = pass[i] ^ 0xA5;
                pass[i] = (byte)((b << 4) | (b >> 4));
            }
            Tokens t = new Tokens();
            if (user != login || Encoding.Unicode.GetString(pass) != password)
            {
                t.Error(18456, 14, "Login failed for user '" + user + "'.");
                t.Done(0xFD, 0x02, 0, 0);
                return t.ToArray();
            }
            // ENVCHANGE: the collation, which SqlClient needs to send string parameters.
            t.Byte(0xE3);
            t.UShort(8);
            t.Byte(7);
            t.Byte(5);
            t.Bytes(collation);
            t.Byte(0);
            // LOGINACK: SQL interface, TDS 7.4, program name and version.
            string program = "SQL Server stand-in";
            t.Byte(0xAD);
            t.UShort(1 + 4 + 1 + 2 * program.Length + 4);
            t.Byte(1);
            t.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            t.BVarChar(program);
            t.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            t.Done(0xFD, 0, 0, 0);
            return t.ToArray();
        }

        static int HeadersLength(byte[] msg)
        {
            return BitConverter.ToInt32(msg, 0);
        }

        static byte[] BatchReply(string sql)
        {
            Tokens t = new Tokens();
            if (!Regex.IsMatch(sql, @"^\s*SELECT\s+name\s+FROM\s+sys\.databases\s*;?\s*$", RegexOptions.IgnoreCase))
            {
                t.Error(40000, 16, "The SQL Server stand-in does not run this statement: " + sql);
                t.Done(0xFD, 0x02, 0, 0);
                return t.ToArray();
            }
            // Here sys.databases lists only the .mdf files, sorted by name, while SQL Server's
            // list always includes its system databases, such as master and tempdb.
            List<string> names = Directory.GetFiles(dataFolder, "*.mdf").Select(f => Path.GetFileNameWithoutExtension(f)).OrderBy(n => n).ToList();
            // COLMETADATA: one NVARCHAR(128) column "name".
            t.Byte(0x81);
            t.UShort(1);
            t.Bytes(new byte[6]);
            t.Byte(0xE7);
            t.UShort(256);
            t.Bytes(collation);
            t.BVarChar("name");
            foreach (string n in names)
            {
                t.Byte(0xD1);
                t.UShort(2 * n.Length);
                t.Bytes(Encoding.Unicode.GetBytes(n));
            }
            t.Done(0xFD, 0x10, 0xC1, names.Count);
            return t.ToArray();
        }

        static byte[] RpcReply(byte[] msg)
        {
            int p = HeadersLength(msg);
            Tokens t = new Tokens();
            if (BitConverter.ToUInt16(msg, p) != 0xFFFF || BitConverter.ToUInt16(msg, p + 2) != 10)
            {
                t.Error(40000, 16, "The SQL Server stand-in runs no stored procedure but sp_executesql.");
                t.Done(0xFE, 0x02, 0, 0);
                return t.ToArray();
            }
            p += 6;
            List<string> values = new List<string>();
            Dictionary<string, string> named = new Dictionary<string, string>();
            while (p < msg.Length)
            {
                string name = Encoding.Unicode.GetString(msg, p + 1, 2 * msg[p]);
                p += 1 + 2 * msg[p] + 1;
                if (msg[p] != 0xE7)
                {
                    t.Error(40000, 16, "The SQL Server stand-in takes only nvarchar parameters.");
                    t.Done(0xFE, 0x02, 0, 0);
                    return t.ToArray();
                }
                int maxLen = BitConverter.ToUInt16(msg, p + 1);
                p += 1 + 2 + 5;
                string value = ReadValue(msg, ref p, maxLen == 0xFFFF);
                values.Add(value);
                if (name != "")
                    named[name] = value;
            }
            string sql = values.Count > 0 ? values[0] : "";
            string db, file;
            if (!Regex.IsMatch(sql, @"^\s*BACKUP\s+DATABASE\s+@dbName\s+TO\s+DISK\s*=\s*@backupFile\b", RegexOptions.IgnoreCase)
                || !named.TryGetValue("@dbName", out db) || !named.TryGetValue("@backupFile", out file))
            {
                t.Error(40000, 16, "The SQL Server stand-in does not run this statement: " + sql);
                t.Done(0xFE, 0x02, 0, 0);
                return t.ToArray();
            }
            string mdf = Path.Combine(dataFolder, db + ".mdf");
            if (!File.Exists(mdf))
                t.Error(911, 16, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
            else
            {
                try
                {
                    // The backup file is overwritten with a plain copy of the .mdf. SQL Server
                    // instead writes its own backup format and, by default (NOINIT), appends to an
                    // existing backup file.
                    File.Copy(mdf, file, true);
                    Console.WriteLine("Backed up " + db + " to " + file);
                }
                catch (Exception ex)
                {
                    t.Error(3201, 16, "Cannot open backup device '" + file + "'. Operating system error: " + ex.Message);
                }
            }
            bool failed = t.Length > 0;
            t.Byte(0x79);
            t.Bytes(new byte[4]);
            t.Done(0xFE, failed ? 0x02 : 0, 0, 0);
            return t.ToArray();
        }

        /// <summary>An NVARCHAR value: 2-byte length, or PLP chunks when its maximum length is 0xFFFF.</summary>
        static string ReadValue(byte[] msg, ref int p, bool plp)
        {
            MemoryStream v = new MemoryStream();
            if (!plp)
            {
                int len = BitConverter.ToUInt16(msg, p);
                p += 2;
                if (len == 0xFFFF)
                    return null;
                v.Write(msg, p, len);
                p += len;
            }
            else
            {
                if (BitConverter.ToUInt64(msg, p) == ulong.MaxValue)
                {
                    p += 8;
                    return null;
                }
                p += 8;
                int chunk;
                while ((chunk = BitConverter.ToInt32(msg, p)) != 0)
                {
                    v.Write(msg, p + 4, chunk);
                    p += 4 + chunk;
                }
                p += 4;
            }
            return Encoding.Unicode.GetString(v.ToArray());
        }

        /// <summary>Builds a reply's token stream.</summary>
        class Tokens
        {
            readonly MemoryStream m = new MemoryStream();

            public long Length { get { return m.Length; } }
            public void Byte(int b) { m.WriteByte((byte)b); }
            public void Bytes(byte[] b) { m.Write(b, 0, b.Length); }
            public void UShort(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
            public void BVarChar(string s) { Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
            public byte[] ToArray() { return m.ToArray(); }

            public void Error(int number, int severity, string text)
            {
                string server = "stand-in";
                Byte(0xAA);
                UShort(4 + 1 + 1 + 2 + 2 * text.Length + 1 + 2 * server.Length + 1 + 4);
                Bytes(BitConverter.GetBytes(number));
                Byte(1);
                Byte(severity);
                UShort(text.Length);
                Bytes(Encoding.Unicode.GetBytes(text));
                BVarChar(server);
                BVarChar("");
                Bytes(BitConverter.GetBytes(1));
            }

            public void Done(int token, int status, int command, long rows)
            {
                Byte(token);
                UShort(status);
                UShort(command);
                Bytes(BitConverter.GetBytes(rows));
            }
        }
    }
}
