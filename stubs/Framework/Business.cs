// Stand-in for the framework's business layer (Ixlelin.Framework.Business): screen defaults,
// settings, query definitions, key columns and serial numbers, read from the SQLite file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Dot.StreamObject;
using Dot.StreamObject.Database;
using Dot.StreamObject.Database.Query;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    public class BLogic
    {
        public StreamContext Trans { get; set; }
        public string ZZLiveBlock { get; set; }
        public string ZZLOGON_ID { get; set; }
    }

    /// <summary>The defaults configured for a screen's columns (table ZZDEFAULT).</summary>
    public class ZZDefault : BLogic
    {
        private XConvert _Convert = new XConvert();

        public string UID_CODE { get; set; }

        public string getDefault(string cColumn, string cValue)
        {
            return Util.Util.IsNullOrEmpty(cValue) ? Configured(cColumn) ?? cValue : cValue;
        }

        public int getDefault(string cColumn, int iValue)
        {
            return iValue == 0 ? _Convert.ToInt(Configured(cColumn)) : iValue;
        }

        public decimal getDefault(string cColumn, decimal nValue)
        {
            return Util.Util.IsNullOrEmpty(nValue) ? _Convert.ToDecimal(Configured(cColumn)) : nValue;
        }

        public DateTime getDefault(string cColumn, DateTime dValue)
        {
            return Util.Util.IsNullOrEmpty(dValue) ? _Convert.ToDateTime(Configured(cColumn)) : dValue;
        }

        private string Configured(string cColumn)
        {
            return Trans.Query("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @u AND COLUMN_NAME = @c",
                new Dictionary<string, object> { { "@u", UID_CODE }, { "@c", cColumn } })
                .Select(r => Convert.ToString(r["DEFAULT_VALUE"])).FirstOrDefault();
        }
    }

    /// <summary>YES/NO settings (table ZZSETTING).</summary>
    public class ZZSetting : BLogic
    {
        public bool getBoolean(string cCode, string cDefault)
        {
            string cValue = Trans.Query("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @c",
                new Dictionary<string, object> { { "@c", cCode } })
                .Select(r => Convert.ToString(r["SETTING_VALUE"])).FirstOrDefault();
            return (cValue ?? cDefault).Trim().ToUpperInvariant() == "YES";
        }
    }

    /// <summary>Loads a query definition: the file CODE.sql beside the program.</summary>
    public class ZZSQLStatement : BLogic
    {
        public string UID_CODE { get; set; }
        public int Restrict { get; set; }
        public ZZQLite oZZQLite { get; private set; }

        public void Process(string cUSQL_CODE)
        {
            string cFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(cUSQL_CODE) + ".sql");
            oZZQLite = new ZZQLite(File.ReadAllText(cFile), Trans);
        }
    }

    /// <summary>
    /// A query definition "SELECT TABLE.COLUMN [AS NAME], ... FROM ... [ORDER BY ...]" with where
    /// clauses added on the columns of its select list.
    /// </summary>
    public class ZZQLite
    {
        private StreamContext _Trans;
        private string _Select;
        private string _OrderBy = "";
        private List<string> _Where = new List<string>();
        private SqlWhere _SqlWhere = new SqlWhere();

        public List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();
        public string SQLStatement { get; private set; }

        public ZZQLite(string cDefinition, StreamContext objTrans)
        {
            _Trans = objTrans;
            _Select = Regex.Replace(cDefinition, @"\s+", " ").Trim();
            Match oOrder = Regex.Match(_Select, @" ORDER BY .*$", RegexOptions.IgnoreCase);
            if (oOrder.Success)
            {
                _OrderBy = oOrder.Value;
                _Select = _Select.Substring(0, oOrder.Index);
            }
            string cList = Regex.Match(_Select, @"^SELECT (.*?) FROM ", RegexOptions.IgnoreCase).Groups[1].Value;
            foreach (string cItem in cList.Split(','))
            {
                Match oItem = Regex.Match(cItem.Trim(), @"^(\w+)\.(\w+)(?: AS (\w+))?$", RegexOptions.IgnoreCase);
                AttributeMappings.Add(new AttributeMapping { TableName = oItem.Groups[1].Value, ColumnName = oItem.Groups[2].Value, Name = oItem.Groups[3].Value });
            }
        }

        /// <summary>
        /// cKind "": the column contains the value; "ZZLOOKUP_ANY_COLUMN": any of the ";"-separated
        /// columns does. Empty columns or values, and columns not in the select list, add nothing.
        /// </summary>
        public void AddXWhereClause(string cKind, string cColumns, string cValue)
        {
            if (string.IsNullOrEmpty(cValue)) return;
            string[] cNames = cKind == "ZZLOOKUP_ANY_COLUMN" ? (cColumns ?? "").Split(';') : new[] { cColumns };
            List<string> cTerms = cNames.Select(Column).Where(c => c != null).Select(c => _SqlWhere.Contains(c, cValue)).ToList();
            if (cTerms.Count > 0) _Where.Add("(" + string.Join(" OR ", cTerms) + ")");
        }

        /// <summary>The column equals the value, empty or not.</summary>
        internal void AddWhereClause(string cColumn, string cValue)
        {
            string cName = Column(cColumn);
            if (cName != null) _Where.Add(cName + " = " + _SqlWhere.Param(cValue));
        }

        public void Make()
        {
            SQLStatement = _Select + (_Where.Count > 0 ? " WHERE " + string.Join(" AND ", _Where) : "") + _OrderBy;
            _Trans.StatementValues[SQLStatement] = _SqlWhere.Values;
        }

        private string Column(string cName)
        {
            AttributeMapping oMapping = AttributeMappings.FirstOrDefault(m =>
                string.Equals(m.TableName + "." + m.ColumnName, cName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(m.Name, cName, StringComparison.OrdinalIgnoreCase));
            return oMapping == null ? null : SqliteDb.Quote(oMapping.TableName) + "." + SqliteDb.Quote(oMapping.ColumnName);
        }
    }

    /// <summary>Column facts; PK_COLUMN_BIT tells whether the column is in its table's primary key.</summary>
    public class ZZCOLUMN : BLogic
    {
        public bool PK_COLUMN_BIT { get; private set; }

        public void getDefault(string cTableName, string cColumnName)
        {
            PK_COLUMN_BIT = Trans.Keys(cTableName).Contains(cColumnName, StringComparer.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Serial numbers of detail lines: LAST_NO is the next SERIAL_NO under the linked value, and
    /// DT_NO the linked value followed by LAST_NO in four digits.
    /// </summary>
    public class ZZHDKeyLib : BLogic
    {
        private string _LNK_COLUMN = "";

        public string LNK_COLUMN_VALUE { get; set; }
        public string PREFIX_CODE { get; set; }
        public int LAST_NO { get; private set; }
        public string DT_NO { get; private set; }

        public void LNK_COLUMN(string cColumn, string cValue)
        {
            _LNK_COLUMN = cColumn;
            LNK_COLUMN_VALUE = cValue;
        }

        public void getSerial(string cTableName)
        {
            object oLast = Trans.Query("SELECT MAX(SERIAL_NO) AS LAST_NO FROM " + SqliteDb.Quote(cTableName) + " WHERE " + SqliteDb.Quote(_LNK_COLUMN) + " = @v",
                new Dictionary<string, object> { { "@v", LNK_COLUMN_VALUE } })[0]["LAST_NO"];
            LAST_NO = (oLast is DBNull ? 0 : Convert.ToInt32(oLast)) + 1;
            DT_NO = LNK_COLUMN_VALUE + LAST_NO.ToString("0000");
        }
    }
}
