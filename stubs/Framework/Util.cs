// Stand-in for the framework's helpers: conversions, the Base64 row keys, the request and
// the settings file, tracing, event arguments and screen status.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using Dot.StreamObject;
using Dot.StreamObject.Services;

namespace Ixlelin.Framework.Util
{
    public static class Util
    {
        public static bool IsNullOrEmpty(string cValue) { return string.IsNullOrEmpty(cValue); }
        public static bool IsNullOrEmpty(decimal nValue) { return nValue == 0; }
        public static bool IsNullOrEmpty(DateTime dValue) { return dValue == DateTime.MinValue; }
    }

    /// <summary>Invariant conversions; an empty text is 0 or DateTime.MinValue, and back.</summary>
    public class XConvert
    {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }

        public string ToString(object objValue)
        {
            if (objValue is DateTime)
            {
                DateTime dValue = (DateTime)objValue;
                if (dValue == DateTime.MinValue) return "";
                return dValue.ToString(dValue.TimeOfDay == TimeSpan.Zero ? "yyyy/MM/dd" : "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(objValue, CultureInfo.InvariantCulture) ?? "";
        }

        public string ToDateTimeString(DateTime dValue)
        {
            return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public int ToInt(string cValue)
        {
            int iValue;
            return int.TryParse(cValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue) ? iValue : 0;
        }

        public decimal ToDecimal(string cValue)
        {
            decimal nValue;
            return decimal.TryParse(cValue, NumberStyles.Number, CultureInfo.InvariantCulture, out nValue) ? nValue : 0;
        }

        public DateTime ToDateTime(string cValue)
        {
            DateTime dValue;
            return DateTime.TryParse(cValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out dValue) ? dValue : DateTime.MinValue;
        }
    }

    public static class ZZGeneral
    {
        public static string Base64Encoder(string cText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
        }

        /// <summary>The database file of setting DbName, taken from the program's folder when relative.</summary>
        public static string DbName()
        {
            // Read from the program's own configuration file: under Mono, ConfigurationManager.AppSettings
            // looks for a web.config once a request is current.
            ExeConfigurationFileMap oMap = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            KeyValueConfigurationElement oSetting = ConfigurationManager.OpenMappedExeConfiguration(oMap, ConfigurationUserLevel.None).AppSettings.Settings["DbName"];
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, oSetting == null ? "" : oSetting.Value);
        }

        /// <summary>A value of the current request, or "".</summary>
        public static string XRequest(string cName)
        {
            return XRequestValues.Get(HttpContext.Current, cName) ?? "";
        }
    }
}

namespace Dot.StreamObject.Util
{
    /// <summary>
    /// Splits "key=value" pairs joined by Separator; with DecodeBase64 each pair is Base64 text.
    /// </summary>
    public class Spliter
    {
        private string _Text;
        private Dictionary<string, string> _Values = new Dictionary<string, string>();

        public Spliter(string cText)
        {
            _Text = cText ?? "";
        }

        public char Separator { get; set; }
        public char Separatorb { get; set; }
        public bool DecodeBase64 { get; set; }

        public void Split()
        {
            foreach (string cPart in _Text.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                string cPair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(cPart)) : cPart;
                int i = cPair.IndexOf(Separatorb);
                if (i > 0) _Values[cPair.Substring(0, i)] = cPair.Substring(i + 1);
            }
        }

        public string this[string cKey]
        {
            get { string cValue; return _Values.TryGetValue(cKey, out cValue) ? cValue : ""; }
        }
    }
}

namespace Dot.StreamObject.Services
{
    public static class XRequestValues
    {
        /// <summary>A request value, from the query string before the posted form; null when absent.</summary>
        public static string Get(HttpContext objHttpContext, string cName)
        {
            if (objHttpContext == null) return null;
            return objHttpContext.Request.QueryString[cName] ?? objHttpContext.Request.Form[cName];
        }

        /// <summary>The names of the query string and the posted form.</summary>
        public static IEnumerable<string> Names(HttpContext objHttpContext)
        {
            if (objHttpContext == null) return new string[0];
            return objHttpContext.Request.QueryString.AllKeys.Concat(objHttpContext.Request.Form.AllKeys).Where(k => k != null).Distinct();
        }
    }
}

namespace Ixlelin.Framework
{
    public static class ZZTrace
    {
        public static bool IXLELIN_DEBUG_LOG { get; set; }

        public static void Debug(string cFile, string cText)
        {
            if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine(cFile + " " + cText);
        }

        public static void Error(string cFile, object objError)
        {
            Console.Error.WriteLine(cFile + " ERROR " + objError);
        }
    }

    /// <summary>Named values read as text, numbers or YES/NO flags; "" where a name is missing.</summary>
    public class VContexts
    {
        private Dictionary<string, string> _Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public VContexts() { }

        internal VContexts(Dictionary<string, object> objRow)
        {
            foreach (KeyValuePair<string, object> oValue in objRow)
            {
                _Values[oValue.Key] = Convert.ToString(oValue.Value, CultureInfo.InvariantCulture);
            }
        }

        public string getValue(string cName)
        {
            string cValue;
            return _Values.TryGetValue(cName, out cValue) ? cValue : "";
        }

        public void setValue(string cName, string cValue)
        {
            _Values[cName] = cValue;
        }

        public int getInteger(string cName)
        {
            int iValue;
            return int.TryParse(getValue(cName), NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue) ? iValue : 0;
        }

        public bool getBoolean(string cName)
        {
            return new[] { "Y", "YES", "TRUE", "1" }.Contains(getValue(cName).ToUpperInvariant());
        }

        /// <summary>The values as one query-string text, read back by Parse.</summary>
        public override string ToString()
        {
            return string.Join("&", _Values.Select(v => HttpUtility.UrlEncode(v.Key) + "=" + HttpUtility.UrlEncode(v.Value)));
        }

        internal static VContexts Parse(string cText)
        {
            VContexts oVContexts = new VContexts();
            System.Collections.Specialized.NameValueCollection oValues = HttpUtility.ParseQueryString(cText);
            foreach (string cName in oValues.AllKeys.Where(k => k != null)) oVContexts.setValue(cName, oValues[cName]);
            return oVContexts;
        }
    }

    /// <summary>Event arguments handed to the business rules; Data answers "" for a missing key.</summary>
    public class XEventArgs
    {
        public XEventArgs()
        {
            UDEF_CODE = Events = STATUS_CODE = Sender = "";
            Data = new XEventData();
        }

        public string UDEF_CODE { get; set; }
        public string Events { get; set; }
        public string STATUS_CODE { get; set; }
        public string Sender { get; set; }
        public int Top { get; set; }
        public XEventData Data { get; private set; }
    }

    public class XEventData : Dictionary<string, string>
    {
        public new string this[string cKey]
        {
            get { string cValue; return TryGetValue(cKey, out cValue) ? cValue : ""; }
            set { base[cKey] = value; }
        }
    }

    /// <summary>
    /// The screen's status fields, read from the request and rendered back by the window so that
    /// the next post carries them.
    /// </summary>
    public class XStatus
    {
        public static readonly string[] FIELDS = { "ZZEventOpts", "ZZLiveBlock", "LOGON_LANG", "ZZEventStatus", "ZZEventStage",
            "ZZEventArgs", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "IsPostBack" };

        internal Dictionary<string, string> Values = new Dictionary<string, string>();

        public void OnInit(HttpContext objHttpContext)
        {
            foreach (string cName in FIELDS) Values[cName] = XRequestValues.Get(objHttpContext, cName) ?? "";
        }

        public string this[string cName]
        {
            get { string cValue; return Values.TryGetValue(cName, out cValue) ? cValue : ""; }
            set { Values[cName] = value; }
        }
    }
}
