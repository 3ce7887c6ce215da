/*
 * Builds and sends XML-over-HTTP requests to a REST service whose base URL, set through
 * WcfEndPoint, is split into user, app and quota endpoint addresses. A caller sets any of the
 * header properties and then calls one of the HTTP methods. Each of these methods calls
 * AddHeaders, which copies every set property into a request header. Header values stay on the
 * instance and apply to every later request until they are set back to null. HttpGet and HttpPost
 * pass the response to GetObjectFromResponse, which finds a named element and deserializes it with
 * DataContractSerializer; HttpPostString returns the raw text, and HttpAsyncPost starts the
 * request and leaves the response to RespCallback.
 */
using System;
using System.Net;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Runtime.Serialization;
using System.Web;
using System.Diagnostics;


namespace GCEAutomation
{
    /// <summary>
    /// Holds per-instance request state: the endpoint addresses and the header values that
    /// AddHeaders sends with each request. Two requests on the same instance therefore share one
    /// header set.
    /// </summary>
    public class WcfClientLibBase 
    {

        #region private vars

        private string _user_endpoint = null;
        private string app_endpoint = null;

        #endregion

        #region properties

        /// <summary>
        /// Normally filled by the WcfEndPoint setter, but it can also be assigned directly; a later
        /// WcfEndPoint assignment overwrites it.
        /// </summary>
        public string UserEndPoint
        {
            get
            {
                return _user_endpoint;
            }
            set
            {
                _user_endpoint = value;
            }
        }

        public string AppEndpoint
        {
            get
            {
                return app_endpoint;
            }
            set
            {
                app_endpoint = value;
            }
        }

        public string QuotaEndPoint { get; set; }

        /// <summary>
        /// This default base path is stored but not copied into the three endpoint properties,
        /// which stay null until WcfEndPoint is assigned.
        /// </summary>
        private string _serv_app_path = "http://localhost:8080/rest/";
        public string WcfEndPoint
        {
            set
            {
                _serv_app_path = value;
                // Assigning null clears the stored base path but leaves the three endpoint
                // properties at their previous values.
                if (_serv_app_path != null)
                {
                    if (_serv_app_path.EndsWith("/"))
                    {
                        UserEndPoint = _serv_app_path + "usermgmt.svc/";
                        AppEndpoint = _serv_app_path + "appmgmt.svc/";
                        QuotaEndPoint = _serv_app_path + "quota.svc/";
                    }
                    else
                    {
                        UserEndPoint = _serv_app_path + "/usermgmt.svc/";
                        AppEndpoint = _serv_app_path + "/appmgmt.svc/";
                        QuotaEndPoint = _serv_app_path + "/quota.svc/";
                    }
                }
            }
        }


        #region Glad Headers

        /// <summary>
        /// Each header backing field starts null, and AddHeaders omits a header whose property is
        /// null. Setting a property back to null is how a header is dropped from later requests.
        /// </summary>
        private string _x_glad_copyonly = null;
        public string x_glad_copyonly
        {
            get
            {
                return _x_glad_copyonly;
            }
            set
            {
                _x_glad_copyonly = value;
            }
        }

        private string _x_glad_newname = null;
        public string x_glad_newname
        {
            get
            {
                return _x_glad_newname;
            }
            set
            {
                _x_glad_newname = value;
            }
        }

        private string _x_glad_altpath = null;
        public string x_glad_altpath
        {
            get
            {
                return _x_glad_altpath;
            }
            // The value is URL-encoded on assignment, so the getter returns encoded text: "a b/c"
            // is stored as "a+b%2fc". Assigning text that is already encoded encodes its percent
            // signs again, so "%20" becomes "%2520".
            set
            {
                if (value == null)
                {
                    _x_glad_altpath = value;
                }
                else
                {
                    _x_glad_altpath = System.Web.HttpUtility.UrlEncode(value);
                }
                
            }
        }

        private string _x_glad_vendor = null;
        public string x_glad_vendor
        {
            get
            {
                return _x_glad_vendor;
            }
            set
            {
                _x_glad_vendor = value;
            }
        }

        private string _x_glad_pvendor = null;
        public string x_glad_pvendor
        {
            get
            {
                return _x_glad_pvendor;
            }
            set
            {
                _x_glad_pvendor = value;
            }
        }

        private string _x_glad_origin = null;
        public string x_glad_origin
        {
            get
            {
                return _x_glad_origin;
            }
            set
            {
                _x_glad_origin = value;
            }
        }

        private string _token = null;
        public string x_glad_token
        {
            get
            {
                return _token;
            }
            set
            {
                _token = value;
            }
        }

        private string _sys_token = null;
        /// <summary>
        /// AddHeaders sends this under the header name x-glad-systok, not x-glad-sys-token.
        /// </summary>
        public string x_glad_sys_token
        {
            get
            {
                return _sys_token;
            }
            set
            {
                _sys_token = value;
            }
        }

        private string _vercount = null;
        public string x_glad_vercount
        {
            get
            {
                return _vercount;
            }
            set
            {
                _vercount = value;
            }
        }

        private string _hostid = null;
        public string x_glad_hostid
        {
            get
            {
                return _hostid;
            }
            set
            {
                _hostid = value;
            }
        }

        private string _x_glad_requestip = null;
        public string x_glad_requestip
        {
            get
            {
                return _x_glad_requestip;
            }
            set
            {
                _x_glad_requestip = value;
            }
        }

        private string _x_glad_uploadcap = null;
        public string x_glad_uploadcap
        {
            get
            {
                return _x_glad_uploadcap;
            }
            set
            {
                _x_glad_uploadcap = value;
            }
        }

        private string _x_glad_uploadpara = null;
        public string x_glad_uploadpara
        {
            get
            {
                return _x_glad_uploadpara;
            }
            set
            {
                _x_glad_uploadpara = value;
            }
        }

        private string _x_glad_uploadversion = null;
        public string x_glad_uploadversion
        {
            get
            {
                return _x_glad_uploadversion;
            }
            set
            {
                _x_glad_uploadversion = value;
            }
        }

        private string _x_glad_original_size = null;
        public string x_glad_original_size
        {
            get
            {
                return _x_glad_original_size;
            }
            set
            {
                _x_glad_original_size = value;
            }
        }

        private string _x_glad_sid = null;

        public string x_glad_sid
        {
            get
            {
                return _x_glad_sid;
            }
            set
            {
                _x_glad_sid = value;
            }
        }

        private string _x_glad_ltoken = null;
        public string x_glad_ltoken
        {
            get
            {
                return _x_glad_ltoken;
            }
            set
            {
                _x_glad_ltoken = value;
            }
        }

        private string _x_glad_domainid = null;
        public string x_glad_domainid
        {
            get
            {
                return _x_glad_domainid;
            }
            set
            {
                _x_glad_domainid = value;
            }
        }

        private string _storageconfig = null;

        /// <summary>
        /// StripCR removes line breaks on assignment, because HTTP header values cannot carry CR or
        /// LF. AddHeaders also URL-encodes the Name element text before sending.
        /// </summary>
        public string x_glad_storeconfig
        {
            get
            {
                return _storageconfig;
            }
            set
            {
                _storageconfig = StripCR(value);
            }
        }
        public string x_glad_etag { get; set; }
        public string x_glad_size { get; set; }

        /// <summary>
        /// Sent under the header name x-branding-id, which has no glad segment.
        /// </summary>
        public string x_glad_brandingid { get; set; }
        public string x_glad_date { get; set; }

        /// <summary>
        /// Returns null unchanged. Otherwise it removes every CR and LF without putting anything in
        /// their place, so "a\r\nb" becomes "ab", not "a b".
        /// </summary>
        private static string StripCR(string s)
        {
            if (s == null) return s;
            s = s.Replace("\r", "");
            s = s.Replace("\n", "");
            return s;
        }

        private string _homeconfig = null;

        /// <summary>
        /// Cleaned of line breaks on assignment, like x_glad_storeconfig, but sent without the Name
        /// encoding.
        /// </summary>
        public string x_glad_homeconfig
        {
            get
            {
                return _homeconfig;
            }
            set
            {
                _homeconfig = StripCR(value);
            }
        }

        private string _showdeleted = null;
        public string x_glad_showdeleted
        {
            get
            {
                return _showdeleted;
            }
            set
            {
                _showdeleted = value;
            }
        }

        private string _filelastmodified = null;
        public string x_glad_lastmodified
        {
            get
            {
                return _filelastmodified;
            }
            set
            {
                _filelastmodified = value;
            }
        }


        /// <summary>
        /// Sent as the custom x-glad-useragent header; the request's standard User-Agent header is
        /// left untouched.
        /// </summary>
        private string _useragent = null;
        public string x_glad_useragent
        {
            get
            {
                return _useragent;
            }
            set
            {
                _useragent = value;
            }
        }

        private string _contenttype = null;
        /// <summary>
        /// Sent as the x-glad-contenttype header, separate from the request's own Content-Type,
        /// which the HTTP methods always set to application/xml.
        /// </summary>
        public string IncomingContentType
        {
            get
            {
                return _contenttype;
            }
            set
            {
                _contenttype = value;
            }
        }



        #endregion

        private string _sharetoken = null;
        public string y_glad_sharetoken
        {
            get
            {
                return _sharetoken;
            }
            set
            {
                _sharetoken = value;
            }
        }

        private string _sharename = null;
        public string y_glad_sharename
        {
            get
            {
                return _sharename;
            }
            // Null and empty values are stored as given, and any other value is URL-encoded, so
            // the getter returns the encoded form. An empty string still produces an empty
            // y-glad-sharename header, because AddHeaders checks this property only for null.
            set
            {
                if (String.IsNullOrEmpty(value))
                    _sharename = value;
                else
                    _sharename = HttpUtility.UrlEncode(value);
            }
        }

        private string _shareemail = null;
        public string y_glad_email
        {
            get
            {
                return _shareemail;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    _shareemail = value;
                else
                    _shareemail = HttpUtility.UrlEncode(value);
            }
        }

        private string _dirfilter;
        public string x_glad_dirfilter
        {
            get
            {
                return _dirfilter;
            }
            set
            {
                _dirfilter = value;
            }
        }

        #endregion

        #region virtuals
        /// <summary>
        /// Copies each set property into its header on the request. The checks from x_glad_token
        /// through x_glad_lastmodified, including the share headers, test only for null, so an
        /// empty string yields an empty header. The checks from x_glad_uploadcap onward skip empty
        /// values. Headers must be in place before GetRequestStream, after which the request no
        /// longer accepts header changes. That is why each HTTP method calls this before writing
        /// the body. Derived classes can override it to add or change headers.
        /// </summary>
        protected virtual void AddHeaders(WebRequest webRequest)
        {
            if (x_glad_token != null)
            {
                webRequest.Headers["x-glad-token"] = x_glad_token;
            }
            if (x_glad_storeconfig != null)
            {
                string storeConfig = x_glad_storeconfig;
                // Only the text between the first <Name> and the first </Name> is URL-encoded, and
                // 6 is the length of "<Name>". For "<S><Name>my box</Name></S>", prefix is
                // "<S><Name>", value is "my box", and the header sent is
                // "<S><Name>my+box</Name></S>". The property keeps the unencoded text, so each
                // call encodes from the original.
                int startIndex = storeConfig.IndexOf("<Name>");
                if (startIndex != -1)
                {
                    string prefix = storeConfig.Substring(0, startIndex + 6);
                   
                    int endIndex = storeConfig.IndexOf("</Name>");
                    // Without a closing tag, the value is sent as stored, unencoded.
                    if (endIndex != -1)
                    {
                        string suffix = storeConfig.Substring(endIndex);
                        string value = storeConfig.Substring(startIndex + 6, endIndex - startIndex - 6);
                        storeConfig = prefix+ HttpUtility.UrlEncode(value) + suffix;
                    }

                }
                webRequest.Headers["x-glad-storeconfig"] = storeConfig;
         
            }
            if (x_glad_homeconfig != null)
            {
                webRequest.Headers["x-glad-homeconfig"] = x_glad_homeconfig;
            }
            if (x_glad_sys_token != null)
            {
                webRequest.Headers["x-glad-systok"] = x_glad_sys_token;
            }
            if (x_glad_vendor != null)
            {
                webRequest.Headers["x-glad-vendor"] = x_glad_vendor;
            }
            if (x_glad_pvendor != null)
            {
                webRequest.Headers["x-glad-pvendor"] = x_glad_pvendor;
            }
            if (x_glad_vercount != null)
            {
                webRequest.Headers["x-glad-vercount"] = x_glad_vercount;
            }
            if (x_glad_altpath != null)
            {
                webRequest.Headers["x-glad-altpath"] = x_glad_altpath;
            }
            if (y_glad_sharename != null)
            {
                webRequest.Headers["y-glad-sharename"] = y_glad_sharename;
            }
            if (y_glad_email != null)
            {
                webRequest.Headers["y-glad-email"] = y_glad_email;
            }
            if (y_glad_sharetoken != null)
            {
                webRequest.Headers["y-glad-sharetoken"] = y_glad_sharetoken;
            }
            if (x_glad_useragent != null)
            {
                webRequest.Headers["x-glad-useragent"] = x_glad_useragent;
            }
            if (x_glad_showdeleted != null)
            {
                webRequest.Headers["x-glad-showdeleted"] = x_glad_showdeleted;
            }
            if (x_glad_dirfilter != null)
            {
                webRequest.Headers["x-glad-dirfilter"] = x_glad_dirfilter;
            }
            if (x_glad_lastmodified != null)
            {
                webRequest.Headers["x-glad-lastmodified"] = x_glad_lastmodified;
            }
            if (!string.IsNullOrEmpty(x_glad_uploadcap))
            {
                webRequest.Headers["x-glad-uploadcap"] = x_glad_uploadcap;
            }
            if (!string.IsNullOrEmpty(x_glad_origin))
            {
                webRequest.Headers["x-glad-origin"] = x_glad_origin;
            }
            if (!string.IsNullOrEmpty(x_glad_requestip))
            {
                webRequest.Headers["x-glad-requestip"] = x_glad_requestip;
            }
            if (!string.IsNullOrEmpty(x_glad_hostid))
            {
                webRequest.Headers["x-glad-hostid"] = x_glad_hostid;
            }
            if (!string.IsNullOrEmpty(x_glad_uploadpara))
            {
                webRequest.Headers["x-glad-uploadpara"] = x_glad_uploadpara;
            }
            if (!string.IsNullOrEmpty(x_glad_uploadversion))
            {
                webRequest.Headers["x-glad-uploadversion"] = x_glad_uploadversion;
            }
            if (!string.IsNullOrEmpty(x_glad_etag))
            {
                webRequest.Headers["x-glad-etag"] = x_glad_etag;
            }
            if (!string.IsNullOrEmpty(x_glad_size))
            {
                webRequest.Headers["x-glad-size"] = x_glad_size;
            }
            if (!string.IsNullOrEmpty(x_glad_original_size))
            {
                webRequest.Headers["x-glad-original-size"] = x_glad_original_size;
            }

            
            if (!string.IsNullOrEmpty(x_glad_sid))
            {
                webRequest.Headers["x-glad-sid"] =  x_glad_sid;
            }
            if (!string.IsNullOrEmpty(x_glad_domainid))
            {
                webRequest.Headers["x-glad-domainid"] = x_glad_domainid;
            }
            if (!string.IsNullOrEmpty(x_glad_ltoken))
            {
                webRequest.Headers["x-glad-ltoken"] = x_glad_ltoken;
            }
            if (!string.IsNullOrEmpty(IncomingContentType))
            {
                webRequest.Headers["x-glad-contenttype"] = IncomingContentType;
            }
            if (!string.IsNullOrEmpty(x_glad_newname))
            {
                webRequest.Headers["x-glad-newname"] = x_glad_newname;
            }
            if (!string.IsNullOrEmpty(x_glad_copyonly))
            {
                webRequest.Headers["x-glad-copyonly"] = x_glad_copyonly;
            }

            if (!string.IsNullOrEmpty(x_glad_brandingid))
            {
                webRequest.Headers["x-branding-id"] = x_glad_brandingid;
            }
            if (!string.IsNullOrEmpty(x_glad_date))
            {
                webRequest.Headers["x-glad-date"] = x_glad_date;
            }


        }



        #endregion

        #region HTTP Request Handling

        /// <summary>
        /// Returns whatever GetObjectFromResponse yields: a deserialized ObjectType instance, null
        /// when the tag or the response stream is missing, or a WebException message string.
        /// Callers must therefore check the result's type before casting.
        /// </summary>
        public object HttpGet(string uri, Type ObjectType, string ObjectTag)
        {
            WebRequest webRequest = WebRequest.Create(uri);
            webRequest.ContentType = "application/xml; charset=utf-8";
            webRequest.Method = "GET";
            AddHeaders(webRequest); 
            return GetObjectFromResponse(ObjectType, ObjectTag, webRequest);
        }

        /// <summary>
        /// The namespace the serializer expects on the ObjectTag root element. An element with the
        /// right name but another namespace makes ReadObject throw instead of returning an object.
        /// </summary>
        public const string defaultns = "http://tempuri.org/";
        /// <summary>
        /// Success means only that the body was written and the response was requested. The caller
        /// never sees the server's answer, and an error status is only traced by RespCallback.
        /// Success is false, with Reason set, when writing the body or starting the request throws
        /// a WebException.
        /// </summary>
        public user.Result HttpAsyncPost(string uri, string body)
        {
            user.Result result = new user.Result();

            // Because of this cast, only http or https URIs work here; RespCallback casts its
            // state to the same type.
            var webRequest = (HttpWebRequest)WebRequest.Create(uri);
            webRequest.ContentType = "application/xml; charset=utf-8";
            webRequest.Method = "POST";
            AddHeaders(webRequest);
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
            Stream stream = null;
            try
            {
                // ContentLength is the UTF-8 byte count, not the string length, and must be set
                // before GetRequestStream.
                webRequest.ContentLength = bytes.Length;

                using (stream = webRequest.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                    stream.Flush();
                    
                    // Passes the request itself as state, so the static callback can call
                    // EndGetResponse on it.
                    webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
                }
            }
            catch (WebException e)
            {
                Trace.WriteLine("failed : " + e.Message);
                result.Success = false;
                result.Reason = e.Message;
                return result;
            }

            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
            result.Success = true;
            return result;
        }

        /// <summary>
        /// Completes the asynchronous request and disposes the response at once without reading it.
        /// HTTP error statuses arrive here as a WebException and are only traced, since no caller
        /// is waiting.
        /// </summary>
        private static void RespCallback(IAsyncResult asynchronousResult)
        {
            try
            {
                // State of request is asynchronous.
                var myHttpWebRequest = (HttpWebRequest)asynchronousResult.AsyncState;

                using (myHttpWebRequest.EndGetResponse(asynchronousResult))
                {
                }
            }
            catch (WebException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            
        }





        /// <summary>
        /// timeOut is in milliseconds, and -1 keeps the request's default timeout. If sending
        /// throws a WebException, its message string is returned instead of an object. Otherwise
        /// GetObjectFromResponse parses the response, so a returned string can come from either the
        /// send or the receive stage.
        /// </summary>
        public object HttpPost(string uri, string body, Type ObjectType, string ObjectTag, int timeOut=-1)
        {
            WebRequest webRequest = WebRequest.Create(uri);
            if (timeOut != -1)
                webRequest.Timeout = timeOut;
            webRequest.ContentType = "application/xml; charset=utf-8";
            webRequest.Method = "POST";
            AddHeaders(webRequest);
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
            Stream stream = null;
            try
            {
                // Counted in bytes, so a body of "é" has a ContentLength of 2.
                webRequest.ContentLength = bytes.Length;
                stream = webRequest.GetRequestStream();
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
            }
            catch (WebException e)
            {
                Trace.WriteLine("failed : " + e.Message);

                return e.Message;
            }


            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }

            return GetObjectFromResponse(ObjectType, ObjectTag, webRequest);
        }

        /// <summary>
        /// Reads the response as XML and moves node by node until it reaches a start element named
        /// ObjectTag, skipping any wrapper elements before it. With ObjectTag "Result",
        /// &lt;Envelope&gt;&lt;Result&gt;…&lt;/Result&gt;&lt;/Envelope&gt; is read from the inner
        /// element. Returns null when the tag never appears. A WebException from GetResponse, which
        /// includes HTTP error statuses, is caught and its message returned as the result. Other
        /// exceptions, such as those from ReadObject, reach the caller.
        /// </summary>
        private static object GetObjectFromResponse(Type ObjectType, string ObjectTag, WebRequest webRequest)
        {
            WebResponse resp = null;
            try
            {
                // resp and webResponse refer to the same object, and the using disposes it on
                // every return from the block.
                using (WebResponse webResponse = resp = webRequest.GetResponse())
                {
                    if (resp == null)
                    {
                        return null;
                    }
                    Stream stream = resp.GetResponseStream();
                    if (stream == null)
                    {
                        return null;
                    }
                    XmlTextReader xmlReader = new XmlTextReader(stream);
                    try
                    {
                        bool foundStart = false;
                        while (xmlReader.Read())
                        {
                            if (xmlReader.IsStartElement(ObjectTag))
                            {
                                foundStart = true;
                                break;
                            }
                        }
                        if (!foundStart)
                        {
                            return null;
                        }

                        // The serializer is given the root name and namespace, and the reader
                        // already sits on that element, so ReadObject consumes just this element
                        // and what it contains.
                        DataContractSerializer serializer = new DataContractSerializer(ObjectType, ObjectTag, defaultns);
                        return serializer.ReadObject(xmlReader);
                    }
                    finally
                    {
                        // Runs on every exit from the parsing block, including the null return for
                        // a missing tag and exceptions thrown by ReadObject.
                        if (xmlReader != null) xmlReader.Dispose();
                    }
                }
            }
            catch (WebException e)
            {
                Trace.WriteLine("failed " + e.Message);
                return e.Message;
            }
        }

        /// <summary>
        /// Sends the body the same way as HttpPost but returns the raw response text instead of
        /// deserializing it. Null stands for any WebException or a missing response, while an empty
        /// reply returns an empty string, so the two cases can be told apart.
        /// </summary>
        public string HttpPostString(string uri, string body)
        {
            WebRequest webRequest = WebRequest.Create(uri);
            // Both the request body and the full response text go to Trace output.
            Trace.WriteLine("xml body : " + body);
            webRequest.ContentType = "application/xml; charset=utf-8";
            webRequest.Method = "POST";
            AddHeaders(webRequest);
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
            Stream stream = null;
            try
            {
                webRequest.ContentLength = bytes.Length;
                stream = webRequest.GetRequestStream();
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
            }
            catch (WebException e)
            {
                Trace.WriteLine("failed : " + e.Message);

                return null;
            }


            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
            try
            {
                using (var resp = webRequest.GetResponse())
                {
                    if (resp == null)
                    {
                        return null;
                    }
                    Stream respStream = resp.GetResponseStream();
                    if (respStream == null)
                    {
                        return null;
                    }
                    // StreamReader defaults to UTF-8 and honours a byte order mark if the response
                    // has one.
                    using (var reader = new StreamReader(respStream))
                    {
                        string respString = reader.ReadToEnd();
                        Trace.WriteLine(respString);
                        return respString;
                    }
                }
            }
            catch (WebException e)
            {
                Trace.WriteLine("failed " + e.Message);
                return null;
            }

        }
        #endregion
    }
}
