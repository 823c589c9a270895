// Stand-in for the app's backend (ConstantHelper.BaseApiUrl: every endpoint of Core's IRefitService) and for its
// support desk (ConstantHelper.BaseZendeskUrl: IZendeskApiService). An ASP.NET Core app on loopback, seeded from
// seed.json beside it; devices, users, tokens, favourites, subscriptions, activation codes, guide e-mails and desk
// tickets live in memory for the server's life (see Backend.cs). This file is the host and the HTTP plumbing.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CyleRia.Stubs.ApiServer
{
    public static class ServerHost
    {
        /// <summary>While true, every request's connection is aborted (the backend is unreachable).</summary>
        public static volatile bool Refusing;

        /// <summary>Starts a server without blocking and returns its base address, e.g. "http://127.0.0.1:PORT/".</summary>
        public static string Start(string url = "http://127.0.0.1:0")
        {
            var app = Build(new[] { "--urls", url }, false);
            app.StartAsync().GetAwaiter().GetResult();
            var address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            return address.TrimEnd('/') + "/";
        }

        public static void Main(string[] args)
        {
            var app = Build(args, true);
            app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("ApiServer listening on " + string.Join(", ", app.Urls)));
            app.Run();
        }

        static WebApplication Build(string[] args, bool log)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            var app = builder.Build();
            var gate = new SemaphoreSlim(1, 1);
            app.Use(async (ctx, next) =>
            {
                if (Refusing) { ctx.Abort(); return; }
                await gate.WaitAsync();
                try { await next(); }
                finally { gate.Release(); }
                if (log) Console.Error.WriteLine($"{ctx.Request.Method} {ctx.Request.Path} -> {ctx.Response.StatusCode}");
            });
            new Backend(JObject.Parse(File.ReadAllText(SeedPath()))).Map(new Router(app));
            return app;
        }

        static string SeedPath()
        {
            var beside = Path.Combine(Path.GetDirectoryName(typeof(ServerHost).Assembly.Location) ?? ".", "seed.json");
            return File.Exists(beside) ? beside : Path.Combine(AppContext.BaseDirectory, "seed.json");
        }
    }

    /// <summary>An answer with a status code and a message body (bare text), thrown by handlers.</summary>
    class Fail : Exception
    {
        public readonly int Code;
        public Fail(int code, string message) : base(message) { Code = code; }
    }

    /// <summary>One request as the handlers see it: query, route values and the body (JSON, form or raw bytes).</summary>
    class Req
    {
        public HttpContext Http;
        public JToken Body;
        public byte[] Raw;

        public string Q(string name) => Http.Request.Query[name].FirstOrDefault();
        public string B(string name) => (Body as JObject)?.GetValue(name, StringComparison.OrdinalIgnoreCase)?.ToString();
        public int Id(string name = "id") =>
            int.TryParse(Http.Request.RouteValues[name]?.ToString(), out var id) ? id : throw new Fail(404, "Not found");
    }

    /// <summary>Maps handlers: a handler returns an IResult, or any other object which is sent as JSON (a string as a quoted JSON string).</summary>
    class Router
    {
        public static readonly JsonSerializerSettings Json = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
        readonly WebApplication _app;
        public Router(WebApplication app) { _app = app; }

        public void On(string verb, string pattern, Func<Req, object> handler) =>
            _app.MapMethods(pattern, new[] { verb }, async (HttpContext http) =>
            {
                var req = new Req { Http = http };
                try
                {
                    using (var ms = new MemoryStream()) { await http.Request.Body.CopyToAsync(ms); req.Raw = ms.ToArray(); }
                    var text = Encoding.UTF8.GetString(req.Raw);
                    var type = http.Request.ContentType ?? "";
                    if (type.Contains("form-urlencoded"))
                        req.Body = JObject.FromObject(QueryHelpers.ParseQuery(text).ToDictionary(p => p.Key, p => p.Value.ToString()));
                    else if (type.Contains("json") && text.Trim().Length > 0)
                        try { req.Body = JToken.Parse(text); } catch (JsonException) { throw new Fail(400, "Invalid JSON"); }
                    var result = handler(req);
                    return result as IResult ?? Results.Content(JsonConvert.SerializeObject(result, Json), "application/json; charset=utf-8");
                }
                catch (Fail f) { return Results.Text(f.Message, "text/plain", Encoding.UTF8, f.Code); }
            });
    }
}
