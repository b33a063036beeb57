// Stand-in for the framework's sign-in and permission services. Nothing here signs anyone in:
// a live block is a row of table ZZLIVEBLOCK, a right is a row of table ZZDOCSRIGHT, and the
// data-level conditions (Access/Update/DeleteCondition) leave a condition open as it is.
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;

namespace Ixlelin.Framework
{
    public class XLiveManagement
    {
        private static XLiveManagement _Instance = new XLiveManagement();

        public static XLiveManagement getInstance()
        {
            return _Instance;
        }

        public string DbName { get; set; }

        /// <summary>The live block's row: LOGON_ID, LOGON_LANG, SECURITY_CODE1..6, SECURITY_RIGHT.</summary>
        public VContexts this[string cLiveBlock]
        {
            get { return Read(new StreamContext(DbName), cLiveBlock); }
        }

        internal static VContexts Read(StreamContext objTrans, string cLiveBlock)
        {
            Dictionary<string, object> oRow = objTrans.Query("SELECT * FROM ZZLIVEBLOCK WHERE LIVE_BLOCK = @b",
                new Dictionary<string, object> { { "@b", cLiveBlock } }).FirstOrDefault();
            return oRow == null ? new VContexts() : new VContexts(oRow);
        }
    }

    public class ZZDocsPermission
    {
        public StreamContext Trans { get; set; }
        public string ZZLiveBlock { get; set; }

        /// <summary>True where the user holds that right on the screen.</summary>
        public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRIGHT_CODE)
        {
            return Trans.Query("SELECT 1 FROM ZZDOCSRIGHT WHERE UID_CODE = @u AND LOGON_ID = @l AND RIGHT_CODE = @r",
                new Dictionary<string, object> { { "@u", cUID_CODE }, { "@l", cLOGON_ID ?? "" }, { "@r", cRIGHT_CODE } }).Count > 0;
        }
    }

    public class ZZDataPermission
    {
        public StreamContext Trans { get; set; }
        public string ZZLiveBlock { get; set; }
        public string ZZLOGON_ID { get; set; }
        public string TABLE_NAME { get; set; }
        public VContexts ACCESS_AUTH { get; private set; }

        /// <summary>Puts the live block user's security codes and right in ACCESS_AUTH.</summary>
        public void DataAccessRight()
        {
            ACCESS_AUTH = XLiveManagement.Read(Trans, ZZLiveBlock);
        }

        public void AccessCondition(Condition objCondition) { }
        public void UpdateCondition(Condition objCondition) { }
        public void DeleteCondition(Condition objCondition) { }
    }
}
