// Stands in for the Android device's host side: starts the backend stand-in (or uses --api URL), creates the app's
// [Application] class and starts its MainLauncher activity as Android would, then reads remote-control commands from
// stdin (one per line) and answers on stdout ("<<< ok", "<<< error: ...", "<<< ready"); logs go to stderr.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using CyleRia.Stubs.ApiServer;
using Xamarin.Essentials;

namespace CyleRia.Stubs.Device
{
    public static class Program
    {
        static readonly Looper UiLooper = Looper.MainLooper;
        static TcpRelay relay;
        static TextWriter stdout;

        public static int Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            // Standard output carries the screens and answers alone: whatever else writes to Console.Out (the app's
            // console log) goes to standard error, as Android sends an app's console output to the log.
            stdout = Console.Out;
            Console.SetOut(Console.Error);
            string data = null, api = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--api") api = args[++i];
            }
            data ??= Path.Combine(Path.GetTempPath(), "cyleria-device-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            Environment.SetEnvironmentVariable("DEVICE_DATA_DIR", Path.GetFullPath(data));

            string baseUrl;
            if (api == null) baseUrl = ServerHost.Start();
            else { relay = new TcpRelay(new Uri(api)); baseUrl = relay.Address; }
            Log.I("Device", $"data {data}, backend {baseUrl}" + (api == null ? "" : " (relay to " + api + ")"));

            ScreenDump.ExtraScreenText = UserDialogsText;
            StartApp(baseUrl);
            UiLooper.WaitIdle(30000, 200);
            WaitWhileCovered(30000);
            stdout.WriteLine("<<< ready");

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                if (line == "quit") { stdout.WriteLine("<<< ok"); break; }
                string error;
                try { error = Execute(line); }
                catch (Exception e) { error = (e is AggregateException a ? a.InnerException : e).Message; Log.E("Device", e.ToString()); }
                stdout.WriteLine(error == null ? "<<< ok" : "<<< error: " + error);
            }
            return 0;
        }

        // ===== App start (integrator: the app's assembly joins here) =====
        // Finds the [Application] class and the [Activity(MainLauncher = true)] activity in the CyleRia.FireTV assembly,
        // points ConstantHelper.BaseApiUrl/BaseZendeskUrl at the backend and starts the app as the launcher would.
        static void StartApp(string baseUrl)
        {
            Assembly app;
            try { app = Assembly.Load("CyleRia.FireTV"); }
            catch (FileNotFoundException) { Log.W("Device", "CyleRia.FireTV is not present: nothing to start"); return; }
            Resources.ResourceClass = app.GetType("CyleRia.FireTV.Resource", true);
            var constants = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("CyleRia.Core.Helpers.ConstantHelper"))
                .FirstOrDefault(t => t != null) ?? app.GetReferencedAssemblies().Select(Assembly.Load).SelectMany(SafeTypes).First(t => t.Name == "ConstantHelper");
            constants.GetField("BaseApiUrl").SetValue(null, baseUrl);
            constants.GetField("BaseZendeskUrl").SetValue(null, baseUrl);

            var types = SafeTypes(app).ToList();
            var appType = types.Single(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            var launcher = types.Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            UiLooper.Invoke(() =>
            {
                var application = (Application)Activator.CreateInstance(appType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, new object[] { Java.Interop.JavaStandIns.NewPeerObject(appType), JniHandleOwnership.TransferLocalRef }, null);
                application.OnCreate();
                application.StartActivity(new Intent(application, launcher).SetFlags(ActivityFlags.NewTask));
            });
        }

        static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        // ===== Remote commands =====

        static string Execute(string line)
        {
            var words = Split(line);
            var cmd = words[0];
            string error = null;
            if (cmd == "click" || cmd == "focus" || cmd == "type" || cmd == "key" || cmd == "back") WaitWhileCovered();
            switch (cmd)
            {
                case "screen":
                    stdout.Write(ScreenDump.Render());
                    return null;
                case "wait":
                    if (words.Count < 2) return "usage: wait \"TEXT\" [SECONDS]";
                    return Wait(words[1], words.Count > 2 ? double.Parse(words[2]) : 10);
                case "time":
                    if (words.Count < 2 || !double.TryParse(words[1], out var passing)) return "usage: time SECONDS";
                    UiLooper.Advance((long)(passing * 1000));
                    break;
                case "network":
                    bool off = words.ElementAtOrDefault(1) == "off";
                    if (!off && words.ElementAtOrDefault(1) != "on") return "usage: network off|on";
                    ServerHost.Refusing = off;
                    if (relay != null) relay.Refusing = off;
                    UiLooper.Invoke(() => Connectivity.SetNetworkAccess(off ? NetworkAccess.None : NetworkAccess.Internet));
                    break;
                case "key":
                    if (!Enum.TryParse<Keycode>(words.ElementAtOrDefault(1)?.Replace("_", ""), true, out var code)) return "unknown key " + words.ElementAtOrDefault(1);
                    UiLooper.Invoke(() => error = Key(code));
                    break;
                case "back":
                    UiLooper.Invoke(() => error = Key(Keycode.Back));
                    break;
                case "click":
                case "focus":
                case "type":
                    if (words.Count < 2 || (cmd == "type" && words.Count < 3)) return $"usage: {cmd} ID[#N]" + (cmd == "type" ? " TEXT" : "");
                    UiLooper.Invoke(() => error = OnView(cmd, words[1], quoted: line.Substring(cmd.Length).TrimStart().StartsWith("\""), text: cmd == "type" ? TextAfterId(line) : null));
                    break;
                default:
                    return "unknown command " + cmd;
            }
            UiLooper.WaitIdle(10000);
            return error;
        }

        // A user with a remote waits while a dialog covers the screen (the app's loading cover closes once loading ends,
        // after an await on a timer that the looper's idle check cannot see); bounded, then the input goes to the top window.
        static void WaitWhileCovered(int millis = 15000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(millis);
            while (DateTime.UtcNow < end && ScreenDump.TopWindow?.Owner is Dialog) Thread.Sleep(50);
        }

        static string Key(Keycode code)
        {
            var alert = UserDialogs.Open.LastOrDefault(d => d.Kind == "alert" || d.Kind == "confirm");
            if (alert != null && (code == Keycode.Back || code == Keycode.DpadCenter || code == Keycode.Enter))
            {
                alert.Close(code != Keycode.Back);
                return null;
            }
            if (ScreenDump.TopWindow == null) return "no window on screen";
            ActivityTracker.InjectKey(code);
            return null;
        }

        static string OnView(string cmd, string target, bool quoted, string text)
        {
            if (cmd == "click" && quoted)
            {
                var alert = UserDialogs.Open.LastOrDefault(d => (d.Kind == "alert" || d.Kind == "confirm") && (d.OkText == target || d.CancelText == target));
                if (alert != null) { alert.Close(alert.OkText == target); return null; }
            }
            int index = 0;
            var name = target;
            var hash = quoted ? -1 : target.LastIndexOf('#');
            if (hash > 0 && int.TryParse(target.Substring(hash + 1), out index)) name = target.Substring(0, hash);
            var found = quoted ? ScreenDump.FindByText(name) : ScreenDump.FindById(name);
            if (found.Count <= index) return found.Count == 0 ? $"no view {(quoted ? "with text \"" + name + "\"" : "#" + name)} on screen" : $"only {found.Count} views #{name}";
            var view = found[index];
            switch (cmd)
            {
                case "focus":
                    return view.RequestFocus() ? null : $"#{name} cannot take focus";
                case "type":
                    if (!(view is EditText edit)) return $"#{name} is a {view.GetType().Name}, not a text field";
                    if (!edit.Enabled) return $"#{name} is disabled";
                    edit.RequestFocus();
                    edit.Text = text;
                    return null;
                default:
                    if (view.Focusable && view.Enabled) view.RequestFocus();
                    for (var v = view; v != null; v = v.Parent as View)
                        if (v.Clickable || v is CompoundButton)
                        {
                            if (!v.Enabled) return $"{v.GetType().Name} is disabled";
                            if (!v.PerformClick() && v is CompoundButton c) c.Toggle();
                            return null;
                        }
                    return $"#{name} is not clickable";
            }
        }

        static string Wait(string text, double seconds)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            string screen;
            while (true)
            {
                screen = ScreenDump.Render();
                if (screen.Contains(text)) { stdout.Write(screen); return null; }
                if (DateTime.UtcNow > end) break;
                Thread.Sleep(100);
            }
            stdout.Write(screen);
            return $"timed out after {seconds}s waiting for \"{text}\"";
        }

        static string UserDialogsText()
        {
            var sb = new StringBuilder();
            foreach (var d in UserDialogs.Open)
            {
                sb.Append($"== {d.Kind}" + (d.Title == null ? "" : $" \"{d.Title}\"") + " ==");
                if (d.Message != null) sb.Append($" \"{d.Message}\"");
                if (d.OkText != null && d.Kind != "toast" && d.Kind != "loading") sb.Append($" [{d.OkText}]");
                if (d.CancelText != null) sb.Append($" [{d.CancelText}]");
                sb.AppendLine();
            }
            return sb.ToString();
        }

        // Words of a command line; "quoted text" is one word.
        static List<string> Split(string line)
        {
            var words = new List<string>();
            for (int i = 0; i < line.Length;)
            {
                if (line[i] == ' ') { i++; continue; }
                if (line[i] == '"')
                {
                    var close = line.IndexOf('"', i + 1);
                    if (close < 0) close = line.Length;
                    words.Add(line.Substring(i + 1, close - i - 1));
                    i = close + 1;
                }
                else
                {
                    var sp = line.IndexOf(' ', i);
                    if (sp < 0) sp = line.Length;
                    words.Add(line.Substring(i, sp - i));
                    i = sp;
                }
            }
            return words;
        }

        // `type ID TEXT`: everything after the id (quotes around it dropped).
        static string TextAfterId(string line)
        {
            var rest = line.Substring(4).TrimStart();
            rest = rest.Substring(rest.IndexOf(' ') + 1).TrimStart();
            return rest.Length >= 2 && rest.StartsWith("\"") && rest.EndsWith("\"") ? rest.Substring(1, rest.Length - 2) : rest;
        }
    }

    // With --api, the app talks to the backend through this loopback relay, so `network off` can refuse its connections.
    sealed class TcpRelay
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly Uri target;
        readonly List<TcpClient> open = new List<TcpClient>();
        volatile bool refusing;

        public TcpRelay(Uri target)
        {
            this.target = target;
            listener.Start();
            Address = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}{target.AbsolutePath.TrimEnd('/')}/";
            Task.Run(Accept);
        }

        public string Address { get; }

        public bool Refusing
        {
            get => refusing;
            set { refusing = value; if (value) lock (open) { open.ForEach(c => c.Dispose()); open.Clear(); } }
        }

        async Task Accept()
        {
            while (true)
            {
                var client = await listener.AcceptTcpClientAsync();
                if (refusing) { client.Dispose(); continue; }
                _ = Task.Run(async () =>
                {
                    using var upstream = new TcpClient();
                    try
                    {
                        await upstream.ConnectAsync(target.Host, target.Port);
                        lock (open) { open.Add(client); open.Add(upstream); }
                        await Task.WhenAny(client.GetStream().CopyToAsync(upstream.GetStream()), upstream.GetStream().CopyToAsync(client.GetStream()));
                    }
                    catch (Exception) { }
                    finally { client.Dispose(); lock (open) { open.Remove(client); open.Remove(upstream); } }
                });
            }
        }
    }
}
