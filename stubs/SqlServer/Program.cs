// Stand-in for SQL Server: a TDS 7.4 server on 127.0.0.1 that hands the SQL on to SQLite.
// Usage: SqlServerStandIn <database file> <schema.sql> [<data.sql> ...] [--port 1433]
using System.Net;
using System.Net.Sockets;

namespace SqlServerStandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        int port = 1433;
        var files = new List<string>();
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[++i]);
            else files.Add(args[i]);
        }
        if (files.Count < 2)
        {
            Console.Error.WriteLine("usage: SqlServerStandIn <database file> <schema.sql> [<data.sql> ...] [--port N]");
            return 2;
        }
        var database = new Database(files[0]);
        database.Load(files.Skip(1));
        // Only connections from this machine are accepted here, unlike SQL Server, which by
        // default listens on all of the host's addresses once TCP is enabled.
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, database {files[0]}");
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            var session = new TdsSession(client, database);
            new Thread(session.Run) { IsBackground = true }.Start();
        }
    }
}
