/*
 * A contract for a device's biometric template rows as ObjBioTemplate: add, list, count and
 * delete, one row or a list at a time. The GetList overloads hand back the device result through
 * ret alongside the rows.
 */
using System.Collections.Generic;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// The device's biometric template table.
    /// </summary>
    public interface IBioTemplate
    {
        int Add(ObjBioTemplate model);
        int Add(List<ObjBioTemplate> list);
        List<ObjBioTemplate> GetList(ref int ret);
        List<ObjBioTemplate> GetList(string filter, string options, BioTemplateType bioType, ref int ret);
        List<ObjBioTemplate> GetList(string filter, string options, ref int ret);
        int GetAllCount();
        int GetAllCount(string filter, string options);
        int Delete(ObjBioTemplate model);
        int Delete(List<ObjBioTemplate> list);
        int Delete();
    }
}
