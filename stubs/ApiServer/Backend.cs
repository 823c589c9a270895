// Stand-in for the app's backend and support desk: the state and the work behind every endpoint of Core's
// IRefitService and IZendeskApiService (device registration and trials, token logins, access modes, users, linked
// devices, subscriptions, class filtering/sorting/paging, favourites, programs, home page, activation codes with a
// stand-in of the website's code page, guide e-mails, desk uploads and tickets). Paths, names and answer shapes follow
// Core's Refit interfaces and Models/Api; the seed comes from seed.json.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace CyleRia.Stubs.ApiServer
{
    class Owner
    {
        public HashSet<int> Favorites = new HashSet<int>();
        public Dictionary<int, string> Notes = new Dictionary<int, string>();
        public JObject Subscription;
    }

    class Device : Owner
    {
        public string DeviceType, DeviceId, DeviceInfo, OsVersion, User;
        public DateTime Created, TrialEnd;
    }

    class User : Owner
    {
        public string Username, Password, DisplayName, Email, FirstName, LastName;
        public DateTime Created, TrialEnd;
    }

    class Session { public string Token, DeviceId; public DateTime Expires; }

    class Code { public string ActivationCode, DeviceId, Status = "Not Activated", UserID; public DateTime ExpiredDateTimeUTC; }

    class Caller
    {
        public Device Device;
        public User User;
        public Owner Owner => (Owner)User ?? Device;
    }

    class Backend
    {
        const string NotActivated = "Not Activated", NotFound = "Not Found", Completed = "Completed";
        readonly JObject _seed;
        readonly string _publicToken;
        readonly double _initialDays, _registrationDays, _tokenHours, _codeMinutes;
        readonly List<JObject> _classes, _programs;
        readonly Dictionary<string, string> _filterNames = new Dictionary<string, string>();
        readonly Dictionary<string, Device> _devices = new Dictionary<string, Device>();
        readonly Dictionary<string, User> _users = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        readonly List<Code> _codes = new List<Code>();
        readonly List<object> _guideEmails = new List<object>(), _subscriptions = new List<object>(), _uploads = new List<object>(),
            _tickets = new List<object>(), _mediaLogs = new List<object>(), _challenges = new List<object>();
        readonly Random _random = new Random();
        int _nextSubscriptionId = 1, _nextReviewId = 50000;

        public Backend(JObject seed)
        {
            _seed = seed;
            _publicToken = (string)seed["PublicAccessToken"];
            _initialDays = (double)seed["InitialTrialDays"];
            _registrationDays = (double)seed["RegistrationTrialDays"];
            _tokenHours = (double)seed["TokenHours"];
            _codeMinutes = (double)seed["ActivationCodeMinutes"];
            _classes = seed["Classes"].Cast<JObject>().ToList();
            _programs = seed["Programs"].Cast<JObject>().ToList();
            var filters = (JObject)seed["Filters"];
            foreach (var item in new[] { "Styles", "Teachers", "Levels", "Intensities" }.SelectMany(k => filters[k])
                .Concat(filters["Focuses"].SelectMany(g => g["FilterItems"])))
                _filterNames.Add((string)item["ID"], (string)item["FilterItemName"]);
            foreach (JObject u in seed["Users"])
            {
                var user = u.ToObject<User>();
                user.Created = DateTime.UtcNow.AddDays(-(double)u["RegisteredDaysAgo"]);
                user.TrialEnd = user.Created.AddDays(_registrationDays);
                _users.Add(user.Username, user);
            }
        }

        public void Map(Router r)
        {
            // Public-token calls: connectivity, device registration and login.
            r.On("GET", "/api/Utility", q => Results.Text("OK"));
            r.On("GET", "/api/Device", q =>
            {
                Public(q);
                return _devices.TryGetValue(q.Q("deviceId") ?? "", out var d)
                    ? new { d.DeviceType, d.DeviceId, d.DeviceInfo, DeviceVersion = d.OsVersion, CreateDateTimeUTC = d.Created, InitialTrialExpirationDateTimeUTC = d.TrialEnd }
                    : null;
            });
            r.On("POST", "/api/Device", q =>
            {
                Public(q);
                var id = q.B("DeviceId");
                if (string.IsNullOrWhiteSpace(id)) throw new Fail(400, "DeviceId is required");
                if (!_devices.ContainsKey(id))
                {
                    var now = DateTime.UtcNow;
                    _devices[id] = new Device { DeviceId = id, DeviceType = q.B("deviceType"), DeviceInfo = q.B("DeviceInfo"), OsVersion = q.B("OsVersion"), Created = now, TrialEnd = now.AddDays(_initialDays) };
                }
                return Results.Text("Success");
            });
            r.On("GET", "/api/Provide", q =>
            {
                Public(q);
                string name = q.Q("Name") ?? "", part = q.Q("Part") ?? "";
                if (!_devices.TryGetValue(q.Q("DeviceId") ?? "", out var device)) return "Device Not Registered";
                if (name != "!ACTDEVICE!" && name != "!DEVICE!")
                {
                    if (!_users.TryGetValue(name, out var user) || user.Password != part) throw new Fail(401, "Invalid username or password");
                    device.User = user.Username;
                }
                var session = new Session { Token = Guid.NewGuid().ToString("N"), DeviceId = device.DeviceId, Expires = DateTime.UtcNow.AddHours(_tokenHours) };
                _sessions[session.Token] = session;
                return session.Token;
            });

            // Account: access, trial days, registration, user, deactivation, activation codes, subscriptions.
            r.On("GET", "/api/AccessMode", q =>
            {
                var (mode, days) = Access(Auth(q));
                return new { AccessMode = mode, TrialDaysRemaining = days };
            });
            r.On("GET", "/api/TrialDays", q => { Auth(q); return new { InitialTrialDays = _initialDays, RegistrationTrialDays = _registrationDays }; });
            r.On("POST", "/api/Register", q =>
            {
                var c = Auth(q);
                string name = q.B("Username"), password = q.B("Password");
                if (string.IsNullOrWhiteSpace(name) || string.IsNullOrEmpty(password)) throw new Fail(400, "Username and password are required");
                if (_users.ContainsKey(name)) throw new Fail(400, "DuplicateUserName");
                var now = DateTime.UtcNow;
                _users[name] = new User { Username = name, Password = password, DisplayName = q.B("DisplayName"), Email = q.B("Email"), FirstName = q.B("FirstName"), LastName = q.B("LastName"), Created = now, TrialEnd = now.AddDays(_registrationDays) };
                c.Device.User = name;
                return Results.Ok();
            });
            r.On("GET", "/api/User", q =>
            {
                var u = Auth(q).User;
                return u == null ? null : new { u.Username, u.DisplayName, u.Email, u.FirstName, u.LastName };
            });
            r.On("PUT", "/api/User", q =>
            {
                var u = Auth(q).User ?? throw new Fail(400, "No user is linked to this device");
                u.DisplayName = q.B("DisplayName") ?? u.DisplayName;
                u.Email = q.B("Email") ?? u.Email;
                u.FirstName = q.B("FirstName") ?? u.FirstName;
                u.LastName = q.B("LastName") ?? u.LastName;
                return Results.Ok();
            });
            r.On("PUT", "/api/Password", q =>
            {
                var u = Auth(q).User ?? throw new Fail(400, "No user is linked to this device");
                if (u.Password != q.Q("oldPassword")) throw new Fail(400, "InvalidPassword");
                if (string.IsNullOrEmpty(q.Q("newPassword"))) throw new Fail(400, "New password is required");
                u.Password = q.Q("newPassword");
                return Results.Ok();
            });
            r.On("POST", "/api/DeactivateDevice", q => { Auth(q).Device.User = null; return "Success"; });
            r.On("GET", "/api/ActivationCode", q =>
            {
                var d = Auth(q).Device;
                var code = _codes.FirstOrDefault(x => x.DeviceId == d.DeviceId && x.Status == NotActivated && x.ExpiredDateTimeUTC > DateTime.UtcNow);
                if (code == null)
                {
                    const string letters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
                    string text;
                    do text = new string(Enumerable.Range(0, 6).Select(_ => letters[_random.Next(letters.Length)]).ToArray());
                    while (_codes.Any(x => x.ActivationCode == text));
                    _codes.Add(code = new Code { ActivationCode = text, DeviceId = d.DeviceId, ExpiredDateTimeUTC = DateTime.UtcNow.AddMinutes(_codeMinutes) });
                }
                return new { code.ActivationCode, code.ExpiredDateTimeUTC };
            });
            r.On("POST", "/api/ActivationCode", q =>
            {
                var d = Auth(q).Device;
                var code = _codes.FirstOrDefault(x => x.DeviceId == d.DeviceId && string.Equals(x.ActivationCode, q.Q("ActivationCode"), StringComparison.OrdinalIgnoreCase));
                if (code == null || (code.Status == NotActivated && code.ExpiredDateTimeUTC < DateTime.UtcNow)) return new { Status = NotFound };
                return new { code.Status, code.UserID };
            });
            // Stand-in of the website's page where a signed-in user enters the code shown on the TV (form or JSON).
            r.On("POST", "/activate", q =>
            {
                var code = _codes.FirstOrDefault(x => string.Equals(x.ActivationCode, q.B("code")?.Trim(), StringComparison.OrdinalIgnoreCase));
                if (code == null || code.Status != NotActivated || code.ExpiredDateTimeUTC < DateTime.UtcNow) throw new Fail(404, "Unknown or expired code");
                if (!_users.TryGetValue(q.B("username") ?? "", out var user) || user.Password != q.B("password")) throw new Fail(401, "Invalid username or password");
                code.Status = Completed;
                code.UserID = user.Username;
                _devices[code.DeviceId].User = user.Username;
                return Results.Text("Device activated for " + user.Username);
            });
            r.On("GET", "/api/SubscriptionOffers", q => { Auth(q); return new { SubscriptionOfferList = _seed["SubscriptionOffers"] }; });
            r.On("GET", "/api/Subscription", q => Auth(q).Owner.Subscription);
            r.On("POST", "/api/Subscription", q =>
            {
                var c = Auth(q);
                if (string.IsNullOrWhiteSpace(q.B("StoreSubscriptionId")) || string.IsNullOrWhiteSpace(q.B("StoreSubscriptionToken")))
                    throw new Fail(400, "StoreSubscriptionId and StoreSubscriptionToken are required");
                // Only a store subscription among the backend's own offers is recorded.
                var offer = _seed["SubscriptionOffers"].FirstOrDefault(o => (string)o["StoreSubscriptionId"] == q.B("StoreSubscriptionId"))
                    ?? throw new Fail(400, "Unknown StoreSubscriptionId");
                Subscribe(c.Owner, (JObject)q.Body, offer);
                _subscriptions.Add(new { c.Device.DeviceId, c.Device.User, Subscription = c.Owner.Subscription });
                return Results.Ok();
            });

            // Catalogue: filters, classes, favourites and notes, reviews, programs, home page.
            r.On("GET", "/api/Filters", q => { Auth(q); return Filters(false); });
            r.On("GET", "/api/Filters2", q => { Auth(q); return Filters(true); });
            r.On("POST", "/api/Classes", q =>
            {
                var c = Auth(q);
                int.TryParse(q.Q("pageNum"), out var page);
                if (!int.TryParse(q.Q("numPerPage"), out var per) || per <= 0) per = 20;
                return Page(c, Query(c, q.Body as JObject ?? new JObject()).ToList(), Math.Max(page, 0), per);
            });
            r.On("GET", "/api/Class/{id}", q =>
            {
                var c = Auth(q);
                return View(c, _classes.FirstOrDefault(x => (int)x["ID"] == q.Id()) ?? throw new Fail(404, "Class not found"), true);
            });
            r.On("POST", "/api/Favorite", q =>
            {
                var c = Auth(q);
                foreach (var f in (q.Body as JArray ?? throw new Fail(400, "A list of favorites is expected")).OfType<JObject>())
                {
                    var parent = (int?)f.GetValue("ParentID", StringComparison.OrdinalIgnoreCase) ?? 0;
                    if ((bool?)f.GetValue("IsFavorite", StringComparison.OrdinalIgnoreCase) ?? false) c.Owner.Favorites.Add(parent);
                    else c.Owner.Favorites.Remove(parent);
                }
                return Results.Ok();
            });
            r.On("POST", "/api/MyNotesPost", q =>
            {
                var c = Auth(q);
                c.Owner.Notes[int.TryParse(q.B("parentId"), out var p) ? p : 0] = q.B("notes");
                return Results.Ok();
            });
            r.On("POST", "/api/Review", q =>
            {
                var c = Auth(q);
                var cls = ByParent(q.B("ParentID"));
                ((JArray)(cls["Reviews"] ??= new JArray())).Add(JObject.FromObject(new
                {
                    ReviewID = ++_nextReviewId, ParentID = (int)cls["ParentID"], DisplayName = c.User?.DisplayName ?? "Guest",
                    Rating = int.TryParse(q.B("Rating"), out var rating) ? rating : 0, ReviewText = q.B("ReviewText"), CreateDate = DateTime.UtcNow, ReviewComments = new JArray()
                }));
                return Results.Ok();
            });
            r.On("POST", "/api/ReviewComment", q =>
            {
                var c = Auth(q);
                var review = ByParent(q.B("ParentID"))["Reviews"]?.FirstOrDefault(x => (string)x["ReviewID"] == q.B("ReviewID")) ?? throw new Fail(404, "Review not found");
                ((JArray)(review["ReviewComments"] ??= new JArray())).Add(JObject.FromObject(new
                {
                    ParentID = (int)review["ParentID"], ReviewID = (int)review["ReviewID"], DisplayName = c.User?.DisplayName ?? "Guest", CommentText = q.B("CommentText"), CreateDateTime = DateTime.UtcNow
                }));
                return Results.Ok();
            });
            r.On("POST", "/api/MediaLog/{classId}", q =>
            {
                var c = Auth(q);
                _mediaLogs.Add(new { ClassId = q.Id("classId"), MediaType = q.Q("mediaType"), c.Device.DeviceId, c.Device.User, Time = DateTime.UtcNow });
                return Results.Ok();
            });
            r.On("GET", "/api/ProgramCategories", q => { Auth(q); return _seed["ProgramCategories"]; });
            r.On("GET", "/api/Programs", q =>
            {
                var c = Auth(q);
                var category = q.Q("programCatId");
                return new { ProgramListItems = _programs.Where(p => category == null || (string)p["CategoryID"] == category).Select(p => ProgramView(c, p)) };
            });
            r.On("GET", "/api/Program/{id}", q => { var c = Auth(q); return ProgramView(c, Program(q.Id())); });
            r.On("GET", "/api/ProgramClasses/{id}", q => { var c = Auth(q); return ProgramView(c, Program(q.Id()))["ClassList"]; });
            r.On("POST", "/api/ProgramGuideEmail/{id}", q =>
            {
                var c = Auth(q);
                var program = Program(q.Id());
                var email = q.Q("email");
                if (string.IsNullOrWhiteSpace(email)) throw new Fail(400, "email is required");
                _guideEmails.Add(new { ProgramId = (int)program["Id"], Guide = (string)program["GuideURL"], Email = email, c.Device.DeviceId, c.Device.User, Time = DateTime.UtcNow });
                return "Success";
            });
            r.On("POST", "/api/Challenge/{programId}", q =>
            {
                var c = Auth(q);
                _challenges.Add(new { ProgramId = (int)Program(q.Id("programId"))["Id"], Email = q.Q("email"), c.Device.DeviceId, c.Device.User });
                return Results.Ok();
            });
            r.On("GET", "/api/Page", q =>
            {
                var c = Auth(q);
                var page = _seed["Pages"][q.Q("pageName") ?? ""] ?? throw new Fail(404, "Page not found");
                return new
                {
                    PageClassListings = page["PageClassListings"].Select(l =>
                    {
                        var filter = (JObject)l["Filter"];
                        var classes = Query(c, filter).Take((int)l["Count"]).ToList();
                        return new
                        {
                            CategoryTitle = (string)l["CategoryTitle"], CategoryId = (int)l["CategoryId"], ClassList = Page(c, classes, 0, Math.Max(classes.Count, 1)),
                            FilterIncludeAudio = Flag(filter, "IncludeAudio"), FilterIncludeAudioWithSlides = Flag(filter, "IncludeAudioWithSlides"), FilterIncludeVideo = Flag(filter, "IncludeVideo")
                        };
                    }),
                    PageProgramListings = page["PageProgramListings"].Select(l => new
                    {
                        CategoryTitle = (string)l["CategoryTitle"], CategoryId = (int)l["CategoryId"],
                        ProgramList = new { ProgramListItems = l["Programs"].Select(id => ProgramView(c, Program((int)id))) }
                    })
                };
            });

            // Support desk (Zendesk): uploads answer a token, tickets are recorded.
            r.On("POST", "/api/v2/uploads.json", q =>
            {
                Desk(q);
                var token = q.Q("token") ?? Guid.NewGuid().ToString("N");
                _uploads.Add(new { Token = token, FileName = q.Q("filename"), Bytes = q.Raw.Length, Time = DateTime.UtcNow });
                // The answer holds only the upload token, while Zendesk's upload response also
                // describes the stored attachment.
                return Results.Json(new { upload = new { token } }, statusCode: 201);
            });
            r.On("POST", "/api/v2/tickets.json", q =>
            {
                Desk(q);
                var ticket = q.Body?["ticket"] as JObject ?? throw new Fail(422, "ticket is required");
                var id = _tickets.Count + 1;
                _tickets.Add(new { Id = id, Ticket = ticket, Time = DateTime.UtcNow });
                // Only the new ticket's id comes back, numbered from 1 in this process's list,
                // whereas Zendesk returns the whole created ticket.
                return Results.Json(new { ticket = new { id } }, statusCode: 201);
            });

            r.On("GET", "/stub/state", q => new
            {
                Devices = _devices.Values, Users = _users.Values, Links = _devices.Values.Where(d => d.User != null).ToDictionary(d => d.DeviceId, d => d.User),
                Favorites = _users.Values.Cast<Owner>().Concat(_devices.Values).Where(o => o.Favorites.Count > 0)
                    .ToDictionary(o => (o as User)?.Username ?? "device:" + ((Device)o).DeviceId, o => o.Favorites),
                Sessions = _sessions.Values, ActivationCodes = _codes, GuideEmails = _guideEmails, Subscriptions = _subscriptions,
                Uploads = _uploads, Tickets = _tickets, MediaLogs = _mediaLogs, Challenges = _challenges
            });
        }

        void Public(Req q)
        {
            if (q.Q("AccessToken") != _publicToken) throw new Fail(401, "Invalid public access token");
        }

        Caller Auth(Req q)
        {
            var token = q.Q("AccessToken");
            if (string.IsNullOrEmpty(token) || !_sessions.TryGetValue(token, out var s) || s.Expires < DateTime.UtcNow || !_devices.TryGetValue(s.DeviceId, out var d))
                throw new Fail(401, "Authorization has been denied for this request.");
            return new Caller { Device = d, User = d.User != null && _users.TryGetValue(d.User, out var u) ? u : null };
        }

        static void Desk(Req q)
        {
            // Any Authorization header starting with "Basic " passes, whatever its credentials,
            // and a Bearer header is refused; the Zendesk API checks the credentials, answers 401
            // when they are wrong, and also accepts OAuth bearer tokens.
            if (!(q.Http.Request.Headers.Authorization.ToString() ?? "").StartsWith("Basic ")) throw new Fail(401, "Couldn't authenticate you");
        }

        (string, double) Access(Caller c)
        {
            var now = DateTime.UtcNow;
            if ((c.User?.Subscription ?? c.Device.Subscription) != null) return ("Subscribed", 0);
            if (c.User != null) return c.User.TrialEnd > now ? ("UserRegisteredTrial", (c.User.TrialEnd - now).TotalDays) : ("UserRegisteredTrialExpired", 0);
            return c.Device.TrialEnd > now ? ("DeviceRegisteredTrial", (c.Device.TrialEnd - now).TotalDays) : ("DeviceRegisteredTrialExpired", 0);
        }

        void Subscribe(Owner owner, JObject posted, JToken offer)
        {
            var id = (string)offer["StoreSubscriptionId"];
            var yearly = id.ToLowerInvariant().Contains("yearly");
            var next = yearly ? DateTime.UtcNow.AddYears(1) : DateTime.UtcNow.AddMonths(1);
            owner.Subscription = JObject.FromObject(new
            {
                StoreSubscriptionPayType = (string)posted.GetValue("StoreSubscriptionPayType", StringComparison.OrdinalIgnoreCase),
                StoreSubscriptionId = id,
                StoreSubscriptionToken = (string)posted.GetValue("StoreSubscriptionToken", StringComparison.OrdinalIgnoreCase),
                SubscriptionName = (string)offer["DisplayTitle"],
                SubscriptionPayType = yearly ? "Yearly" : "Monthly",
                PayOptionName = yearly ? "Yearly" : "Monthly",
                SubscriptionStatus = "Active",
                SubscriptionStatusMessage = "Your subscription is active",
                ToBeCancelled = false,
                NextSubcriptionPaymentDueDate = next,
                SystemSubscriptionId = _nextSubscriptionId++,
                InitialCost = (bool)offer["UsesIntroductory"] && offer["IntroductoryPrice"]?.Type == JTokenType.Float ? (decimal)offer["IntroductoryPrice"] : (decimal)offer["Price"]
            });
        }

        JObject Filters(bool teacherImages)
        {
            var filters = (JObject)_seed["Filters"].DeepClone();
            if (!teacherImages) foreach (var t in filters["Teachers"]) t["ImageUrl"] = null;
            return filters;
        }

        static bool Flag(JObject o, string name) => (bool?)o.GetValue(name, StringComparison.OrdinalIgnoreCase) ?? false;

        /// <summary>Filters (OR within a list of ids, AND across lists, ids mapped to the names in /api/Filters) and sorts the classes.</summary>
        IEnumerable<JObject> Query(Caller c, JObject f)
        {
            List<string> Names(string key) => (f.GetValue(key, StringComparison.OrdinalIgnoreCase) as JArray)?
                .Select(id => _filterNames.TryGetValue((string)id, out var n) ? n : (string)id).ToList() ?? new List<string>();
            IEnumerable<string> Categories(JObject x) => x["AdditionalCategories"].Select(n => (string)n).Append((string)x["PrimaryCategory"]);
            int? Bound(string key) => (int?)f.GetValue(key, StringComparison.OrdinalIgnoreCase);
            var result = _classes.AsEnumerable();
            foreach (var (key, match) in new (string, Func<JObject, List<string>, bool>)[]
            {
                ("Styles", (x, n) => Categories(x).Any(n.Contains)), ("Focuses", (x, n) => Categories(x).Any(n.Contains)),
                ("Teachers", (x, n) => n.Contains((string)x["Teacher"])), ("Levels", (x, n) => n.Contains((string)x["Level"])),
                ("Intensities", (x, n) => n.Contains((string)x["Intensity"]))
            })
            {
                var names = Names(key);
                if (names.Count > 0) result = result.Where(x => match(x, names));
            }
            if (Bound("MinimumLengthMins") is int min) result = result.Where(x => (int)x["LengthInMins"] >= min);
            if (Bound("MaximumLengthMins") is int max) result = result.Where(x => (int)x["LengthInMins"] <= max);
            var media = new List<string>();
            if (Flag(f, "IncludeVideo")) media.Add("VIDEO");
            if (Flag(f, "IncludeAudio")) media.Add("AUDIO");
            if (Flag(f, "IncludeAudioWithSlides")) media.Add("SLIDE");
            result = result.Where(x => media.Contains((string)x["MediaType"]));
            if (Flag(f, "FavoritesOnly")) result = result.Where(x => c.Owner.Favorites.Contains((int)x["ParentID"]));
            var words = ((string)f.GetValue("KeywordSearch", StringComparison.OrdinalIgnoreCase) ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
                result = result.Where(x =>
                {
                    var text = string.Join(" ", Categories(x).Concat(new[] { (string)x["Title"], (string)x["Teacher"], (string)x["Description"], (string)x["Level"], (string)x["Intensity"] }));
                    return words.All(w => text.Contains(w, StringComparison.OrdinalIgnoreCase));
                });
            return (string)f.GetValue("SortType", StringComparison.OrdinalIgnoreCase) == "NewtoOld"
                ? result.OrderByDescending(x => (DateTime)x["Created"]).ThenBy(x => (int)x["ID"])
                : result.OrderByDescending(x => (double)x["Rating"]).ThenByDescending(x => (DateTime)x["Created"]);
        }

        object Page(Caller c, List<JObject> all, int page, int per) => new
        {
            ClassListItems = all.Skip(page * per).Take(per).Select(x => View(c, x, false)),
            PageNum = page, NumPerPage = per, TotalPages = (all.Count + per - 1) / per, TotalClasses = all.Count
        };

        /// <summary>A class as the caller sees it: IsEnabled from the access mode (or a free class), IsFavorite and notes from the caller's favourites.</summary>
        JObject View(Caller c, JObject x, bool details)
        {
            var view = (JObject)x.DeepClone();
            foreach (var key in new[] { "Created", "IsFree", "Related" }) view.Remove(key);
            var mode = Access(c).Item1;
            view["IsEnabled"] = (bool?)x["IsFree"] == true || mode == "DeviceRegisteredTrial" || mode == "UserRegisteredTrial" || mode == "Subscribed";
            view["IsFavorite"] = c.Owner.Favorites.Contains((int)x["ParentID"]);
            if (!details) { view.Remove("Reviews"); return view; }
            view["MyNotes"] = c.Owner.Notes.TryGetValue((int)x["ParentID"], out var notes) ? notes : null;
            view["RelatedItems"] = new JArray(x["Related"].Select(id => _classes.FirstOrDefault(r => (int)r["ID"] == (int)id)).Where(r => r != null).Select(r => View(c, r, false)));
            return view;
        }

        JObject ByParent(string parentId) => _classes.FirstOrDefault(x => (string)x["ParentID"] == parentId) ?? throw new Fail(404, "Class not found");

        JObject Program(int id) => _programs.FirstOrDefault(p => (int)p["Id"] == id) ?? throw new Fail(404, "Program not found");

        JObject ProgramView(Caller c, JObject p)
        {
            var view = (JObject)p.DeepClone();
            view.Remove("Classes");
            var classes = p["Classes"].Select(id => _classes.FirstOrDefault(x => (int)x["ID"] == (int)id)).Where(x => x != null).ToList();
            view["ClassList"] = JObject.FromObject(Page(c, classes, 0, Math.Max(classes.Count, 1)));
            return view;
        }
    }
}
