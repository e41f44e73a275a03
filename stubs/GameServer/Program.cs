// Stand-in of the game server. Listens on 127.0.0.1 (port from the first argument, else from the
// ServerUrl of res/settings.json) and answers POST /<endpoint> with protobuf messages
// (proto/Flove.proto) and POST /ad-control with JSON. Accounts and archives live in memory.
// Usage: GameServer [port] [iosAV]   (iosAV = the client version under iOS review, default "99")
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Flove;
using Google.Protobuf;
using XsJiaSu;

var settings = Settings.Load();
int port = args.Length > 0 ? int.Parse(args[0]) : new Uri(settings["ServerUrl"]).Port;
var server = new GameServer(settings["LoginSalt1"], settings["LoginSalt2"], args.Length > 1 ? args[1] : "99");
var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"game server on http://127.0.0.1:{port}/ (settings {Settings.File})");
while (true) server.Handle(await listener.GetContextAsync());

/// <summary>res/settings.json at the repository root; written with the defaults when absent.</summary>
static class Settings
{
    public static string File;
    static readonly Dictionary<string, string> Defaults = new()
    {
        ["ServerUrl"] = "http://127.0.0.1:8620/", ["LoginSalt1"] = "k3Jq8vT2", ["LoginSalt2"] = "Wm7pX4cN",
    };

    public static Dictionary<string, string> Load()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "stubs", "GameServer"))) dir = dir.Parent;
        File = Path.Combine(dir?.FullName ?? Directory.GetCurrentDirectory(), "res", "settings.json");
        if (!System.IO.File.Exists(File))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(File));
            System.IO.File.WriteAllText(File, new JsonObject(Defaults.Select(kv =>
                KeyValuePair.Create(kv.Key, (JsonNode)kv.Value))).ToJsonString() + "\n");
        }
        var json = JsonNode.Parse(System.IO.File.ReadAllText(File)).AsObject();
        return Defaults.ToDictionary(kv => kv.Key, kv => (string)json[kv.Key] ?? kv.Value);
    }
}

class Account
{
    public long Uid, Ut, Version;
    public string Pwd, Name = "", IdNumber = "", Archive = "";
    public int RealName; // 0 not checked, 1 adult, 2 child
}

class GameServer(string salt1, string salt2, string iosAV)
{
    readonly Dictionary<long, Account> accounts = new();
    readonly Dictionary<string, long> wxAccounts = new();            // WeChat user -> UID
    readonly Dictionary<string, JsonObject> adControls = new();      // channel -> control id -> values
    readonly Dictionary<string, int> sookies = new();                // sookie uid -> visits

    static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    static string Md5(string s) => Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(s)));

    public void Handle(HttpListenerContext ctx)
    {
        string name = ctx.Request.Url!.AbsolutePath.Trim('/'), note;
        int status = 200;
        byte[] reply = [];
        try
        {
            using var ms = new MemoryStream();
            ctx.Request.InputStream.CopyTo(ms);
            byte[] body = ms.ToArray();
            if (ctx.Request.HttpMethod != "POST") (status, note) = (405, "POST only");
            else if (name == "ad-control") (reply, note) = AdControl(body);
            else
            {
                IMessage answer;
                (answer, note) = name switch
                {
                    "init" => Init(Flove.Init.Parser.ParseFrom(body)),
                    "visitor-reg" => VisitorReg(AuthLogin.Parser.ParseFrom(body)),
                    "login" => Login(UserAuth.Parser.ParseFrom(body)),
                    "cid-check" => CidCheck(IdCard.Parser.ParseFrom(body)),
                    "get-archive" => GetArchive(UserAuth.Parser.ParseFrom(body)),
                    "save-archive" => SaveArchive(Flove.SaveArchive.Parser.ParseFrom(body)),
                    "wx-login" => WxLogin(WXLogin.Parser.ParseFrom(body)),
                    _ => (null, "unknown endpoint"),
                };
                if (answer != null) reply = answer.ToByteArray();
                else status = note == "unknown endpoint" ? 404 : 400;
            }
        }
        catch (Exception e) when (e is InvalidProtocolBufferException or System.Text.Json.JsonException or InvalidOperationException)
        {
            (status, note) = (400, "bad request: " + e.Message);
        }
        try
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = name == "ad-control" ? "application/json" : "application/x-protobuf";
            ctx.Response.OutputStream.Write(reply);
            ctx.Response.Close();
        }
        catch (Exception e) when (e is HttpListenerException or IOException) { note += " (client gone)"; }
        Console.WriteLine($"{ctx.Request.HttpMethod} /{name} -> {status} {note}");
    }

    (IMessage, string) Init(Init req)
    {
        var r = new RInit { Code = req.Magic == req.Ut % 877 + 397 ? 1 : 0 };
        r.Values["iosAV"] = iosAV;
        r.Values["ut"] = Now.ToString();
        return (r, $"code {r.Code} iosAV {iosAV}");
    }

    // The password travels as base64(XXTEA(password, md5hex(salt2 + md5hex(salt1 + UT)))).
    string Sealed(Account a) => Convert.ToBase64String(XXTEA.Encrypt(Encoding.UTF8.GetBytes(a.Pwd),
        Encoding.UTF8.GetBytes(Md5(salt2 + Md5(salt1 + a.Ut)))));

    Account NewAccount()
    {
        var a = new Account { Uid = 10000001 + accounts.Count, Ut = Now,
            Pwd = RandomNumberGenerator.GetString("abcdefghijkmnpqrstuvwxyz23456789", 12) };
        return accounts[a.Uid] = a;
    }

    (IMessage, string) VisitorReg(AuthLogin req)
    {
        if (req.Magic != req.Ut % 877 + 397) return (null, "bad magic");
        var a = NewAccount();
        return (new RAuthLogin { UID = a.Uid, UT = a.Ut, PWD = Sealed(a) }, $"new guest {a.Uid}");
    }

    (IMessage, string) WxLogin(WXLogin req)
    {
        if (req.Code == "") return (null, "empty code");
        // WeChat resolves an authorization code to its user: the phone stand-in's codes are "<user>-<n>".
        string user = req.Code.Contains('-') ? req.Code[..req.Code.LastIndexOf('-')] : req.Code;
        bool known = wxAccounts.TryGetValue(user, out long uid);
        var a = known ? accounts[uid] : NewAccount();
        if (!known) { wxAccounts[user] = a.Uid; a.Name = "微信用户" + a.Uid % 10000; }
        return (new RWXLogin { UID = a.Uid, UT = a.Ut, PWD = Sealed(a), Name = a.Name },
            $"{(known ? "known" : "new")} WeChat account {a.Uid} {a.Name}");
    }

    // PWD = md5hex(salt1 + password + UT + UID).
    Account Check(UserAuth auth) => auth != null && accounts.TryGetValue(auth.UID, out var a)
        && string.Equals(auth.PWD, Md5(salt1 + a.Pwd + auth.UT + auth.UID), StringComparison.OrdinalIgnoreCase) ? a : null;

    (IMessage, string) Login(UserAuth req) =>
        Check(req) is { } a ? (new RCode { Code = 1 }, $"account {a.Uid}") : (new RCode { Code = -1 }, $"bad account {req.UID}");

    (IMessage, string) CidCheck(IdCard req)
    {
        var a = Check(req.Auth);
        if (a == null) return (new RCode { Code = -1 }, $"bad account {req.Auth?.UID}");
        int year = BirthYear(req.Id);
        if (year < 0 || req.Name.Trim() == "") return (new RCode { Code = 0 }, $"account {a.Uid}: rejected id '{req.Id}'");
        (a.IdNumber, a.RealName) = (req.Id, DateTime.Now.Year - year > 18 ? 1 : 2);
        return (new RCode { Code = 1 }, $"account {a.Uid}: {(a.RealName == 1 ? "adult" : "child")}, born {year}");
    }

    // GB 11643: 17 digits (6 area, 8 birth date, 3 order) and a check character.
    static int BirthYear(string id)
    {
        if (id.Length != 18 || !id[..17].All(char.IsAsciiDigit)) return -1;
        int sum = 0;
        for (int i = 0; i < 17; i++) sum += (id[i] - '0') * ((1 << (17 - i)) % 11);
        if ("10X98765432"[sum % 11] != char.ToUpperInvariant(id[17])) return -1;
        bool date = DateTime.TryParseExact(id.Substring(6, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var birth);
        return date && birth <= DateTime.Today && birth.Year >= 1900 ? birth.Year : -1;
    }

    (IMessage, string) GetArchive(UserAuth req)
    {
        var a = Check(req);
        if (a == null) return (new Archive { Code = -1 }, $"bad account {req.UID}");
        var r = new Archive { Code = a.Version > 0 ? 1 : 0, Version = a.Version, Archive_ = a.Archive };
        return (r, $"account {a.Uid}: version {a.Version}, {a.Archive.Length} chars");
    }

    // The archive is the JSON {"GameData": "<raw save text>"} that the client reads back.
    (IMessage, string) SaveArchive(SaveArchive req)
    {
        var a = Check(req.Auth);
        if (a == null) return (new RCode { Code = -1 }, $"bad account {req.Auth?.UID}");
        if (JsonNode.Parse(req.Archive) is not JsonObject o || o["GameData"]?.GetValueKind() != System.Text.Json.JsonValueKind.String)
            return (new RCode { Code = 0 }, $"account {a.Uid}: archive without GameData");
        (a.Archive, a.Version) = (req.Archive, a.Version + 1);
        return (new RCode { Code = 1 }, $"account {a.Uid}: version {a.Version}, {a.Archive.Length} chars");
    }

    // {"channelId", "controlIds": [...], "sookie": {"uid"}} -> {"data": {"sookie", "params": {id: values}}}.
    (byte[], string) AdControl(byte[] body)
    {
        var req = JsonNode.Parse(body).AsObject();
        string channel = (string)req["channelId"] ?? "", uid = (string)req["sookie"]?["uid"];
        if (uid == null || !sookies.ContainsKey(uid)) sookies[uid = "s" + (sookies.Count + 1)] = 0;
        sookies[uid]++;
        if (!adControls.TryGetValue(channel, out var table))
            adControls[channel] = table = new JsonObject
            {
                ["xqnxsr_tjjl"] = new JsonObject { ["a01"] = true, ["a02"] = true, ["a14"] = channel != "appstore" },
                ["xqnxsr_AD"] = new JsonObject { ["c02"] = 30, ["c03"] = 0, ["j07"] = 0.5, ["j08"] = 1, ["q01"] = 90,
                    ["q02"] = 0, ["k01"] = true, ["k03"] = 30 },
            };
        var pars = new JsonObject();
        foreach (var id in req["controlIds"]?.AsArray() ?? [])
            pars[(string)id] = table[(string)id]?.DeepClone() ?? new JsonObject();
        var reply = new JsonObject
        {
            ["code"] = 0,
            ["data"] = new JsonObject { ["sookie"] = new JsonObject { ["uid"] = uid }, ["params"] = pars },
        };
        return (Encoding.UTF8.GetBytes(reply.ToJsonString()), $"channel {channel}, sookie {uid} (visit {sookies[uid]})");
    }
}
