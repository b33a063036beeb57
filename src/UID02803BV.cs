/*
 * Builds, fills and renders a web form for one SORDTLM row, with a paged grid of rows beneath it.
 * OnInit reads the request state from XStatus and the session's live block, then creates the
 * shared StreamContext. It then loads panels and captions, sets up and adds every field control to
 * an XForm, adds controls for custom-defined fields, and builds the grid before initializing the
 * Window. getValue copies the entity into the controls, and setValue copies the controls back into
 * the entity. Render builds toolbars, filters the grid by the SO_NO held in the UID02803A panel
 * and by the lookup text, then renders the window. Render uses Trans, oWindow and the grid as
 * OnInit left them, so OnInit must run first.
 */
namespace Ixlelin.UserPanel
{
	/// <summary>
	/// UID02803B.
	/// </summary>
	using System;
	using Dot.StreamObject;
	using Ixlelin.Framework;
	using Ixlelin.Framework.Business;
	using Ixlelin.Framework.UI;
	using Ixlelin.Framework.Util;

	/// <summary>
	/// Each control is a field of its own, so the same object that OnInit sets up is filled by
	/// getValue, read by setValue and drawn when oWindow renders.
	/// </summary>
	public class UID02803BV
	{
		//程式編碼
		private const string ZFILE_NAME = "UID02803BV";
		/// <summary>
		/// Passed to _WebCellsPanel.ZZMUKI_EDITION in OnInit; nothing else reads it.
		/// </summary>
		private const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// Null until OnInit creates it. It collects the fixed field controls, one control per
		/// custom-defined field, the hidden folder box and the permission captions, and is then
		/// handed to oWindow.
		/// </summary>
		private XForm oXForm;
		
		/// <summary>
		/// Created in OnInit from DbName and given to the converter, the permission check, the
		/// panels, the lookup, the toolbar builders and the grid, so all of them share one context.
		/// </summary>
		private StreamContext Trans;
		//Panel畫板
		private WebPanels objWebPanels = new WebPanels();
		private XEventArgs objXEventArgs = new XEventArgs();
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		/// <summary>
		/// Holds the keyed request and window state. OnInit reads it and stores the UID and query
		/// codes in it. Render writes the view status and stage back into it and hands the whole
		/// object to oWindow.
		/// </summary>
		private XStatus _STATUS_DATA = new XStatus();
		/// <summary>
		/// The text of the lookup box, set through ZZLookup, is the search value for the grid
		/// filter built in Render.
		/// </summary>
		private WebLookup _WebLookup = new WebLookup();
		/// <summary>
		/// Its Text, set through ZZWebOption, selects which column or columns the lookup text
		/// filters in Render. Its entries are added in OnInit.
		/// </summary>
		private WebOption _WebOption = new WebOption();
		private Window oWindow = new Window();
		/// <summary>
		/// Replaced in Render by the buttons dbToolbar produces for "BASIC;", which are then added
		/// to the window's toolbar.
		/// </summary>
		private WebBTNS objWebBTNS = new WebBTNS();
		/// <summary>
		/// The grid named "Wxf" that lists rows 15 per page. Its filters are added in Render before
		/// Process is called.
		/// </summary>
		private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
		/// <summary>
		/// These security and audit captions are filled by getValue in every case, but OnInit adds
		/// them to the form only when AccessRight grants SECURITY_CODE.
		/// </summary>
		private WebCaption objSORDTLM_USECURITY_CODE1 = new WebCaption();
		private WebCaption objSORDTLM_USECURITY_CODE2 = new WebCaption();
		private WebCaption objSORDTLM_USECURITY_CODE3 = new WebCaption();
		private WebCaption objSORDTLM_USECURITY_CODE4 = new WebCaption();
		private WebCaption objSORDTLM_USECURITY_CODE5 = new WebCaption();
		private WebCaption objSORDTLM_USECURITY_CODE6 = new WebCaption();
		private WebCaption objSORDTLM_UZADD_DATE = new WebCaption();
		private WebCaption objSORDTLM_UZADD_USER = new WebCaption();
		private WebCaption objSORDTLM_UZCHG_DATE = new WebCaption();
		private WebCaption objSORDTLM_UZCHG_USER = new WebCaption();
		private WebCaption objSORDTLM_USECURITY_RIGHT = new WebCaption();
		private WebCaption objSORDTLM_USTAGE_CODE = new WebCaption();
		/// <summary>
		/// Its Index of 102002 falls between SO_NO (102000) and SO_DT (103000) in the form's
		/// numbering. It starts with STATUS_CODE "HIDDEN".
		/// </summary>
		private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox(); //Folder.UXDIR_CODE
		/// <summary>
		/// Added to the form in every case, not only when the permission check passes. Its text is
		/// set to UID_CODE in OnInit.
		/// </summary>
		private WebCaption objSORDTLM_XUID_CODE = new WebCaption();
		/// <summary>
		/// Receives each control created for a custom-defined field in OnInit. getValue and
		/// setValue do not move values to or from these controls.
		/// </summary>
		private System.Collections.Generic.List<AComponent> _ZZCDFElect = new System.Collections.Generic.List<AComponent>();
		/// <summary>
		/// get all exception .
		/// </summary>
		public System.Collections.Generic.List<LogisticException> Exceptions = new System.Collections.Generic.List<LogisticException>();

		/// <summary>
		/// Only read and written through the ATVT_CODE property.
		/// </summary>
		private string _ATVT_CODE = "";
		//新版UID程式編碼
		private string UID_CODE = "UID02803B";
		//系統參數
		private string _DbName = "";
		/// <summary>
		/// Starts as "NONE". The toolbar builders in Render read the entity's DATA_STATUS_CODE, not
		/// this field.
		/// </summary>
		private string _DATA_STATUS_CODE = "NONE";
		/// <summary>
		/// Taken from the status data in OnInit. If that value is empty, it falls back to the
		/// LOGON_LANG value in the live block.
		/// </summary>
		private string _LOGON_LANG = "";
		/// <summary>
		/// Key into XLiveManagement that selects the session block supplying LOGON_ID and, when
		/// needed, LOGON_LANG.
		/// </summary>
		private string _ZZLiveBlock = "";
		private string _ZZEventOpts = "";
		private string _ZZVIEW_STATUS_CODE = "";
		private string _ZZVIEW_STAGEU_CODE = "";
		private string _ZZEventStatus = "";
		private string _ZZEventStage = "";
		private string _ZZEventArgs = "";
		/// <summary>
		/// Read from the live block in OnInit and passed to AccessRight to decide whether the
		/// security captions appear.
		/// </summary>
		private string _ZZLOGON_ID = "";
		//共用function元件
		private XConvert _Convert = new XConvert();
		/// <summary>
		/// Replaced by a new instance in OnInit, which also calls LoadCaption on it before any
		/// Caption lookup is made.
		/// </summary>
		private ZZCaptions _Captions = new ZZCaptions();
		/// <summary>
		/// The source for getValue and the target for setValue. Render reads PK_DATA and
		/// DATA_STATUS_CODE from it. The Entity property can swap it out.
		/// </summary>
		private UID02803BE _UID02803BEntity = new UID02803BE();
		//各元件
		private WebTextBox objSORDTLM_SO_NO = new WebTextBox();
		private WebTextBox objSORDTLM_SO_DT = new WebTextBox();
		private WebDigitBox objSORDTLM_SERIAL_NO = new WebDigitBox();
		private WebTextBox objSORDTLM_ITEM_NO = new WebTextBox();
		/// <summary>
		/// Attached to objSORDTLM_ITEM_NO as its Browser in OnInit, with UGET_CODE "BXD20057A".
		/// </summary>
		private WebBrowser objSORDTLM_ITEM_NOBrw = new WebBrowser();
		private WebTextBox objVARIABLE_ITEM_NAME01 = new WebTextBox();
		private WebTextBox objSORDTLM_UOM_CODE = new WebTextBox();
		private WebTextBox objVARIABLE_ITEM_NAME02 = new WebTextBox();
		private WebTextBox objSORDTLM_CUS_ITEM_NO = new WebTextBox();
		private WebTextBox objSORDTLM_CUS_ITEM_NAME01 = new WebTextBox();
		private WebFloatBox objSORDTLM_MK_REQ_QTY = new WebFloatBox();
		private WebFloatBox objSORDTLM_SO_REQ_QTY = new WebFloatBox();
		private WebFloatBox objSORDTLM_UOM_XCHG = new WebFloatBox();
		private WebFloatBox objSORDTLM_MK_UNIT_PRICE = new WebFloatBox();
		private WebFloatBox objSORDTLM_SO_UNIT_PRICE = new WebFloatBox();
		private WebTextBox objSORDTLM_MK_UOM_CODE = new WebTextBox();
		private WebBrowser objSORDTLM_MK_UOM_CODEBrw = new WebBrowser();
		private WebDateBox objSORDTLM_SO_REQ_DATE = new WebDateBox();
		private WebDateBox objSORDTLM_SO_ETD_DATE = new WebDateBox();
		private WebDateBox objSORDTLM_SO_ETA_DATE = new WebDateBox();
		private WebFloatBox objSORDTLM_DISCOUNT_RATE = new WebFloatBox();
		private WebMemoBox objSORDTLM_SO_DT_RMKS = new WebMemoBox();

		/// <summary>
		/// 預設建構元
		/// </summary>
		public UID02803BV()
		{

		}

		/// <summary>
		/// 資料物件轉網頁物件，存檔時用
		/// </summary>
		public void setValue()
		{
			//存檔用
			_UID02803BEntity.SO_NO = _Convert.ToString(objSORDTLM_SO_NO.Text);
			_UID02803BEntity.SO_DT = _Convert.ToString(objSORDTLM_SO_DT.Text);
			// On the first request (IsPostBack is empty), a non-empty lnk_SORDTLM_SO_DT request
			// value replaces the SO_DT just read from the hidden box. This check must stay after
			// that read, or the box value would overwrite the linked one. On postbacks the box
			// value is always kept.
			if (_STATUS_DATA["IsPostBack"] == "")
			{
				if (ZZGeneral.XRequest("lnk_SORDTLM_SO_DT") != "")
				{
					_UID02803BEntity.SO_DT = ZZGeneral.XRequest("lnk_SORDTLM_SO_DT");
				}
			}
			// SERIAL_NO is the only field converted with ToInt. Its control is a WebDigitBox with
			// Length 5 and no decimals.
			_UID02803BEntity.SERIAL_NO = _Convert.ToInt(objSORDTLM_SERIAL_NO.Text);
			_UID02803BEntity.ITEM_NO = _Convert.ToString(objSORDTLM_ITEM_NO.Text);
			_UID02803BEntity.ITEM_NAME01 = _Convert.ToString(objVARIABLE_ITEM_NAME01.Text);
			_UID02803BEntity.UOM_CODE = _Convert.ToString(objSORDTLM_UOM_CODE.Text);
			_UID02803BEntity.ITEM_NAME02 = _Convert.ToString(objVARIABLE_ITEM_NAME02.Text);
			_UID02803BEntity.CUS_ITEM_NO = _Convert.ToString(objSORDTLM_CUS_ITEM_NO.Text);
			_UID02803BEntity.CUS_ITEM_NAME01 = _Convert.ToString(objSORDTLM_CUS_ITEM_NAME01.Text);
			// The quantity, exchange, price and discount boxes become decimals. Their displayed
			// decimal places are set per control in OnInit, for example 4 for SO_UNIT_PRICE and 2
			// for the others.
			_UID02803BEntity.MK_REQ_QTY = _Convert.ToDecimal(objSORDTLM_MK_REQ_QTY.Text);
			_UID02803BEntity.SO_REQ_QTY = _Convert.ToDecimal(objSORDTLM_SO_REQ_QTY.Text);
			_UID02803BEntity.UOM_XCHG = _Convert.ToDecimal(objSORDTLM_UOM_XCHG.Text);
			_UID02803BEntity.MK_UNIT_PRICE = _Convert.ToDecimal(objSORDTLM_MK_UNIT_PRICE.Text);
			_UID02803BEntity.SO_UNIT_PRICE = _Convert.ToDecimal(objSORDTLM_SO_UNIT_PRICE.Text);
			_UID02803BEntity.MK_UOM_CODE = _Convert.ToString(objSORDTLM_MK_UOM_CODE.Text);
			// The three date boxes are parsed by _Convert.ToDateTime. getValue turns the entity
			// dates back to text with _Convert.ToString.
			_UID02803BEntity.SO_REQ_DATE = _Convert.ToDateTime(objSORDTLM_SO_REQ_DATE.Text);
			_UID02803BEntity.SO_ETD_DATE = _Convert.ToDateTime(objSORDTLM_SO_ETD_DATE.Text);
			_UID02803BEntity.SO_ETA_DATE = _Convert.ToDateTime(objSORDTLM_SO_ETA_DATE.Text);
			_UID02803BEntity.DISCOUNT_RATE = _Convert.ToDecimal(objSORDTLM_DISCOUNT_RATE.Text);
			_UID02803BEntity.SO_DT_RMKS = _Convert.ToString(objSORDTLM_SO_DT_RMKS.Text);
			//end 存檔用
		}

		/// <summary>
		/// 資料物件轉網頁物件，OPEN或是撈資料時用
		/// </summary>
		public void getValue()
		{
			// Publishes the row's SO_DT in the panel slot XSO_DT under the UID02803B key before
			// the controls are filled.
			objWebPanels["UID02803B", "XSO_DT"] = _Convert.ToString(_UID02803BEntity.SO_DT);
			//User 做的畫面物件擺到各物件
			objSORDTLM_SO_NO.Text = _Convert.ToString(_UID02803BEntity.SO_NO);
			objSORDTLM_SO_DT.Text = _Convert.ToString(_UID02803BEntity.SO_DT);
			// The integer SERIAL_NO goes back to text through _Convert, the reverse of the ToInt
			// in setValue.
			objSORDTLM_SERIAL_NO.Text = _Convert.ToString(_UID02803BEntity.SERIAL_NO);
			objSORDTLM_ITEM_NO.Text = _Convert.ToString(_UID02803BEntity.ITEM_NO);
			objVARIABLE_ITEM_NAME01.Text = _Convert.ToString(_UID02803BEntity.ITEM_NAME01);
			objSORDTLM_UOM_CODE.Text = _Convert.ToString(_UID02803BEntity.UOM_CODE);
			objVARIABLE_ITEM_NAME02.Text = _Convert.ToString(_UID02803BEntity.ITEM_NAME02);
			objSORDTLM_CUS_ITEM_NO.Text = _Convert.ToString(_UID02803BEntity.CUS_ITEM_NO);
			objSORDTLM_CUS_ITEM_NAME01.Text = _Convert.ToString(_UID02803BEntity.CUS_ITEM_NAME01);
			objSORDTLM_MK_REQ_QTY.Text = _Convert.ToString(_UID02803BEntity.MK_REQ_QTY);
			objSORDTLM_SO_REQ_QTY.Text = _Convert.ToString(_UID02803BEntity.SO_REQ_QTY);
			objSORDTLM_UOM_XCHG.Text = _Convert.ToString(_UID02803BEntity.UOM_XCHG);
			objSORDTLM_MK_UNIT_PRICE.Text = _Convert.ToString(_UID02803BEntity.MK_UNIT_PRICE);
			objSORDTLM_SO_UNIT_PRICE.Text = _Convert.ToString(_UID02803BEntity.SO_UNIT_PRICE);
			objSORDTLM_MK_UOM_CODE.Text = _Convert.ToString(_UID02803BEntity.MK_UOM_CODE);
			objSORDTLM_SO_REQ_DATE.Text = _Convert.ToString(_UID02803BEntity.SO_REQ_DATE);
			objSORDTLM_SO_ETD_DATE.Text = _Convert.ToString(_UID02803BEntity.SO_ETD_DATE);
			objSORDTLM_SO_ETA_DATE.Text = _Convert.ToString(_UID02803BEntity.SO_ETA_DATE);
			objSORDTLM_DISCOUNT_RATE.Text = _Convert.ToString(_UID02803BEntity.DISCOUNT_RATE);
			objSORDTLM_SO_DT_RMKS.Text = _Convert.ToString(_UID02803BEntity.SO_DT_RMKS);
			//個人權限
			objSORDTLM_USECURITY_CODE1.Text = _UID02803BEntity.USECURITY_CODE1;
			objSORDTLM_USECURITY_CODE2.Text = _UID02803BEntity.USECURITY_CODE2;
			objSORDTLM_USECURITY_CODE3.Text = _UID02803BEntity.USECURITY_CODE3;
			objSORDTLM_USECURITY_CODE4.Text = _UID02803BEntity.USECURITY_CODE4;
			objSORDTLM_USECURITY_CODE5.Text = _UID02803BEntity.USECURITY_CODE5;
			objSORDTLM_USECURITY_CODE6.Text = _UID02803BEntity.USECURITY_CODE6;
			// USECURITY_RIGHT is the one audit value turned to text with its own ToString rather
			// than _Convert.
			objSORDTLM_USECURITY_RIGHT.Text = _UID02803BEntity.USECURITY_RIGHT.ToString();
			objSORDTLM_UZADD_DATE.Text = _UID02803BEntity.UZADD_DATE;
			objSORDTLM_UZADD_USER.Text = _UID02803BEntity.UZADD_USER;
			objSORDTLM_UZCHG_DATE.Text = _UID02803BEntity.UZCHG_DATE;
			objSORDTLM_UZCHG_USER.Text = _UID02803BEntity.UZCHG_USER;
			//end
		}

		/// <summary>
		/// 由上層架構要求進行初始
		/// </summary>
		public void OnInit(System.Web.HttpContext objHttpContext)
		{
			//XID轉UID用
			UID_CODE = "UID02803B";
			//取得資料庫名稱
			DbName = ZZGeneral.DbName();
			//STATUS_DATA初始
			_STATUS_DATA.OnInit(objHttpContext);
			// Stores the form and query codes in the shared status. "QID02803B" is also the
			// USQL_CODE given to the grid further down.
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
			_STATUS_DATA["ZZUSQL_CODE"] = "QID02803B";
			//帶入最新的_STATUS_DATA["ZZEventOpts"]
			ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			ZZEventStage = _STATUS_DATA["ZZEventStage"];
			ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
			//設定StreamContext
			Trans = new StreamContext(DbName);

			ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
			// A shared instance. Its DbName is set before indexing by ZZLiveBlock to read the
			// session's LOGON_ID.
			XLiveManagement oXLiveManagement = XLiveManagement.getInstance();
			oXLiveManagement.DbName = DbName;
			ZZLOGON_ID = oXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");

			if (LOGON_LANG == "")
			{
				LOGON_LANG = oXLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			}
			//共用function
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;
			//WEB標題列
			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;
			//個人權限
			_DocsPermission.Trans = Trans;
			//建立WEB Panels
			dbTab oTableXPanel = new dbTab();
			oTableXPanel.UID_CODE = UID_CODE;
			oTableXPanel.Trans = Trans;
			oTableXPanel.Create();
			//取回DB的Panel
			objWebPanels = oTableXPanel.Panels;
			//將Panel加入Window
			oWindow.AddPanels(objWebPanels);

			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;
			ZZSetting oZZSetting = new ZZSetting ();
			oZZSetting.Trans = Trans;
			//增加WEB標題，從DB讀取
			_Captions.LoadCaption();
			//加入WebOption
			_WebOption.Name = "Txt_Quick_Field";
			//先隱藏再判斷
			_WebOption.STATUS_CODE = "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";
			bool LookupAnyColumn = oZZSetting.getBoolean ("ZZLOOKUP_ANY_COLUMN", "YES");
			if (LookupAnyColumn) {
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
				_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STAGEU_CODE = "HIDDEN";
			}
			// Eight column keys. Render builds the same eight, in the same order, into its
			// any-column list, so a column added here must be added there too.
			_WebOption.Add("SORDTLM.SO_NO", _Captions.Caption(UID_CODE, "lbl_SO_NO"));
			_WebOption.Add("SORDTLM.SO_DT", _Captions.Caption(UID_CODE, "lbl_SO_DT"));
			_WebOption.Add("SORDTLM.ITEM_NO", _Captions.Caption(UID_CODE, "lbl_ITEM_NO"));
			_WebOption.Add("SORDTLM.UOM_CODE", _Captions.Caption(UID_CODE, "lbl_UOM_CODE"));
			_WebOption.Add("SORDTLM.CUS_ITEM_NO", _Captions.Caption(UID_CODE, "lbl_CUS_ITEM_NO"));
			_WebOption.Add("SORDTLM.CUS_ITEM_NAME01", _Captions.Caption(UID_CODE, "lbl_CUS_ITEM_NAME01"));
			_WebOption.Add("SORDTLM.MK_UOM_CODE", _Captions.Caption(UID_CODE, "lbl_MK_UOM_CODE"));
			_WebOption.Add("SORDTLM.SO_DT_RMKS", _Captions.Caption(UID_CODE, "lbl_SO_DT_RMKS"));
			//加入Lookup
			_WebLookup.UGET_CODE = "QDD02803B";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
			_WebLookup.XWebOption = _WebOption;
			oWindow.AddLookUp(_WebLookup);

			XOption oXOption = new XOption();
			oXOption.UID_CODE = UID_CODE;
			oXOption.Trans = Trans;
			// Processed only after all controls are on the form, and its Depends are then added to
			// it.
			XDepend oXDepend = new XDepend();
			oXDepend.UID_CODE = UID_CODE;
			oXDepend.Trans = Trans;
			// Processed after the fixed fields are added. Each row it yields becomes one extra
			// control.
			ZZCDF oCDF = new ZZCDF();
			oCDF.UID_CODE = UID_CODE;
			oCDF.Trans = Trans;

			//user 畫面物件
			//Form表格
			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;
			// Each fixed field follows the same pattern: a Name of "Txt_" plus table and column,
			// then Length, Decimal_Point, STATUS_CODE, Compulsory, a caption keyed "lbl_" plus
			// column, layout flags and an Index rising by 1000 from 102000.
			objSORDTLM_SO_NO.Name = "Txt_SORDTLM_SO_NO";
			objSORDTLM_SO_NO.OnBlurEvents = "";
			objSORDTLM_SO_NO.Length = 12;
			objSORDTLM_SO_NO.Height = 0;
			objSORDTLM_SO_NO.Decimal_Point = 0;
			objSORDTLM_SO_NO.STATUS_CODE = "";
			objSORDTLM_SO_NO.Compulsory = false;
			objSORDTLM_SO_NO.Caption = _Captions.Caption(UID_CODE, "lbl_SO_NO");
			objSORDTLM_SO_NO.COLSPAN = 1;
			objSORDTLM_SO_NO.ROWSPAN = 1;
			objSORDTLM_SO_NO.Index = 102000;
			objSORDTLM_SO_NO.NEW_LINE = true;
			objSORDTLM_SO_NO.NEW_CELL = true;
			objSORDTLM_SO_NO.LINE_REVEAL = false;
			oXForm.AddObject(objSORDTLM_SO_NO);
			// SO_DT is added with STATUS_CODE "HIDDEN". Its value still passes through getValue
			// and setValue, and through the linked request value on a first request.
			objSORDTLM_SO_DT.Name = "Txt_SORDTLM_SO_DT";
			objSORDTLM_SO_DT.OnBlurEvents = "";
			objSORDTLM_SO_DT.Length = 16;
			objSORDTLM_SO_DT.Height = 0;
			objSORDTLM_SO_DT.Decimal_Point = 0;
			objSORDTLM_SO_DT.STATUS_CODE = "HIDDEN";
			objSORDTLM_SO_DT.Compulsory = false;
			objSORDTLM_SO_DT.Caption = _Captions.Caption(UID_CODE, "lbl_SO_DT");
			objSORDTLM_SO_DT.COLSPAN = 1;
			objSORDTLM_SO_DT.ROWSPAN = 1;
			objSORDTLM_SO_DT.Index = 103000;
			objSORDTLM_SO_DT.NEW_LINE = true;
			objSORDTLM_SO_DT.NEW_CELL = true;
			objSORDTLM_SO_DT.LINE_REVEAL = false;
			oXForm.AddObject(objSORDTLM_SO_DT);
			objSORDTLM_SERIAL_NO.Name = "Txt_SORDTLM_SERIAL_NO";
			objSORDTLM_SERIAL_NO.OnBlurEvents = "";
			objSORDTLM_SERIAL_NO.Length = 5;
			objSORDTLM_SERIAL_NO.Height = 0;
			objSORDTLM_SERIAL_NO.Decimal_Point = 0;
			objSORDTLM_SERIAL_NO.STATUS_CODE = "";
			objSORDTLM_SERIAL_NO.Compulsory = false;
			objSORDTLM_SERIAL_NO.Caption = _Captions.Caption(UID_CODE, "lbl_SERIAL_NO");
			objSORDTLM_SERIAL_NO.COLSPAN = 1;
			objSORDTLM_SERIAL_NO.ROWSPAN = 1;
			objSORDTLM_SERIAL_NO.Index = 104000;
			objSORDTLM_SERIAL_NO.NEW_LINE = false;
			objSORDTLM_SERIAL_NO.NEW_CELL = true;
			objSORDTLM_SERIAL_NO.LINE_REVEAL = false;
			oXForm.AddObject(objSORDTLM_SERIAL_NO);
			objSORDTLM_ITEM_NO.Name = "Txt_SORDTLM_ITEM_NO";
			objSORDTLM_ITEM_NO.OnBlurEvents = "";
			objSORDTLM_ITEM_NO.Length = 18;
			objSORDTLM_ITEM_NO.Height = 0;
			objSORDTLM_ITEM_NO.Decimal_Point = 0;
			// Unlike SO_NO, whose STATUS_CODE is empty, ITEM_NO carries "ADDNEW,UPDATE" and is
			// compulsory.
			objSORDTLM_ITEM_NO.STATUS_CODE = "ADDNEW,UPDATE";
			objSORDTLM_ITEM_NO.Compulsory = true;
			objSORDTLM_ITEM_NO.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NO");
			objSORDTLM_ITEM_NO.COLSPAN = 1;
			objSORDTLM_ITEM_NO.ROWSPAN = 1;
			objSORDTLM_ITEM_NO.Index = 105000;
			objSORDTLM_ITEM_NO.NEW_LINE = true;
			objSORDTLM_ITEM_NO.NEW_CELL = true;
			objSORDTLM_ITEM_NO.LINE_REVEAL = false;
			oXForm.AddObject(objSORDTLM_ITEM_NO);
			// The browser is attached after the text box is added to the form. It looks up
			// BXD20057A with PARTBLM.ITEM_NO as its active field.
			objSORDTLM_ITEM_NO.Browser = objSORDTLM_ITEM_NOBrw;
			objSORDTLM_ITEM_NOBrw.UGET_CODE = "BXD20057A";
			objSORDTLM_ITEM_NOBrw.Data_Viewer = "";
			objSORDTLM_ITEM_NOBrw.ACTIVE_FIELD = "PARTBLM.ITEM_NO";
			//為瀏覽率需要
			objSORDTLM_ITEM_NO.OnBlurEvents = "RefreshData('BXD20057A','XREF','Txt_SORDTLM_ITEM_NO');";
			objSORDTLM_ITEM_NO.OnBlurEvents = "RefreshData('BXD20057A','VIEW','Txt_SORDTLM_ITEM_NO');";
			objSORDTLM_ITEM_NO.UGET_CODE = "BXD20057A";
			objVARIABLE_ITEM_NAME01.Name = "Txt_VARIABLE_ITEM_NAME01";
			objVARIABLE_ITEM_NAME01.OnBlurEvents = "";
			objVARIABLE_ITEM_NAME01.Length = 40;
			objVARIABLE_ITEM_NAME01.Height = 0;
			objVARIABLE_ITEM_NAME01.Decimal_Point = 0;
			objVARIABLE_ITEM_NAME01.STATUS_CODE = "";
			objVARIABLE_ITEM_NAME01.Compulsory = false;
			objVARIABLE_ITEM_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NAME01");
			// The item-name and customer-item-name boxes, and the remarks box further down, span 4
			// columns. The other fixed fields span 1.
			objVARIABLE_ITEM_NAME01.COLSPAN = 4;
			objVARIABLE_ITEM_NAME01.ROWSPAN = 1;
			objVARIABLE_ITEM_NAME01.Index = 106000;
			objVARIABLE_ITEM_NAME01.NEW_LINE = false;
			objVARIABLE_ITEM_NAME01.NEW_CELL = true;
			objVARIABLE_ITEM_NAME01.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_ITEM_NAME01);
			objSORDTLM_UOM_CODE.Name = "Txt_SORDTLM_UOM_CODE";
			objSORDTLM_UOM_CODE.OnBlurEvents = "";
			objSORDTLM_UOM_CODE.Length = 6;
			objSORDTLM_UOM_CODE.Height = 0;
			objSORDTLM_UOM_CODE.Decimal_Point = 0;
			objSORDTLM_UOM_CODE.STATUS_CODE = "";
			objSORDTLM_UOM_CODE.Compulsory = true;
			objSORDTLM_UOM_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UOM_CODE");
			objSORDTLM_UOM_CODE.COLSPAN = 1;
			objSORDTLM_UOM_CODE.ROWSPAN = 1;
			objSORDTLM_UOM_CODE.Index = 107000;
			objSORDTLM_UOM_CODE.NEW_LINE = true;
			objSORDTLM_UOM_CODE.NEW_CELL = true;
			objSORDTLM_UOM_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objSORDTLM_UOM_CODE);
			objVARIABLE_ITEM_NAME02.Name = "Txt_VARIABLE_ITEM_NAME02";
			objVARIABLE_ITEM_NAME02.OnBlurEvents = "";
			objVARIABLE_ITEM_NAME02.Length = 40;
			objVARIABLE_ITEM_NAME02.Height = 0;
			objVARIABLE_ITEM_NAME02.Decimal_Point = 0;
			objVARIABLE_ITEM_NAME02.STATUS_CODE = "";
			objVARIABLE_ITEM_NAME02.Compulsory = false;
			objVARIABLE_ITEM_NAME02.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NAME02");
			objVARIABLE_ITEM_NAME02.COLSPAN = 4;
			objVARIABLE_ITEM_NAME02.ROWSPAN = 1;
			objVARIABLE_ITEM_NAME02.Index = 108000;
			objVARIABLE_ITEM_NAME02.NEW_LINE = false;
			objVARIABLE_ITEM_NAME02.NEW_CELL = true;
			objVARIABLE_ITEM_NAME02.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_ITEM_NAME02);
			objSORDTLM_CUS_ITEM_NO.Name = "Txt_SORDTLM_CUS_ITEM_NO";
			objSORDTLM_CUS_ITEM_NO.OnBlurEvents = "";
			objSORDTLM_CUS_ITEM_NO.Length = 18;
			objSORDTLM_CUS_ITEM_NO.Height = 0;
			objSORDTLM_CUS_ITEM_NO.Decimal_Point = 0;
			objSORDTLM_CUS_ITEM_NO.STATUS_CODE = "ADDNEW,UPDATE";
			objSORDTLM_CUS_ITEM_NO.Compulsory = false;
			objSORDTLM_CUS_ITEM_NO.Caption = _Captions.Caption(UID_CODE, "lbl_CUS_ITEM_NO");
			objSORDTLM_CUS_ITEM_NO.COLSPAN = 1;
			objSORDTLM_CUS_ITEM_NO.ROWSPAN = 1;
			objSORDTLM_CUS_ITEM_NO.Index = 109000;
			objSORDTLM_CUS_ITEM_NO.NEW_LINE = true;
			objSORDTLM_CUS_ITEM_NO.NEW_CELL = true;
			objSORDTLM_CUS_ITEM_NO.LINE_REVEAL = false;
			oXForm.AddObject(objSORDTLM_CUS_ITEM_NO);
			objSORDTLM_CUS_ITEM_NAME01.Name = "Txt_SORDTLM_CUS_ITEM_NAME01";
			objSORDTLM_CUS_ITEM_NAME01.OnBlurEvents = "";
			objSORDTLM_CUS_ITEM_NAME01.Length = 40;
			objSORDTLM_CUS_ITEM_NAME01.Height = 0;
			objSORDTLM_CUS_ITEM_NAME01.Decimal_Point = 0;
			objSORDTLM_CUS_ITEM_NAME01.STATUS_CODE = "ADDNEW,UPDATE";
			objSORDTLM_CUS_ITEM_NAME01.Compulsory = false;
			objSORDTLM_CUS_ITEM_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_CUS_ITEM_NAME01");
			objSORDTLM_CUS_ITEM_NAME01.COLSPAN = 4;
			objSORDTLM_CUS_ITEM_NAME01.ROWSPAN = 1;
			objSORDTLM_CUS_ITEM_NAME01.Index = 110000;
			objSORDTLM_CUS_ITEM_NAME01.NEW_LINE = false;
			objSORDTLM_CUS_ITEM_NAME01.NEW_CELL = true;
			objSORDTLM_CUS_ITEM_NAME01.LINE_REVEAL = false;
			oXForm.AddObject(objSORDTLM_CUS_ITEM_NAME01);
			objSORDTLM_MK_REQ_QTY.Name = "Txt_SORDTLM_MK_REQ_QTY";
			objSORDTLM_MK_REQ_QTY.OnBlurEvents = "";
			objSORDTLM_MK_REQ_QTY.Length = 20;
			objSORDTLM_MK_REQ_QTY.Height = 0;
			objSORDTLM_MK_REQ_QTY.Decimal_Point = 2;
			objSORDTLM_MK_REQ_QTY.STATUS_CODE = "ADDNEW,UPDATE";
			objSORDTLM_MK_REQ_QTY.Compulsory = true;
			objSORDTLM_MK_REQ_QTY.Caption = _Captions.Caption(UID_CODE, "lbl_MK_REQ_QTY");
			objSORDTLM_MK_REQ_QTY.COLSPAN = 1;
			objSORDTLM_MK_REQ_QTY.ROWSPAN = 1;
			objSORDTLM_MK_REQ_QTY.Index = 111000;
			objSORDTLM_MK_REQ_QTY.NEW_LINE = true;
			objSORDTLM_MK_REQ_QTY.NEW_CELL = true;
			objSORDTLM_MK_REQ_QTY.LINE_REVEAL = false;
			oXForm.AddObject(objSORDTLM_MK_REQ_QTY);
			objSORDTLM_SO_REQ_QTY.Name = "Txt_SORDTLM_SO_REQ_QTY";
			objSORDTLM_SO_REQ_QTY.OnBlurEvents = "";
			objSORDTLM_SO_REQ_QTY.Length = 18;
			objSORDTLM_SO_REQ_QTY.Height = 0;
			objSORDTLM_SO_REQ_QTY.Decimal_Point = 2;
			objSORDTLM_SO_REQ_QTY.STATUS_CODE = "";
			objSORDTLM_SO_REQ_QTY.Compulsory = false;
			objSORDTLM_SO_REQ_QTY.Caption = _Captions.Caption(UID_CODE, "lbl_SO_REQ_QTY");
			objSORDTLM_SO_REQ_QTY.COLSPAN = 1;
			objSORDTLM_SO_REQ_QTY.ROWSPAN = 1;
			objSORDTLM_SO_REQ_QTY.Index = 112000;
			objSORDTLM_SO_REQ_QTY.NEW_LINE = false;
			objSORDTLM_SO_REQ_QTY.NEW_CELL = true;
			objSORDTLM_SO_REQ_QTY.LINE_REVEAL = false;
			oXForm.AddObject(objSORDTLM_SO_REQ_QTY);
			objSORDTLM_UOM_XCHG.Name = "Txt_SORDTLM_UOM_XCHG";
			objSORDTLM_UOM_XCHG.OnBlurEvents = "";
			objSORDTLM_UOM_XCHG.Length = 15;
			objSORDTLM_UOM_XCHG.Height = 0;
			objSORDTLM_UOM_XCHG.Decimal_Point = 2;
			objSORDTLM_UOM_XCHG.STATUS_CODE = "";
			objSORDTLM_UOM_XCHG.Compulsory = false;
			objSORDTLM_UOM_XCHG.Caption = _Captions.Caption(UID_CODE, "lbl_UOM_XCHG");
			objSORDTLM_UOM_XCHG.COLSPAN = 1;
			objSORDTLM_UOM_XCHG.ROWSPAN = 1;
			objSORDTLM_UOM_XCHG.Index = 113000;
			objSORDTLM_UOM_XCHG.NEW_LINE = false;
			objSORDTLM_UOM_XCHG.NEW_CELL = true;
			objSORDTLM_UOM_XCHG.LINE_REVEAL = false;
			oXForm.AddObject(objSORDTLM_UOM_XCHG);
			objSORDTLM_MK_UNIT_PRICE.Name = "Txt_SORDTLM_MK_UNIT_PRICE";
			objSORDTLM_MK_UNIT_PRICE.OnBlurEvents = "";
			objSORDTLM_MK_UNIT_PRICE.Length = 20;
			objSORDTLM_MK_UNIT_PRICE.Height = 0;
			objSORDTLM_MK_UNIT_PRICE.Decimal_Point = 2;
			objSORDTLM_MK_UNIT_PRICE.STATUS_CODE = "ADDNEW,UPDATE";
			objSORDTLM_MK_UNIT_PRICE.Compulsory = true;
			objSORDTLM_MK_UNIT_PRICE.Caption = _Captions.Caption(UID_CODE, "lbl_MK_UNIT_PRICE");
			objSORDTLM_MK_UNIT_PRICE.COLSPAN = 1;
			objSORDTLM_MK_UNIT_PRICE.ROWSPAN = 1;
			objSORDTLM_MK_UNIT_PRICE.Index = 114000;
			objSORDTLM_MK_UNIT_PRICE.NEW_LINE = true;
			objSORDTLM_MK_UNIT_PRICE.NEW_CELL = true;
			objSORDTLM_MK_UNIT_PRICE.LINE_REVEAL = false;
			oXForm.AddObject(objSORDTLM_MK_UNIT_PRICE);
			objSORDTLM_SO_UNIT_PRICE.Name = "Txt_SORDTLM_SO_UNIT_PRICE";
			objSORDTLM_SO_UNIT_PRICE.OnBlurEvents = "";
			objSORDTLM_SO_UNIT_PRICE.Length = 18;
			objSORDTLM_SO_UNIT_PRICE.Height = 0;
			// SO_UNIT_PRICE shows 4 decimals and, like SO_REQ_QTY and UOM_XCHG, has an empty
			// STATUS_CODE rather than "ADDNEW,UPDATE".
			objSORDTLM_SO_UNIT_PRICE.Decimal_Point = 4;
			objSORDTLM_SO_UNIT_PRICE.STATUS_CODE = "";
			objSORDTLM_SO_UNIT_PRICE.Compulsory = false;
			objSORDTLM_SO_UNIT_PRICE.Caption = _Captions.Caption(UID_CODE, "lbl_SO_UNIT_PRICE");
			objSORDTLM_SO_UNIT_PRICE.COLSPAN = 1;
			objSORDTLM_SO_UNIT_PRICE.ROWSPAN = 1;
			objSORDTLM_SO_UNIT_PRICE.Index = 115000;
			objSORDTLM_SO_UNIT_PRICE.NEW_LINE = false;
			objSORDTLM_SO_UNIT_PRICE.NEW_CELL = true;
			objSORDTLM_SO_UNIT_PRICE.LINE_REVEAL = false;
			oXForm.AddObject(objSORDTLM_SO_UNIT_PRICE);
			objSORDTLM_MK_UOM_CODE.Name = "Txt_SORDTLM_MK_UOM_CODE";
			objSORDTLM_MK_UOM_CODE.OnBlurEvents = "";
			objSORDTLM_MK_UOM_CODE.Length = 6;
			objSORDTLM_MK_UOM_CODE.Height = 0;
			objSORDTLM_MK_UOM_CODE.Decimal_Point = 0;
			objSORDTLM_MK_UOM_CODE.STATUS_CODE = "ADDNEW,UPDATE";
			objSORDTLM_MK_UOM_CODE.Compulsory = false;
			objSORDTLM_MK_UOM_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_MK_UOM_CODE");
			objSORDTLM_MK_UOM_CODE.COLSPAN = 1;
			objSORDTLM_MK_UOM_CODE.ROWSPAN = 1;
			objSORDTLM_MK_UOM_CODE.Index = 116000;
			objSORDTLM_MK_UOM_CODE.NEW_LINE = false;
			objSORDTLM_MK_UOM_CODE.NEW_CELL = true;
			objSORDTLM_MK_UOM_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objSORDTLM_MK_UOM_CODE);
			// Same pattern as ITEM_NO, with UGET_CODE "UOM_CODE". Here the blur handler set below
			// keeps the 'XREF' call.
			objSORDTLM_MK_UOM_CODE.Browser = objSORDTLM_MK_UOM_CODEBrw;
			objSORDTLM_MK_UOM_CODEBrw.UGET_CODE = "UOM_CODE";
			objSORDTLM_MK_UOM_CODEBrw.Data_Viewer = "";
			objSORDTLM_MK_UOM_CODEBrw.ACTIVE_FIELD = "UOMTBLM.UOM_CODE";
			//為瀏覽率需要
			objSORDTLM_MK_UOM_CODE.OnBlurEvents = "RefreshData('UOM_CODE','XREF','Txt_SORDTLM_MK_UOM_CODE');";
			//ui_bo的relate_uget_code
			objSORDTLM_MK_UOM_CODE.UGET_CODE = "UOM_CODE";

			// The date boxes use Length 0. Their Title comes from a caption key looked up without
			// UID_CODE, so all three share one title.
			objSORDTLM_SO_REQ_DATE.Name = "Txt_SORDTLM_SO_REQ_DATE";
			objSORDTLM_SO_REQ_DATE.OnBlurEvents = "";
			objSORDTLM_SO_REQ_DATE.Length = 0;
			objSORDTLM_SO_REQ_DATE.Height = 0;
			objSORDTLM_SO_REQ_DATE.Decimal_Point = 0;
			objSORDTLM_SO_REQ_DATE.STATUS_CODE = "ADDNEW,UPDATE";
			objSORDTLM_SO_REQ_DATE.Compulsory = true;
			objSORDTLM_SO_REQ_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_SO_REQ_DATE");
			objSORDTLM_SO_REQ_DATE.COLSPAN = 1;
			objSORDTLM_SO_REQ_DATE.ROWSPAN = 1;
			objSORDTLM_SO_REQ_DATE.Index = 117000;
			objSORDTLM_SO_REQ_DATE.NEW_LINE = true;
			objSORDTLM_SO_REQ_DATE.NEW_CELL = true;
			objSORDTLM_SO_REQ_DATE.LINE_REVEAL = false;
			objSORDTLM_SO_REQ_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
			oXForm.AddObject(objSORDTLM_SO_REQ_DATE);
			objSORDTLM_SO_ETD_DATE.Name = "Txt_SORDTLM_SO_ETD_DATE";
			objSORDTLM_SO_ETD_DATE.OnBlurEvents = "";
			objSORDTLM_SO_ETD_DATE.Length = 0;
			objSORDTLM_SO_ETD_DATE.Height = 0;
			objSORDTLM_SO_ETD_DATE.Decimal_Point = 0;
			objSORDTLM_SO_ETD_DATE.STATUS_CODE = "ADDNEW,UPDATE";
			objSORDTLM_SO_ETD_DATE.Compulsory = false;
			objSORDTLM_SO_ETD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_SO_ETD_DATE");
			objSORDTLM_SO_ETD_DATE.COLSPAN = 1;
			objSORDTLM_SO_ETD_DATE.ROWSPAN = 1;
			objSORDTLM_SO_ETD_DATE.Index = 118000;
			objSORDTLM_SO_ETD_DATE.NEW_LINE = false;
			objSORDTLM_SO_ETD_DATE.NEW_CELL = true;
			objSORDTLM_SO_ETD_DATE.LINE_REVEAL = false;
			objSORDTLM_SO_ETD_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
			oXForm.AddObject(objSORDTLM_SO_ETD_DATE);
			objSORDTLM_SO_ETA_DATE.Name = "Txt_SORDTLM_SO_ETA_DATE";
			objSORDTLM_SO_ETA_DATE.OnBlurEvents = "";
			objSORDTLM_SO_ETA_DATE.Length = 0;
			objSORDTLM_SO_ETA_DATE.Height = 0;
			objSORDTLM_SO_ETA_DATE.Decimal_Point = 0;
			objSORDTLM_SO_ETA_DATE.STATUS_CODE = "ADDNEW,UPDATE";
			objSORDTLM_SO_ETA_DATE.Compulsory = false;
			objSORDTLM_SO_ETA_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_SO_ETA_DATE");
			objSORDTLM_SO_ETA_DATE.COLSPAN = 1;
			objSORDTLM_SO_ETA_DATE.ROWSPAN = 1;
			objSORDTLM_SO_ETA_DATE.Index = 119000;
			objSORDTLM_SO_ETA_DATE.NEW_LINE = false;
			objSORDTLM_SO_ETA_DATE.NEW_CELL = true;
			objSORDTLM_SO_ETA_DATE.LINE_REVEAL = false;
			objSORDTLM_SO_ETA_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
			oXForm.AddObject(objSORDTLM_SO_ETA_DATE);
			objSORDTLM_DISCOUNT_RATE.Name = "Txt_SORDTLM_DISCOUNT_RATE";
			objSORDTLM_DISCOUNT_RATE.OnBlurEvents = "";
			objSORDTLM_DISCOUNT_RATE.Length = 20;
			objSORDTLM_DISCOUNT_RATE.Height = 0;
			objSORDTLM_DISCOUNT_RATE.Decimal_Point = 2;
			objSORDTLM_DISCOUNT_RATE.STATUS_CODE = "ADDNEW,UPDATE";
			objSORDTLM_DISCOUNT_RATE.Compulsory = false;
			objSORDTLM_DISCOUNT_RATE.Caption = _Captions.Caption(UID_CODE, "lbl_DISCOUNT_RATE");
			objSORDTLM_DISCOUNT_RATE.COLSPAN = 1;
			objSORDTLM_DISCOUNT_RATE.ROWSPAN = 1;
			objSORDTLM_DISCOUNT_RATE.Index = 120000;
			objSORDTLM_DISCOUNT_RATE.NEW_LINE = true;
			objSORDTLM_DISCOUNT_RATE.NEW_CELL = true;
			objSORDTLM_DISCOUNT_RATE.LINE_REVEAL = false;
			oXForm.AddObject(objSORDTLM_DISCOUNT_RATE);
			objSORDTLM_SO_DT_RMKS.Name = "Txt_SORDTLM_SO_DT_RMKS";
			objSORDTLM_SO_DT_RMKS.OnBlurEvents = "";
			objSORDTLM_SO_DT_RMKS.Length = 80;
			objSORDTLM_SO_DT_RMKS.Height = 0;
			objSORDTLM_SO_DT_RMKS.Decimal_Point = 0;
			objSORDTLM_SO_DT_RMKS.STATUS_CODE = "ADDNEW,UPDATE";
			objSORDTLM_SO_DT_RMKS.Compulsory = false;
			objSORDTLM_SO_DT_RMKS.Caption = _Captions.Caption(UID_CODE, "lbl_SO_DT_RMKS");
			objSORDTLM_SO_DT_RMKS.COLSPAN = 4;
			objSORDTLM_SO_DT_RMKS.ROWSPAN = 1;
			objSORDTLM_SO_DT_RMKS.Index = 121000;
			objSORDTLM_SO_DT_RMKS.NEW_LINE = true;
			objSORDTLM_SO_DT_RMKS.NEW_CELL = true;
			objSORDTLM_SO_DT_RMKS.LINE_REVEAL = false;
			oXForm.AddObject(objSORDTLM_SO_DT_RMKS);
			//新增CDF欄位
			oCDF.Process();
			foreach (VContexts oVContexts in oCDF.ZZCDFS)
			{
				AComponent oAComponent;
				// The CDF_TP_CODE value picks the control type: "D" gives a date box, "L" a check
				// box, "N" a float box, and any other value, including empty, a text box.
				if (oVContexts.getValue("CDF_TP_CODE") == "D")
				{
					oAComponent = new WebDateBox();
				}
				else if (oVContexts.getValue("CDF_TP_CODE") == "L")
				{
					oAComponent = new WebCheckBox();
				}
				else if (oVContexts.getValue("CDF_TP_CODE") == "N")
				{
					oAComponent = new WebFloatBox();
				}
				else
				{
					oAComponent = new WebTextBox();
				}
				// A row with CDF_CODE "A1" becomes the control "Txt_CDF_A1". Two rows with the
				// same code would give two controls with the same Name.
				oAComponent.Name = "Txt_CDF_" + oVContexts.getValue("CDF_CODE");
				oAComponent.Length = oVContexts.getInteger("CDF_LENGTH");
				// Custom-defined controls get Height 1, where the fixed fields use 0.
				oAComponent.Height = 1;
				oAComponent.Decimal_Point = oVContexts.getInteger("DECIMAL_POINT");
				oAComponent.STATUS_CODE = oVContexts.getValue("STATUS_CODE");
				// Compulsory is the inverse of COLUMN_NULLABLE: a column that is not nullable must
				// be filled.
				oAComponent.Compulsory = !oVContexts.getBoolean("COLUMN_NULLABLE");
				// A non-empty LABEL_ID is looked up as a caption. Otherwise the raw CDF_NAME01
				// text is shown.
				if (oVContexts.getValue("LABEL_ID") != "")
				{
					oAComponent.Caption = _Captions.Caption(UID_CODE, oVContexts.getValue("LABEL_ID"));
				}
				else
				{
					oAComponent.Caption = oVContexts.getValue("CDF_NAME01");
				}
				oAComponent.COLSPAN = 1;
				oAComponent.ROWSPAN = 1;
				// Index comes from ORDINAL instead of the 1000-step numbering of the fixed fields,
				// so the row's ORDINAL decides where it falls among them.
				oAComponent.Index = oVContexts.getInteger("ORDINAL");
				oAComponent.NEW_LINE = true;
				oAComponent.NEW_CELL = true;
				oAComponent.LINE_REVEAL = false;
				_ZZCDFElect.Add(oAComponent);
				oXForm.AddObject(oAComponent);
			}
			//個人權限
			if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
			{
				//option支護欄位---書頁審批使用
				objSORDTLM_USECURITY_CODE1.NEW_LINE = true;
				objSORDTLM_USECURITY_CODE1.Name = "Txt_SORDTLM_USECURITY_CODE1";
				objSORDTLM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
				oXForm.AuthObject(objSORDTLM_USECURITY_CODE1);
				objSORDTLM_USECURITY_CODE2.Name = "Txt_SORDTLM_USECURITY_CODE2";
				objSORDTLM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
				oXForm.AuthObject(objSORDTLM_USECURITY_CODE2);
				objSORDTLM_USECURITY_CODE3.NEW_LINE = true;
				objSORDTLM_USECURITY_CODE3.Name = "Txt_SORDTLM_USECURITY_CODE3";
				objSORDTLM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
				oXForm.AuthObject(objSORDTLM_USECURITY_CODE3);
				objSORDTLM_USECURITY_CODE4.Name = "Txt_SORDTLM_USECURITY_CODE4";
				objSORDTLM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
				oXForm.AuthObject(objSORDTLM_USECURITY_CODE4);
				objSORDTLM_USECURITY_CODE5.NEW_LINE = true;
				objSORDTLM_USECURITY_CODE5.Name = "Txt_SORDTLM_USECURITY_CODE5";
				objSORDTLM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
				oXForm.AuthObject(objSORDTLM_USECURITY_CODE5);
				objSORDTLM_USECURITY_CODE6.Name = "Txt_SORDTLM_USECURITY_CODE6";
				objSORDTLM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
				oXForm.AuthObject(objSORDTLM_USECURITY_CODE6);
				objSORDTLM_USECURITY_RIGHT.NEW_LINE = true;
				objSORDTLM_USECURITY_RIGHT.Name = "Txt_SORDTLM_USECURITY_RIGHT";
				objSORDTLM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
				oXForm.AuthObject(objSORDTLM_USECURITY_RIGHT);
				// USTAGE_CODE keeps NEW_LINE false. Render later sets its text to
				// ZZVIEW_STAGEU_CODE.
				objSORDTLM_USTAGE_CODE.NEW_LINE = false;
				objSORDTLM_USTAGE_CODE.Name = "Txt_SORDTLM_USTAGE_CODE";
				objSORDTLM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
				oXForm.AuthObject(objSORDTLM_USTAGE_CODE);
				//option異動欄位---書頁審批使用
				objSORDTLM_UZADD_DATE.NEW_LINE = true;
				objSORDTLM_UZADD_DATE.Name = "Txt_SORDTLM_UZADD_DATE";
				objSORDTLM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
				oXForm.AuthObject(objSORDTLM_UZADD_DATE);
				objSORDTLM_UZADD_USER.Name = "Txt_SORDTLM_UZADD_USER";
				objSORDTLM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
				oXForm.AuthObject(objSORDTLM_UZADD_USER);
				objSORDTLM_UZCHG_DATE.NEW_LINE = true;
				objSORDTLM_UZCHG_DATE.Name = "Txt_SORDTLM_UZCHG_DATE";
				objSORDTLM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
				oXForm.AuthObject(objSORDTLM_UZCHG_DATE);
				objSORDTLM_UZCHG_USER.Name = "Txt_SORDTLM_UZCHG_USER";
				objSORDTLM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
				oXForm.AuthObject(objSORDTLM_UZCHG_USER);
			}
			//			segment E-FORM
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			objDATA_VFS_UXDIR_CODE.Index = 102002;
			//preset HIDDEN
			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
			//			segment F-FORM
			//程式編號
			objSORDTLM_XUID_CODE.NEW_LINE = true;
			objSORDTLM_XUID_CODE.Name = "Txt_SORDTLM_XUID_CODE";
			objSORDTLM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			objSORDTLM_XUID_CODE.Text = UID_CODE;
			oXForm.AuthObject(objSORDTLM_XUID_CODE);   
			// The result of this lookup is not kept.
			_Captions.Caption(UID_CODE, "lbl_XUID_CODE");

		    //讀取Depend設定檔XML內容
			oXDepend.Process();
			oXForm.AddXDepend(oXDepend.Depends);
			// The form goes to the window only after every control and all depends are on it.
			oWindow.AddWebForm(oXForm);

			//WxfPanel 为  _WebCellsPanel
			_WebCellsPanel.ZZMUKI_EDITION=IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf";
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID02803B";
			_WebCellsPanel.STATUS_CODE="VIEW";
			_WebCellsPanel.IsRender = true;
			_WebCellsPanel.DbName=DbName;
			_WebCellsPanel.PageSize = 15;
			_WebCellsPanel.OnInit(objHttpContext);
			_WebCellsPanel.WxfLook_Up = true;
			// USQL_CODE was set to "QID02803B" just above, so with the code as it stands the grid
			// is always added to the window.
			if (_WebCellsPanel.USQL_CODE != "")
			{
				oWindow.AddWxfPanel(_WebCellsPanel);
			}

			// The window is initialized last, after panels, lookup, form and grid have been added
			// to it.
			oWindow.DbName = DbName;
			oWindow.OnInit(objHttpContext);
		}
		
		/// <summary>
		/// 輸出HTML
		/// </summary>
		public void Render(System.Web.UI.HtmlTextWriter objTextWriter)
		{
			// Stores the grid's VIEW_STATUS and the view stage in the UID02803B panel before the
			// toolbars and grid are built.
			objWebPanels.setValue("UID02803B", "view_status", _WebCellsPanel.VIEW_STATUS);

			objWebPanels["UID02803B", "stage"] = ZZVIEW_STAGEU_CODE;
			//create toolbar,加入Window之中 
	
			dbToolbar oXToolBar=new dbToolbar();
			oXToolBar.BTNS_CODE="BASIC;";
			oXToolBar.UID_CODE=UID_CODE;
			oXToolBar.Trans=Trans;
			oXToolBar.DATA_STATUS_CODE=_UID02803BEntity.DATA_STATUS_CODE;
	
			oXToolBar.Process();
			objWebBTNS = oXToolBar.XWebBTNS;
			// Two ZZBTNS objects are built in turn: first class FUNS with
			// "UID02803B_FUNS;Basic_VFS", then class PRINT with "ADVANCE;UID02803B" and the view
			// stage.
			ZZBTNS _zzbtns;
			_zzbtns=new ZZBTNS();
			//透過UID_CODE去取得上區Function按扭,刪除,列印印...etc
			_zzbtns.BTNS_CODE="UID02803B_FUNS;Basic_VFS";
			_zzbtns.UID_CODE=UID_CODE;
			_zzbtns.BTN_CLASS_CODE="FUNS";
			_zzbtns.Trans=Trans;
			_zzbtns.DATA_STATUS_CODE=_UID02803BEntity.DATA_STATUS_CODE;
	
			_zzbtns.Process();
			_zzbtns=new ZZBTNS();
			//透過UID_CODE去取得上區Function按扭,刪除,列印印...etc
			_zzbtns.BTNS_CODE="ADVANCE;UID02803B";
			_zzbtns.UID_CODE=UID_CODE;
			_zzbtns.BTN_CLASS_CODE="PRINT";
			//此1行判斷View or Design
			_zzbtns.VIEW_STAGEU_CODE=ZZVIEW_STAGEU_CODE;
			_zzbtns.Trans=Trans;
			_zzbtns.DATA_STATUS_CODE=_UID02803BEntity.DATA_STATUS_CODE;
	
			_zzbtns.Process();
	
			oWindow.AddToolBar(objWebBTNS);
			objSORDTLM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
			// Writes the view status and stage back into the status data so the next request's
			// OnInit reads them again.
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

			_WebCellsPanel.Trans = Trans;
			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			// Points the grid at the current entity's PK_DATA.
			_WebCellsPanel.Pointer_Value = _UID02803BEntity.PK_DATA;
			if (_WebCellsPanel.USQL_CODE != "")
			{
				// Limits the grid to rows whose SO_NO equals the XSO_NO value held in the
				// UID02803A panel.
				_WebCellsPanel.AddSimpleWhereClause("SORDTLM", "SO_NO", objWebPanels["UID02803A", "XSO_NO"]);
				//增加多組條件
				if (_WebOption.Text != "" && _WebLookup.Text != "")
				{
					// The column list starts with a separator and has eight entries:
					// ";SORDTLM.SO_NO;SORDTLM.SO_DT;...;SORDTLM.SO_DT_RMKS". It must match the
					// keys added to _WebOption in OnInit.
					string s_column_name = "";
					s_column_name += ";SORDTLM.SO_NO";
					s_column_name += ";SORDTLM.SO_DT";
					s_column_name += ";SORDTLM.ITEM_NO";
					s_column_name += ";SORDTLM.UOM_CODE";
					s_column_name += ";SORDTLM.CUS_ITEM_NO";
					s_column_name += ";SORDTLM.CUS_ITEM_NAME01";
					s_column_name += ";SORDTLM.MK_UOM_CODE";
					s_column_name += ";SORDTLM.SO_DT_RMKS";
					// Logs the chosen option text at error level on every filtered request.
					ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
					// Option text containing ";" is used as a ready-made column list. Exactly
					// "ZZLOOKUP_ANY_COLUMN" is replaced by the eight-column list. Any other value,
					// such as "SORDTLM.ITEM_NO", becomes AddXWhereClause("", "SORDTLM.ITEM_NO",
					// lookup text).
					if (_WebOption.Text.IndexOf(";") >= 0 )
					{
					  _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
					}
					else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
					{
					  _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", s_column_name, _WebLookup.Text);
					}
					//增加多組條件 end
					else 
					{
					 _WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
					}
				}
			}
			// The grid runs only after the SO_NO filter and any lookup filter have been added.
			_WebCellsPanel.Process();

			// The window receives the status data, UID code, Trans and Exceptions before it writes
			// the HTML.
			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE = UID_CODE;
			oWindow.Template = "";
			oWindow.Trans = Trans;
			oWindow.Exceptions = Exceptions;
			oWindow.Render(objTextWriter);
		}

	//================================兵家必爭之地，請勿亂動================================//
		public UID02803BE Entity
		{
			set
			{
				_UID02803BEntity = value;
			}
			get
			{
				return _UID02803BEntity;
			}
		}
		//lookup value
		public string ZZLookup
		{
			// Sets the lookup text that Render uses as the filter value.
			set{_WebLookup.Text = value;}
			get{return _WebLookup.Text;}
		}
		//webOption value
		public string ZZWebOption
		{
			set{_WebOption.Text = value;}
			get{return _WebOption.Text;}
		}
		//Window畫好的Panel
		public WebPanels ZZPanels
		{
			// OnInit replaces objWebPanels with the database panels, so a value set here before
			// OnInit is overwritten.
			set{objWebPanels = value;}
			get{return objWebPanels;}
		}
		//資料庫
		public string DbName
		{
			// OnInit overwrites this with ZZGeneral.DbName() before creating Trans.
			set{_DbName = value;}
			get{return _DbName;}
		}
		//活動編號
		public string ZZLiveBlock
		{
			// OnInit overwrites this from the status data. The value then selects the live block
			// for LOGON_ID.
			set{_ZZLiveBlock = value;}
			get{return _ZZLiveBlock;}
		}
		public string ZZLOGON_ID
		{
			set{_ZZLOGON_ID = value;}
			get{return _ZZLOGON_ID;}
		}
		public string ZZEventOpts
		{
			set{_ZZEventOpts = value;}
			get{return _ZZEventOpts;}
		}
		//view status code
		public string ZZVIEW_STATUS_CODE
		{
			// Filled from the status data in OnInit. Render hands it to the window and grid and
			// writes it back to the status data.
			set{_ZZVIEW_STATUS_CODE = value;}
			get{return _ZZVIEW_STATUS_CODE;}
		}
		//view stage code
		public string ZZVIEW_STAGEU_CODE
		{
			// Also used by Render for the stage caption, the PRINT buttons and the UID02803B
			// panel's "stage" slot.
			set{_ZZVIEW_STAGEU_CODE = value;}
			get{return _ZZVIEW_STAGEU_CODE;}
		}
		//event status
		public string ZZEventStatus
		{
			set{_ZZEventStatus = value;}
			get{return _ZZEventStatus;}
		}
		//event stage
		public string ZZEventStage
		{
			set{_ZZEventStage = value;}
			get{return _ZZEventStage;}
		}
		//event args; for textbox event args
		public string ZZEventArgs
		{
			set{_ZZEventArgs = value;}
			get{return _ZZEventArgs;}
		}
		//maintain logon language
		public string LOGON_LANG
		{
			set{_LOGON_LANG = value;}
			get{return _LOGON_LANG;}
		}
		//权限参数
		public string ATVT_CODE
		{
			set{_ATVT_CODE = value;}
			get{return _ATVT_CODE;}
		}
		//data status code
		public string DATA_STATUS_CODE
		{
			// Only read and written through this property. The toolbars in Render use the entity's
			// DATA_STATUS_CODE instead.
			set{_DATA_STATUS_CODE = value;}
			get{return _DATA_STATUS_CODE;}
		}
	//================================兵家必爭之地，請勿亂動================================//
	}//END
}
