using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's scenes by typed commands, as a user does, and keeps what they print.
/// The engine is one static world, so the tests run one at a time.
/// </summary>
public abstract class Harness
{
    static StringWriter output = new StringWriter();

    // The connection checks reach a loopback port only: closed unless Online() listens on it.
    static readonly int closedPort = FreePort();

    static Harness() => HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + closedPort);

    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    // Starts the example at a scene with these saved PlayerPrefs, then types the commands.
    protected static string Start(string scene, string prefs = null, params string[] commands)
    {
        Console.SetOut(output = new StringWriter());
        Example.Play.Start(scene, prefs);
        return Do(commands);
    }

    protected static string Do(params string[] commands)
    {
        foreach (string c in commands)
            Example.Play.Do(c);
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        Assert.DoesNotContain("Exception", text);
        return text;
    }

    // A PlayerPrefs file holding these values, as "Key=value" pairs.
    protected static string Prefs(params string[] values)
    {
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, values);
        return file;
    }

    // The bus scene started straight into driving, with sound on.
    protected static string Drive(int control, params string[] prefs) =>
        Start("playarea1", Prefs(prefs.Append("Control=" + control).Append("CityTruck_Sound=1").ToArray()), "wait 0.5");

    protected static GameObject Obj(string name) => Engine.Named(name);
    protected static T Get<T>(string name) => Obj(name).GetComponent<T>();

    // A loopback server that answers every request with 200, set as the proxy while it lives.
    protected static IDisposable Online()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        Task.Run(async () =>
        {
            while (true)
            {
                using TcpClient client = await listener.AcceptTcpClientAsync();
                NetworkStream stream = client.GetStream();
                await stream.ReadAsync(new byte[4096]);
                await stream.WriteAsync("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"u8.ToArray());
            }
        });
        return new Closer(() =>
        {
            listener.Stop();
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + closedPort);
        });
    }

    sealed class Closer : IDisposable
    {
        readonly Action close;
        public Closer(Action close) => this.close = close;
        public void Dispose() => close();
    }
}
