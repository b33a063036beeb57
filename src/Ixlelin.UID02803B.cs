/*
 * Validates, defaults, reads, inserts, updates and deletes order detail rows in the SORDTLM table,
 * keyed by SO_DT and grouped under SO_NO. Initialize copies the base ZZLiveBlock, Trans and
 * ZZLOGON_ID into the helper objects, so it must run after those are set and before any other
 * method uses the helpers. Every public read or write first asks _DocsPermission for the screen
 * right and returns the entity with an exception if the right is refused. AddNew and Update then
 * run Verify and stop on any exception. After reading or saving, they look up the item in PARTBLM
 * to refresh ITEM_NO, both item names and UOM_CODE on the returned entity. The query fields and
 * the TABLE_NAME of _DataPermission are instance state shared by all methods, and each lookup
 * overwrites them.
 */
using System;
using Ixlelin.Framework.Business;
using Dot.StreamObject;
using System.Collections.Generic;
using Ixlelin.Framework;
using Ixlelin.Entity;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// UID02803B : Sales Order Detail
	/// </summary>
	public class UID02803BM : BLogic
	{
		/// <summary>
		/// Tag passed as the first argument of every ZZTrace.Debug call in this class, so trace
		/// lines from this logic can be grouped together.
		/// </summary>
		private const string ZFILE_NAME = "UID02803BM";
        private const string IXLELIN_EDITION = "MIN";

		/// <summary>
		/// Working query object, reassigned by every lookup in every method. Its value matters only
		/// between building a query and running it within one method.
		/// </summary>
		private CriteriaRetrieve objRetrieveEntity;
		/// <summary>
		/// Result list of the most recent untyped lookup. Only element 0 is ever read, because each
		/// of these lookups sets Top to 1.
		/// </summary>
		private List<EntityObject> objEntityContainer;
		/// <summary>
		/// Condition of the current objRetrieveEntity. Conditions added to it, including the
		/// permission conditions, narrow the query that is run next.
		/// </summary>
		private Condition objCondition;
		/// <summary>
		/// Carries the screen code set in the constructor. That code serves both as the key context
		/// for field defaults and as the UID_CODE passed to every right check and to the search
		/// statement.
		/// </summary>
		private ZZDefault objDefault = new ZZDefault();
        /// <summary>
        /// A single permission helper shared by all lookups. Each lookup sets TABLE_NAME before
        /// adding its condition, and a call that does not set it uses whatever table the previous
        /// call left.
        /// </summary>
        private ZZDataPermission _DataPermission = new ZZDataPermission();
        /// <summary>
        /// Answers the ACCESS, ADDNEW, UPDATE and DELETE checks made at the top of Search,
        /// Retrieves, AddNew, Update and Delete.
        /// </summary>
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        /// <summary>
        /// Read by Retrieves for the ZZOrderByAsc flag that sets the navigation direction.
        /// </summary>
        private ZZSetting _Setting = new ZZSetting();
        /// <summary>
        /// Turns the stored ZADD_DATE and ZCHG_DATE values into the UZADD_DATE and UZCHG_DATE
        /// strings returned to the caller.
        /// </summary>
        private XConvert _Convert = new XConvert();

		public UID02803BM()
		{
			objDefault.UID_CODE = "UID02803B";
		}

		/// <summary>
		/// Must follow assignment of the base context. Until it runs, the helpers have no Trans to
		/// query with. It also calls DataAccessRight once for SORDTLM, so the permission helper
		/// starts out bound to the detail table.
		/// </summary>
		public void Initialize()
		{
			objDefault.ZZLiveBlock = this.ZZLiveBlock;
			objDefault.Trans = base.Trans;
			objDefault.ZZLOGON_ID = base.ZZLOGON_ID;

            _Convert.ZZLiveBlock = this.ZZLiveBlock;
            _Convert.Trans = base.Trans;

            _DataPermission.ZZLiveBlock = this.ZZLiveBlock;
            _DataPermission.Trans = base.Trans;
            _DataPermission.TABLE_NAME = "SORDTLM";
            _DataPermission.ZZLOGON_ID = base.ZZLOGON_ID;
            // AddNew calls DataAccessRight again after Verify has switched TABLE_NAME to other
            // tables. It does so before reading ACCESS_AUTH.
            _DataPermission.DataAccessRight();

            _DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
            _DocsPermission.Trans = base.Trans;

            _Setting.ZZLOGON_ID = base.ZZLOGON_ID;
            _Setting.Trans = base.Trans;
		}

		/// <summary>
		/// Collects problems in _Entity.Exceptions rather than throwing, and never returns early. A
		/// single call can therefore report several fields at once, and callers decide by checking
		/// Exceptions.Count.
		/// </summary>
		public UID02803BE Verify(UID02803BE _Entity)
		{
			// SO_DT must be non-null here, because Trim is called on it directly.
			_Entity.SO_DT = _Entity.SO_DT.Trim();

			// The five required-field checks are independent. An entity missing ITEM_NO and
			// SO_REQ_DATE gets two DataMiss entries, one per field name.
			if ( Util.IsNullOrEmpty(_Entity.ITEM_NO) )
			{
				_Entity.Exceptions.Add(new LogisticException("ITEM_NO","DataMiss"));
			}
			if ( Util.IsNullOrEmpty(_Entity.UOM_CODE) )
			{
				_Entity.Exceptions.Add(new LogisticException("UOM_CODE","DataMiss"));
			}
			if ( Util.IsNullOrEmpty(_Entity.MK_REQ_QTY) )
			{
				_Entity.Exceptions.Add(new LogisticException("MK_REQ_QTY","DataMiss"));
			}
			if ( Util.IsNullOrEmpty(_Entity.MK_UNIT_PRICE) )
			{
				_Entity.Exceptions.Add(new LogisticException("MK_UNIT_PRICE","DataMiss"));
			}
			if ( Util.IsNullOrEmpty(_Entity.SO_REQ_DATE) )
			{
				_Entity.Exceptions.Add(new LogisticException("SO_REQ_DATE","DataMiss"));
			}

            // Checks that the item exists in PARTBLM and is visible under the logon's data
            // permission. A row filtered out by AccessCondition gives the same DataNotFd as a
            // missing item.
            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);

                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);

                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
                }
                else
                {
                    PARTBLMEntity oPARTBLMEntity = (PARTBLMEntity)objEntityContainer[0];
                    // A returned row whose Verified flag is false counts as not found.
                    if (oPARTBLMEntity.Verified == true)
                    {
                        // On a hit, ITEM_NO is overwritten with the value stored in PARTBLM, so
                        // later steps use the master's value.
                        _Entity.ITEM_NO = oPARTBLMEntity.ITEM_NO;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
                    }
                }
            }

            // Runs the same PARTBLM check again, now with the ITEM_NO written back by the first
            // pass. A miss here adds another DataNotFd entry for ITEM_NO.
            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO)) 
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);

                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);

                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
                }
                else
                {
                    PARTBLMEntity oPARTBLMEntity = (PARTBLMEntity)objEntityContainer[0];
                    if (oPARTBLMEntity.Verified == true)
                    {
                        _Entity.ITEM_NO = oPARTBLMEntity.ITEM_NO;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
                    }
                }
            }
            // MK_UOM_CODE is optional. It is checked against UOMTBLM only when present, and a hit
            // replaces it with the stored UOM_CODE.
            if (!Util.IsNullOrEmpty(_Entity.MK_UOM_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(UOMTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("UOM_CODE", _Entity.MK_UOM_CODE);

                _DataPermission.TABLE_NAME = "UOMTBLM";
                _DataPermission.AccessCondition(objCondition);

                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("MK_UOM_CODE", "DataNotFd", _Entity.MK_UOM_CODE));
                }
                else
                {
                    UOMTBLMEntity oUOMTBLMEntity = (UOMTBLMEntity)objEntityContainer[0];
                    if (oUOMTBLMEntity.Verified == true)
                    {
                        _Entity.MK_UOM_CODE = oUOMTBLMEntity.UOM_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("MK_UOM_CODE", "DataNotFd", _Entity.MK_UOM_CODE));
                    }
                }
            }

			// Returns the same instance it was given, changed in place.
			return _Entity;
		}

		/// <summary>
		/// Verifies each element in order into a new list. Because Verify returns its argument, the
		/// new list holds the same entity objects as the input, and an empty input gives an empty
		/// list.
		/// </summary>
		public List<UID02803BE> Verify(List<UID02803BE> _Entitys)
		{
			List<UID02803BE> _NewEntitys = new List<UID02803BE>();
			foreach (UID02803BE _Entity in _Entitys) 
			{
				_NewEntitys.Add(Verify(_Entity));
			}
			return _NewEntitys;
		}

		/// <summary>
		/// Fills each field through objDefault.getDefault, which receives the field name and the
		/// current value. It then completes the item fields from PARTBLM. Unlike Verify, it adds no
		/// exception when the item is missing.
		/// </summary>
		public UID02803BE Default(UID02803BE _Entity)
		{
			// Every field the screen shows goes through the same getDefault call. A field added to
			// the entity needs its own line here to get a default.
			_Entity.SO_DT = objDefault.getDefault("SO_DT", _Entity.SO_DT);
			_Entity.SERIAL_NO = objDefault.getDefault("SERIAL_NO", _Entity.SERIAL_NO);
			_Entity.ITEM_NO = objDefault.getDefault("ITEM_NO", _Entity.ITEM_NO);
			_Entity.ITEM_NAME01 = objDefault.getDefault("ITEM_NAME01", _Entity.ITEM_NAME01);
			_Entity.UOM_CODE = objDefault.getDefault("UOM_CODE", _Entity.UOM_CODE);
			_Entity.ITEM_NAME02 = objDefault.getDefault("ITEM_NAME02", _Entity.ITEM_NAME02);
			_Entity.CUS_ITEM_NO = objDefault.getDefault("CUS_ITEM_NO", _Entity.CUS_ITEM_NO);
			_Entity.CUS_ITEM_NAME01 = objDefault.getDefault("CUS_ITEM_NAME01", _Entity.CUS_ITEM_NAME01);
			_Entity.MK_REQ_QTY = objDefault.getDefault("MK_REQ_QTY", _Entity.MK_REQ_QTY);
			_Entity.SO_REQ_QTY = objDefault.getDefault("SO_REQ_QTY", _Entity.SO_REQ_QTY);
			_Entity.UOM_XCHG = objDefault.getDefault("UOM_XCHG", _Entity.UOM_XCHG);
			_Entity.MK_UNIT_PRICE = objDefault.getDefault("MK_UNIT_PRICE", _Entity.MK_UNIT_PRICE);
			_Entity.SO_UNIT_PRICE = objDefault.getDefault("SO_UNIT_PRICE", _Entity.SO_UNIT_PRICE);
			_Entity.MK_UOM_CODE = objDefault.getDefault("MK_UOM_CODE", _Entity.MK_UOM_CODE);
			_Entity.SO_REQ_DATE = objDefault.getDefault("SO_REQ_DATE", _Entity.SO_REQ_DATE);
			_Entity.SO_ETD_DATE = objDefault.getDefault("SO_ETD_DATE", _Entity.SO_ETD_DATE);
			_Entity.SO_ETA_DATE = objDefault.getDefault("SO_ETA_DATE", _Entity.SO_ETA_DATE);
			_Entity.DISCOUNT_RATE = objDefault.getDefault("DISCOUNT_RATE", _Entity.DISCOUNT_RATE);
			_Entity.SO_DT_RMKS = objDefault.getDefault("SO_DT_RMKS", _Entity.SO_DT_RMKS);

            ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);

            // When an ITEM_NO is present after defaulting, the item master supplies ITEM_NAME01,
            // ITEM_NAME02 and the base UOM_CODE. A missing, hidden or unverified item leaves the
            // entity as it was.
            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);

                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);

                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);

                if (objEntityContainer.Count > 0)
                {
                    PARTBLMEntity oPARTBLMEntity = (PARTBLMEntity)objEntityContainer[0];
                    if (oPARTBLMEntity.Verified == true)
                    {
                        _Entity.ITEM_NO = oPARTBLMEntity.ITEM_NO;

                        _Entity.ITEM_NAME01 = oPARTBLMEntity.ITEM_NAME01;
                        _Entity.ITEM_NAME02 = oPARTBLMEntity.ITEM_NAME02;
                        _Entity.UOM_CODE = oPARTBLMEntity.UOM_CODE;
                    }
                    else
                    {

                    }
                }
                else
                {

                }
            }

			return _Entity;
		}

		/// <summary>
		/// Applies Default to each element in order, collecting the returned instances into a new
		/// list.
		/// </summary>
		public List<UID02803BE> Default(List<UID02803BE> _Entitys)
		{
			List<UID02803BE> oNewEntitys = new List<UID02803BE>();
			foreach (UID02803BE _Entity in _Entitys) 
			{
				oNewEntitys.Add(Default(_Entity));
			}
			return oNewEntitys;
		}

		/// <summary>
		/// Builds a grid result for this screen. It runs query QID02803B with up to three caller
		/// filters and returns the rows in a Wxf on _Entity. Each row carries PK_DATA, a key string
		/// built from the primary-key columns.
		/// </summary>
		public UID02803BE Search(XEventArgs objEventArgs, UID02803BE _Entity)
		{
            if (!_DocsPermission.AccessRight(objDefault.UID_CODE, ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException(objDefault.UID_CODE, "NotAccessRight"));
                return _Entity;
            }

            ZZSQLStatement oZZSQLStatement = new ZZSQLStatement();
            oZZSQLStatement.Trans = base.Trans;
            oZZSQLStatement.UID_CODE = this.objDefault.UID_CODE;
            oZZSQLStatement.ZZLiveBlock = this.ZZLiveBlock;
            // The SQL row limit is one more than the requested Top, while the reader at 276 is
            // limited to Top itself.
            oZZSQLStatement.Restrict = objEventArgs.Top + 1;
            oZZSQLStatement.Process("QID02803B");

            ZZQLite oZZQLite = oZZSQLStatement.oZZQLite;
            // Each pair of event-data values, T1/V1, T2/V2 and T3/V3, is handed to
            // AddXWhereClause. Make must come after all three calls, since it produces the
            // SQLStatement that the reader uses.
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
            oZZQLite.Make();

            QueryRows oReader = new QueryRows(Trans);
            oReader.CommandText = oZZQLite.SQLStatement;
            oReader.Top = objEventArgs.Top;
            oReader.Open();
            // Columns are declared in AttributeMappings order between XDeclareStart and
            // XDeclareFinal. Rows are added only after that.
            Wxf oWxf = new Wxf();
            oWxf.XDeclareStart();
            foreach (AttributeMapping oAttributeMapping in oZZQLite.AttributeMappings)
            {
                oWxf.XDeclare(oAttributeMapping);
            }
            oWxf.XDeclareFinal();
            ZZCOLUMN oZZCOLUMN = new ZZCOLUMN();
            oZZCOLUMN.Trans = oZZSQLStatement.Trans;
            var PK_DATA = "";
            // One Wxf row per reader row. AddNew opens the row, and Update commits it before
            // MoveNext.
            while (!oReader.EOF)
            {
                // PK_DATA is cleared for each row so keys from one row do not carry into the next.
                PK_DATA = "";
                oWxf.AddNew();
                int i = 0;
                foreach (AttributeMapping oAttributeMapping in oZZQLite.AttributeMappings)
                {
                    // Reader columns are read by position, so the query's select order must match
                    // AttributeMappings order.
                    var value = oReader[i];
                    oWxf[oAttributeMapping.Name] = value;

                    // Loads column metadata for the mapping's table and column on every cell, to
                    // learn whether it is part of the primary key.
                    oZZCOLUMN.getDefault(oAttributeMapping.TableName, oAttributeMapping.ColumnName);
                    if (oZZCOLUMN.PK_COLUMN_BIT)
                    {
                        if (PK_DATA != "")
                        {
                            PK_DATA += "|";
                        }
                        // Each key column adds Base64("COLUMN=value"), with a "|" between parts.
                        // Two key columns SO_NO=S1 and SO_DT=7 give Base64("SO_NO=S1") + "|" +
                        // Base64("SO_DT=7").
                        PK_DATA += ZZGeneral.Base64Encoder(oAttributeMapping.ColumnName + "=" + value);
                    }
                    i++;
                }
                oWxf.PK_DATA = PK_DATA;
                oWxf.Update();
                oReader.MoveNext();
            }
            oReader.Close();
            _Entity.Wxf = oWxf;
			return _Entity;
		}

		/// <summary>
		/// Finds one SORDTLM row for record navigation and copies it into _Entity. UDEF_CODE picks
		/// the filter and sort order on SO_DT, SO_NO narrows the result to one order when given,
		/// and only the first returned row is used.
		/// </summary>
		public UID02803BE Retrieves(XEventArgs objEventArgs, UID02803BE _Entity)
		{

            if (!_DocsPermission.AccessRight(objDefault.UID_CODE, ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException(objDefault.UID_CODE, "NotAccessRight"));
                return _Entity;
            }

            List<UID02803BE> _NewEntitys = new List<UID02803BE>();
			
			objRetrieveEntity = new CriteriaRetrieve(typeof(SORDTLMEntity));
            objRetrieveEntity.Top = objEventArgs.Top;
			objCondition = objRetrieveEntity.NewCondition();

            // Sort direction comes from the ZZOrderByAsc setting. Every branch below flips or
            // keeps this flag, so that row 0 of the result is the wanted record.
            bool OrderByAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");

			switch (objEventArgs.UDEF_CODE)
			{
				// FIRST sorts in the configured direction and LAST sorts the opposite way. Row 0
				// is therefore the first or the last key.
				case "FIRST" :
                    objRetrieveEntity.OrderBy("SO_DT", OrderByAsc);
					break;
				case "LAST" :
                    objRetrieveEntity.OrderBy("SO_DT", !OrderByAsc);
					break;
				// NEXT asks for keys beyond the current one in the configured direction. With
				// ascending order and a current key of 10, the condition is SO_DT > 10 sorted
				// ascending, so row 0 is the nearest larger key.
				case "NEXT" :
                    // P_DATA replaces SO_DT as the starting key when it is not "". A null P_DATA
                    // is not equal to "", so it also takes the P_DATA branch.
                    if (_Entity.P_DATA == "")
                    {
                        if (OrderByAsc == true)
                            objCondition.GreaterThan("SO_DT", _Entity.SO_DT);
                        else
                            objCondition.LessThan("SO_DT", _Entity.SO_DT);
                    }
                    else
                    {
                        if (OrderByAsc == true)
                            objCondition.GreaterThan("SO_DT", _Entity.P_DATA);
                        else
                            objCondition.LessThan("SO_DT", _Entity.P_DATA);
                    }
                    objRetrieveEntity.OrderBy("SO_DT", OrderByAsc);
					break;
				// PREV mirrors NEXT with the sort reversed. With ascending order and a current key
				// of 10, the condition is SO_DT < 10 sorted descending, so row 0 is the nearest
				// smaller key.
				case "PREV" :
                    if (OrderByAsc == true)
                        objCondition.LessThan("SO_DT", _Entity.SO_DT);
                    else
                        objCondition.GreaterThan("SO_DT", _Entity.SO_DT);
                    objRetrieveEntity.OrderBy("SO_DT", !OrderByAsc);
					break;
				case "CANCEL" :
                    objRetrieveEntity.OrderBy("SO_DT", OrderByAsc);
					break;
				// LOOKUP matches LOOKUP_DATA against one or more column names separated by ";".
				case "LOOKUP" :
                    {
                        ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                        ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);

                        string LOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                        string LOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];

                        // The appended ";" makes Split end with an empty element. "A;B" becomes
                        // "A", "B" and "", and the loop passes every element, the empty one
                        // included, to Expression.
                        LOOKUP_COLUMN_NAME += ";";
                        string[] COLUMN_NAMEs = LOOKUP_COLUMN_NAME.Split(';');
                        for (int i = 0; i < COLUMN_NAMEs.Length; i++)
                        {
                            var COLUMN_NAME = COLUMN_NAMEs[i];
                            // When the event data holds more than one entry, each column's
                            // Expression goes into its own nested condition from NewCondition.
                            // Otherwise it is added straight to objCondition.
                            if (objEventArgs.Data.Count > 1)
                            {
                                Condition newCondition = objCondition.NewCondition();
                                newCondition.Expression(COLUMN_NAME, LOOKUP_DATA);
                            }
                            else
                            {
                                objCondition.Expression(COLUMN_NAME, LOOKUP_DATA);
                            }
                        }
                        objRetrieveEntity.OrderBy("SO_DT", OrderByAsc);
                    }
					break;
				// ACTIVETAB and the default case fetch the row with the given SO_DT, or the first
				// row in sort order when SO_DT is "".
				case "ACTIVETAB" :
                    if (_Entity.SO_DT != "")
                    {
                        objCondition.Equals("SO_DT", _Entity.SO_DT);
                    }
                    objRetrieveEntity.OrderBy("SO_DT", OrderByAsc);
					break;
				default :
					if (_Entity.SO_DT != "")
					{
                        objCondition.Equals("SO_DT", _Entity.SO_DT);
					}
					objRetrieveEntity.OrderBy("SO_DT", OrderByAsc);
					break;
			}

            // TABLE_NAME is not set here. The condition uses SORDTLM after Initialize, or the last
            // table set by an earlier lookup on this instance.
            _DataPermission.AccessCondition(objCondition);

			// Added after the switch, so SO_NO narrows every navigation mode to the same order.
			if (!Util.IsNullOrEmpty(_Entity.SO_NO)) 
			{
				objCondition.Equals("SO_NO", _Entity.SO_NO);
			}

			List<SORDTLMEntity> objEntitys = Trans.RetrieveEntitys<SORDTLMEntity>(objRetrieveEntity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...[" + objEntitys.Count);
			// An empty result is mapped per mode. NEXT gives DataEOF, PREV gives DataBOF, and
			// FIRST or LAST give DataBlank. LOOKUP and ACTIVETAB return the entity untouched.
			if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
			{
				_Entity.Exceptions.Add(new LogisticException("SO_DT","DataEOF","DataEOF"));
				return _Entity;
			}
			else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
			{
				_Entity.Exceptions.Add(new LogisticException("SO_DT","DataBOF","DataBOF"));
				return _Entity;
			}
			else if (objEntitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
			{
				_Entity.Exceptions.Add(new LogisticException("SO_DT","DataBlank","DataBlank"));
				return _Entity;
			}
			else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
			{
				return _Entity;
			}
			else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
			{
				return _Entity;
			}
			else if (objEntitys.Count == 0)
			{
				// Any other mode that finds nothing returns without an exception. Only CANCEL
				// marks the entity Verified.
				if (objEventArgs.UDEF_CODE == "CANCEL")
				{
					_Entity.DATA_STATUS_CODE = "Verified";
				}
				return _Entity;
			}

			SORDTLMEntity oSORDTLMEntity = objEntitys[0];

            // Debug logging is forced on while the row is copied. The saved flag is put back at
            // 530 only if the code in between does not throw.
            bool _IXLELIN_DEBUG_LOG = ZZTrace.IXLELIN_DEBUG_LOG;
            ZZTrace.IXLELIN_DEBUG_LOG = true;

			// Copies the stored columns into the entity. The item names are not stored on the row,
			// and the PARTBLM lookup below fills them.
			_Entity.SO_NO = oSORDTLMEntity.SO_NO;
			_Entity.SO_DT = oSORDTLMEntity.SO_DT;
			_Entity.SERIAL_NO = oSORDTLMEntity.SERIAL_NO;
			_Entity.ITEM_NO = oSORDTLMEntity.ITEM_NO;
			_Entity.UOM_CODE = oSORDTLMEntity.UOM_CODE;

			_Entity.CUS_ITEM_NO = oSORDTLMEntity.CUS_ITEM_NO;
			_Entity.CUS_ITEM_NAME01 = oSORDTLMEntity.CUS_ITEM_NAME01;

			_Entity.MK_REQ_QTY = oSORDTLMEntity.MK_REQ_QTY;
			_Entity.SO_REQ_QTY = oSORDTLMEntity.SO_REQ_QTY;
			_Entity.UOM_XCHG = oSORDTLMEntity.UOM_XCHG;

			_Entity.MK_UNIT_PRICE = oSORDTLMEntity.MK_UNIT_PRICE;
			_Entity.SO_UNIT_PRICE = oSORDTLMEntity.SO_UNIT_PRICE;
			_Entity.MK_UOM_CODE = oSORDTLMEntity.MK_UOM_CODE;

			_Entity.SO_REQ_DATE = oSORDTLMEntity.SO_REQ_DATE;
			_Entity.SO_ETD_DATE = oSORDTLMEntity.SO_ETD_DATE;
			_Entity.SO_ETA_DATE = oSORDTLMEntity.SO_ETA_DATE;

			_Entity.DISCOUNT_RATE = oSORDTLMEntity.DISCOUNT_RATE;
			_Entity.SO_DT_RMKS = oSORDTLMEntity.SO_DT_RMKS;
			// Audit and security fields come back under U-prefixed names. The dates are formatted
			// by _Convert.
			_Entity.UZADD_DATE = _Convert.ToDateTimeString(oSORDTLMEntity.ZADD_DATE);
			_Entity.UZADD_USER = oSORDTLMEntity.ZADD_USER;
			_Entity.UZCHG_DATE = _Convert.ToDateTimeString(oSORDTLMEntity.ZCHG_DATE);
			_Entity.UZCHG_USER = oSORDTLMEntity.ZCHG_USER;
			_Entity.USECURITY_CODE1 = oSORDTLMEntity.ZSECURITY_CODE1;
			_Entity.USECURITY_CODE2 = oSORDTLMEntity.ZSECURITY_CODE2;
			_Entity.USECURITY_CODE3 = oSORDTLMEntity.ZSECURITY_CODE3;
			_Entity.USECURITY_CODE4 = oSORDTLMEntity.ZSECURITY_CODE4;
			_Entity.USECURITY_CODE5 = oSORDTLMEntity.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = oSORDTLMEntity.ZSECURITY_CODE6;

            ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);

            // Completes ITEM_NAME01, ITEM_NAME02 and UOM_CODE from the item master. A miss leaves
            // the values read from SORDTLM in place, with no exception.
            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);

                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);

                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);

                if (objEntityContainer.Count > 0)
                {
                    PARTBLMEntity oPARTBLMEntity = (PARTBLMEntity)objEntityContainer[0];
                    if (oPARTBLMEntity.Verified == true)
                    {
                        _Entity.ITEM_NO = oPARTBLMEntity.ITEM_NO;

                        _Entity.ITEM_NAME01 = oPARTBLMEntity.ITEM_NAME01;
                        _Entity.ITEM_NAME02 = oPARTBLMEntity.ITEM_NAME02;
                        _Entity.UOM_CODE = oPARTBLMEntity.UOM_CODE;
                    }
                    else
                    {

                    }
                }
                else
                {

                }
            }

            ZZTrace.IXLELIN_DEBUG_LOG = _IXLELIN_DEBUG_LOG;
			// Marks a successful read, so the caller can tell the entity holds a loaded row.
			_Entity.DATA_STATUS_CODE = "Verified";

			return _Entity;
		}

		/// <summary>
		/// Inserts one detail row. The steps run in order: right check, Verify, new SO_DT and
		/// serial, existence check, security stamping, unit conversion, save, then refreshing the
		/// item fields for the caller.
		/// </summary>
		public UID02803BE AddNew(UID02803BE _Entity)
		{
            if (!_DocsPermission.AccessRight(objDefault.UID_CODE, ZZLOGON_ID, "ADDNEW"))
            {
                _Entity.Exceptions.Add(new LogisticException(objDefault.UID_CODE, "NotAddnewRight"));
                return _Entity;
            }

            _Entity.ATVT_CODE = "ADDNEW";
            // ATVT_CODE is set before Verify, so Verify sees the ADDNEW activity. Any exception
            // stops the insert before a key is allocated.
            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            SORDTLMEntity oSORDTLMEntity = new SORDTLMEntity();

            // ZZHDKeyLib allocates the numbers for SORDTLM, linked to this entity's SO_NO. After
            // getSerial, LAST_NO gives the line serial and DT_NO gives the new SO_DT.
            ZZHDKeyLib oHDKeyLib = new ZZHDKeyLib();
            oHDKeyLib.Trans = Trans;
            oHDKeyLib.LNK_COLUMN("SO_NO", _Entity.SO_NO);
            oHDKeyLib.LNK_COLUMN_VALUE = _Entity.SO_NO;
            oHDKeyLib.PREFIX_CODE = objDefault.UID_CODE;
            oHDKeyLib.getSerial("SORDTLM");

            int SERIAL_NO = oHDKeyLib.LAST_NO;

            _Entity.SO_DT = oHDKeyLib.DT_NO;

            // Loads any row already stored under the new SO_DT. A Verified result means the key is
            // taken, and the insert stops with DataExist.
            oSORDTLMEntity.SO_DT = _Entity.SO_DT;
            this.Trans.RetrieveEntity(oSORDTLMEntity);
            if (oSORDTLMEntity.Verified == true)
            {
                _Entity.Exceptions.Add(new LogisticException("SO_DT", "DataExist", _Entity.SO_DT));
                return _Entity;
            }

            oSORDTLMEntity.ZADD_DATE = DateTime.Now;
            oSORDTLMEntity.ZADD_USER = ZZLOGON_ID;
            // TABLE_NAME is set back to SORDTLM and DataAccessRight runs again, because Verify
            // left the shared helper on another table. ACCESS_AUTH then supplies the six security
            // codes and SECURITY_RIGHT for the new row.
            _DataPermission.TABLE_NAME = "SORDTLM";
            _DataPermission.DataAccessRight();
            oSORDTLMEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            oSORDTLMEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            oSORDTLMEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            oSORDTLMEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            oSORDTLMEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            oSORDTLMEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            oSORDTLMEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
            // ZCHG_DATE and ZCHG_USER are copied from the new row, which has not been given them.
            _Entity.UZADD_DATE = _Convert.ToDateTimeString(oSORDTLMEntity.ZADD_DATE);
            _Entity.UZADD_USER = oSORDTLMEntity.ZADD_USER;
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(oSORDTLMEntity.ZCHG_DATE);
            _Entity.UZCHG_USER = oSORDTLMEntity.ZCHG_USER;
            _Entity.USECURITY_CODE1 = oSORDTLMEntity.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = oSORDTLMEntity.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = oSORDTLMEntity.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = oSORDTLMEntity.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = oSORDTLMEntity.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = oSORDTLMEntity.ZSECURITY_CODE6;

            // 입력단위 기본값 분리
            if (_Entity.MK_UOM_CODE == "")
            {
                // An empty MK_UOM_CODE means the entry unit is the base unit, with a factor of 1.
                // A null MK_UOM_CODE is not equal to "" and is left as it is.
                _Entity.MK_UOM_CODE = _Entity.UOM_CODE;
                _Entity.UOM_XCHG = 1;
            }

            // Whenever the entry unit equals the base unit, the factor is forced to 1, whatever
            // value came in.
            if (_Entity.MK_UOM_CODE == _Entity.UOM_CODE)
            {
                _Entity.UOM_XCHG = 1;
            }

            // Base quantity and price are the entry values times UOM_XCHG. With UOM_XCHG 12,
            // MK_REQ_QTY 3 and MK_UNIT_PRICE 5, SO_REQ_QTY is 36 and SO_UNIT_PRICE is 60.
            _Entity.SO_REQ_QTY = _Entity.UOM_XCHG * _Entity.MK_REQ_QTY;
            _Entity.SO_UNIT_PRICE = _Entity.UOM_XCHG * _Entity.MK_UNIT_PRICE;

			oSORDTLMEntity.SO_NO = _Entity.SO_NO;
			oSORDTLMEntity.SO_DT = _Entity.SO_DT;
			oSORDTLMEntity.ITEM_NO = _Entity.ITEM_NO;
			oSORDTLMEntity.UOM_CODE = _Entity.UOM_CODE;

			oSORDTLMEntity.CUS_ITEM_NO = _Entity.CUS_ITEM_NO;
			oSORDTLMEntity.CUS_ITEM_NAME01 = _Entity.CUS_ITEM_NAME01;

			oSORDTLMEntity.MK_REQ_QTY = _Entity.MK_REQ_QTY;
			oSORDTLMEntity.SO_REQ_QTY = _Entity.SO_REQ_QTY;
			oSORDTLMEntity.UOM_XCHG = _Entity.UOM_XCHG;

			oSORDTLMEntity.MK_UNIT_PRICE = _Entity.MK_UNIT_PRICE;
			oSORDTLMEntity.SO_UNIT_PRICE = _Entity.SO_UNIT_PRICE;
			oSORDTLMEntity.MK_UOM_CODE = _Entity.MK_UOM_CODE;

			oSORDTLMEntity.SO_REQ_DATE = _Entity.SO_REQ_DATE;
			oSORDTLMEntity.SO_ETD_DATE = _Entity.SO_ETD_DATE;
			oSORDTLMEntity.SO_ETA_DATE = _Entity.SO_ETA_DATE;

			oSORDTLMEntity.DISCOUNT_RATE = _Entity.DISCOUNT_RATE;
			oSORDTLMEntity.SO_DT_RMKS = _Entity.SO_DT_RMKS;

            // The serial from ZZHDKeyLib is stored on the row and returned on the entity,
            // replacing any value the caller sent.
            oSORDTLMEntity.SERIAL_NO = SERIAL_NO;

            _Entity.SERIAL_NO = SERIAL_NO;

            // The row is saved before the item lookup below. The names and UOM_CODE set afterwards
            // reach the caller but are not written by this save.
            Trans.SaveChanges(oSORDTLMEntity);

            ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);

            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);

                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);

                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);

                if (objEntityContainer.Count > 0)
                {
                    PARTBLMEntity oPARTBLMEntity = (PARTBLMEntity)objEntityContainer[0];
                    if (oPARTBLMEntity.Verified == true)
                    {
                        _Entity.ITEM_NO = oPARTBLMEntity.ITEM_NO;

                        _Entity.ITEM_NAME01 = oPARTBLMEntity.ITEM_NAME01;
                        _Entity.ITEM_NAME02 = oPARTBLMEntity.ITEM_NAME02;
                        _Entity.UOM_CODE = oPARTBLMEntity.UOM_CODE;
                    }
                    else
                    {

                    }
                }
                else
                {

                }
            }

			// Marks a successful insert for the caller.
			_Entity.DATA_STATUS_CODE = "Verified";

			return _Entity;
		}

		/// <summary>
		/// Rewrites the stored row with this SO_DT from the entity. It recomputes base quantity and
		/// price the same way AddNew does, and refuses any change that would bring SO_REQ_QTY below
		/// the row's DN_REQ_QTY.
		/// </summary>
		public UID02803BE Update(UID02803BE _Entity)
		{
            if (!_DocsPermission.AccessRight(objDefault.UID_CODE, ZZLOGON_ID, "UPDATE"))
            {
                _Entity.Exceptions.Add(new LogisticException(objDefault.UID_CODE, "NotUpdateRight"));
                return _Entity;
            }

            _Entity.ATVT_CODE = "UPDATE";

			// A missing SO_DT is recorded, but Verify still runs, so all field errors are reported
			// together before returning.
			if (_Entity.SO_DT == "")
			{
				_Entity.Exceptions.Add(new LogisticException("SO_DT","DataMiss"));
			}

			_Entity = Verify(_Entity);
			if (_Entity.Exceptions.Count > 0)
			{
				return _Entity;
			}

			objRetrieveEntity = new CriteriaRetrieve(typeof(SORDTLMEntity));
            objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("SO_DT", _Entity.SO_DT);

            _DataPermission.TABLE_NAME = "SORDTLM";
            // UpdateCondition is applied to the SORDTLM query. A row that fails it is treated as
            // not found.
            _DataPermission.UpdateCondition(objCondition);

			EntityObject oEntityObject = Trans.RetrieveEntity(objRetrieveEntity);
			// RetrieveEntity yields null or a row. Both null and an unverified row end in
			// DataNotFd for SO_DT.
			if (oEntityObject != null)
			{
				SORDTLMEntity oSORDTLMEntity = (SORDTLMEntity)oEntityObject;
                if (oSORDTLMEntity.Verified == true)
                {
                    // Change stamps are set on the loaded row first. They reach the database only
                    // if the later SaveChanges runs.
                    oSORDTLMEntity.ZCHG_DATE = System.DateTime.Now;
                    oSORDTLMEntity.ZCHG_USER = ZZLOGON_ID;

                    // 입력단위 기본값 분리
                    if (_Entity.MK_UOM_CODE == "")
                    {
                        _Entity.MK_UOM_CODE = _Entity.UOM_CODE;
                        _Entity.UOM_XCHG = 1;
                    }

                    if (_Entity.MK_UOM_CODE == _Entity.UOM_CODE)
                    {
                        _Entity.UOM_XCHG = 1;
                    }

                    _Entity.SO_REQ_QTY = _Entity.UOM_XCHG * _Entity.MK_REQ_QTY;
                    _Entity.SO_UNIT_PRICE = _Entity.UOM_XCHG * _Entity.MK_UNIT_PRICE;

                    // DN_REQ_QTY is read from the stored row. With DN_REQ_QTY 40, a new SO_REQ_QTY
                    // of 36 throws LessThan instead of adding to Exceptions, and nothing is saved.
                    if (_Entity.SO_REQ_QTY < oSORDTLMEntity.DN_REQ_QTY )
                    {
                        throw new LogisticException("DN_REQ_QTY", "LessThan");
                    }

                    oSORDTLMEntity.SO_NO = _Entity.SO_NO;
                    oSORDTLMEntity.SO_DT = _Entity.SO_DT;
                    oSORDTLMEntity.ITEM_NO = _Entity.ITEM_NO;
                    oSORDTLMEntity.UOM_CODE = _Entity.UOM_CODE;

                    oSORDTLMEntity.CUS_ITEM_NO = _Entity.CUS_ITEM_NO;
                    oSORDTLMEntity.CUS_ITEM_NAME01 = _Entity.CUS_ITEM_NAME01;

                    oSORDTLMEntity.MK_REQ_QTY = _Entity.MK_REQ_QTY;
                    oSORDTLMEntity.SO_REQ_QTY = _Entity.SO_REQ_QTY;
                    oSORDTLMEntity.UOM_XCHG = _Entity.UOM_XCHG;

                    oSORDTLMEntity.MK_UNIT_PRICE = _Entity.MK_UNIT_PRICE;
                    oSORDTLMEntity.SO_UNIT_PRICE = _Entity.SO_UNIT_PRICE;
                    oSORDTLMEntity.MK_UOM_CODE = _Entity.MK_UOM_CODE;

                    oSORDTLMEntity.SO_REQ_DATE = _Entity.SO_REQ_DATE;
                    oSORDTLMEntity.SO_ETD_DATE = _Entity.SO_ETD_DATE;
                    oSORDTLMEntity.SO_ETA_DATE = _Entity.SO_ETA_DATE;

                    oSORDTLMEntity.DISCOUNT_RATE = _Entity.DISCOUNT_RATE;
                    oSORDTLMEntity.SO_DT_RMKS = _Entity.SO_DT_RMKS;

                    // ZADD fields and security codes are not assigned in this method, so the save
                    // keeps the values the row was loaded with.
                    Trans.SaveChanges(oSORDTLMEntity);

                    ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);

                    // Refreshes the item fields on the returned entity only, after the save.
                    if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
                    {
                        objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                        objRetrieveEntity.Top = 1;
                        objCondition = objRetrieveEntity.NewCondition();
                        objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);

                        _DataPermission.TABLE_NAME = "PARTBLM";
                        _DataPermission.AccessCondition(objCondition);

                        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                        ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);

                        if (objEntityContainer.Count > 0)
                        {
                            PARTBLMEntity oPARTBLMEntity = (PARTBLMEntity)objEntityContainer[0];
                            if (oPARTBLMEntity.Verified == true)
                            {
                                _Entity.ITEM_NO = oPARTBLMEntity.ITEM_NO;

                                _Entity.ITEM_NAME01 = oPARTBLMEntity.ITEM_NAME01;
                                _Entity.ITEM_NAME02 = oPARTBLMEntity.ITEM_NAME02;
                                _Entity.UOM_CODE = oPARTBLMEntity.UOM_CODE;
                            }
                            else
                            {

                            }
                        }
                        else
                        {

                        }
                    }

                    // Audit and security fields come back from the saved row, including its
                    // original ZADD values.
                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(oSORDTLMEntity.ZADD_DATE);
                    _Entity.UZADD_USER = oSORDTLMEntity.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(oSORDTLMEntity.ZCHG_DATE);
                    _Entity.UZCHG_USER = oSORDTLMEntity.ZCHG_USER;
                    _Entity.USECURITY_CODE1 = oSORDTLMEntity.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = oSORDTLMEntity.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = oSORDTLMEntity.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = oSORDTLMEntity.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = oSORDTLMEntity.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = oSORDTLMEntity.ZSECURITY_CODE6;
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("SO_DT","DataNotFd"));
                }
            }
            else 
            {
				_Entity.Exceptions.Add(new LogisticException("SO_DT","DataNotFd"));
			}
			return _Entity;
		}

		/// <summary>
		/// Removes the row with this SO_DT when it exists, is Verified, and passes the delete
		/// permission condition. Nothing is checked about related quantities.
		/// </summary>
		public UID02803BE Delete(UID02803BE _Entity)
		{
            if (!_DocsPermission.AccessRight(objDefault.UID_CODE, ZZLOGON_ID, "DELETE"))
            {
                _Entity.Exceptions.Add(new LogisticException(objDefault.UID_CODE, "NotDeleteRight"));
                return _Entity;
            }

            _Entity.ATVT_CODE = "DELETE";

			// An empty SO_DT stops at once with DataMiss, before any query.
			if (_Entity.SO_DT == "")
			{
				_Entity.Exceptions.Add(new LogisticException("SO_DT","DataMiss"));
				return _Entity;
			}

			objRetrieveEntity = new CriteriaRetrieve(typeof(SORDTLMEntity));
            objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("SO_DT", _Entity.SO_DT);

            // TABLE_NAME is not set here. The delete condition uses whichever table the shared
            // helper currently holds.
            _DataPermission.DeleteCondition(objCondition);

			EntityObject oEntityObject = Trans.RetrieveEntity(objRetrieveEntity);
			if (oEntityObject != null)
			{
				// Only a Verified row is deleted. An unverified or missing row adds DataNotFd
				// instead.
				if (oEntityObject.Verified == true)
				{
					Trans.DeleteEntity(oEntityObject);
				}
				else 
				{
					_Entity.Exceptions.Add(new LogisticException("SO_DT","DataNotFd"));
					return _Entity;
				}
			}
			else 
			{
				_Entity.Exceptions.Add(new LogisticException("SO_DT","DataNotFd"));
			}
			return _Entity;
		}

		/// <summary>
		/// Returns the entity unchanged for any event.
		/// </summary>
		public UID02803BE UserDefine(XEventArgs objEventArgs, UID02803BE _Entity)
		{
			return _Entity;
		}

	}
}
