/*
 * Lists every employee-to-access-level assignment with its level name, time segment name and user
 * details, optionally filtered by a caller-supplied condition, and returns the rows as a DataSet
 * through DbHelperSQL.
 */
using System.Data;
using System.Text;
using OBMEVAN.Data.DBUtility;
namespace OBMEVAN.Data.SqlDbDAL
{
	public class LevelDataClassDal : IDAL.ILevelDataClass
	{
		public LevelDataClassDal()
		{}
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql0 = new StringBuilder();
            strSql0.Append("select FF.*,USERINFO.Badgenumber, USERINFO.Name,USERINFO.lastname,USERINFO.Gender,USERINFO.CardNo,USERINFO.DEFAULTDEPTID as deptId from (");
            // Left joins keep each assignment row even when its level, time segment or user is
            // missing; those columns then come back null.
            strSql0.Append("select acc_levelset_emp.id,acc_levelset_emp.acclevelset_id,acc_levelset_emp.employee_id, EE.level_name,EE.timeseg_name FROM acc_levelset_emp ");
            strSql0.Append("left join ( ");
            strSql0.Append("select acc_levelset.id,acc_levelset.level_name,acc_timeseg.timeseg_name FROM acc_levelset ");
            strSql0.Append("left join  acc_timeseg on acc_timeseg.id= acc_levelset.level_timeseg_id ");
            strSql0.Append(" ) as EE on acc_levelset_emp.acclevelset_id=EE.id ");
            strSql0.Append(" ) as FF ");
            strSql0.Append("left join  USERINFO on FF.employee_id=USERINFO.USERID ");

            // A null or blank filter returns all rows. Otherwise the text is added after the last
            // join, so it must name columns through FF or USERINFO.
            if (!string.IsNullOrWhiteSpace(strWhere))
            {
                strSql0.Append(" where " + strWhere);
            }

            return DbHelperSQL.Query(strSql0.ToString());
        }
	}
}
