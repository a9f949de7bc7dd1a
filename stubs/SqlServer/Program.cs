// Stand-in for SQL Server: listens for TDS clients (System.Data.SqlClient) and hands their
// batches and procedure calls to PostgreSQL. Settings, from the environment:
//   SQLSERVER_LISTEN   address:port to listen on (default 127.0.0.1:1433)
//   SQLSERVER_PG       Npgsql connection string without user, password and database
//                      (default Host=127.0.0.1;Port=5432); those three come from each login.
using System.Net;
using System.Net.Sockets;

var listen = Environment.GetEnvironmentVariable("SQLSERVER_LISTEN") ?? "127.0.0.1:1433";
var pg = Environment.GetEnvironmentVariable("SQLSERVER_PG") ?? "Host=127.0.0.1;Port=5432";
var listener = new TcpListener(IPEndPoint.Parse(listen));
listener.Start();
Console.WriteLine("SQL Server stand-in listening on " + listen);
while (true)
{
    var client = listener.AcceptTcpClient();
    client.NoDelay = true;
    new Thread(() => new SqlServer.Session(client, pg).Run()) { IsBackground = true }.Start();
}
