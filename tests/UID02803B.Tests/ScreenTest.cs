using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework.Util;
using Ixlelin.Host;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.UserPanel.Tests
{
    /// <summary>
    /// Each test starts from a fresh database made as the host makes it (schema, the stand-in's
    /// tables, the demo data: live block DEMO, items I001/PCS and I002/BOX, units PCS and BOX),
    /// and runs the screen the way the host does, through Program.Serve.
    /// </summary>
    public abstract class ScreenTest
    {
        /// <summary>The demo live block inside order SO0001, as the panel UID02803A hands it on.</summary>
        protected const string ORDER = "ZZLiveBlock=DEMO&IsPostBack=1&UID02803A.XSO_NO=SO0001";

        protected ScreenTest()
        {
            File.Delete(ZZGeneral.DbName());
            Program.CreateDatabase(ZZGeneral.DbName());
        }

        /// <summary>Posts the form with the event as a toolbar button does.</summary>
        protected static string Event(string cEvent, string cForm = ORDER)
        {
            return Program.Serve("ZZEventArgs=" + cEvent + "&ZZEventStatus=VIEW", cForm);
        }

        /// <summary>The boxes of a detail line, as posted from the screen of order SO0001.</summary>
        protected static string Line(string cItem = "I001", string cMkQty = "2", string cMkUom = "BOX", string cXchg = "12", string cSoDt = "", string cMore = "")
        {
            return ORDER + "&Txt_SORDTLM_SO_NO=SO0001&Txt_SORDTLM_SO_DT=" + cSoDt + "&Txt_SORDTLM_ITEM_NO=" + cItem
                + "&Txt_SORDTLM_UOM_CODE=PCS&Txt_SORDTLM_MK_UOM_CODE=" + cMkUom + "&Txt_SORDTLM_UOM_XCHG=" + cXchg
                + "&Txt_SORDTLM_MK_REQ_QTY=" + cMkQty + "&Txt_SORDTLM_MK_UNIT_PRICE=5&Txt_SORDTLM_SO_REQ_DATE=2026/12/20" + cMore;
        }

        /// <summary>Adds lines to an order through the screen.</summary>
        protected static void AddLines(string cOrder, params string[] cItems)
        {
            foreach (string cItem in cItems)
            {
                Assert.Equal("", Errors(Event("ADDNEW", Line(cItem).Replace("SO0001", cOrder))));
            }
        }

        protected static string Box(string cHtml, string cName)
        {
            Match oMatch = Regex.Match(cHtml, "<(?:input|textarea)[^>]* name=\"" + cName + "\"[^>]*?(?: value=\"([^\"]*)\"[^>]*>|>([^<]*)</textarea>)");
            Assert.True(oMatch.Success, cName + " not on the page");
            return HttpUtility.HtmlDecode(oMatch.Groups[1].Value + oMatch.Groups[2].Value);
        }

        /// <summary>The SO_DT of each row of the list.</summary>
        protected static string[] Listed(string cHtml)
        {
            return Regex.Matches(cHtml, "<tr(?: class=\"Pointer\")?><td>.*?</td><td>[^<]*</td><td>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        /// <summary>The exceptions shown, "NAME CODE REFX" a line.</summary>
        protected static string Errors(string cHtml)
        {
            return string.Join("\n", Regex.Matches(cHtml, "<li>(.*)</li>").Cast<Match>().Select(m => HttpUtility.HtmlDecode(m.Groups[1].Value).Trim()));
        }

        protected static List<SORDTLMEntity> Lines()
        {
            CriteriaRetrieve oCriteria = new CriteriaRetrieve(typeof(SORDTLMEntity));
            oCriteria.OrderBy("SO_DT", true);
            return new StreamContext(ZZGeneral.DbName()).RetrieveEntitys<SORDTLMEntity>(oCriteria);
        }

        protected static void Sql(string cSQL, params object[] objValues)
        {
            using (SqliteConnection oConnection = new SqliteConnection("Data Source=" + ZZGeneral.DbName()))
            {
                oConnection.Open();
                SqliteCommand oCommand = oConnection.CreateCommand();
                oCommand.CommandText = cSQL;
                for (int i = 0; i < objValues.Length; i++) oCommand.Parameters.AddWithValue("@" + i, objValues[i]);
                oCommand.ExecuteNonQuery();
            }
        }
    }
}
