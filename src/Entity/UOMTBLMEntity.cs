/*
 * Holds one row of the UOMTBLM table as a single string property mapped to its UOM_CODE column;
 * the property starts empty and stores any value as given.
 */
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// Unit of measure (table UOMTBLM), keyed by UOM_CODE.
    /// </summary>
    public class UOMTBLMEntity : EntityObject
    {
        #region Class Variable ...
        private string _UOM_CODE = "";
        #endregion ...

        #region Property...
        [AttributeMapping(TableName = "UOMTBLM", ColumnName = "UOM_CODE")]
        public string UOM_CODE
        {
            set { _UOM_CODE = value; }
            get { return _UOM_CODE; }
        }
        #endregion ...
    }
}
