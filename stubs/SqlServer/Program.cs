// Stand-in for SQL Server Express: no SQL Server runs on Linux here. One named instance that speaks as much
// TDS as Mono's SqlClient needs (pre-login without encryption, LOGIN7 with SQL or Windows sign-in, SQL
// batches, sp_executesql, transaction manager requests) and answers the SQL Browser on UDP 1434 of loopback.
// The data work goes to SQLite (Microsoft.Data.Sqlite): a database's data file (.mdf) is a SQLite file,
// its log file (.ldf) any file. It understands the statements the form sends; the rest goes to SQLite.
// SQL sign-in checks the login's name only (the form's password is hidden behind Decrypt and is not in
// the source). Windows sign-in is NTLM through System.Net.Security.NegotiateAuthentication (gss-ntlmssp and
// NTLM_USER_FILE), and that Windows user is sysadmin. State (logins, databases) lives in state.txt of the
// state folder. Usage: SqlServer [instance=SQLEXPRESS] [state folder=state] [tcp port=0 (any free)]
using System.Collections.Concurrent;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

class SqlError : Exception
{
    public readonly int Number, Class;
    public SqlError(int number, string message, int cls = 16) : base(message) { Number = number; Class = cls; }
}

class Database
{
    public string Name, DataFile, LogFile;
    public bool Online = true;
}

static class Server
{
    public static string Instance = "SQLEXPRESS", StateDir = "state";
    public static readonly object Lock = new object();
    public static readonly Dictionary<string, string> Logins = new(StringComparer.OrdinalIgnoreCase);
    public static readonly Dictionary<string, Database> Databases = new(StringComparer.OrdinalIgnoreCase);
    public static readonly ConcurrentDictionary<Session, bool> Sessions = new();

    static void Main(string[] args)
    {
        if (args.Length > 0) Instance = args[0];
        if (args.Length > 1) StateDir = args[1];
        int port = args.Length > 2 ? int.Parse(args[2]) : 0;
        Directory.CreateDirectory(StateDir);
        Load();
        var v4 = new TcpListener(IPAddress.Loopback, port);
        v4.Start();
        port = ((IPEndPoint)v4.LocalEndpoint).Port;
        var listeners = new List<TcpListener> { v4 };
        try { var v6 = new TcpListener(IPAddress.IPv6Loopback, port); v6.Start(); listeners.Add(v6); } catch (SocketException) { }
        foreach (var l in listeners)
            new Thread(() => { while (true) { var c = l.AcceptTcpClient(); new Thread(() => new Session(c).Run()) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
        var browsers = new List<UdpClient> { new UdpClient(new IPEndPoint(IPAddress.Loopback, 1434)) };
        try { browsers.Add(new UdpClient(new IPEndPoint(IPAddress.IPv6Loopback, 1434))); } catch (SocketException) { }
        foreach (var u in browsers)
            new Thread(() => Browser(u, port)) { IsBackground = true }.Start();
        Console.WriteLine($"SQL Server stand-in: instance {Instance} on port {port}, state in {Path.GetFullPath(StateDir)}");
        Thread.Sleep(Timeout.Infinite);
    }

    // SQL Browser: a CLNT_UCAST_INST request (0x04, instance name) is answered with the instance's TCP port.
    static void Browser(UdpClient udp, int port)
    {
        while (true)
        {
            var from = new IPEndPoint(IPAddress.Any, 0);
            byte[] req = udp.Receive(ref from);
            string name = Encoding.ASCII.GetString(req, 1, req.Length - 1).TrimEnd('\0');
            // Only the unicast request for this one instance gets an answer. The real SQL Server
            // Browser also answers broadcast and all-instances requests.
            if (req.Length < 1 || req[0] != 4 || !name.Equals(Instance, StringComparison.OrdinalIgnoreCase)) continue;
            byte[] text = Encoding.ASCII.GetBytes($"ServerName;{Environment.MachineName};InstanceName;{Instance};IsClustered;No;Version;10.50.1600.1;tcp;{port};;");
            udp.Send(new byte[] { 5, (byte)text.Length, (byte)(text.Length >> 8) }.Concat(text).ToArray(), from);
        }
    }

    static string StateFile => Path.Combine(StateDir, "state.txt");

    static void Load()
    {
        if (!File.Exists(StateFile)) return;
        foreach (var f in File.ReadAllLines(StateFile).Select(l => l.Split('\t')))
            if (f[0] == "login") Logins[f[1]] = f[2];
            else Databases[f[1]] = new Database { Name = f[1], DataFile = f[2], LogFile = f[3], Online = f[4] == "ONLINE" };
    }

    public static void Save()
    {
        File.WriteAllLines(StateFile, Logins.Select(l => $"login\t{l.Key}\t{l.Value}")
            .Concat(Databases.Values.Select(d => $"database\t{d.Name}\t{d.DataFile}\t{d.LogFile}\t{(d.Online ? "ONLINE" : "OFFLINE")}")));
    }

    public static string MasterFile => Path.Combine(StateDir, "master.db");

    // Ends the sessions (but the caller's) that use a database, as ROLLBACK IMMEDIATE and detach do.
    public static void EndSessions(string db, Session except)
    {
        foreach (var s in Sessions.Keys)
            if (s != except && db.Equals(s.Db, StringComparison.OrdinalIgnoreCase)) s.Close();
    }
}

class Session
{
    readonly TcpClient client;
    readonly Stream stream;
    int packetSize = 4096;
    string login, loginDb;
    public string Db;
    SqliteConnection conn;
    SqliteTransaction tx;
    long txId;

    public Session(TcpClient client) { this.client = client; stream = client.GetStream(); }

    // Resets the connection, so that a client's pool sees at its next open that the session is gone.
    public void Close()
    {
        try { client.LingerState = new LingerOption(true, 0); client.Close(); } catch { }
        lock (this) { conn?.Dispose(); conn = null; tx = null; }
        Server.Sessions.TryRemove(this, out _);
    }

    public void Run()
    {
        Server.Sessions[this] = true;
        try
        {
            while (true)
            {
                var (type, status, data) = Read();
                var w = new Tokens();
                // Every SQLite failure goes out as error 50000 with SQLite's own text. SQL Server
                // would give its own number and message for the same fault.
                try
                {
                    if ((status & 0x18) != 0 && loginDb != null) Reset();
                    switch (type)
                    {
                        case 0x12: PreLogin(w); break;
                        case 0x10: if (!Login(data, w)) { Send(w); return; } break;
                        case 0x01: Batch(Encoding.Unicode.GetString(data, Headers(data), data.Length - Headers(data)), w); break;
                        case 0x03: Rpc(data, w); break;
                        case 0x0E: Transaction(data, w); break;
                        // Each request runs to its end before the next packet is read, so an
                        // attention has nothing to cancel and only gets its acknowledgment.
                        case 0x06: w.Done(0xFD, 0x20, 0, 0); break;
                        default: throw new SqlError(4014, "A fatal error occurred while reading the input stream from the network.", 20);
                    }
                }
                catch (SqlError e) { w.Error(e.Number, e.Class, e.Message); w.Done(type == 0x03 ? (byte)0xFE : (byte)0xFD, 0x02, 0, 0); }
                catch (SqliteException e) { w.Error(50000, 16, e.Message); w.Done(type == 0x03 ? (byte)0xFE : (byte)0xFD, 0x02, 0, 0); }
                Send(w);
            }
        }
        catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException || e is EndOfStreamException) { }
        finally { Close(); }
    }

    static int Headers(byte[] data) => data.Length >= 4 ? BitConverter.ToInt32(data, 0) : 0;

    (byte, byte, byte[]) Read()
    {
        var all = new MemoryStream();
        byte type, status;
        do
        {
            byte[] h = ReadExactly(8);
            type = h[0]; status = h[1];
            all.Write(ReadExactly(((h[2] << 8) | h[3]) - 8));
        } while ((status & 1) == 0);
        return (type, status, all.ToArray());
    }

    byte[] ReadExactly(int n)
    {
        byte[] b = new byte[n];
        stream.ReadExactly(b, 0, n);
        return b;
    }

    void Send(Tokens w, byte type = 0x04)
    {
        byte[] data = w.ToArray();
        int off = 0, chunk = packetSize - 8;
        do
        {
            int n = Math.Min(chunk, data.Length - off);
            bool last = off + n >= data.Length;
            stream.Write(new byte[] { type, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, 1, 0 });
            stream.Write(data, off, n);
            off += n;
        } while (off < data.Length);
        stream.Flush();
    }

    void PreLogin(Tokens w)
    {
        // VERSION, ENCRYPTION = not supported, INSTOPT = ok, MARS = off
        byte[] head = { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF };
        // The client's pre-login packet is never read, so the same reply goes out whatever the
        // client asks. SQL Server, by contrast, answers according to the client's encryption
        // option.
        w.Bytes(head); w.Bytes(new byte[] { 10, 50, 6, 64, 0, 0, 2, 0, 0 });
    }

    bool Login(byte[] p, Tokens w)
    {
        string Str(int at) => Encoding.Unicode.GetString(p, BitConverter.ToUInt16(p, at), BitConverter.ToUInt16(p, at + 2) * 2);
        packetSize = Math.Clamp(BitConverter.ToInt32(p, 8), 512, 32767);
        string db = Str(68);
        try
        {
            if ((p[25] & 0x80) != 0)
            {
                int len = BitConverter.ToUInt16(p, 80);
                if (len == 0xFFFF) len = BitConverter.ToInt32(p, 90);
                byte[] blob = p.Skip(BitConverter.ToUInt16(p, 78)).Take(len).ToArray();
                var auth = new NegotiateAuthentication(new NegotiateAuthenticationServerOptions { Package = "Negotiate" });
                while (true)
                {
                    byte[] reply = auth.GetOutgoingBlob(blob, out var st);
                    if (st == NegotiateAuthenticationStatusCode.Completed) break;
                    if (st != NegotiateAuthenticationStatusCode.ContinueNeeded)
                        throw new SqlError(18452, "Login failed. The login is from an untrusted domain and cannot be used with Integrated authentication.", 14);
                    var t = new Tokens();
                    t.Byte(0xED); t.UShort(reply.Length); t.Bytes(reply);
                    Send(t);
                    blob = Read().Item3;
                }
                login = auth.RemoteIdentity.Name;
            }
            else
            {
                login = Str(40);
                lock (Server.Lock)
                {
                    if (!Server.Logins.ContainsKey(login))
                        throw new SqlError(18456, $"Login failed for user '{login}'.", 14);
                }
            }
            Use(db == "" ? "master" : db);
        }
        catch (SqlError e) { w.Error(e.Number, e.Class, e.Message); w.Done(0xFD, 0x02, 0, 0); return false; }
        loginDb = Db;
        w.EnvChange(1, Db, "master");
        w.Byte(0xE3); w.UShort(8); w.Byte(7); w.Byte(5); w.Bytes(Tokens.Collation); w.Byte(0);
        w.EnvChange(4, packetSize.ToString(), packetSize.ToString());
        byte[] prog = Encoding.Unicode.GetBytes("Microsoft SQL Server");
        w.Byte(0xAD); w.UShort(1 + 4 + 1 + prog.Length + 4); w.Byte(1); w.Bytes(new byte[] { 0x74, 0, 0, 4 });
        w.Byte((byte)(prog.Length / 2)); w.Bytes(prog); w.Bytes(new byte[] { 10, 50, 6, 64 });
        w.Done(0xFD, 0, 0, 0);
        return true;
    }

    // Opens the session's connection to a database that is attached and online (4060 otherwise).
    void Use(string db)
    {
        string file;
        // Any login may open any attached, online database. SQL Server also requires a database
        // user for the login, unless the login is sysadmin.
        lock (Server.Lock)
        {
            if (db.Equals("master", StringComparison.OrdinalIgnoreCase)) { db = "master"; file = Server.MasterFile; }
            else if (Server.Databases.TryGetValue(db, out var d) && d.Online) { db = d.Name; file = d.DataFile; }
            else throw new SqlError(4060, $"Cannot open database \"{db}\" requested by the login. The login failed.", 11);
        }
        lock (this)
        {
            conn?.Dispose();
            conn = Open(file);
            Db = db;
        }
    }

    static SqliteConnection Open(string file)
    {
        var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
        c.Open();
        using (var cmd = c.CreateCommand()) { cmd.CommandText = "PRAGMA journal_mode=WAL; PRAGMA busy_timeout=5000;"; cmd.ExecuteNonQuery(); }
        return c;
    }

    // A pooled connection's reset: its transaction rolls back and it returns to the login's database.
    void Reset()
    {
        // Only the open transaction and the current database are reset. SQL Server's connection
        // reset also clears SET options, temporary tables and other session state.
        if (tx != null) { tx.Rollback(); tx = null; }
        if (!loginDb.Equals(Db, StringComparison.OrdinalIgnoreCase)) Use(loginDb);
    }

    void Transaction(byte[] p, Tokens w)
    {
        int at = Headers(p);
        int request = BitConverter.ToUInt16(p, at);
        byte[] id = BitConverter.GetBytes(txId);
        // The isolation level and the commit or rollback option to begin a new transaction are not
        // read. Any other transaction manager request only gets a DONE, where SQL Server would act
        // on it.
        if (request == 5)
        {
            if (tx != null) throw new SqlError(3902, "New transaction is not allowed because there are other threads running in the session.");
            tx = conn.BeginTransaction(deferred: true);
            id = BitConverter.GetBytes(++txId);
            w.Byte(0xE3); w.UShort(11); w.Byte(8); w.Byte(8); w.Bytes(id); w.Byte(0);
        }
        else if (request == 7 || request == 8)
        {
            if (tx == null) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (request == 7) tx.Commit(); else tx.Rollback();
            tx = null;
            w.Byte(0xE3); w.UShort(11); w.Byte((byte)(request == 7 ? 9 : 10)); w.Byte(0); w.Byte(8); w.Bytes(id);
        }
        w.Done(0xFD, 0, 0, 0);
    }

    // sp_executesql: the statement, its parameter list, then the parameters' values.
    void Rpc(byte[] p, Tokens w)
    {
        int at = Headers(p);
        int nameLen = BitConverter.ToUInt16(p, at); at += 2;
        // Only sp_executesql called by its procedure ID is accepted. Any other procedure, or a
        // call by name, fails with 2812, unlike SQL Server.
        if (nameLen != 0xFFFF || BitConverter.ToUInt16(p, at) != 10) throw new SqlError(2812, "Could not find stored procedure.");
        at += 4;
        var values = new List<(string, object)>();
        while (at < p.Length)
        {
            string name = Encoding.Unicode.GetString(p, at + 1, p[at] * 2); at += 1 + p[at] * 2 + 1;
            byte type = p[at++];
            object value;
            // Only character types and nullable integer, float and bit values are read. Dates,
            // decimals, GUIDs, binary and other types are refused, though SQL Server takes them.
            if (type == 0xE7 || type == 0xEF || type == 0xA7 || type == 0xAF)
            {
                int max = BitConverter.ToUInt16(p, at); at += 2 + 5;
                var bytes = new MemoryStream();
                if (max == 0xFFFF)
                {
                    ulong total = BitConverter.ToUInt64(p, at); at += 8;
                    if (total != ulong.MaxValue)
                    {
                        for (int n; (n = BitConverter.ToInt32(p, at)) != 0; at += 4 + n) bytes.Write(p, at + 4, n);
                        at += 4;
                    }
                    value = total == ulong.MaxValue ? null : bytes.ToArray();
                }
                else
                {
                    int n = BitConverter.ToUInt16(p, at); at += 2;
                    value = n == 0xFFFF ? null : p.Skip(at).Take(n).ToArray();
                    if (n != 0xFFFF) at += n;
                }
                if (value is byte[] b) value = type >= 0xE7 ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b);
            }
            else if (type == 0x26 || type == 0x6D || type == 0x68)
            {
                int n = p[at + 1]; at += 2;
                value = n == 0 ? null : type == 0x6D ? (n == 8 ? BitConverter.ToDouble(p, at) : BitConverter.ToSingle(p, at))
                    : type == 0x68 ? p[at] : n == 8 ? BitConverter.ToInt64(p, at) : n == 4 ? BitConverter.ToInt32(p, at) : n == 2 ? BitConverter.ToInt16(p, at) : p[at];
                at += n;
            }
            else throw new SqlError(8016, $"The incoming RPC request has a parameter of an unsupported type 0x{type:X2}.");
            values.Add((name, value));
        }
        // The declaration list in the second value is skipped, so parameters bind by name with the
        // sent values' types. Output parameters are never returned, and the return status is
        // always 0.
        Statement((string)values[0].Item2, values.Skip(2).ToList(), w, 0xFF, 0x01);
        w.Byte(0x79); w.Int(0);
        w.Done(0xFE, 0, 0, 0);
    }

    void Batch(string sql, Tokens w)
    {
        Statement(sql, new List<(string, object)>(), w, 0xFD, 0);
    }

    const string NoSuchDatabase = "The database '{0}' does not exist. Supply a valid database name. To see available databases, use sys.databases.";
    const string Name = @"\[((?:[^\]]|\]\])*)\]", Text = @"N?'((?:[^']|'')*)'";
    static string Unquote(string s) => s.Replace("]]", "]").Replace("''", "'");
    static Match M(string sql, string pattern) => Regex.Match(sql, @"^\s*" + pattern.Replace(" ", @"\s+").Replace("~", @"\s*") + @"~?;?\s*$".Replace("~", @"\s*"), RegexOptions.IgnoreCase | RegexOptions.Singleline);

    void Statement(string sql, List<(string, object)> parameters, Tokens w, byte done, int more)
    {
        Match m;
        // No permission is checked: any signed-in login can create logins, add roles, and attach,
        // detach, rename or restore databases. SQL Server requires the matching roles or
        // permissions for each of these.
        lock (Server.Lock)
        {
            if ((m = M(sql, @"IF~EXISTS~\(~SELECT~\*~FROM sys\.server_principals WHERE name~=~" + Text + @"~\)~DROP LOGIN " + Name)).Success)
            {
                if (Server.Logins.Remove(Unquote(m.Groups[1].Value))) Server.Save();
            }
            else if ((m = M(sql, @"CREATE LOGIN " + Name + @" WITH PASSWORD~=.*")).Success)
            {
                string login = Unquote(m.Groups[1].Value);
                // The password and the WITH options are dropped, while SQL Server stores and
                // applies them.
                if (!Server.Logins.TryAdd(login, "")) throw new SqlError(15025, $"The server principal '{login}' already exists.");
                Server.Save();
            }
            else if ((m = M(sql, @"EXEC(UTE)? (sys\.)?sp_addsrvrolemember @loginame~=~" + Text + @"~,~@rolename~=~" + Text)).Success)
            {
                // The role name is stored as given and never checked against SQL Server's server
                // roles. The role grants nothing here.
                string login = Unquote(m.Groups[3].Value), role = Unquote(m.Groups[4].Value);
                if (!Server.Logins.TryGetValue(login, out var roles)) throw new SqlError(15007, $"'{login}' is not a valid login or you do not have permission.");
                Server.Logins[login] = string.Join(",", roles.Split(',', StringSplitOptions.RemoveEmptyEntries).Append(role).Distinct());
                Server.Save();
            }
            else if ((m = M(sql, @"CREATE DATABASE " + Name + @" ON~\(~FILENAME~=~" + Text + @"~\)~,~\(~FILENAME~=~" + Text + @"~\)~FOR ATTACH")).Success)
                Attach(Unquote(m.Groups[1].Value), Unquote(m.Groups[2].Value), Unquote(m.Groups[3].Value));
            else if ((m = M(sql, @"ALTER DATABASE " + Name + @" SET OFFLINE( WITH ROLLBACK IMMEDIATE)?")).Success)
            {
                var d = Find(Unquote(m.Groups[1].Value), 5011, "User does not have permission to alter database '{0}', the database does not exist, or the database is not in a state that allows access checks.");
                // Other sessions are ended even without WITH ROLLBACK IMMEDIATE, where SQL Server
                // would wait for them to finish.
                Server.EndSessions(d.Name, this);
                d.Online = false;
                Server.Save();
            }
            else if ((m = M(sql, @"EXEC(UTE)? sp_detach_db " + Text + @"(~,~" + Text + ")?")).Success)
            {
                var d = Find(Unquote(m.Groups[2].Value), 15010, NoSuchDatabase);
                // Sessions using the database are ended and the second argument is ignored,
                // whereas SQL Server refuses to detach a database that is in use.
                Server.EndSessions(d.Name, this);
                Server.Databases.Remove(d.Name);
                Server.Save();
            }
            else if ((m = M(sql, @"DBCC SHRINKDATABASE~\(~" + Name + @"(~,~TRUNCATEONLY)?~\)")).Success)
            {
                var d = Find(Unquote(m.Groups[1].Value), 2520, "Could not find database '{0}'. The database either does not exist, or was dropped before a statement tried to use it. Verify if the database exists by querying the sys.databases catalog view.");
                using var c = Open(d.DataFile);
                using var cmd = c.CreateCommand();
                // The write-ahead log is checkpointed and the file vacuumed whatever TRUNCATEONLY
                // says. No result set of file sizes comes back, as it would from SQL Server.
                cmd.CommandText = "PRAGMA wal_checkpoint(TRUNCATE); VACUUM;";
                cmd.ExecuteNonQuery();
            }
            else if ((m = M(sql, @"EXEC(UTE)? sp_renamedb " + Text + @"~,~" + Text)).Success)
            {
                var d = Find(Unquote(m.Groups[2].Value), 15010, NoSuchDatabase);
                string name = Unquote(m.Groups[3].Value);
                if (Server.Databases.ContainsKey(name)) throw new SqlError(1801, $"Database '{name}' already exists. Choose a different database name.");
                Server.Databases.Remove(d.Name);
                d.Name = name;
                Server.Databases[name] = d;
                Server.Save();
            }
            else if ((m = M(sql, @"RESTORE DATABASE " + Name + @" FROM~DISK~=~" + Text + @"~WITH.*?MOVE " + Text + @" TO " + Text + @"~,~MOVE " + Text + @" TO " + Text + ".*")).Success)
            {
                string name = Unquote(m.Groups[1].Value), backup = Unquote(m.Groups[2].Value);
                if (!File.Exists(backup)) throw new SqlError(3201, $"Cannot open backup device '{backup}'. Operating system error 2(The system cannot find the file specified.).");
                if (Server.Databases.TryGetValue(name, out var old)) { Server.EndSessions(old.Name, this); Server.Databases.Remove(old.Name); }
                // The backup is copied byte for byte to the first MOVE target, so a backup here is
                // itself a SQLite file. The second target is written empty, and the logical names
                // are never checked.
                File.Copy(backup, Unquote(m.Groups[4].Value), true);
                File.WriteAllBytes(Unquote(m.Groups[6].Value), Array.Empty<byte>());
                Server.Databases[name] = new Database { Name = name, DataFile = Unquote(m.Groups[4].Value), LogFile = Unquote(m.Groups[6].Value) };
                Server.Save();
            }
            else
            {
                Data(sql, parameters, w, done, more);
                return;
            }
        }
        w.Done(done, more, 0, 0);
    }

    static Database Find(string name, int number, string message)
    {
        if (!Server.Databases.TryGetValue(name, out var d)) throw new SqlError(number, string.Format(message, name));
        return d;
    }

    static void Attach(string name, string data, string log)
    {
        foreach (var f in new[] { data, log })
            if (!File.Exists(f)) throw new SqlError(5120, $"Unable to open the physical file \"{f}\". Operating system error 2: \"2(The system cannot find the file specified.)\".");
        using (var s = File.OpenRead(data))
        {
            byte[] head = new byte[16];
            if (s.Read(head, 0, 16) < 16 || Encoding.ASCII.GetString(head) != "SQLite format 3\0")
                throw new SqlError(5172, $"The header for file '{data}' is not a valid database file header.");
        }
        if (Server.Databases.ContainsKey(name) || name.Equals("master", StringComparison.OrdinalIgnoreCase))
            throw new SqlError(1801, $"Database '{name}' already exists. Choose a different database name.");
        Server.Databases[name] = new Database { Name = name, DataFile = data, LogFile = log };
        Server.Save();
    }

    // Data statements run on SQLite: N'..' literals lose their N, and an INSERT without a column list skips
    // a numbering key (INTEGER PRIMARY KEY) first column, as SQL Server does with an IDENTITY column.
    void Data(string sql, List<(string, object)> parameters, Tokens w, byte done, int more)
    {
        var text = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < sql.Length; i++)
        {
            if (sql[i] == '\'') quoted = !quoted;
            else if (!quoted && (sql[i] == 'N' || sql[i] == 'n') && i + 1 < sql.Length && sql[i + 1] == '\'' && (i == 0 || !char.IsLetterOrDigit(sql[i - 1]) && sql[i - 1] != '_')) continue;
            text.Append(sql[i]);
        }
        sql = text.ToString();
        lock (this)
        {
            var m = Regex.Match(sql, @"^\s*INSERT\s+INTO\s+(\[?(\w+)\]?)\s+VALUES\s*\(", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                var columns = new List<(string, string, long)>();
                using (var info = conn.CreateCommand())
                {
                    info.Transaction = tx;
                    info.CommandText = "SELECT name, type, pk FROM pragma_table_info($t)";
                    info.Parameters.AddWithValue("$t", m.Groups[2].Value);
                    using var r = info.ExecuteReader();
                    while (r.Read()) columns.Add((r.GetString(0), r.GetString(1), r.GetInt64(2)));
                }
                // For example, with T(Id INTEGER PRIMARY KEY, Name TEXT), INSERT INTO T VALUES
                // ('x') becomes INSERT INTO T ([Name]) VALUES ('x'). Schema-qualified names and
                // one-column tables are left as sent.
                if (columns.Count > 1 && columns[0].Item3 == 1 && columns[0].Item2.Equals("INTEGER", StringComparison.OrdinalIgnoreCase))
                    sql = "INSERT INTO " + m.Groups[1].Value + " ([" + string.Join("], [", columns.Skip(1).Select(c => c.Item1)) + "]) VALUES (" + sql.Substring(m.Length);
            }
            using var cmd = conn.CreateCommand();
            cmd.Transaction = tx;
            cmd.CommandText = sql;
            foreach (var (name, value) in parameters) cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
            using var reader = cmd.ExecuteReader();
            if (reader.FieldCount == 0)
            {
                w.Done(done, more | 0x10, 0, reader.RecordsAffected);
                return;
            }
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            // Column types come from the returned values, not from the declared types. Values 1,
            // NULL and 2 give bigint; 1 and 2.5 give float; 1 and 'a', or no rows at all, give
            // nvarchar. Blobs go out as Base64 text, where SQL Server would send varbinary.
            var types = Enumerable.Range(0, reader.FieldCount).Select(i =>
                rows.All(r => r[i] is DBNull || r[i] is long) && rows.Any(r => r[i] is long) ? 0x26
                : rows.All(r => r[i] is DBNull || r[i] is long || r[i] is double) && rows.Any(r => r[i] is double) ? 0x6D : 0xE7).ToArray();
            w.Byte(0x81); w.UShort(types.Length);
            for (int i = 0; i < types.Length; i++)
            {
                w.Int(0); w.UShort(1); w.Byte((byte)types[i]);
                if (types[i] == 0xE7) { w.UShort(8000); w.Bytes(Tokens.Collation); } else w.Byte(8);
                w.BVarChar(reader.GetName(i));
            }
            foreach (var row in rows)
            {
                w.Byte(0xD1);
                for (int i = 0; i < types.Length; i++)
                {
                    object v = row[i];
                    if (types[i] == 0xE7)
                    {
                        if (v is DBNull) { w.UShort(0xFFFF); continue; }
                        byte[] b = Encoding.Unicode.GetBytes(v is byte[] bytes ? Convert.ToBase64String(bytes) : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                        w.UShort(b.Length); w.Bytes(b);
                    }
                    else if (v is DBNull) w.Byte(0);
                    else { w.Byte(8); w.Bytes(types[i] == 0x26 ? BitConverter.GetBytes((long)v) : BitConverter.GetBytes(Convert.ToDouble(v))); }
                }
            }
            w.Done(done, more | 0x10, 0xC1, rows.Count);
        }
    }
}

// A TDS response being written: little-endian values and the tokens the server sends.
class Tokens : MemoryStream
{
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General_CI_AS

    public void Byte(byte b) => WriteByte(b);
    public void Bytes(byte[] b) => Write(b, 0, b.Length);
    public void UShort(int v) => Bytes(BitConverter.GetBytes((ushort)v));
    public void Int(int v) => Bytes(BitConverter.GetBytes(v));
    public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    public void Done(byte token, int status, int command, long rows)
    {
        Byte(token); UShort(status); UShort(command); Bytes(BitConverter.GetBytes(rows));
    }

    public void EnvChange(byte type, string value, string old)
    {
        Byte(0xE3); UShort(1 + 1 + value.Length * 2 + 1 + old.Length * 2); Byte(type); BVarChar(value); BVarChar(old);
    }

    public void Error(int number, int cls, string message)
    {
        byte[] msg = Encoding.Unicode.GetBytes(message), server = Encoding.Unicode.GetBytes(Server.Instance);
        Byte(0xAA); UShort(4 + 1 + 1 + 2 + msg.Length + 1 + server.Length + 1 + 4);
        Int(number); Byte(1); Byte((byte)cls); UShort(message.Length); Bytes(msg);
        Byte((byte)Server.Instance.Length); Bytes(server); Byte(0); Int(1);
    }
}
