/*
 * Drives the screen end to end for order SO0001 on the fresh database that ScreenTest builds for
 * every test. Most jobs are posted through Program.Serve as a browser would post them, while the
 * last two tests call the model directly. Forms are built from ScreenTest's ORDER and Line
 * strings. Results are read back from the rendered HTML with Box, Listed and Errors, and saved
 * rows with Lines. Most tests first add lines through the screen with AddLines, so the ADDNEW job
 * has to work for the other checks to mean anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Host;
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
    /// <summary>One test a job of the screen.</summary>
    public class JobTests : ScreenTest
    {
        /// <summary>
        /// Sixteen lines are written straight into SO0001 and one is added to SO0002, so the list
        /// has to page and has to leave out the other order. The user field COLOR sets no
        /// COLUMN_NULLABLE, and its label is expected with the compulsory " *".
        /// </summary>
        [Fact]
        public void OpensInsideTheOrderWithFormPagedListLookupToolbarUserFieldsAndCaptions()
        {
            for (int i = 1; i <= 16; i++)
            {
                // SO_DT is the order number followed by a four-digit serial, so serial 7 gives
                // SO00010007, the same form the screen itself assigns in the ADDNEW test.
                Sql("INSERT INTO SORDTLM (SO_NO, SO_DT, SERIAL_NO, ITEM_NO, UOM_CODE) VALUES (@0, @1, @2, 'I001', 'PCS')", "SO0001", "SO0001" + i.ToString("0000"), i);
            }
            AddLines("SO0002", "I001");
            Sql("INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_NAME01, ORDINAL) VALUES ('UID02803B', 'COLOR', 'Colour', 200000)");

            // The order arrives in the query string with an empty form and no IsPostBack, so no
            // line is loaded and the item box comes back empty.
            string cHtml = Program.Serve("ZZLiveBlock=DEMO&UID02803A.XSO_NO=SO0001", "");

            Assert.Equal("", Box(cHtml, "Txt_SORDTLM_ITEM_NO"));
            // SO_DT is carried as a hidden field, not drawn as a box.
            Assert.Contains("<input type=\"hidden\" name=\"Txt_SORDTLM_SO_DT\"", cHtml);
            // A page holds 15 rows here. Sixteen rows give (16 + 14) / 15 = 2 pages, and
            // Wxf_PAGE=1, the zero-based second page, carries only the sixteenth row.
            Assert.Equal(Enumerable.Range(1, 15).Select(i => "SO0001" + i.ToString("0000")), Listed(cHtml));
            Assert.Equal(new[] { "SO00010016" }, Listed(Program.Serve("Wxf_PAGE=1", ORDER)));
            // The first lookup option is the any-column choice.
            Assert.Contains("<select name=\"Txt_Quick_Field\"><option value=\"ZZLOOKUP_ANY_COLUMN\">", cHtml);
            Assert.Contains("?ZZEventArgs=RETRIEVE:FIRST", cHtml);
            Assert.Contains("Colour *</label></th><td><input type=\"text\" name=\"Txt_CDF_COLOR\"", cHtml);
            // This box is drawn only while the demo rights are in place, as the rights test shows
            // by removing them.
            Assert.Contains("id=\"Txt_SORDTLM_UZADD_USER\"", cHtml);
        }

        /// <summary>
        /// NEXT and PREV move from the SO_DT that is posted as the current line, while FIRST and
        /// LAST need none.
        /// </summary>
        [Fact]
        public void MovesThroughTheOrdersLines()
        {
            AddLines("SO0001", "I001", "I002", "I001");

            Assert.Equal("SO00010001", Box(Event("RETRIEVE:FIRST"), "Txt_SORDTLM_SO_DT"));
            Assert.Equal("SO00010003", Box(Event("RETRIEVE:LAST"), "Txt_SORDTLM_SO_DT"));
            Assert.Equal("SO00010002", Box(Event("RETRIEVE:NEXT", ORDER + "&Txt_SORDTLM_SO_DT=SO00010001"), "Txt_SORDTLM_SO_DT"));
            Assert.Equal("SO00010002", Box(Event("RETRIEVE:PREV", ORDER + "&Txt_SORDTLM_SO_DT=SO00010003"), "Txt_SORDTLM_SO_DT"));
        }

        /// <summary>
        /// RETRIEVE: with an empty option loads the line whose SO_DT is posted. A lnk_ value in the
        /// query opens the line by link, with the order posted in the form. CANCEL with the second
        /// line posted gives back the first.
        /// </summary>
        [Fact]
        public void OpensALineByItsKeyOrLinkCancelsAndRestoresTheTab()
        {
            AddLines("SO0001", "I001", "I002");

            Assert.Equal("I002", Box(Event("RETRIEVE:", ORDER + "&Txt_SORDTLM_SO_DT=SO00010002"), "Txt_SORDTLM_ITEM_NO"));
            string cLinked = Program.Serve("ZZEventArgs=RETRIEVE:&lnk_SORDTLM_SO_DT=SO00010002", "ZZLiveBlock=DEMO&UID02803A.XSO_NO=SO0001");
            Assert.Equal("I002", Box(cLinked, "Txt_SORDTLM_ITEM_NO"));
            Assert.Equal("SO00010001", Box(Event("RETRIEVE:CANCEL", ORDER + "&Txt_SORDTLM_SO_DT=SO00010002"), "Txt_SORDTLM_SO_DT"));

            // ACTIVETAB restores the lookup text, the column and the stage from the UID02803B.*
            // values posted for the tab, and that lookup narrows the list to the single I002 line.
            string cHtml = Event("RETRIEVE:ACTIVETAB", ORDER + "&UID02803B.lookup=I002&UID02803B.column=SORDTLM.ITEM_NO&UID02803B.stage=DESIGN");
            Assert.Equal("I002", Box(cHtml, "Txt_Quick_Text"));
            Assert.Contains("<option value=\"SORDTLM.ITEM_NO\" selected>", cHtml);
            Assert.Equal("DESIGN", Box(cHtml, "ZZVIEW_STAGEU_CODE"));
            Assert.Equal(new[] { "SO00010002" }, Listed(cHtml));
        }

        /// <summary>
        /// With lines I001, I002, I002, a lookup on ITEM_NO = I002 loads SO00010002, the first of
        /// the two matches, and lists both.
        /// </summary>
        [Fact]
        public void QuickLookupLoadsTheFirstMatchAndNarrowsTheList()
        {
            AddLines("SO0001", "I001", "I002", "I002");

            string cHtml = Event("RETRIEVE:LOOKUP", ORDER + "&Txt_Quick_Field=SORDTLM.ITEM_NO&Txt_Quick_Text=I002");
            Assert.Equal("SO00010002", Box(cHtml, "Txt_SORDTLM_SO_DT"));
            Assert.Equal(new[] { "SO00010002", "SO00010003" }, Listed(cHtml));
            // No column is posted here, yet the text 0003, which appears only in the SO_DT of
            // SO00010003, still loads that line. The column value written back is empty.
            cHtml = Event("RETRIEVE:LOOKUP", ORDER + "&Txt_Quick_Text=0003");
            Assert.Equal("SO00010003", Box(cHtml, "Txt_SORDTLM_SO_DT"));
            Assert.Equal("", Box(cHtml, "UID02803B.column"));
        }

        [Fact]
        public void PickingARowOfTheListLoadsItsLine()
        {
            AddLines("SO0001", "I001", "I002");
            // Index 1 takes the key of the second row's PICKUP button, since only list rows carry
            // ZZEventOpts. The key is the URL-encoded Base64 of SO_DT=SO00010002.
            string cKey = Regex.Matches(Event("RETRIEVE:FIRST"), "ZZEventOpts=([^&\"]*)")[1].Groups[1].Value;
            Assert.Equal("SO_DT=SO00010002", Encoding.UTF8.GetString(Convert.FromBase64String(HttpUtility.UrlDecode(cKey))));

            string cHtml = Program.Serve("ZZEventArgs=RETRIEVE:PICKUP&ZZEventStatus=VIEW&ZZEventOpts=" + cKey, ORDER);

            Assert.Equal("I002", Box(cHtml, "Txt_SORDTLM_ITEM_NO"));
            // The picked row is marked as the pointer row. Its cells after the button are SO_NO,
            // then SO_DT.
            Assert.Matches("<tr class=\"Pointer\"><td>.*?</td><td>SO0001</td><td>SO00010002</td>", cHtml);
        }

        /// <summary>
        /// Line() posts 2 BOX at price 5 with factor 12. The saved line therefore holds 2 × 12 = 24
        /// in SO_REQ_QTY and 5 × 12 = 60 in SO_UNIT_PRICE, and it is stamped with user DEMO,
        /// security code SALES and right 50. The lines added afterwards show that the serial counts
        /// per order: the second SO0001 line gets 2 and the first SO0002 line gets 1.
        /// </summary>
        [Fact]
        public void AddsALineWithKeyAndSerialPerOrderQuantitiesAndStamps()
        {
            string cHtml = Event("ADDNEW", Line());
            AddLines("SO0001", "I002");
            AddLines("SO0002", "I001");

            Assert.Equal("", Errors(cHtml));
            Assert.Equal("Bolt M6", Box(cHtml, "Txt_VARIABLE_ITEM_NAME01"));
            List<SORDTLMEntity> oLines = Lines();
            SORDTLMEntity o = oLines[0];
            Assert.Equal(new object[] { "SO0001", "SO00010001", 1, 24m, 60m, 12m, new DateTime(2026, 12, 20), "DEMO", "SALES", 50 },
                new object[] { o.SO_NO, o.SO_DT, o.SERIAL_NO, o.SO_REQ_QTY, o.SO_UNIT_PRICE, o.UOM_XCHG, o.SO_REQ_DATE, o.ZADD_USER, o.ZSECURITY_CODE1, o.ZSECURITY_RIGHT });
            Assert.Equal(new[] { "SO00010002:2", "SO00020001:1" }, oLines.Skip(1).Select(l => l.SO_DT + ":" + l.SERIAL_NO));
        }

        /// <summary>
        /// Quantity 3 BOX at factor 12 gives 36, and ZCHG_USER records the logon DEMO.
        /// </summary>
        [Fact]
        public void ChangesALineAndStampsTheChange()
        {
            AddLines("SO0001", "I001");

            Assert.Equal("", Errors(Event("UPDATE", Line(cMkQty: "3", cSoDt: "SO00010001"))));

            SORDTLMEntity o = Lines().Single();
            Assert.Equal(36m, o.SO_REQ_QTY);
            Assert.Equal("DEMO", o.ZCHG_USER);
        }

        /// <summary>
        /// After the first of two lines is deleted, the screen shows the next one instead of an
        /// empty form.
        /// </summary>
        [Fact]
        public void DeletesALineAndShowsTheNext()
        {
            AddLines("SO0001", "I001", "I002");

            string cHtml = Event("DELETE", Line(cSoDt: "SO00010001"));

            Assert.Equal("SO00010002", Box(cHtml, "Txt_SORDTLM_SO_DT"));
            Assert.Equal(new[] { "SO00010002" }, Lines().Select(l => l.SO_DT));
        }

        /// <summary>
        /// The remarks come from the ZZDEFAULT row of this screen, while both names and the unit
        /// BOX are those of item I002.
        /// </summary>
        [Fact]
        public void DefaultsFromTheScreensDefaultsThenTheItemMaster()
        {
            Sql("INSERT INTO ZZDEFAULT (UID_CODE, COLUMN_NAME, DEFAULT_VALUE) VALUES ('UID02803B', 'SO_DT_RMKS', 'Urgent')");

            string cHtml = Event("DEFAULT", ORDER + "&Txt_SORDTLM_ITEM_NO=I002");

            Assert.Equal(new[] { "Nut M6", "Steel nut M6", "BOX", "Urgent" },
                new[] { "Txt_VARIABLE_ITEM_NAME01", "Txt_VARIABLE_ITEM_NAME02", "Txt_SORDTLM_UOM_CODE", "Txt_SORDTLM_SO_DT_RMKS" }.Select(n => Box(cHtml, n)));
        }

        /// <summary>
        /// PRINT:LABEL raises no error, keeps the posted boxes, returns to VIEW and saves nothing.
        /// </summary>
        [Fact]
        public void AUserDefinedActionPassesTheLineThrough()
        {
            string cHtml = Program.Serve("ZZEventArgs=PRINT:LABEL&ZZEventStatus=VIEW", Line());

            Assert.Equal("", Errors(cHtml));
            Assert.Equal("I001", Box(cHtml, "Txt_SORDTLM_ITEM_NO"));
            Assert.Equal("VIEW", Box(cHtml, "ZZVIEW_STATUS_CODE"));
            Assert.Empty(Lines());
        }

        /// <summary>
        /// T1 names the column and V1 the value to match. PK_DATA holds the Base64 of the key text
        /// SO_DT=value, and Top = 1 caps the result at one row.
        /// </summary>
        [Fact]
        public void SearchReturnsTheMatchingRowsWithTheirKeys()
        {
            AddLines("SO0001", "I001", "I002", "I001");
            XEventArgs oArgs = new XEventArgs();
            oArgs.Data["T1"] = "SORDTLM.ITEM_NO";
            oArgs.Data["V1"] = "I001";

            Wxf oWxf = Model().Search(oArgs, new UID02803BE()).Wxf;

            Assert.Equal(new object[] { "SO00010001", "SO00010003" }, oWxf.Rows.Select(r => r["SO_DT"]));
            Assert.Equal(Convert.ToBase64String(Encoding.UTF8.GetBytes("SO_DT=SO00010003")), oWxf.Rows[1]["PK_DATA"]);
            oArgs.Top = 1;
            Assert.Single(Model().Search(oArgs, new UID02803BE()).Wxf.Rows);
        }

        /// <summary>
        /// Verify and Default each take and return a batch. Verify records an unknown item as an
        /// exception on that entity, and Default replaces the given unit PCS with the item's BOX.
        /// </summary>
        [Fact]
        public void VerifiesAndDefaultsABatch()
        {
            UID02803BM oModel = Model();

            List<UID02803BE> oVerified = oModel.Verify(new List<UID02803BE> { Entity("I001"), Entity("I999") });
            List<UID02803BE> oDefaulted = oModel.Default(new List<UID02803BE> { Entity("I002") });

            Assert.Empty(oVerified[0].Exceptions);
            Assert.Contains(oVerified[1].Exceptions, e => e.Name == "ITEM_NO" && e.Logistic == "DataNotFd");
            Assert.Equal("BOX", oDefaulted[0].UOM_CODE);
        }

        /// <summary>
        /// Builds a model on the same database file with live block and logon DEMO, and calls
        /// Initialize before handing it out.
        /// </summary>
        private static UID02803BM Model()
        {
            UID02803BM oModel = new UID02803BM { Trans = new StreamContext(ZZGeneral.DbName()), ZZLiveBlock = "DEMO", ZZLOGON_ID = "DEMO" };
            oModel.Initialize();
            return oModel;
        }

        private static UID02803BE Entity(string cItem)
        {
            // Sets only the fields the checks need: the item, unit PCS, quantity and price 1, and
            // a required date.
            return new UID02803BE { ITEM_NO = cItem, UOM_CODE = "PCS", MK_REQ_QTY = 1, MK_UNIT_PRICE = 1, SO_REQ_DATE = DateTime.Today };
        }
    }
}
