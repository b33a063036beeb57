/*
 * Checks the rules the screen's jobs rest on: refused input, unit factors, the delivered-quantity
 * limit, the ends and order of navigation, lookups kept to one order, access rights, and the boxes
 * drawn for user fields. Each test posts through ScreenTest's Event or Program.Serve on a fresh
 * database and reads back Errors, Box, Listed or the saved Lines. A refused job is therefore shown
 * both by its exception text and by a table left unchanged.
 */
using System.Linq;
using Ixlelin.Entity;
using Ixlelin.Host;
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
    /// <summary>The rules and branches the jobs rest on.</summary>
    public class RuleTests : ScreenTest
    {
        /// <summary>
        /// Item I999 and unit KG are not in the demo data. The regex ends right after the value, so
        /// a readonly mark there would fail the match; the item box stays editable and keeps what
        /// was typed.
        /// </summary>
        [Fact]
        public void MissingOrUnknownFieldsAreRefusedNothingIsSavedAndTheBoxesStayEditable()
        {
            string cHtml = Event("ADDNEW", Line(cItem: "I999") + "&ZZVIEW_STATUS_CODE=ADDNEW");

            Assert.Contains("ITEM_NO DataNotFd I999", Errors(cHtml));
            Assert.Equal("ADDNEW", Box(cHtml, "ZZVIEW_STATUS_CODE"));
            Assert.Matches("name=\"Txt_SORDTLM_ITEM_NO\"[^>]*value=\"I999\">", cHtml);
            // An empty quantity gives exactly one exception, with an empty reference.
            Assert.Equal("MK_REQ_QTY DataMiss", Errors(Event("ADDNEW", Line(cMkQty: ""))));
            Assert.Contains("MK_UOM_CODE DataNotFd KG", Errors(Event("ADDNEW", Line(cMkUom: "KG"))));
            Assert.Empty(Lines());
        }

        /// <summary>
        /// With the entry unit empty or equal to the stock unit PCS, the posted factor 12 is
        /// ignored. The factor becomes 1, the entry unit becomes PCS, and 2 and 5 are saved
        /// unchanged.
        /// </summary>
        [Fact]
        public void AnEmptyOrTheSameEntryUnitMakesTheFactorOne()
        {
            Event("ADDNEW", Line(cMkUom: ""));
            Event("ADDNEW", Line(cMkUom: "PCS"));

            Assert.Equal(new[] { "PCS 1 2 5", "PCS 1 2 5" }, Lines().Select(l => l.MK_UOM_CODE + " " + l.UOM_XCHG + " " + l.SO_REQ_QTY + " " + l.SO_UNIT_PRICE));
        }

        /// <summary>
        /// Twenty units are delivered, and 1 BOX × 12 = 12 falls below that, so the whole change is
        /// refused, including the remarks and the change stamp.
        /// </summary>
        [Fact]
        public void AChangeBelowTheDeliveredQuantityIsRefusedAndTheLineStaysAsItWas()
        {
            AddLines("SO0001", "I001");
            Sql("UPDATE SORDTLM SET DN_REQ_QTY = 20");

            string cHtml = Event("UPDATE", Line(cMkQty: "1", cSoDt: "SO00010001", cMore: "&Txt_SORDTLM_SO_DT_RMKS=changed"));

            Assert.Equal("DN_REQ_QTY LessThan", Errors(cHtml));
            SORDTLMEntity o = Lines().Single();
            Assert.Equal(new object[] { 24m, "", "" }, new object[] { o.SO_REQ_QTY, o.SO_DT_RMKS, o.ZCHG_USER });
        }

        /// <summary>
        /// At first only SO0000 has a line, so LAST inside SO0001 finds nothing. Later, with SO0002
        /// filled as well, NEXT from the last SO0001 line reports DataEOF rather than crossing into
        /// SO0002. Setting ZZOrderByAsc to NO reverses the order, so FIRST gives SO00010002 and
        /// NEXT steps down to SO00010001.
        /// </summary>
        [Fact]
        public void NavigationStopsAtTheEndsFollowsTheOrderSettingAndStaysInTheOrder()
        {
            AddLines("SO0000", "I001");
            Assert.Equal("SO_DT DataBlank DataBlank", Errors(Event("RETRIEVE:LAST")));
            AddLines("SO0001", "I001", "I002");
            AddLines("SO0002", "I001");

            Assert.Equal("SO_DT DataEOF DataEOF", Errors(Event("RETRIEVE:NEXT", ORDER + "&Txt_SORDTLM_SO_DT=SO00010002")));
            Assert.Equal("SO_DT DataBOF DataBOF", Errors(Event("RETRIEVE:PREV", ORDER + "&Txt_SORDTLM_SO_DT=SO00010001")));
            Sql("INSERT INTO ZZSETTING (SETTING_CODE, SETTING_VALUE) VALUES ('ZZOrderByAsc', 'NO')");
            Assert.Equal("SO00010002", Box(Event("RETRIEVE:FIRST"), "Txt_SORDTLM_SO_DT"));
            Assert.Equal("SO00010001", Box(Event("RETRIEVE:NEXT", ORDER + "&Txt_SORDTLM_SO_DT=SO00010002"), "Txt_SORDTLM_SO_DT"));
        }

        /// <summary>
        /// Blue is set in one SO0000 line and one SO0001 line, and only the SO0001 line is found.
        /// I002 matches only the ITEM_NO of the third line.
        /// </summary>
        [Fact]
        public void TheAnyColumnLookupMatchesAnyOneColumnOfThisOrderOnly()
        {
            AddLines("SO0000", "I001");
            AddLines("SO0001", "I001", "I001", "I002");
            Sql("UPDATE SORDTLM SET CUS_ITEM_NAME01 = 'Blue' WHERE SO_DT IN ('SO00000001', 'SO00010002')");

            string cHtml = Event("RETRIEVE:LOOKUP", ORDER + "&Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN&Txt_Quick_Text=Blue");

            Assert.Equal("SO00010002", Box(cHtml, "Txt_SORDTLM_SO_DT"));
            Assert.Equal(new[] { "SO00010002" }, Listed(cHtml));
            Assert.Equal(new[] { "SO00010003" }, Listed(Event("RETRIEVE:LOOKUP", ORDER + "&Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN&Txt_Quick_Text=I002")));
        }

        /// <summary>
        /// Emptying ZZDOCSRIGHT removes every right. Each job answers with its own exception, the
        /// quantity stays 24, and the box Txt_SORDTLM_UZADD_USER is no longer drawn.
        /// </summary>
        [Fact]
        public void WithoutTheRightsEachJobIsRefusedAndNothingChanges()
        {
            AddLines("SO0001", "I001");
            Sql("DELETE FROM ZZDOCSRIGHT");

            Assert.Equal("UID02803B NotAccessRight", Errors(Event("RETRIEVE:FIRST")));
            Assert.Equal("UID02803B NotAddnewRight", Errors(Event("ADDNEW", Line())));
            Assert.Equal("UID02803B NotUpdateRight", Errors(Event("UPDATE", Line(cMkQty: "5", cSoDt: "SO00010001"))));
            Assert.Equal("UID02803B NotDeleteRight", Errors(Event("DELETE", Line(cSoDt: "SO00010001"))));
            Assert.Equal(24m, Lines().Single().SO_REQ_QTY);
            Assert.DoesNotContain("Txt_SORDTLM_UZADD_USER", Program.Serve("", ORDER));
        }

        /// <summary>
        /// Type D gives a date box, L a check box, N a number box, and M a plain text box of class
        /// WebTextBox. SHIP has no name of its own, so it takes "Ship date" from ZZCAPTION through
        /// LABEL_ID. COLUMN_NULLABLE Y leaves each label without the compulsory mark.
        /// </summary>
        [Fact]
        public void UserFieldsGetTheBoxOfTheirTypeAndTheirCaption()
        {
            Sql("INSERT INTO ZZCAPTION (UID_CODE, LABEL_ID, CAPTION) VALUES ('UID02803B', 'lbl_SHIP', 'Ship date')");
            Sql("INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_TP_CODE, CDF_NAME01, LABEL_ID, COLUMN_NULLABLE, ORDINAL) VALUES "
                + "('UID02803B', 'SHIP', 'D', '', 'lbl_SHIP', 'Y', 1), ('UID02803B', 'GIFT', 'L', 'Gift', '', 'Y', 2), "
                + "('UID02803B', 'BOXES', 'N', 'Boxes', '', 'Y', 3), ('UID02803B', 'NOTE', 'M', 'Note', '', 'Y', 4)");

            string cHtml = Program.Serve("", ORDER);

            Assert.Contains("Ship date</label></th><td><input type=\"text\" name=\"Txt_CDF_SHIP\" id=\"Txt_CDF_SHIP\" class=\"WebDateBox\"", cHtml);
            Assert.Contains("Gift</label></th><td><input type=\"checkbox\" value=\"Y\" name=\"Txt_CDF_GIFT\"", cHtml);
            Assert.Contains("Boxes</label></th><td><input type=\"number\" step=\"any\" name=\"Txt_CDF_BOXES\"", cHtml);
            Assert.Contains("Note</label></th><td><input type=\"text\" name=\"Txt_CDF_NOTE\" id=\"Txt_CDF_NOTE\" class=\"WebTextBox\"", cHtml);
        }
    }
}
