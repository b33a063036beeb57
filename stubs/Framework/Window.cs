// Stand-in for the framework's window renderer. It is not the product's renderer: it writes one
// plain HTML form with no script. Hidden fields carry the status and panel values to the next
// post; each button posts its event through its formaction query string, whose values come
// before the form's.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Dot.StreamObject.Services;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    public class Window
    {
        private static readonly string[] EVENT_FIELDS = { "ZZEventArgs", "ZZEventOpts", "ZZEventStatus", "ZZEventStage", "IsPostBack" };
        private WebPanels _Panels = new WebPanels();
        private WebLookup _WebLookup;
        private List<XForm> _Forms = new List<XForm>();
        private WebCellsPanel _WxfPanel;
        private WebBTNS _WebBTNS = new WebBTNS();
        private XConvert _Convert = new XConvert();
        private StringBuilder _Html;

        public StreamContext Trans { get; set; }
        public string DbName { get; set; }
        public string ZZLiveBlock { get; set; }
        public string LOGON_LANG { get; set; }
        public string UID_CODE { get; set; }
        public string Template { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public XStatus WindowsStatus { get; set; }
        public List<LogisticException> Exceptions { get; set; }

        public void AddPanels(WebPanels objPanels) { _Panels = objPanels; }
        public void AddLookUp(WebLookup objWebLookup) { _WebLookup = objWebLookup; }
        public void AddWebForm(XForm objXForm) { _Forms.Add(objXForm); }
        public void AddWxfPanel(WebCellsPanel objPanel) { _WxfPanel = objPanel; }
        public void AddToolBar(WebBTNS objWebBTNS) { _WebBTNS = objWebBTNS; }

        /// <summary>Puts each posted value into its box, and the lookup text and column into the lookup.</summary>
        public void OnInit(HttpContext objHttpContext)
        {
            foreach (AComponent oBox in _Forms.SelectMany(f => f.Objects))
            {
                oBox.Text = XRequestValues.Get(objHttpContext, oBox.Name) ?? oBox.Text;
            }
            if (_WebLookup != null)
            {
                _WebLookup.Text = XRequestValues.Get(objHttpContext, _WebLookup.Name) ?? "";
                _WebLookup.XWebOption.Text = XRequestValues.Get(objHttpContext, _WebLookup.XWebOption.Name) ?? "";
            }
        }

        public void Render(HtmlTextWriter objTextWriter)
        {
            _Html = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + E(UID_CODE) + "</title></head><body>\n");
            _Html.Append("<form method=\"post\" action=\"?\">\n");
            foreach (KeyValuePair<string, string> oValue in WindowsStatus.Values.Where(v => !EVENT_FIELDS.Contains(v.Key)))
            {
                Hidden(oValue.Key, oValue.Value);
            }
            Hidden("IsPostBack", "1");
            foreach (KeyValuePair<string, string> oValue in _Panels.Values) Hidden(oValue.Key, oValue.Value);

            foreach (XForm oXForm in _Forms)
            {
                List<AComponent> oBoxes = oXForm.Objects.OrderBy(b => b.Index).ToList();
                foreach (AComponent oBox in oBoxes.Where(IsHidden)) Hidden(oBox.Name, oBox.Text);
                _Html.Append("<table class=\"XForm\">\n");
                foreach (AComponent oBox in oBoxes.Where(b => !IsHidden(b)))
                {
                    _Html.Append("<tr><th><label for=\"" + E(oBox.Name) + "\">" + E(oBox.Caption) + (oBox.Compulsory ? " *" : "") + "</label></th><td>");
                    Box(oBox, (VIEW_STATUS_CODE ?? "") != "" && oBox.STATUS_CODE.Split(',').Contains(VIEW_STATUS_CODE));
                    _Html.Append("</td></tr>\n");
                }
                _Html.Append("</table>\n<table class=\"Auth\">\n");
                foreach (AComponent oCaption in oXForm.AuthObjects)
                {
                    _Html.Append("<tr><th>" + E(oCaption.Caption) + "</th><td id=\"" + E(oCaption.Name) + "\">" + E(oCaption.Text) + "</td></tr>\n");
                }
                _Html.Append("</table>\n");
            }

            if (_WebLookup != null)
            {
                _Html.Append("<p class=\"Lookup\"><input type=\"text\" name=\"" + E(_WebLookup.Name) + "\" value=\"" + E(_WebLookup.Text) + "\">");
                _Html.Append("<select name=\"" + E(_WebLookup.XWebOption.Name) + "\">");
                foreach (KeyValuePair<string, string> oOption in _WebLookup.XWebOption.Options)
                {
                    _Html.Append("<option value=\"" + E(oOption.Key) + "\"" + (oOption.Key == _WebLookup.XWebOption.Text ? " selected" : "") + ">" + E(oOption.Value) + "</option>");
                }
                _Html.Append("</select>");
                Button("LOOKUP", "ZZEventArgs=RETRIEVE:LOOKUP", "VIEW");
                _Html.Append("</p>\n");
            }

            _Html.Append("<p class=\"Toolbar\">");
            foreach (string cCode in _WebBTNS.BUTTONS)
            {
                if ((cCode == "ADDNEW" || cCode == "UPDATE") && VIEW_STATUS_CODE != cCode)
                {
                    // Switches the boxes to editing; the SAVE button that follows posts the event.
                    _Html.Append("<button type=\"submit\" formaction=\"?ZZVIEW_STATUS_CODE=" + cCode + "\">" + cCode + "</button>");
                }
                else if (cCode == "ADDNEW" || cCode == "UPDATE")
                {
                    Button("SAVE", "ZZEventArgs=" + cCode, "VIEW");
                }
                else if (cCode == "DELETE" || cCode == "DEFAULT")
                {
                    Button(cCode, "ZZEventArgs=" + cCode, cCode == "DEFAULT" ? VIEW_STATUS_CODE : "VIEW");
                }
                else
                {
                    Button(cCode, "ZZEventArgs=RETRIEVE:" + cCode, "VIEW");
                }
            }
            _Html.Append("</p>\n");

            if (_WxfPanel != null) List(_WxfPanel);

            _Html.Append("<ul class=\"Exceptions\">\n");
            foreach (LogisticException oException in Exceptions ?? new List<LogisticException>())
            {
                _Html.Append("<li>" + E(oException.Name) + " " + E(oException.Logistic) + " " + E(oException.Refx) + "</li>\n");
            }
            _Html.Append("</ul>\n</form></body></html>\n");
            objTextWriter.Write(_Html.ToString());
        }

        private void List(WebCellsPanel objPanel)
        {
            Wxf oWxf = objPanel.Wxf;
            int iPageSize = objPanel.PageSize > 0 ? objPanel.PageSize : int.MaxValue;
            int iPages = (oWxf.Rows.Count + iPageSize - 1) / iPageSize;
            int iPage = System.Math.Max(0, System.Math.Min(objPanel.VIEW_STATUS.getInteger("PAGE"), iPages - 1));
            Hidden(objPanel.Name + "_PAGE", iPage.ToString());
            _Html.Append("<table class=\"Wxf\">\n<tr><th></th>" + string.Concat(oWxf.Columns.Select(c => "<th>" + E(c.Name) + "</th>")) + "</tr>\n");
            foreach (Dictionary<string, object> oRow in oWxf.Rows.Skip(iPage * iPageSize).Take(iPageSize))
            {
                string cKey = (string)oRow["PK_DATA"];
                _Html.Append(cKey == objPanel.Pointer_Value ? "<tr class=\"Pointer\"><td>&#9654;" : "<tr><td>");
                Button("PICKUP", "ZZEventArgs=RETRIEVE:PICKUP&ZZEventOpts=" + HttpUtility.UrlEncode(cKey), "VIEW");
                _Html.Append("</td>" + string.Concat(oWxf.Columns.Select(c => "<td>" + E(_Convert.ToString(oRow[c.Name])) + "</td>")) + "</tr>\n");
            }
            _Html.Append("</table>\n");
            if (iPages > 1)
            {
                _Html.Append("<p class=\"Pages\">");
                for (int i = 0; i < iPages; i++)
                {
                    _Html.Append(i == iPage ? "<b>" + (i + 1) + "</b>" : "<button type=\"submit\" formaction=\"?" + objPanel.Name + "_PAGE=" + i + "\">" + (i + 1) + "</button>");
                }
                _Html.Append("</p>\n");
            }
        }

        private static bool IsHidden(AComponent objBox)
        {
            return objBox.STATUS_CODE == "HIDDEN" || objBox is WebHideBox;
        }

        private void Box(AComponent objBox, bool bEditable)
        {
            string cName = " name=\"" + E(objBox.Name) + "\" id=\"" + E(objBox.Name) + "\" class=\"" + objBox.GetType().Name + "\"";
            string cReadOnly = bEditable ? "" : " readonly";
            if (objBox is WebMemoBox)
            {
                _Html.Append("<textarea" + cName + cReadOnly + ">" + E(objBox.Text) + "</textarea>");
            }
            else if (objBox is WebCheckBox)
            {
                // A read-only check box can't be changed but is posted as it stands.
                _Html.Append("<input type=\"checkbox\" value=\"Y\"" + cName + (objBox.Text == "Y" ? " checked" : "") + (bEditable ? "" : " disabled") + ">");
                if (!bEditable) Hidden(objBox.Name, objBox.Text);
            }
            else
            {
                string cType = objBox is WebFloatBox || objBox is WebDigitBox ? "number\" step=\"any" : "text";
                string cTitle = objBox is WebDateBox ? " placeholder=\"yyyy/MM/dd\" title=\"" + E(((WebDateBox)objBox).Title) + "\"" : "";
                _Html.Append("<input type=\"" + cType + "\"" + cName + " value=\"" + E(objBox.Text) + "\"" + cTitle + cReadOnly + ">");
            }
        }

        /// <summary>A button that posts the form with cQuery, leading to view status cStatus.</summary>
        private void Button(string cCaption, string cQuery, string cStatus)
        {
            string cAction = "?" + cQuery + "&ZZEventStatus=" + HttpUtility.UrlEncode(cStatus ?? "") + "&ZZEventStage=" + HttpUtility.UrlEncode(VIEW_STAGEU_CODE ?? "");
            _Html.Append("<button type=\"submit\" formaction=\"" + E(cAction) + "\">" + E(cCaption) + "</button>");
        }

        private void Hidden(string cName, string cValue)
        {
            _Html.Append("<input type=\"hidden\" name=\"" + E(cName) + "\" value=\"" + E(cValue) + "\">\n");
        }

        private static string E(string cText)
        {
            return HttpUtility.HtmlEncode(cText ?? "");
        }
    }
}
