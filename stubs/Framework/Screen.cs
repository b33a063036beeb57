// Stand-in for the framework's screen side (Ixlelin.Framework.UI): the action base, panel
// values, boxes, lookup, toolbar, captions, user fields and the list panel. Window.cs renders them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Dot.StreamObject.Services;
using Ixlelin.Framework.Business;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The action that the host calls for each request: OnInit, Process, Render. Process hands the
    /// request's event (ZZEventArgs "ACTION:CODE") to its handler.
    /// </summary>
    public abstract class BaseAction
    {
        public string DbName { get; set; }
        public string ZZEventArgs { get; set; }
        public string ZZVIEW_STATUS_CODE { get; set; }
        public StreamContext Trans { get; set; }

        public abstract void OnInit(HttpContext objHttpContext);
        public abstract void Render(HtmlTextWriter objTextWriter);
        public virtual void OnRetrieve(string cDefined_Code) { }
        public virtual void OnDefault() { }
        public virtual void OnAddNew() { }
        public virtual void OnUpdate() { }
        public virtual void OnDelete() { }
        public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }

        public virtual void Process()
        {
            string cEvent = ZZEventArgs ?? "";
            int i = cEvent.IndexOf(':');
            string cAction = i < 0 ? cEvent : cEvent.Substring(0, i);
            string cCode = i < 0 ? "" : cEvent.Substring(i + 1);
            switch (cAction)
            {
                case "": break;
                case "RETRIEVE": OnRetrieve(cCode); break;
                case "DEFAULT": OnDefault(); break;
                case "ADDNEW": OnAddNew(); break;
                case "UPDATE": OnUpdate(); break;
                case "DELETE": OnDelete(); break;
                default: OnUserDef(cAction, cCode); break;
            }
        }
    }

    /// <summary>Values kept per panel, posted as "PANEL.KEY" fields and rendered back by the window.</summary>
    public class WebPanels
    {
        internal SortedDictionary<string, string> Values = new SortedDictionary<string, string>(StringComparer.Ordinal);

        public string this[string cPanel, string cKey]
        {
            get { string cValue; return Values.TryGetValue(cPanel + "." + cKey, out cValue) ? cValue : ""; }
            set { Values[cPanel + "." + cKey] = value ?? ""; }
        }

        public void setValue(string cPanel, string cKey, VContexts objValue)
        {
            this[cPanel, cKey] = objValue.ToString();
        }

        public VContexts getVContexts(string cPanel, string cKey)
        {
            return VContexts.Parse(this[cPanel, cKey]);
        }
    }

    public class dbTab
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public WebPanels Panels { get; private set; }

        /// <summary>Fills Panels with the "PANEL.KEY" values of the current request.</summary>
        public void Create()
        {
            Panels = new WebPanels();
            HttpContext oHttpContext = HttpContext.Current;
            foreach (string cName in XRequestValues.Names(oHttpContext).Where(n => n.IndexOf('.') > 0))
            {
                Panels.Values[cName] = XRequestValues.Get(oHttpContext, cName);
            }
        }
    }

    public abstract class AComponent
    {
        protected AComponent()
        {
            Name = Text = Caption = STATUS_CODE = OnBlurEvents = "";
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public string Caption { get; set; }
        /// <summary>The view statuses, comma separated, in which the box is editable; HIDDEN hides it.</summary>
        public string STATUS_CODE { get; set; }
        public string OnBlurEvents { get; set; }
        public int Length { get; set; }
        public int Height { get; set; }
        public int Decimal_Point { get; set; }
        public bool Compulsory { get; set; }
        public int COLSPAN { get; set; }
        public int ROWSPAN { get; set; }
        public int Index { get; set; }
        public bool NEW_LINE { get; set; }
        public bool NEW_CELL { get; set; }
        public bool LINE_REVEAL { get; set; }
    }

    public class WebTextBox : AComponent
    {
        public WebBrowser Browser { get; set; }
        public string UGET_CODE { get; set; }
    }

    public class WebDigitBox : AComponent { }
    public class WebFloatBox : AComponent { }
    public class WebMemoBox : AComponent { }
    public class WebCheckBox : AComponent { }
    public class WebHideBox : AComponent { }
    public class WebCaption : AComponent { }

    public class WebDateBox : AComponent
    {
        public string Title { get; set; }
    }

    /// <summary>The lookup browser of a box; the stand-in window offers none.</summary>
    public class WebBrowser
    {
        public string UGET_CODE { get; set; }
        public string Data_Viewer { get; set; }
        public string ACTIVE_FIELD { get; set; }
    }

    public class XForm
    {
        internal List<AComponent> Objects = new List<AComponent>();
        internal List<AComponent> AuthObjects = new List<AComponent>();

        public string UID_CODE { get; set; }
        public string DbName { get; set; }

        public void AddObject(AComponent objComponent)
        {
            Objects.Add(objComponent);
        }

        /// <summary>A caption of the security and audit block.</summary>
        public void AuthObject(WebCaption objCaption)
        {
            AuthObjects.Add(objCaption);
        }

        public void AddXDepend(List<VContexts> objDepends) { }
    }

    /// <summary>Box dependencies of a screen; the stand-in has none configured.</summary>
    public class XDepend
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public List<VContexts> Depends { get; private set; }

        public void Process()
        {
            Depends = new List<VContexts>();
        }
    }

    public class XOption
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
    }

    /// <summary>The quick lookup text ("Txt_Quick_Text") with its column list.</summary>
    public class WebLookup
    {
        public WebLookup()
        {
            Name = "Txt_Quick_Text";
            Text = "";
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public string UGET_CODE { get; set; }
        public string DbName { get; set; }
        public StreamContext Trans { get; set; }
        public WebOption XWebOption { get; set; }
    }

    public class WebOption
    {
        internal List<KeyValuePair<string, string>> Options = new List<KeyValuePair<string, string>>();

        public WebOption()
        {
            Text = "";
        }

        public string Name { get; set; }
        /// <summary>The chosen option's key.</summary>
        public string Text { get; set; }
        public string STATUS_CODE { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }

        public void Add(string cKey, string cCaption)
        {
            Options.Add(new KeyValuePair<string, string>(cKey, cCaption));
        }
    }

    /// <summary>The toolbar's button codes.</summary>
    public class WebBTNS
    {
        internal List<string> BUTTONS = new List<string>();
    }

    public class dbToolbar
    {
        public string BTNS_CODE { get; set; }
        public string UID_CODE { get; set; }
        public string DATA_STATUS_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public WebBTNS XWebBTNS { get; private set; }

        /// <summary>The BASIC set: moving, adding, changing, deleting, defaulting and cancelling.</summary>
        public void Process()
        {
            XWebBTNS = new WebBTNS();
            if ((BTNS_CODE ?? "").Split(';').Contains("BASIC"))
            {
                XWebBTNS.BUTTONS.AddRange(new[] { "FIRST", "PREV", "NEXT", "LAST", "ADDNEW", "UPDATE", "DELETE", "DEFAULT", "CANCEL" });
            }
        }
    }

    /// <summary>Function and print buttons of a screen; the stand-in has none configured.</summary>
    public class ZZBTNS
    {
        public string BTNS_CODE { get; set; }
        public string UID_CODE { get; set; }
        public string BTN_CLASS_CODE { get; set; }
        public string DATA_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public StreamContext Trans { get; set; }

        public void Process() { }
    }

    /// <summary>Labels from table ZZCAPTION; a label without a row shows its id.</summary>
    public class ZZCaptions
    {
        private Dictionary<string, string> _Captions = new Dictionary<string, string>();

        public string DbName { get; set; }

        public void LoadCaption()
        {
            foreach (Dictionary<string, object> oRow in new StreamContext(DbName).Query("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION", null))
            {
                _Captions[oRow["UID_CODE"] + "|" + oRow["LABEL_ID"]] = Convert.ToString(oRow["CAPTION"]);
            }
        }

        public string Caption(string cUID_CODE, string cLABEL_ID)
        {
            string cCaption;
            return _Captions.TryGetValue(cUID_CODE + "|" + cLABEL_ID, out cCaption) ? cCaption : cLABEL_ID;
        }

        public string Caption(string cLABEL_ID)
        {
            return Caption("", cLABEL_ID);
        }
    }

    /// <summary>The user-defined fields of a screen, from table ZZCDF in ORDINAL order.</summary>
    public class ZZCDF
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public List<VContexts> ZZCDFS { get; private set; }

        public void Process()
        {
            ZZCDFS = Trans.Query("SELECT * FROM ZZCDF WHERE UID_CODE = @u ORDER BY ORDINAL",
                new Dictionary<string, object> { { "@u", UID_CODE } }).Select(r => new VContexts(r)).ToList();
        }
    }

    /// <summary>
    /// The paged list of a query (USQL_CODE) with the where clauses added to it; each row carries
    /// its key PK_DATA. VIEW_STATUS holds the page shown ("PAGE", posted as NAME_PAGE).
    /// </summary>
    public class WebCellsPanel
    {
        private List<string[]> _Clauses = new List<string[]>();

        public WebCellsPanel()
        {
            VIEW_STATUS = new VContexts();
            Wxf = new Wxf();
        }

        public string Name { get; set; }
        public string UID_CODE { get; set; }
        public string USQL_CODE { get; set; }
        public string STATUS_CODE { get; set; }
        public string ZZMUKI_EDITION { get; set; }
        public bool IsRender { get; set; }
        public bool WxfLook_Up { get; set; }
        public string DbName { get; set; }
        public int PageSize { get; set; }
        public StreamContext Trans { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public string ZZEventArgs { get; set; }
        /// <summary>The key of the row to mark.</summary>
        public string Pointer_Value { get; set; }
        public VContexts VIEW_STATUS { get; set; }
        public Wxf Wxf { get; private set; }

        public void OnInit(HttpContext objHttpContext)
        {
            VIEW_STATUS.setValue("PAGE", XRequestValues.Get(objHttpContext, Name + "_PAGE") ?? "0");
        }

        /// <summary>The column equals the value.</summary>
        public void AddSimpleWhereClause(string cTableName, string cColumnName, string cValue)
        {
            _Clauses.Add(new[] { "=", cTableName + "." + cColumnName, cValue });
        }

        public void AddXWhereClause(string cKind, string cColumns, string cValue)
        {
            _Clauses.Add(new[] { cKind, cColumns, cValue });
        }

        public void Process()
        {
            ZZSQLStatement oZZSQLStatement = new ZZSQLStatement { Trans = Trans, UID_CODE = UID_CODE };
            oZZSQLStatement.Process(USQL_CODE);
            ZZQLite oZZQLite = oZZSQLStatement.oZZQLite;
            foreach (string[] cClause in _Clauses)
            {
                if (cClause[0] == "=") oZZQLite.AddWhereClause(cClause[1], cClause[2]);
                else oZZQLite.AddXWhereClause(cClause[0], cClause[1], cClause[2]);
            }
            oZZQLite.Make();

            Wxf.XDeclareStart();
            oZZQLite.AttributeMappings.ForEach(Wxf.XDeclare);
            ZZCOLUMN oZZCOLUMN = new ZZCOLUMN { Trans = Trans };
            List<bool> bKeys = oZZQLite.AttributeMappings.Select(m => { oZZCOLUMN.getDefault(m.TableName, m.ColumnName); return oZZCOLUMN.PK_COLUMN_BIT; }).ToList();
            QueryRows oReader = new QueryRows(Trans) { CommandText = oZZQLite.SQLStatement };
            for (oReader.Open(); !oReader.EOF; oReader.MoveNext())
            {
                Wxf.AddNew();
                List<string> cKeys = new List<string>();
                for (int i = 0; i < Wxf.Columns.Count; i++)
                {
                    Wxf[Wxf.Columns[i].Name] = oReader[i];
                    if (bKeys[i]) cKeys.Add(Util.ZZGeneral.Base64Encoder(Wxf.Columns[i].ColumnName + "=" + oReader[i]));
                }
                Wxf.PK_DATA = string.Join("|", cKeys);
                Wxf.Update();
            }
            oReader.Close();
        }
    }
}
