using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

// Each job test runs a whole device and backend; run them one at a time so their timing is that of one user.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyleRia.Tests.Jobs
{
    // Runs the stand-in backend and the device program (stubs/Device) in their own processes and drives the
    // device with remote-control commands, as a user with a remote would.
    public sealed class DeviceSession : IDisposable
    {
        internal static readonly string Root = FindRoot();
        static readonly string Configuration = AppContext.BaseDirectory.Contains($"{Path.DirectorySeparatorChar}Release{Path.DirectorySeparatorChar}") ? "Release" : "Debug";

        readonly Process _server;
        readonly Process _device;
        readonly StringBuilder _log = new StringBuilder();
        public string ApiUrl { get; }
        public string DataDir { get; }
        public string Log { get { lock (_log) return _log.ToString(); } }

        // paidStore: the device runs from the test assembly's entry point (PaidStoreDevice), which sets the billing
        // stand-in to paid before starting the device program; the switch stays in test code.
        public DeviceSession(string dataDir = null, string apiUrl = null, bool paidStore = false)
        {
            DataDir = dataDir ?? Directory.CreateTempSubdirectory("cyleria-test-").FullName;
            if (apiUrl == null)
            {
                var port = FreePort();
                ApiUrl = $"http://127.0.0.1:{port}/";
                _server = Start("ApiServer", $"--urls http://127.0.0.1:{port}");
                WaitForServer();
            }
            else
                ApiUrl = apiUrl;
            _device = Start("Device", $"--api {ApiUrl} --data \"{DataDir}\"", paidStore ? typeof(PaidStoreDevice).Assembly.Location : null);
            var ready = ReadUntilMarker(TimeSpan.FromSeconds(90));
            Assert.True(ready.marker == "<<< ready", $"device did not start: {ready.marker}\n{ready.text}\n{Log}");
        }

        // Sends one command and returns what the device printed for it; fails the test on `<<< error`.
        public string Send(string command, int timeoutSeconds = 60)
        {
            _device.StandardInput.WriteLine(command);
            _device.StandardInput.Flush();
            var (text, marker) = ReadUntilMarker(TimeSpan.FromSeconds(timeoutSeconds));
            Assert.True(marker == "<<< ok", $"`{command}` failed: {marker}\n{text}\n--- log ---\n{Log}");
            return text;
        }

        // Repeats a command until the device carries it out, e.g. a click sent while a loading cover is still up.
        public string Retry(string command, int seconds = 20)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (true)
            {
                _device.StandardInput.WriteLine(command);
                _device.StandardInput.Flush();
                var (text, marker) = ReadUntilMarker(TimeSpan.FromSeconds(60));
                if (marker == "<<< ok") return text;
                Assert.True(DateTime.UtcNow < deadline && marker.StartsWith("<<< error"), $"`{command}` failed: {marker}\n{text}\n--- log ---\n{Log}");
                Thread.Sleep(300);
            }
        }

        public string Screen() => Send("screen");

        public string WaitFor(string text, int seconds = 30) => Send($"wait \"{text}\" {seconds}", seconds + 30);

        public JObject ServerState()
        {
            using var http = new HttpClient();
            return JObject.Parse(http.GetStringAsync(ApiUrl + "stub/state").Result);
        }

        public string Post(string path, IDictionary<string, string> form)
        {
            using var http = new HttpClient();
            return http.PostAsync(ApiUrl + path, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        // Ends the device program but keeps the server (and the data folder) for a second start.
        public void Quit()
        {
            if (_device.HasExited) return;
            _device.StandardInput.WriteLine("quit");
            if (!_device.WaitForExit(15000)) _device.Kill(true);
        }

        public void Dispose()
        {
            try { Quit(); } catch { }
            try { if (_server != null && !_server.HasExited) _server.Kill(true); } catch { }
        }

        (string text, string marker) ReadUntilMarker(TimeSpan timeout)
        {
            var sb = new StringBuilder();
            var deadline = DateTime.UtcNow + timeout;
            while (true)
            {
                var task = _device.StandardOutput.ReadLineAsync();
                if (!task.Wait(deadline - DateTime.UtcNow > TimeSpan.Zero ? deadline - DateTime.UtcNow : TimeSpan.Zero))
                    return (sb.ToString(), "timeout");
                var line = task.Result;
                if (line == null) return (sb.ToString(), "exited");
                if (line.StartsWith("<<< ")) return (sb.ToString(), line.Trim());
                sb.AppendLine(line);
            }
        }

        Process Start(string project, string args, string testEntry = null)
        {
            var dll = testEntry ?? Path.Combine(Root, "stubs", project, "bin", Configuration, "net10.0", project + ".dll");
            var psi = new ProcessStartInfo("dotnet", $"\"{dll}\" {(testEntry != null ? PaidStoreDevice.Switch + " " : "")}{args}")
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
                UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(dll)
            };
            var p = Process.Start(psi);
            p.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (_log) _log.AppendLine(e.Data); };
            p.BeginErrorReadLine();
            if (project == "ApiServer") p.OutputDataReceived += (s, e) => { };
            if (project == "ApiServer") p.BeginOutputReadLine();
            return p;
        }

        void WaitForServer()
        {
            using var http = new HttpClient();
            for (var i = 0; i < 100; i++)
            {
                try { http.GetAsync(ApiUrl + "stub/state").Wait(); return; }
                catch { Thread.Sleep(200); }
            }
            throw new InvalidOperationException("backend did not start\n" + Log);
        }

        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "CyleRia.sln"))) dir = dir.Parent;
            return dir?.FullName ?? throw new InvalidOperationException("CyleRia.sln not found");
        }
    }
}
