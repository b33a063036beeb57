/*
 * Holds one line record as a property bag and does no reading or writing itself. Each mapped
 * property carries an AttributeMapping that ties it to a column of SORDTLM or, for ITEM_NAME01 and
 * ITEM_NAME02, of VARIABLE. The unmapped properties carry status, activity, security and audit
 * values alongside the row. UID02803BM takes and returns instances of this type, and UID02803BUI
 * reads DATA_STATUS_CODE and Exceptions on the returned instance to decide whether the view adopts
 * it. PK_DATA is the only computed member and is rebuilt from SO_DT on every read.
 */
using System;
using Dot.StreamObject;
using Dot.StreamObject.Database.Query;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// Every field has an inline default except the three dates, so a freshly constructed instance
    /// is a blank record rather than a partly null one.
    /// </summary>
    public class UID02803BE : EntityObject
    {
        #region Class Variable ...
        /// <summary>
        /// String fields start as empty strings rather than null, so code that compares them with
        /// "" treats a new instance as blank.
        /// </summary>
        private string _SO_NO = "";
        private string _SO_DT = "";
        private int _SERIAL_NO = 0;
        private string _ITEM_NO = "";
        private string _ITEM_NAME01 = "";
        private string _UOM_CODE = "";
        private string _ITEM_NAME02 = "";
        private string _CUS_ITEM_NO = "";
        private string _CUS_ITEM_NAME01 = "";
        /// <summary>
        /// Quantities, prices, the exchange value and the discount all start at 0 until a caller or
        /// a retrieve sets them.
        /// </summary>
        private decimal _MK_REQ_QTY = 0;
        private decimal _SO_REQ_QTY = 0;
        private decimal _UOM_XCHG = 0;
        private decimal _MK_UNIT_PRICE = 0;
        private decimal _SO_UNIT_PRICE = 0;
        private string _MK_UOM_CODE = "";
        /// <summary>
        /// These three dates have no initializer, so they hold DateTime.MinValue until something
        /// assigns them.
        /// </summary>
        private DateTime _SO_REQ_DATE;
        private DateTime _SO_ETD_DATE;
        private DateTime _SO_ETA_DATE;
        private decimal _DISCOUNT_RATE = 0;
        private string _SO_DT_RMKS = "";
        /// <summary>
        /// A public field that starts as an empty list. UID02803BUI treats Count == 0 as success
        /// and commits only then, so this field must not be set to null.
        /// </summary>
        public System.Collections.Generic.List<LogisticException> Exceptions = new System.Collections.Generic.List<LogisticException>();

        private string _DATA_ATVT_CODE = "";
        /// <summary>
        /// The default is "Unproven". UID02803BUI copies a retrieved instance into the view only
        /// when this reads "Verified", so a result left at the default is never shown.
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";
        private string _ATVT_CODE = "";

        private string _P_DATA = "";
        /// <summary>
        /// Each entity gets its own Wxf instance, and the Wxf property's setter can replace it.
        /// </summary>
        private Wxf _Wxf = new Wxf();
        private string _USECURITY_CODE1 = "";
        private string _USECURITY_CODE2 = "";
        private string _USECURITY_CODE3 = "";
        private string _USECURITY_CODE4 = "";
        private string _USECURITY_CODE5 = "";
        private string _USECURITY_CODE6 = "";
        /// <summary>
        /// Starts at 50 rather than 0, and no code here changes it.
        /// </summary>
        private int _USECURITY_RIGHT = 50;
        private string _UZADD_DATE = "";
        private string _UZADD_USER = "";
        private string _UZCHG_DATE = "";
        private string _UZCHG_USER = "";
        #endregion ...

        #region Property...
        /// <summary>
        /// The mapping attribute names both the table and the column. The property name and the
        /// ColumnName happen to match here, but the attribute string is what ties the value to the
        /// column.
        /// </summary>
        [AttributeMapping(TableName = "SORDTLM", ColumnName = "SO_NO")]
        public string SO_NO
        {
            set { _SO_NO = value; }
            get { return _SO_NO; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "SO_DT")]
        public string SO_DT
        {
            set { _SO_DT = value; }
            get { return _SO_DT; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "SERIAL_NO")]
        public int SERIAL_NO
        {
            set { _SERIAL_NO = value; }
            get { return _SERIAL_NO; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "ITEM_NO")]
        public string ITEM_NO
        {
            set { _ITEM_NO = value; }
            get { return _ITEM_NO; }
        }

        /// <summary>
        /// Unlike its neighbours, this name is mapped to VARIABLE rather than SORDTLM.
        /// </summary>
        [AttributeMapping(TableName = "VARIABLE", ColumnName = "ITEM_NAME01")]
        public string ITEM_NAME01
        {
            set { _ITEM_NAME01 = value; }
            get { return _ITEM_NAME01; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "UOM_CODE")]
        public string UOM_CODE
        {
            set { _UOM_CODE = value; }
            get { return _UOM_CODE; }
        }

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "ITEM_NAME02")]
        public string ITEM_NAME02
        {
            set { _ITEM_NAME02 = value; }
            get { return _ITEM_NAME02; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "CUS_ITEM_NO")]
        public string CUS_ITEM_NO
        {
            set { _CUS_ITEM_NO = value; }
            get { return _CUS_ITEM_NO; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "CUS_ITEM_NAME01")]
        public string CUS_ITEM_NAME01
        {
            set { _CUS_ITEM_NAME01 = value; }
            get { return _CUS_ITEM_NAME01; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "MK_REQ_QTY")]
        public decimal MK_REQ_QTY
        {
            set { _MK_REQ_QTY = value; }
            get { return _MK_REQ_QTY; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "SO_REQ_QTY")]
        public decimal SO_REQ_QTY
        {
            set { _SO_REQ_QTY = value; }
            get { return _SO_REQ_QTY; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "UOM_XCHG")]
        public decimal UOM_XCHG
        {
            set { _UOM_XCHG = value; }
            get { return _UOM_XCHG; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "MK_UNIT_PRICE")]
        public decimal MK_UNIT_PRICE
        {
            set { _MK_UNIT_PRICE = value; }
            get { return _MK_UNIT_PRICE; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "SO_UNIT_PRICE")]
        public decimal SO_UNIT_PRICE
        {
            set { _SO_UNIT_PRICE = value; }
            get { return _SO_UNIT_PRICE; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "MK_UOM_CODE")]
        public string MK_UOM_CODE
        {
            set { _MK_UOM_CODE = value; }
            get { return _MK_UOM_CODE; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "SO_REQ_DATE")]
        public DateTime SO_REQ_DATE
        {
            set { _SO_REQ_DATE = value; }
            get { return _SO_REQ_DATE; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "SO_ETD_DATE")]
        public DateTime SO_ETD_DATE
        {
            set { _SO_ETD_DATE = value; }
            get { return _SO_ETD_DATE; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "SO_ETA_DATE")]
        public DateTime SO_ETA_DATE
        {
            set { _SO_ETA_DATE = value; }
            get { return _SO_ETA_DATE; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "DISCOUNT_RATE")]
        public decimal DISCOUNT_RATE
        {
            set { _DISCOUNT_RATE = value; }
            get { return _DISCOUNT_RATE; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "SO_DT_RMKS")]
        public string SO_DT_RMKS
        {
            set { _SO_DT_RMKS = value; }
            get { return _SO_DT_RMKS; }
        }


        /// <summary>
        /// From here on, properties carry no AttributeMapping, so these values have no mapped
        /// column.
        /// </summary>
        public string DATA_STATUS_CODE
        {
            set { _DATA_STATUS_CODE = value; }
            get { return _DATA_STATUS_CODE; }
        }
        public string DATA_ATVT_CODE
        {
            set { _DATA_ATVT_CODE = value; }
            get { return _DATA_ATVT_CODE; }
        }
        public string ATVT_CODE
        {
            set { _ATVT_CODE = value; }
            get { return _ATVT_CODE; }
        }
        public string P_DATA
        {
            set { _P_DATA = value; }
            get { return _P_DATA; }
        }
        public Wxf Wxf
        {
            set { _Wxf = value; }
            get { return _Wxf; }
        }

        /// <summary>
        /// This property is read-only and is built only from SO_DT, with no other key field. For
        /// example, SO_DT "X1" gives the text "SO_DT=X1", which ZZGeneral.Base64Encoder then
        /// encodes. The name=value shape matches what the PICKUP branch in UID02803BUI splits on
        /// '=' and reads back as "SO_DT".
        /// </summary>
        public string PK_DATA
        {
            get { return ZZGeneral.Base64Encoder("SO_DT=" + SO_DT); }
        }

        public string USECURITY_CODE1
        {
            set { _USECURITY_CODE1 = value; }
            get { return _USECURITY_CODE1; }
        }

        public string USECURITY_CODE2
        {
            set { _USECURITY_CODE2 = value; }
            get { return _USECURITY_CODE2; }
        }

        public string USECURITY_CODE3
        {
            set { _USECURITY_CODE3 = value; }
            get { return _USECURITY_CODE3; }
        }

        public string USECURITY_CODE4
        {
            set { _USECURITY_CODE4 = value; }
            get { return _USECURITY_CODE4; }
        }

        public string USECURITY_CODE5
        {
            set { _USECURITY_CODE5 = value; }
            get { return _USECURITY_CODE5; }
        }

        public string USECURITY_CODE6
        {
            set { _USECURITY_CODE6 = value; }
            get { return _USECURITY_CODE6; }
        }

        public int USECURITY_RIGHT
        {
            set { _USECURITY_RIGHT = value; }
            get { return _USECURITY_RIGHT; }
        }

        /// <summary>
        /// Audit dates are held as strings, unlike the DateTime request and shipping dates above.
        /// </summary>
        public string UZADD_DATE
        {
            set { _UZADD_DATE = value; }
            get { return _UZADD_DATE; }
        }

        public string UZADD_USER
        {
            set { _UZADD_USER = value; }
            get { return _UZADD_USER; }
        }

        public string UZCHG_DATE
        {
            set { _UZCHG_DATE = value; }
            get { return _UZCHG_DATE; }
        }

        public string UZCHG_USER
        {
            set { _UZCHG_USER = value; }
            get { return _UZCHG_USER; }
        }

        #endregion ...
    }
}
