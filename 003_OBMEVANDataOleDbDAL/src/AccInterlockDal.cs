using System.Data.OleDb;
using OBMEVAN.Data.DBUtility;

namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// Data access of the acc_interlock table: the devices' interlock rules.
    /// </summary>
    public class AccInterlockDal
    {
        /// <summary>
        /// Deletes the device's rows, as when the device itself is deleted.
        /// </summary>
        public bool DeleteByDevID(int devID)
        {
            OleDbParameter[] parameters = {
                    new OleDbParameter("@p_device_id", OleDbType.Integer, 4) };
            parameters[0].Value = devID;
            return DbHelperOleDb.ExecuteSql("delete from acc_interlock where device_id=@p_device_id", parameters) > 0;
        }
    }
}
