// Stand-in for the framework's data layer (Dot.StreamObject): entities, criteria and queries
// over a SQLite file through Mono.Data.Sqlite. Values always travel as parameters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Dot.StreamObject.Database;
using Dot.StreamObject.Database.Query;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        private string _Name = "";

        public string TableName { get; set; }
        public string ColumnName { get; set; }
        /// <summary>The column's name in a query's select list; the column name where none.</summary>
        public string Name
        {
            set { _Name = value; }
            get { return _Name != "" ? _Name : ColumnName; }
        }
    }

    public class EntityObject
    {
        /// <summary>True once the object was loaded from or saved to its table.</summary>
        public bool Verified { get; set; }
    }

    public class LogisticException : Exception
    {
        public LogisticException(string cName, string cLogistic) : this(cName, cLogistic, "") { }

        public LogisticException(string cName, string cLogistic, string cRefx)
            : base(cName + " " + cLogistic + " " + cRefx)
        {
            Name = cName;
            Logistic = cLogistic;
            Refx = cRefx;
        }

        public string Name { get; private set; }
        public string Logistic { get; private set; }
        public string Refx { get; private set; }
    }

    /// <summary>
    /// One connection to the database file. Writeable work runs in a transaction; other work
    /// opens the file only for the time of each statement, so a context that is never closed
    /// holds no lock.
    /// </summary>
    public class StreamContext
    {
        private string _DbName;
        private SqliteConnection _Connection;
        private SqliteTransaction _Transaction;
        // Parameters of statements made by ZZQLite, found again by QueryRows through the text.
        internal Dictionary<string, Dictionary<string, object>> StatementValues = new Dictionary<string, Dictionary<string, object>>();

        public StreamContext(string cDbName)
        {
            _DbName = cDbName;
        }

        public bool Writeable
        {
            get { return _Connection != null; }
            set
            {
                if (value && _Connection == null)
                {
                    _Connection = SqliteDb.Open(_DbName);
                    _Transaction = _Connection.BeginTransaction();
                }
            }
        }

        public void Commit()
        {
            if (_Transaction == null) return;
            _Transaction.Commit();
            _Transaction = _Connection.BeginTransaction();
        }

        public void RollBack()
        {
            if (_Transaction == null) return;
            _Transaction.Rollback();
            _Transaction = _Connection.BeginTransaction();
        }

        /// <summary>Drops uncommitted work and closes the file.</summary>
        public void Close()
        {
            if (_Connection == null) return;
            _Transaction.Rollback();
            _Connection.Close();
            _Transaction = null;
            _Connection = null;
        }

        internal T Run<T>(string cSQL, Dictionary<string, object> oValues, Func<SqliteCommand, T> oWork)
        {
            SqliteConnection oConnection = _Connection ?? SqliteDb.Open(_DbName);
            try
            {
                using (SqliteCommand oCommand = oConnection.CreateCommand())
                {
                    oCommand.CommandText = cSQL;
                    oCommand.Transaction = _Transaction;
                    if (oValues != null)
                    {
                        foreach (KeyValuePair<string, object> oValue in oValues)
                        {
                            oCommand.Parameters.AddWithValue(oValue.Key, SqliteDb.ToDb(oValue.Value));
                        }
                    }
                    return oWork(oCommand);
                }
            }
            finally
            {
                if (oConnection != _Connection) oConnection.Close();
            }
        }

        internal int Execute(string cSQL, Dictionary<string, object> oValues)
        {
            return Run(cSQL, oValues, c => c.ExecuteNonQuery());
        }

        /// <summary>All rows of a query, with the column names in cNames.</summary>
        internal List<object[]> Query(string cSQL, Dictionary<string, object> oValues, out string[] cNames)
        {
            string[] cColumns = null;
            List<object[]> oRows = Run(cSQL, oValues, c =>
            {
                List<object[]> oRead = new List<object[]>();
                using (SqliteDataReader oReader = c.ExecuteReader())
                {
                    cColumns = Enumerable.Range(0, oReader.FieldCount).Select(oReader.GetName).ToArray();
                    while (oReader.Read())
                    {
                        object[] oRow = new object[oReader.FieldCount];
                        oReader.GetValues(oRow);
                        oRead.Add(oRow);
                    }
                }
                return oRead;
            });
            cNames = cColumns;
            return oRows;
        }

        internal List<Dictionary<string, object>> Query(string cSQL, Dictionary<string, object> oValues)
        {
            string[] cNames;
            return Query(cSQL, oValues, out cNames)
                .Select(r => cNames.Select((n, i) => new { n, v = r[i] }).ToDictionary(x => x.n, x => x.v, StringComparer.OrdinalIgnoreCase))
                .ToList();
        }

        /// <summary>Loads the row with the object's key into it; Verified tells whether there was one.</summary>
        public EntityObject RetrieveEntity(EntityObject objEntity)
        {
            EntityMap oMap = EntityMap.Of(objEntity.GetType());
            SqlWhere oWhere = new SqlWhere();
            string cSQL = "SELECT * FROM " + SqliteDb.Quote(oMap.TableName) + " WHERE " + oMap.KeyClause(this, objEntity, oWhere);
            List<Dictionary<string, object>> oRows = Query(cSQL, oWhere.Values);
            objEntity.Verified = oRows.Count > 0;
            if (objEntity.Verified) oMap.Load(objEntity, oRows[0]);
            return objEntity;
        }

        /// <summary>The first entity that matches, or null.</summary>
        public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
        {
            return RetrieveEntitys(objCriteria).FirstOrDefault();
        }

        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objCriteria)
        {
            EntityMap oMap = EntityMap.Of(objCriteria.EntityType);
            SqlWhere oWhere = new SqlWhere();
            string cSQL = "SELECT * FROM " + SqliteDb.Quote(oMap.TableName);
            string cCondition = objCriteria.NewCondition().ToSql(oMap, oWhere);
            if (cCondition != "") cSQL += " WHERE " + cCondition;
            if (objCriteria.Orders.Count > 0) cSQL += " ORDER BY " + string.Join(", ", objCriteria.Orders.Select(o => oMap.Column(o.Key) + (o.Value ? " ASC" : " DESC")));
            if (objCriteria.Top > 0) cSQL += " LIMIT " + objCriteria.Top;
            List<EntityObject> oEntitys = new List<EntityObject>();
            foreach (Dictionary<string, object> oRow in Query(cSQL, oWhere.Values))
            {
                EntityObject oEntity = (EntityObject)Activator.CreateInstance(objCriteria.EntityType);
                oMap.Load(oEntity, oRow);
                oEntity.Verified = true;
                oEntitys.Add(oEntity);
            }
            return oEntitys;
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject
        {
            return RetrieveEntitys(objCriteria).Cast<T>().ToList();
        }

        /// <summary>Inserts a new object, or updates the row of one that was loaded.</summary>
        public void SaveChanges(EntityObject objEntity)
        {
            EntityMap oMap = EntityMap.Of(objEntity.GetType());
            SqlWhere oWhere = new SqlWhere();
            List<PropertyInfo> oColumns = oMap.Properties;
            string cSQL;
            if (objEntity.Verified)
            {
                string cKey = oMap.KeyClause(this, objEntity, oWhere);
                cSQL = "UPDATE " + SqliteDb.Quote(oMap.TableName) + " SET "
                    + string.Join(", ", oColumns.Select(p => SqliteDb.Quote(p.Name) + " = " + oWhere.Param(p.GetValue(objEntity))))
                    + " WHERE " + cKey;
            }
            else
            {
                cSQL = "INSERT INTO " + SqliteDb.Quote(oMap.TableName) + " (" + string.Join(", ", oColumns.Select(p => SqliteDb.Quote(p.Name)))
                    + ") VALUES (" + string.Join(", ", oColumns.Select(p => oWhere.Param(p.GetValue(objEntity)))) + ")";
            }
            Execute(cSQL, oWhere.Values);
            objEntity.Verified = true;
        }

        public void DeleteEntity(EntityObject objEntity)
        {
            EntityMap oMap = EntityMap.Of(objEntity.GetType());
            SqlWhere oWhere = new SqlWhere();
            Execute("DELETE FROM " + SqliteDb.Quote(oMap.TableName) + " WHERE " + oMap.KeyClause(this, objEntity, oWhere), oWhere.Values);
            objEntity.Verified = false;
        }

        /// <summary>The primary key columns of a table (none for a table that is not there).</summary>
        internal List<string> Keys(string cTableName)
        {
            return Query("PRAGMA table_info(" + SqliteDb.Quote(cTableName) + ")", null)
                .Where(r => Convert.ToInt32(r["pk"]) > 0)
                .OrderBy(r => Convert.ToInt32(r["pk"]))
                .Select(r => (string)r["name"]).ToList();
        }
    }

    public class CriteriaRetrieve
    {
        private Condition _Condition = new Condition();

        public CriteriaRetrieve(Type objType)
        {
            EntityType = objType;
        }

        public Type EntityType { get; private set; }
        /// <summary>Most rows to return; 0 is no limit.</summary>
        public int Top { get; set; }
        internal List<KeyValuePair<string, bool>> Orders = new List<KeyValuePair<string, bool>>();

        /// <summary>The root condition of the criteria.</summary>
        public Condition NewCondition()
        {
            return _Condition;
        }

        public void OrderBy(string cColumn, bool bAsc)
        {
            Orders.Add(new KeyValuePair<string, bool>(cColumn, bAsc));
        }
    }

    /// <summary>
    /// Terms of a condition are AND-ed; its child groups are OR-ed together and AND-ed with the
    /// terms. Groups that hold nothing add nothing.
    /// </summary>
    public class Condition
    {
        private List<string[]> _Terms = new List<string[]>();
        private List<object> _Values = new List<object>();
        private List<Condition> _Children = new List<Condition>();

        public void Equals(string cColumn, object objValue) { Add(cColumn, "=", objValue); }
        public void GreaterThan(string cColumn, object objValue) { Add(cColumn, ">", objValue); }
        public void LessThan(string cColumn, object objValue) { Add(cColumn, "<", objValue); }

        /// <summary>The column contains the text; an empty column adds nothing.</summary>
        public void Expression(string cColumn, string cText)
        {
            if (!string.IsNullOrEmpty(cColumn)) Add(cColumn, "LIKE", cText);
        }

        public Condition NewCondition()
        {
            Condition oCondition = new Condition();
            _Children.Add(oCondition);
            return oCondition;
        }

        private void Add(string cColumn, string cOperator, object objValue)
        {
            _Terms.Add(new[] { cColumn, cOperator });
            _Values.Add(objValue);
        }

        internal string ToSql(EntityMap objMap, SqlWhere objWhere)
        {
            List<string> cParts = new List<string>();
            for (int i = 0; i < _Terms.Count; i++)
            {
                string cColumn = objMap.Column(_Terms[i][0]);
                cParts.Add(_Terms[i][1] == "LIKE"
                    ? objWhere.Contains(cColumn, Convert.ToString(_Values[i], CultureInfo.InvariantCulture))
                    : cColumn + " " + _Terms[i][1] + " " + objWhere.Param(_Values[i]));
            }
            List<string> cChildren = _Children.Select(c => c.ToSql(objMap, objWhere)).Where(s => s != "").ToList();
            if (cChildren.Count > 0) cParts.Add("(" + string.Join(" OR ", cChildren.Select(s => "(" + s + ")")) + ")");
            return string.Join(" AND ", cParts);
        }
    }

    /// <summary>Reads the rows of a statement, such as one made by ZZQLite, one at a time.</summary>
    public class QueryRows
    {
        private StreamContext _Trans;
        private List<object[]> _Rows = new List<object[]>();
        private int _Position;

        public QueryRows(StreamContext objTrans)
        {
            _Trans = objTrans;
        }

        public string CommandText { get; set; }
        /// <summary>Most rows to read; 0 is no limit.</summary>
        public int Top { get; set; }

        public void Open()
        {
            Dictionary<string, object> oValues;
            _Trans.StatementValues.TryGetValue(CommandText, out oValues);
            string[] cNames;
            _Rows = _Trans.Query(CommandText, oValues, out cNames);
            if (Top > 0) _Rows = _Rows.Take(Top).ToList();
            _Position = 0;
        }

        public bool EOF
        {
            get { return _Position >= _Rows.Count; }
        }

        public object this[int i]
        {
            get { return _Rows[_Position][i]; }
        }

        public void MoveNext()
        {
            _Position++;
        }

        public void Close()
        {
            _Rows.Clear();
        }
    }

    /// <summary>
    /// A small table of rows handed from a query to its reader: declared columns, then rows, each
    /// row with its key PK_DATA.
    /// </summary>
    public class Wxf
    {
        private Dictionary<string, object> _Row;

        public List<AttributeMapping> Columns = new List<AttributeMapping>();
        public List<Dictionary<string, object>> Rows = new List<Dictionary<string, object>>();

        public void XDeclareStart()
        {
            Columns.Clear();
            Rows.Clear();
        }

        public void XDeclare(AttributeMapping objAttributeMapping)
        {
            Columns.Add(objAttributeMapping);
        }

        public void XDeclareFinal() { }

        public void AddNew()
        {
            _Row = new Dictionary<string, object>();
        }

        public object this[string cName]
        {
            set { _Row[cName] = value; }
            get { return _Row[cName]; }
        }

        public string PK_DATA
        {
            set { _Row["PK_DATA"] = value; }
            get { return (string)_Row["PK_DATA"]; }
        }

        /// <summary>Adds the row begun by AddNew.</summary>
        public void Update()
        {
            Rows.Add(_Row);
        }
    }
}

namespace Dot.StreamObject.Database
{
    public static class SqliteDb
    {
        public static SqliteConnection Open(string cDbName)
        {
            SqliteConnection oConnection = new SqliteConnection("Data Source=" + cDbName);
            oConnection.Open();
            return oConnection;
        }

        /// <summary>Runs a script file of SQL statements against the database file.</summary>
        public static void RunScript(string cDbName, string cFile)
        {
            new StreamContext(cDbName).Execute(File.ReadAllText(cFile), null);
        }

        public static string Quote(string cName)
        {
            return "\"" + cName.Replace("\"", "\"\"") + "\"";
        }

        internal static object ToDb(object objValue)
        {
            if (objValue == null) return DBNull.Value;
            if (objValue is DateTime)
            {
                DateTime dValue = (DateTime)objValue;
                return dValue == DateTime.MinValue ? (object)DBNull.Value : dValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            if (objValue is decimal) return ((decimal)objValue).ToString(CultureInfo.InvariantCulture);
            return objValue;
        }

        internal static object FromDb(object objValue, Type objType)
        {
            if (objValue == null || objValue is DBNull)
            {
                return objType == typeof(string) ? "" : Activator.CreateInstance(objType);
            }
            if (objType == typeof(DateTime) && objValue is string)
            {
                return DateTime.Parse((string)objValue, CultureInfo.InvariantCulture);
            }
            return Convert.ChangeType(objValue, objType, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Table and columns of an EntityObject class, from its AttributeMapping properties.</summary>
    public class EntityMap
    {
        private static Dictionary<Type, EntityMap> _Maps = new Dictionary<Type, EntityMap>();

        public string TableName;
        public List<PropertyInfo> Properties = new List<PropertyInfo>();

        public static EntityMap Of(Type objType)
        {
            lock (_Maps)
            {
                EntityMap oMap;
                if (!_Maps.TryGetValue(objType, out oMap))
                {
                    oMap = new EntityMap();
                    foreach (PropertyInfo oProperty in objType.GetProperties())
                    {
                        AttributeMapping oMapping = oProperty.GetCustomAttribute<AttributeMapping>();
                        if (oMapping == null) continue;
                        if (oMap.TableName == null) oMap.TableName = oMapping.TableName;
                        if (oMapping.TableName == oMap.TableName) oMap.Properties.Add(oProperty);
                    }
                    _Maps[objType] = oMap;
                }
                return oMap;
            }
        }

        /// <summary>The quoted column for "COLUMN" or "TABLE.COLUMN"; only the table's own columns are accepted.</summary>
        public string Column(string cName)
        {
            string cColumn = cName.StartsWith(TableName + ".", StringComparison.OrdinalIgnoreCase) ? cName.Substring(TableName.Length + 1) : cName;
            if (!Properties.Any(p => string.Equals(p.Name, cColumn, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException("No column " + cName + " in " + TableName);
            }
            return SqliteDb.Quote(TableName) + "." + SqliteDb.Quote(cColumn);
        }

        internal string KeyClause(StreamContext objTrans, EntityObject objEntity, SqlWhere objWhere)
        {
            return string.Join(" AND ", objTrans.Keys(TableName).Select(k =>
                Column(k) + " = " + objWhere.Param(Properties.First(p => p.Name == k).GetValue(objEntity))));
        }

        internal void Load(EntityObject objEntity, Dictionary<string, object> objRow)
        {
            foreach (PropertyInfo oProperty in Properties)
            {
                object oValue;
                if (objRow.TryGetValue(oProperty.Name, out oValue))
                {
                    oProperty.SetValue(objEntity, SqliteDb.FromDb(oValue, oProperty.PropertyType));
                }
            }
        }
    }
}

namespace Dot.StreamObject.Database.Query
{
    /// <summary>The parameters of one statement being built.</summary>
    public class SqlWhere
    {
        public Dictionary<string, object> Values = new Dictionary<string, object>();

        public string Param(object objValue)
        {
            string cName = "@p" + Values.Count;
            Values[cName] = objValue;
            return cName;
        }

        /// <summary>The column contains the text (LIKE wildcards in the text are taken as they are).</summary>
        public string Contains(string cColumn, string cText)
        {
            string cEscaped = cText.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
            return cColumn + " LIKE " + Param("%" + cEscaped + "%") + " ESCAPE '\\'";
        }
    }
}
