using System.Data;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// Access levels with their employees, time segments and user details.
    /// </summary>
    public interface ILevelDataClass
    {
        DataSet GetList(string strWhere);
    }
}
