/*
 * Data access contract for the devices' table. Existence checks for an ID, name, device, IP, RS485
 * address (alone or with a serial port) or area; a count by condition; add, update and delete of
 * Machines models; conversion of a DataRow to a model; list queries; and table setup.
 */
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// Data access of the Machines table (the devices).
    /// </summary>
    public interface IMachines
    {
        int GetMaxId();
        bool Exists(int ID);
        int MachineCount(string strWhere);
        bool Exists(string name, string filter = "");
        bool ExistsDevice(string device, string filter = "");
        bool ExistsIP(string ip, string filter = "");
        bool ExistsRS485(int rs485, string filter = "");
        bool ExistsRS485(int rs485, int SerialPort, string filter = "");
        bool ExistsArea(string areaID);
        int Add(Machines model);
        bool Update(Machines model);
        bool Delete(int ID);
        bool DeleteList(string IDlist);
        Machines DataConvert(DataRow dr);
        Machines GetModel(int ID);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
