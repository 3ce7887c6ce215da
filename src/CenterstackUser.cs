/*
 * Defines data-contract types for tenant records and operation outcomes, and fills them from
 * already-parsed JSON dictionaries or from XML. GladTeam is one tenant record whose field defaults
 * stand until a setter or FromJson replaces them. Result carries a success flag, a reason and two
 * context strings, and EnumTenantsResult adds a list of tenants. Parsing runs from
 * Result.FromJson, which unwraps a single-key wrapper object, into the derived override, which
 * unwraps the same dictionary again and builds one GladTeam per list element. Scalar keys are
 * optional, and a value of the wrong type is skipped silently rather than reported.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Web;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using System.Xml;

namespace user
{
    /// <summary>
    /// The data contract serializers write the members marked DataMember in their Order values.
    /// AccountBi, IsBiz, IsPersonal, IsCloudStorage and ForceScan have no DataMember, so they never
    /// appear in serialized output and are set only from code.
    /// </summary>
    [DataContract(Namespace = "")]
    public class GladTeam
    {
        /// <summary>
        /// These stay Guid.Empty when FromJson finds no matching key or cannot parse its string.
        /// The two flags below default to false in the same way.
        /// </summary>
        Guid m_DomainId;
        Guid m_AdminId;
        bool _isactivated;
        bool _isdeleted;

        [DataMember(Order = 0)]
        public Guid DomainId
        {
            get
            {
                return m_DomainId;
            }
            set
            {
                m_DomainId = value;
            }
        }
        [DataMember(Order = 1)]
        public Guid AdminId
        {
            get
            {
                return m_AdminId;
            }
            set
            {
                m_AdminId = value;
            }
        }
        /// <summary>
        /// FromJson does not read a ResellerId key, so this keeps its initializer value of ""
        /// unless the setter is called. The same holds for PaypalProfileId, Edition, ResellerName
        /// and PromoCode.
        /// </summary>
        [DataMember(Order = 2)]
        public string ResellerId
        {
            get
            {
                return m_ResellerId;
            }
            set
            {
                m_ResellerId = value;
            }
        }

        [DataMember(Order = 3)]
        public string FirstName
        {
            get
            {
                return _firstname;
            }
            set { _firstname = value; }
        }
        [DataMember(Order = 4)]
        public string LastName
        {
            get
            {
                return _lastname;
            }
            set { _lastname = value; }
        }
        [DataMember(Order = 5)]
        public string Email
        {
            get
            {
                return _email;
            }
            set { _email = value; }
        }
        [DataMember(Order = 6)]
        public Boolean IsActivated
        {
            get
            {
                return _isactivated;
            }
            set { _isactivated = value; }
        }
        [DataMember(Order = 7)]
        public Boolean IsDeleted
        {
            get
            {
                return _isdeleted;
            }
            set { _isdeleted = value; }
        }
        /// <summary>
        /// Quota and QuotaUsed start at the nonzero initializers further down (1073741824, which is
        /// 2^30, and 286000000), not at zero. A freshly built GladTeam therefore already reports a
        /// quota before any data is loaded.
        /// </summary>
        [DataMember(Order = 8)]
        public long Quota
        {
            get
            {
                return _quota;
            }
            set { _quota = value; }
        }
        [DataMember(Order = 9)]
        public long QuotaUsed
        {
            get
            {
                return _used;
            }
            set { _used = value; }
        }
        [DataMember(Order = 10)]
        public string UserPlan
        {
            get
            {
                return _userplan;
            }
            set { _userplan = value; }
        }
        [DataMember(Order = 10)]
        public string UserPlanUsed
        {
            get
            {
                return _userplanused;
            }
            set { _userplanused = value; }
        }
        [DataMember(Order = 11)]
        public string PaypalProfileId
        {
            get
            {
                return m_PaypalProfileId;
            }
            set
            {
                m_PaypalProfileId = value;
            }
        }
        [DataMember(Order = 12)]
        public string StorageProviderId
        {
            get
            {
                return m_StorageProviderId;
            }
            set
            {
                m_StorageProviderId = value;
            }
        }
        [DataMember(Order = 13)]
        public string Edition
        {
            get
            {
                return m_Edition;
            }
            set
            {
                m_Edition = value;
            }
        }
        [DataMember(Order = 14)]
        public string Expire
        {
            get
            {
                return m_Expire;
            }
            set
            {
                m_Expire = value;
            }
        }
        [DataMember(Order = 15)]
        public string ResellerName
        {
            get
            {
                return m_ResellerName;
            }
            set
            {
                m_ResellerName = value;
            }
        }
        [DataMember(Order = 16)]
        public string PromoCode
        {
            get
            {
                return m_PromoCode;
            }
            set
            {
                m_PromoCode = value;
            }
        }
        [DataMember(Order = 17)]
        public string LastCheck
        {
            get
            {
                return m_LastCheck;
            }
            set
            {
                m_LastCheck = value;
            }
        }
        [DataMember(Order = 18)]
        public string TeamStatus
        {
            get
            {
                return m_TeamStatus;
            }
            set
            {
                m_TeamStatus = value;
            }
        }
        [DataMember(Order = 19)]
        public string LastQuotaScan
        {
            get
            {
                return m_LastQuotaScan;
            }
            set
            {
                m_LastQuotaScan = value;
            }
        }
        /// <summary>
        /// This has no DataMember, so serialization skips it, and FromJson never sets it.
        /// </summary>
        public string AccountBi
        {
            get
            {
                return m_AccountBi;
            }
            set
            {
                m_AccountBi = value;
            }
        }
        /// <summary>
        /// The property name is spelled Orgnization. Its backing field is m_Org, and FromJson does
        /// not read it.
        /// </summary>
        [DataMember(Order = 20)]
        public string Orgnization
        {
            get
            {
                return m_Org;
            }
            set
            {
                m_Org = value;
            }
        }
        /// <summary>
        /// This and the next three flags are plain runtime settings: they are neither serialized
        /// nor read from JSON.
        /// </summary>
        public bool IsBiz
        {
            get
            {
                return m_IsBiz;
            }
            set
            {
                m_IsBiz = value;
            }
        }
        public bool IsPersonal
        {
            get
            {
                return m_IsPersonal;
            }
            set
            {
                m_IsPersonal = value;
            }
        }
        public bool IsCloudStorage
        {
            get
            {
                return m_IsCloudStorage;
            }
            set
            {
                m_IsCloudStorage = value;
            }
        }

        public bool ForceScan
        {
            get
            {
                return m_ForceScan;
            }
            set
            {
                m_ForceScan = value;
            }
        }

        /// <summary>
        /// Copies known keys from a dictionary that has already been parsed. Each key is looked up
        /// separately, and a missing key leaves its property untouched. A cast or parse that throws
        /// is caught and ignored, so the property keeps its previous value. For example, {"Email":
        /// 5} leaves Email null, because casting a boxed int to string throws.
        /// </summary>
        public virtual void FromJson(Dictionary<string, object> JsonObj)
        {
            string k = "DomainId";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    // new Guid(string) throws for null or malformed text. The catch then leaves
                    // DomainId at its earlier value, which is Guid.Empty on a new object.
                    this.DomainId = new Guid((string)JsonObj[k]);
                }
                catch (Exception exp)
                {
                }
            }
            k = "AdminId";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    this.AdminId = new Guid((string)JsonObj[k]);
                }
                catch (Exception exp)
                {
                }
            }
            k = "FirstName";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    this.FirstName = (string)JsonObj[k];
                }
                catch (Exception exp)
                {
                }
            }
            k = "LastName";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    this.LastName = (string)JsonObj[k];
                }
                catch (Exception exp)
                {
                }
            }
            k = "Email";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    this.Email = (string)JsonObj[k];
                }
                catch (Exception exp)
                {
                }
            }
            k = "IsActivated";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    // This is an unboxing cast, so it succeeds only when the stored object is a
                    // boxed bool. A string such as "true" throws, and the flag stays unchanged.
                    this.IsActivated = (Boolean)JsonObj[k];
                }
                catch (Exception exp)
                {
                }
            }
            k = "IsDeleted";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    this.IsDeleted = (Boolean)JsonObj[k];
                }
                catch (Exception exp)
                {
                }
            }
            k = "Quota";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    // Unboxing requires a boxed long exactly. If the parser stored the number as
                    // an int, double or decimal, the cast throws, the exception is swallowed, and
                    // Quota keeps its default of 1073741824. QuotaUsed below follows the same
                    // rule.
                    this.Quota = (long)JsonObj[k];
                }
                catch (Exception exp)
                {
                }
            }
            k = "QuotaUsed";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    this.QuotaUsed = (long)JsonObj[k];
                }
                catch (Exception exp)
                {
                }
            }

            // UserPlan and UserPlanUsed are strings whose defaults are "0". A numeric JSON value
            // fails the string cast, so the default "0" remains.
            k = "UserPlan";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    this.UserPlan = (string)JsonObj[k];
                }
                catch (Exception exp)
                {
                }
            }
            k = "UserPlanUsed";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    this.UserPlanUsed = (string)JsonObj[k];
                }
                catch (Exception exp)
                {
                }
            }
            // A JSON null casts to a null string without throwing. StorageProviderId can therefore
            // lose its default "Default" and become null.
            k = "StorageProviderId";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    this.StorageProviderId = (string)JsonObj[k];
                }
                catch (Exception exp)
                {
                }
            }
            k = "Expire";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    this.Expire = (string)JsonObj[k];
                }
                catch (Exception exp)
                {
                }
            }

            k = "LastCheck";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    this.LastCheck = (string)JsonObj[k];
                }
                catch (Exception exp)
                {
                }
            }
            k = "TeamStatus";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    this.TeamStatus = (string)JsonObj[k];
                }
                catch (Exception exp)
                {
                }
            }
            k = "LastQuotaScan";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    this.LastQuotaScan = (string)JsonObj[k];
                }
                catch (Exception exp)
                {
                }
            }
        }
        /// <summary>
        /// String fields default to "" rather than null, except the three name and email fields.
        /// Code that reads them can concatenate without a null check, except on those three.
        /// </summary>
        string m_ResellerId = "";
        string _firstname = null;
        string _lastname = null;
        string _email = null;
        long _quota = 1073741824;
        long _used = 286000000;
        string _userplan = "0";
        string _userplanused = "0";
        string m_PaypalProfileId = "";
        string m_StorageProviderId = "Default";
        string m_Edition = "";
        string m_Expire = "";
        string m_ResellerName = "";
        string m_PromoCode = "";
        string m_LastCheck = "";
        string m_TeamStatus = "";
        string m_LastQuotaScan = "";
        string m_AccountBi = "";
        string m_Org = "";

        bool m_IsBiz = false;
        bool m_IsPersonal = false;
        /// <summary>
        /// IsCloudStorage is the only flag that starts true.
        /// </summary>
        bool m_IsCloudStorage = true;
        bool m_ForceScan = false;
    }

    /// <summary>
    /// Holds the outcome of an operation as a success flag, a reason and two context strings.
    /// Reason and the context strings start as "".
    /// </summary>
    [DataContract(Namespace = "")]
    public class Result
    {

        [DataMember(Order = 0)]
        public bool Success
        {
            get
            {
                return success;
            }
            set
            {
                success = value;
            }
        }
        [DataMember(Order = 1)]

        public string Reason
        {
            get
            {
                return reason;
            }
            set
            {
                reason = value;
            }
        }
        [DataMember(Order = 2)]
        public string Context
        {
            get
            {
                return context;
            }
            set
            {
                context = value;
            }
        }
        /// <summary>
        /// Context1 has the same Order as Context. FromJson, FromXML, Reset and the copy
        /// constructor never touch it, so it keeps whatever its setter last stored, or "".
        /// </summary>
        [DataMember(Order = 2)]
        public string Context1
        {
            get
            {
                return context1;
            }
            set
            {
                context1 = value;
            }
        }
        bool success = false;
        string reason = "";
        string context = "";
        string context1 = "";


        /// <summary>
        /// Both constructors begin from Reset, so Success starts false unless the flag argument
        /// overrides it.
        /// </summary>
        public Result()
        {
            Reset();
        }
        public Result(bool _Success)
        {
            Reset();
            this.Success = _Success;

        }
        /// <summary>
        /// Copies Success, Reason and Context from rin. Because it reads through rin's properties,
        /// a null rin throws NullReferenceException.
        /// </summary>
        public Result(Result rin)
        {
            this.success = rin.Success;
            this.reason = rin.Reason;
            this.context = rin.Context;
        }
        public void Reset()
        {
            this.success = false;
            this.reason = "";
            this.context = "";
        }

        /// <summary>
        /// Replaces Reason with Prompt and appends the other result's reason when there is one. For
        /// example, Prompt "Save failed" with another reason "timeout" gives "Save failed :
        /// timeout". A null Prompt changes nothing, and a null or empty other reason leaves just
        /// Prompt.
        /// </summary>
        public void CopyReason(Result AnotherResult, string Prompt)
        {
            if (Prompt == null)
                return;
            this.reason = Prompt;

            if (AnotherResult == null)
                return;
            if (String.IsNullOrEmpty(AnotherResult.reason))
                return;

            this.reason += " : ";
            this.reason += AnotherResult.reason;
        }
        public virtual void FromJson(Dictionary<string, object> JsonObj)
        {
            // A dictionary with exactly one key is treated as a wrapper object when that single
            // value is itself an object, and parsing continues inside it.
            JsonObj = Unwrap(JsonObj);

            // Each key is optional. A missing key, or a value of the wrong type, leaves the
            // current value in place, as in GladTeam.FromJson.
            string k = "Success";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    // This is an unboxing cast, so only a boxed bool is accepted. Anything else
                    // throws into the empty catch.
                    this.Success = (bool)JsonObj[k];
                }
                catch (Exception exp)
                {
                }
            }
            k = "Reason";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    this.Reason = (string)JsonObj[k];
                }
                catch (Exception exp)
                {
                }
            }
            k = "Context";
            if (JsonObj.ContainsKey(k))
            {
                try
                {
                    this.Context = (string)JsonObj[k];
                }
                catch (Exception exp)
                {
                }
            }
        }
        /// <summary>
        /// The dictionary that FromJson reads its keys from, so that derived classes read theirs
        /// from the same one: the value of a single wrapper key, or the dictionary itself.
        /// </summary>
        protected static Dictionary<string, object> Unwrap(Dictionary<string, object> JsonObj)
        {
            // For example, {"d": {"Success": true}} yields the inner dictionary, while {"Success":
            // true} is kept as it is because its value is not a dictionary. A wrapper whose single
            // value is not a dictionary is also left unchanged.
            if (JsonObj.Count == 1)
            {
                foreach (object inner in JsonObj.Values)
                    return inner as Dictionary<string, object> ?? JsonObj;
            }
            return JsonObj;
        }
        /// <summary>
        /// Reads the same three fields from XML. A missing element or a value that cannot be parsed
        /// leaves the current value in place.
        /// </summary>
        public virtual void FromXML(XmlNode node)
        {
            // An XPath expression beginning with // searches the whole owning document from its
            // root, not just below node. The first Success element anywhere in the document
            // therefore wins.
            string s = "//Success";
            if (node.SelectNodes(s).Count > 0)
            {
                try
                {
                    // Boolean.Parse accepts "True" or "false" in any case, with surrounding
                    // whitespace. Text such as "1" throws and is ignored.
                    this.Success = Boolean.Parse(node.SelectNodes(s).Item(0).InnerText);
                }
                catch (Exception exp)
                {
                }
            }
            s = "//Reason";
            if (node.SelectNodes(s).Count > 0)
            {
                try
                {
                    this.Reason = node.SelectNodes(s).Item(0).InnerText;
                }
                catch (Exception exp)
                {
                }
            }
            s = "//Context";
            if (node.SelectNodes(s).Count > 0)
            {
                try
                {
                    this.Context = node.SelectNodes(s).Item(0).InnerText;
                }
                catch (Exception exp)
                {
                }
            }
        }
    }

    /// <summary>
    /// A Result that also carries a list of tenants. Tenants stays null until FromJson finds a
    /// Tenants key.
    /// </summary>
    [DataContract(Namespace = "")]
    public class EnumTenantsResult: Result
    {
        [DataMember(Order = 0)]
        public List<GladTeam> Tenants
        {
            get
            {
                return m_Tenants;
            }
            set
            {
                m_Tenants = value;
            }
        }

      
        List<GladTeam> m_Tenants = null;

        public override void FromJson(Dictionary<string, object> JsonObj)
        {
            // The base call unwraps a copy of the reference without returning it, so the wrapper
            // must be stripped again here. Otherwise the Tenants lookup would look in the outer
            // dictionary.
            base.FromJson(JsonObj);
            JsonObj = Unwrap(JsonObj);

            string k = "Tenants";
            if (JsonObj.ContainsKey(k))
            {
                // Unlike the scalar keys, these casts sit outside any try. A Tenants value that is
                // not a List<Object>, or an element that is not a dictionary, throws out of
                // FromJson. Any tenants already added remain in the new list.
                List<Object> lst = (List<Object>)JsonObj[k];
                this.Tenants = new List<GladTeam>();

                foreach (object o in lst)
                {
                    GladTeam tenant = new GladTeam();
                    // Each tenant is parsed with its own defaults. An empty element dictionary
                    // yields a GladTeam with Guid.Empty ids and the default quota values.
                    tenant.FromJson((Dictionary<string, object>)o);
                    this.Tenants.Add(tenant);
                }
            }
        }
    }
}
