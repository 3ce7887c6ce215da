// Stand-in for the file-sharing service: the usermgmt.svc endpoints that the plugin calls, over
// HttpListener, with tenants and users kept in memory. It reads the XML bodies the client library
// writes and answers with the plugin's own reply classes, written as JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Xml.Linq;
using user;

namespace TallanorService
{
    public class TallanorServer
    {
        const long GB = 1024L * 1024 * 1024;
        readonly HttpListener listener = new HttpListener();
        readonly string adminUser, adminPassword;
        readonly HashSet<string> masterTokens = new HashSet<string>();
        readonly List<GladTeam> tenants = new List<GladTeam>();
        readonly List<SingleUser> users = new List<SingleUser>();
        readonly Dictionary<Guid, string> passwords = new Dictionary<Guid, string>();

        public TallanorServer(string prefix, string adminUser, string adminPassword)
        {
            listener.Prefixes.Add(prefix);
            this.adminUser = adminUser;
            this.adminPassword = adminPassword;
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    Handle(context);
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Handle(HttpListenerContext context)
        {
            Result reply;
            try
            {
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                Dictionary<string, string> args = body.Length == 0 ? new Dictionary<string, string>()
                    : XDocument.Parse(body).Root.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
                string method = context.Request.Url.AbsolutePath;
                method = method.Substring(method.IndexOf("usermgmt.svc/") + "usermgmt.svc/".Length);
                lock (users)
                {
                    reply = method == "jsonlogin" ? Login(args)
                        : !masterTokens.Contains(context.Request.Headers["x-glad-token"] ?? "") ? Fail<Result>("Sign in as the master admin first")
                        : Call(method, args);
                }
            }
            catch (Exception e)
            {
                reply = Fail<Result>(e.Message);
            }
            context.Response.ContentType = "application/json; charset=utf-8";
            new DataContractJsonSerializer(reply.GetType()).WriteObject(context.Response.OutputStream, reply);
            context.Response.Close();
        }

        static T Fail<T>(string reason) where T : Result, new()
        {
            return new T { Success = false, Reason = reason };
        }

        static Result Done()
        {
            return new Result(true);
        }

        Result Login(Dictionary<string, string> args)
        {
            string name = args["username"], password = args["password"];
            bool master = name == adminUser && password == adminPassword;
            SingleUser u = users.Find(x => x.Email == name);
            if (!master && (u == null || !u.IsActivated || passwords[u.UserGuid] != password))
                return Fail<LoginResult>("Wrong user name or password, or the user is disabled");
            LoginResult r = new LoginResult { Success = true, Cookie = Guid.NewGuid().ToString("N") };
            if (master)
                masterTokens.Add(r.Cookie);
            return r;
        }

        GladTeam Tenant(Dictionary<string, string> args, string key)
        {
            Guid id = Guid.Parse(args[key]);
            GladTeam t = tenants.Find(x => x.DomainId == id);
            if (t == null)
                throw new ArgumentException("Unknown tenant " + id);
            return t;
        }

        SingleUser User(Dictionary<string, string> args)
        {
            Guid id = Guid.Parse(args["UserId"]);
            SingleUser u = users.Find(x => x.UserGuid == id);
            if (u == null)
                throw new ArgumentException("Unknown user " + id);
            return u;
        }

        SingleUser NewUser(Guid domain, string first, string last, string email, string password, long quotaGB)
        {
            if (string.IsNullOrEmpty(password))
                throw new ArgumentException("The password is empty");
            if (users.Exists(x => string.Equals(x.Email, email, StringComparison.OrdinalIgnoreCase)))
                throw new ArgumentException("The email " + email + " is already used");
            SingleUser u = new SingleUser { UserGuid = Guid.NewGuid(), DomainId = domain, FirstName = first, LastName = last,
                Email = email, IsActivated = true, Quota = quotaGB * GB, Created = DateTime.UtcNow, LastVisit = DateTime.UtcNow };
            users.Add(u);
            passwords[u.UserGuid] = password;
            return u;
        }

        Result Call(string method, Dictionary<string, string> args)
        {
            if (method.StartsWith("jsonenumuser/"))
            {
                args["TenantId"] = method.Substring("jsonenumuser/".Length);
                GladTeam t = Tenant(args, "TenantId");
                return new EnumUserResult { Success = true, UserList = users.FindAll(x => x.DomainId == t.DomainId) };
            }
            switch (method)
            {
                case "jsonenumtenants":
                    return new EnumTenantsResult { Success = true, Tenants = tenants };
                case "gettenant":
                    return new EnumTenantsResult { Success = true, Tenants = new List<GladTeam> { Tenant(args, "TenantId") } };
                case "jsoncreatetenant":
                {
                    Guid domain = Guid.NewGuid();
                    SingleUser admin = NewUser(domain, args["FirstName"], args["LastName"], args["AdminEmail"], args["AdminPassword"], long.Parse(args["StoragePlan"]));
                    admin.IsAdmin = true;
                    tenants.Add(new GladTeam { DomainId = domain, AdminId = admin.UserGuid, FirstName = admin.FirstName, LastName = admin.LastName,
                        Email = admin.Email, IsActivated = true, Quota = admin.Quota, QuotaUsed = 0, UserPlan = int.Parse(args["UserPlan"]).ToString(),
                        Orgnization = args["OrgName"] });
                    return new GuidResult { Success = true, Guid = domain };
                }
                case "jsonenabletenant":
                case "jsondisabletenant":
                    Tenant(args, "TenantId").IsActivated = method == "jsonenabletenant";
                    return Done();
                case "settenantuserplan":
                    Tenant(args, "TenantId").UserPlan = int.Parse(args["NewUserPlan"]).ToString();
                    return Done();
                case "settenantstorageplangb":
                    Tenant(args, "TenantId").Quota = long.Parse(args["GBCount"]) * GB;
                    return Done();
                case "jsondeletetenant":
                {
                    GladTeam t = Tenant(args, "TenantId");
                    tenants.Remove(t);
                    users.RemoveAll(x => x.DomainId == t.DomainId);
                    return Done();
                }
                case "jsoncreateuser":
                {
                    GladTeam t = Tenant(args, "DomainId");
                    SingleUser u = NewUser(t.DomainId, args["FirstName"], args["LastName"], args["Email"], args["Password"], long.Parse(args["QuotaGB"]));
                    return new GuidResult { Success = true, Guid = u.UserGuid };
                }
                case "jsonenableuser":
                case "jsondisableuser":
                    User(args).IsActivated = method == "jsonenableuser";
                    return Done();
                case "setuserstorageplangb":
                    User(args).Quota = long.Parse(args["GBCount"]) * GB;
                    return Done();
                case "jsonresetsetpwd":
                {
                    SingleUser u = users.Find(x => x.Email == args["UserName"]);
                    if (u == null)
                        return Fail<Result>("Unknown user " + args["UserName"]);
                    if (string.IsNullOrEmpty(args["Password"]))
                        return Fail<Result>("The password is empty");
                    passwords[u.UserGuid] = args["Password"];
                    return Done();
                }
                case "jsondeleteuser":
                    users.Remove(User(args));
                    return Done();
                default:
                    return Fail<Result>("Unknown method " + method);
            }
        }

        static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: TallanorService.exe PREFIX ADMIN_USER ADMIN_PASSWORD");
                return 2;
            }
            TallanorServer server = new TallanorServer(args[0], args[1], args[2]);
            server.Start();
            Console.WriteLine("Listening on " + args[0] + "usermgmt.svc/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
