/*
 * Holds one row of the SORDTLM table in memory as plain get/set properties. Each property is
 * backed by a private field and tagged with an AttributeMapping that names the table and a column
 * spelled exactly like the property. Strings start empty, numbers at zero and dates at
 * DateTime.MinValue, so a new object holds no null value until a caller assigns one. No setter
 * checks, rounds or converts what it is given, so any rule on quantities, prices or dates has to
 * be kept by the code that fills the object.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// One sales order detail line (table SORDTLM), keyed by SO_DT. DN_REQ_QTY is the quantity already delivered.
    /// </summary>
    public class SORDTLMEntity : EntityObject
    {
        #region Class Variable ...
        /// <summary>
        /// The key text is stored exactly as given. Nothing in this class builds, pads or checks
        /// its format.
        /// </summary>
        private string _SO_NO = "";
        private string _SO_DT = "";
        /// <summary>
        /// _SERIAL_NO starts at 0, and the class cannot tell that start value apart from a serial
        /// that was really set to zero.
        /// </summary>
        private int _SERIAL_NO = 0;
        /// <summary>
        /// _ITEM_NO and _UOM_CODE use the same column names as the ITEM_NO of PARTBLMEntity and the
        /// UOM_CODE of UOMTBLMEntity. Nothing in this class checks that a matching value exists in
        /// those tables.
        /// </summary>
        private string _ITEM_NO = "";
        private string _UOM_CODE = "";
        private string _CUS_ITEM_NO = "";
        private string _CUS_ITEM_NAME01 = "";
        /// <summary>
        /// The quantity, factor, price and rate fields are decimal, which keeps values such as 0.1
        /// or 12.345 exact in base ten. All of them start at 0, so UOM_XCHG reads as 0 until it is
        /// set.
        /// </summary>
        private decimal _MK_REQ_QTY = 0;
        private decimal _SO_REQ_QTY = 0;
        private decimal _UOM_XCHG = 0;
        private decimal _MK_UNIT_PRICE = 0;
        private decimal _SO_UNIT_PRICE = 0;
        private string _MK_UOM_CODE = "";
        /// <summary>
        /// The three date fields have no initializer, so they start as default(DateTime), which is
        /// 0001-01-01 00:00:00 (DateTime.MinValue). DateTime cannot be null, so that value is what
        /// an unset date reads as.
        /// </summary>
        private DateTime _SO_REQ_DATE;
        private DateTime _SO_ETD_DATE;
        private DateTime _SO_ETA_DATE;
        /// <summary>
        /// _DISCOUNT_RATE has no range here. A value of 5, 0.05 or a negative number is stored as
        /// given, so its scale is fixed only by the code that reads it.
        /// </summary>
        private decimal _DISCOUNT_RATE = 0;
        private string _SO_DT_RMKS = "";
        private decimal _DN_REQ_QTY = 0;
        /// <summary>
        /// _ZADD_DATE and _ZCHG_DATE also start at DateTime.MinValue, and their user strings start
        /// empty. Nothing in the class stamps them when the object is created or changed.
        /// </summary>
        private DateTime _ZADD_DATE;
        private string _ZADD_USER = "";
        private DateTime _ZCHG_DATE;
        private string _ZCHG_USER = "";
        /// <summary>
        /// The six code strings and _ZSECURITY_RIGHT are stored and returned unchanged. The class
        /// attaches no meaning or check to them.
        /// </summary>
        private string _ZSECURITY_CODE1 = "";
        private string _ZSECURITY_CODE2 = "";
        private string _ZSECURITY_CODE3 = "";
        private string _ZSECURITY_CODE4 = "";
        private string _ZSECURITY_CODE5 = "";
        private string _ZSECURITY_CODE6 = "";
        private int _ZSECURITY_RIGHT = 0;
        #endregion ...

        #region Property...
        /// <summary>
        /// Every property in this region follows one pattern: TableName is SORDTLM and ColumnName
        /// equals the property name. Renaming a property without changing its attribute, or the
        /// reverse, makes the two names differ.
        /// </summary>
        [AttributeMapping(TableName = "SORDTLM", ColumnName = "SO_NO")]
        public string SO_NO
        {
            // A setter stores the value as given. Assigning null therefore replaces the
            // empty-string start value, and a later read returns null.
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

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "UOM_CODE")]
        public string UOM_CODE
        {
            set { _UOM_CODE = value; }
            get { return _UOM_CODE; }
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
        /// Nothing here compares DN_REQ_QTY with SO_REQ_QTY or MK_REQ_QTY, so a value above either
        /// of them is stored without complaint.
        /// </summary>
        [AttributeMapping(TableName = "SORDTLM", ColumnName = "DN_REQ_QTY")]
        public decimal DN_REQ_QTY
        {
            set { _DN_REQ_QTY = value; }
            get { return _DN_REQ_QTY; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "ZADD_DATE")]
        public DateTime ZADD_DATE
        {
            set { _ZADD_DATE = value; }
            get { return _ZADD_DATE; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "ZADD_USER")]
        public string ZADD_USER
        {
            set { _ZADD_USER = value; }
            get { return _ZADD_USER; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "ZCHG_DATE")]
        public DateTime ZCHG_DATE
        {
            set { _ZCHG_DATE = value; }
            get { return _ZCHG_DATE; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "ZCHG_USER")]
        public string ZCHG_USER
        {
            set { _ZCHG_USER = value; }
            get { return _ZCHG_USER; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1
        {
            set { _ZSECURITY_CODE1 = value; }
            get { return _ZSECURITY_CODE1; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2
        {
            set { _ZSECURITY_CODE2 = value; }
            get { return _ZSECURITY_CODE2; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3
        {
            set { _ZSECURITY_CODE3 = value; }
            get { return _ZSECURITY_CODE3; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4
        {
            set { _ZSECURITY_CODE4 = value; }
            get { return _ZSECURITY_CODE4; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5
        {
            set { _ZSECURITY_CODE5 = value; }
            get { return _ZSECURITY_CODE5; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6
        {
            set { _ZSECURITY_CODE6 = value; }
            get { return _ZSECURITY_CODE6; }
        }

        [AttributeMapping(TableName = "SORDTLM", ColumnName = "ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT
        {
            set { _ZSECURITY_RIGHT = value; }
            get { return _ZSECURITY_RIGHT; }
        }
        #endregion ...
    }
}
