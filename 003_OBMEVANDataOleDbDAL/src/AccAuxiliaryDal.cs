using System.Collections.Generic;
using System.Data.OleDb;
using OBMEVAN.Data.DBUtility;

namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// Data access of the acc_auxiliary table: the devices' auxiliary ports and the doors they are
    /// linked to.
    /// </summary>
    public class AccAuxiliaryDal
    {
        /// <summary>
        /// Deletes the rows of the devices in a comma-separated ID list such as "3,5".
        /// </summary>
        public bool DeleteByMachineIdList(string machineIdList)
        {
            List<OleDbParameter> parameters = new List<OleDbParameter>();
            foreach (string id in machineIdList.Split(','))
            {
                OleDbParameter parameter = new OleDbParameter("@p_device_id" + parameters.Count, OleDbType.Integer, 4);
                parameter.Value = int.Parse(id);
                parameters.Add(parameter);
            }
            string names = string.Join(",", parameters.ConvertAll(p => p.ParameterName));
            return DbHelperOleDb.ExecuteSql("delete from acc_auxiliary where device_id in (" + names + ")", parameters.ToArray()) > 0;
        }
    }
}
