// Stand-in for the POS database's SQL Server: a small TDS server on loopback, enough for Mono's SqlClient to log in
// (pre-login answered "encryption not supported", any login accepted) and to run what the updater sends:
// SYS_POS_Version_Get returns one row, the int column POSVersion holding the version kept here; SYS_POS_Version_Update
// stores its @POSVersion; a plain command batch is printed to the log and answered as done. Nothing else.
// Start: mono SqlServer.exe PORT START_VERSION (the version is kept while it runs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServer
{
    public class TdsServer
    {
        private readonly TcpListener listener;

        /// <summary>The POS version that the database holds.</summary>
        public int Version;

        /// <summary>Each plain command batch, as it came.</summary>
        public readonly List<string> Batches = new List<string>();

        public TdsServer(int port, int version)
        {
            Version = version;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        static void Main(string[] args)
        {
            new TdsServer(int.Parse(args[0]), int.Parse(args[1]));
            Console.WriteLine("SQL Server stand-in on 127.0.0.1," + args[0] + ", POSVersion " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    byte type;
                    byte[] message;
                    while ((message = ReadMessage(stream, out type)) != null)
                    {
                        byte[] reply =
                            type == 0x12 ? new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 0, 0, 0, 0, 2 } :
                            type == 0x10 ? Tokens(LoginAck, w => Done(w, 0xFD, 0, 0)) :
                            type == 0x01 ? Batch(message) :
                            type == 0x03 ? Rpc(message) : null;
                        // Any other packet type, such as an attention (0x06) sent to cancel a
                        // request, makes this stub drop the connection, whereas SQL Server answers
                        // an attention with a DONE token and keeps the session.
                        if (reply == null) return;
                        byte[] header = { 0x04, 0x01, (byte)((reply.Length + 8) >> 8), (byte)(reply.Length + 8), 0, 0, 1, 0 };
                        stream.Write(header, 0, 8);
                        stream.Write(reply, 0, reply.Length);
                    }
                }
                catch (IOException) { }
            }
        }

        /// <summary>One request, put together from its packets; null where the client has gone.</summary>
        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            do
            {
                if (!ReadFully(stream, header)) return null;
                byte[] data = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadFully(stream, data)) return null;
                type = header[0];
                message.Write(data, 0, data.Length);
            } while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        private static bool ReadFully(Stream stream, byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
                if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0) return false;
            return true;
        }

        private byte[] Batch(byte[] message)
        {
            int headers = BitConverter.ToInt32(message, 0);
            string text = Encoding.Unicode.GetString(message, headers, message.Length - headers);
            lock (Batches) Batches.Add(text);
            Console.WriteLine("batch:" + Environment.NewLine + text);
            return Tokens(w => Done(w, 0xFD, 0, 0));
        }

        private byte[] Rpc(byte[] message)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(message));
            r.ReadBytes(r.ReadInt32() - 4);
            string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadUInt16() * 2));
            if (name.EndsWith("SYS_POS_Version_Get"))
                return Tokens(w =>
                {
                    w.Write((byte)0x81); w.Write((short)1); w.Write(0); w.Write((short)1); w.Write(new byte[] { 0x26, 4 });
                    BVarChar(w, "POSVersion");
                    w.Write(new byte[] { 0xD1, 4 }); w.Write(Version);
                    Done(w, 0xFE, 0x10, 1);
                });
            if (name.EndsWith("SYS_POS_Version_Update"))
            {
                r.ReadUInt16();
                r.ReadBytes(r.ReadByte() * 2 + 3);
                Version = r.ReadByte() == 4 ? r.ReadInt32() : (int)r.ReadInt64();
                Console.WriteLine("SYS_POS_Version_Update: POSVersion " + Version);
            }
            // A procedure with any other name, and the version update too, gets a bare DONE here;
            // SQL Server would run the procedure and return its own results, or report one that
            // does not exist.
            return Tokens(w => Done(w, 0xFE, 0, 0));
        }

        private static void LoginAck(BinaryWriter w)
        {
            const string program = "SqlServer stand-in";
            w.Write((byte)0xAD);
            w.Write((short)(10 + program.Length * 2));
            w.Write(new byte[] { 1, 0x74, 0, 0, 4 });
            BVarChar(w, program);
            w.Write(new byte[] { 1, 0, 0, 0 });
        }

        private static void Done(BinaryWriter w, byte token, short status, long rows)
        {
            w.Write(token); w.Write(status); w.Write((short)0); w.Write(rows);
        }

        private static void BVarChar(BinaryWriter w, string text)
        {
            w.Write((byte)text.Length);
            w.Write(Encoding.Unicode.GetBytes(text));
        }

        private static byte[] Tokens(params Action<BinaryWriter>[] parts)
        {
            MemoryStream body = new MemoryStream();
            BinaryWriter w = new BinaryWriter(body);
            foreach (Action<BinaryWriter> part in parts) part(w);
            return body.ToArray();
        }
    }
}
