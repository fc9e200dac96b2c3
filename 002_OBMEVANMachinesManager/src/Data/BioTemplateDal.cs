/*
 * Writes, reads, counts and deletes template rows in the device's templatev10 table through the
 * device server that BaseServer supplies. Writes turn each ObjBioTemplate into a tab-separated
 * Name=value line ended by CR LF and send the lines with SetDeviceData; deletes send Pin=value
 * conditions; reads go through BaseServer.GetList, with this class's GetModelEvent creating the
 * objects. Exceptions caught here and null or empty input are reported as m_errorNo, while device
 * result codes pass through unchanged.
 */
using System;
using System.Collections.Generic;

using System.Text;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.Model;
using OBMEVAN.Framework;
//生物识别模板参数表
namespace OBMEVAN.MachinesManager.Data
{
    /// <summary>
    /// //生物识别模板参数表
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class BioTemplateDal : BaseServer, IBioTemplate
    {
        public BioTemplateDal(IApplication ia)
            : base(ia)
        {
        }
        /// <summary>
        /// -999 is returned by the Add, Delete and GetAllCount methods for null or empty input and
        /// for exceptions caught around device calls.
        /// </summary>
        private int m_errorNo = -999;

        /// <summary>
        /// 插入一条数据
        /// </summary>
        /// <param name="model">生物识别模板参数表实体类</param>
        /// <returns>返回成功或失败</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public int Add(ObjBioTemplate model)
        {
            // BioTemplate2SB runs before the try, so an exception while building the line, such as
            // from a null model, reaches the caller instead of becoming m_errorNo.
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            BioTemplate2SB(model, strBuilder);
            try
            {
                int i = m_devServer.SetDeviceData(Tables.templatev10.ToString(), strBuilder.ToString(), "");
                return i;
            }
            catch
            {
               return m_errorNo;
            }
        }

        /// <summary>
        /// 插入多条数据
        /// </summary>
        /// <param name="list">生物识别模板参数表集合</param>
        /// <returns>返回成功或失败</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public int Add(List<ObjBioTemplate> list)
        {
            // Rows are sent in batches: the first send happens right after item 1000 is appended,
            // so it carries items 0 to 1000 (1001 rows), and each later batch carries 1000. A
            // negative result from a batch returns at once, leaving earlier batches on the device;
            // these in-loop sends sit outside the try, so their exceptions reach the caller.
            if (list != null && list.Count > 0)
            {
                ObjBioTemplate entity = null;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    entity = list[i];
                    BioTemplate2SB(entity, sb);
                    if (i > 0 && i % 1000 == 0)
                    {
                        int ret = m_devServer.SetDeviceData(Tables.templatev10.ToString(), sb.ToString(), "");
                        if (ret < 0)
                            return ret;
                        sb = new System.Text.StringBuilder();
                    }
                }

                try
                {
                    // The remainder goes in one final call. With exactly 1001 items the only batch
                    // was already sent in the loop, the builder is empty and 0 is returned rather
                    // than a device result.
                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        int i = m_devServer.SetDeviceData(Tables.templatev10.ToString(), sb.ToString(), "");
                        return i;
                    }
                    return 0;
                }
                catch
                {
                    return m_errorNo;
                }
            }
            else
            {
               return m_errorNo;
            }
        }

        /// <summary>
        /// Appends one record as Pin, Valid, Duress, Type, MajorVer, MinorVer, Format, No, Index
        /// and Tmp, each as Name=value followed by a tab and the last by CR LF, e.g.
        /// "Pin=1\tValid=1\t...\tTmp=...\r\n"; string.Format turns a null property into empty text.
        /// </summary>
        private static void BioTemplate2SB(ObjBioTemplate model, System.Text.StringBuilder sb)
        {
            sb.Append(string.Format("Pin={0}\t", model.Pin));
            sb.Append(string.Format("Valid={0}\t", model.Valid));
            sb.Append(string.Format("Duress={0}\t", model.Duress));
            sb.Append(string.Format("Type={0}\t", model.Type));
            sb.Append(string.Format("MajorVer={0}\t", model.MajorVer));
            sb.Append(string.Format("MinorVer={0}\t", model.MinorVer));
            sb.Append(string.Format("Format={0}\t", model.Format));
            sb.Append(string.Format("No={0}\t", model.No));
            sb.Append(string.Format("Index={0}\t", model.Index));
            sb.Append(string.Format("Tmp={0}\r\n", model.Tmp));
        }

        /// <summary>
        /// 获取生物识别模板参数表实体类集合
        /// </summary>
        /// <param name="ret">DLL调用返回值</param>
        /// <returns>生物识别模板参数表实体类集合</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public List<ObjBioTemplate> GetList(ref int ret)
        {
            // Passes empty filter and options; as with the other overloads, nothing read gives
            // null rather than an empty list.
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// 获取生物识别模板参数表实体类集合
        /// </summary>
        /// <param name="filter">查询条件</param>
        /// <param name="options">用来指定额外的选项，如果没有额外的选项，则通常为空。</param>
        /// <param name="ret">DLL调用返回值</param>
        /// <returns>生物识别模板参数表实体类集合</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public List<ObjBioTemplate> GetList(string filter, string options, BioTemplateType bioType, ref int ret)
        {
            // Finger9 sets the literal "templatev10", the same text Tables.templatev10.ToString()
            // yields, and every other bioType keeps that default, so the type selects no other
            // table here.
            string tableName = Tables.templatev10.ToString();
            List<ObjBioTemplate> resultList = new List<ObjBioTemplate>();
            switch (bioType)
            {
                case BioTemplateType.Finger9:
                    tableName = "templatev10";
                    break;
                case BioTemplateType.Face5:
                    break;
            }
            List<object> list = GetList(filter, options, tableName, ref ret);
            // Items that are not ObjBioTemplate are skipped; null is returned when the base read
            // fails or finds no rows, so ret is what shows whether the device call failed.
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    ObjBioTemplate info = list[i] as ObjBioTemplate;
                    if (info != null)
                    {
                        resultList.Add(info);
                    }
                }
                return resultList;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取生物识别模板参数表实体类集合
        /// </summary>
        /// <param name="filter">查询条件</param>
        /// <param name="options">用来指定额外的选项，如果没有额外的选项，则通常为空。</param>
        /// <param name="ret">DLL调用返回值</param>
        /// <returns>生物识别模板参数表实体类集合</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public List<ObjBioTemplate> GetList(string filter, string options, ref int ret)
        {
            // Same read as the bioType overload on the fixed table; the result list is only
            // created once rows have been read.
            List<object> list = GetList(filter, options, Tables.templatev10.ToString(), ref ret);
            if (list != null && list.Count > 0)
            {
                List<ObjBioTemplate> resultList = new List<ObjBioTemplate>();
                for (int i = 0; i < list.Count; i++)
                {
                    ObjBioTemplate info = list[i] as ObjBioTemplate;
                    if (info != null)
                    {
                        resultList.Add(info);
                    }
                }
                return resultList;
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// BaseServer.GetList calls this for the header and again for each row, so each call must
        /// give a new object for the rows to stay distinct.
        /// </summary>
        public override object GetModelEvent()
        {
            ObjBioTemplate info = new ObjBioTemplate();
            return info;
        }
        /// <summary>
        /// 获取总记录数
        /// </summary>
        /// <returns>总记录数</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public int GetAllCount()
        {
            try
            {
                // Device codes, negative ones included, come back as returned; only an exception
                // becomes m_errorNo.
                int i = m_devServer.GetDeviceDataCount(Tables.templatev10.ToString(), "", "");
                return i;
            }
            catch
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 获取总记录数
        /// </summary>
        /// <param name="filter">查询条件</param>
        /// <param name="options">用来指定额外的选项，如果没有额外的选项，则通常为空。</param>
        /// <returns>总记录数</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public int GetAllCount(string filter, string options)
        {
            try
            {
                int i = m_devServer.GetDeviceDataCount(Tables.templatev10.ToString(), filter, options);
                return i;
            }
            catch
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        /// <param name="model">生物识别模板参数表实体类</param>
        /// <returns>返回成功或失败</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public int Delete(ObjBioTemplate model)
        {
            if (model != null)
            {
                System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
                // Only Pin forms the condition; the model's other fields are ignored, and an empty
                // Pin still sends "Pin=".
                strBuilder.Append("Pin=" + model.Pin);
                try
                {
                    int i = m_devServer.DeleteDeviceData(Tables.templatev10.ToString(), strBuilder.ToString(), "");
                    return i;
                }
                catch
                {
                    return m_errorNo;
                }
            }
            else
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 删除多条数据
        /// </summary>
        /// <param name="list">生物识别模板参数表集合</param>
        /// <returns>返回成功或失败</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public int Delete(List<ObjBioTemplate> list)
        {
            if (list != null && list.Count > 0)
            {
                ObjBioTemplate entity = null;
                System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
                // Tracks Pins already written, compared exactly; e.g. Pins "7", "", "7", "9" give
                // "Pin=7\r\nPin=9\r\n", sent in a single call.
                List<string> existed_pins = new List<string>();
                for (int i = 0; i < list.Count; i++)
                {
                    entity = list[i];
                    // Rows with an empty Pin are skipped, and each Pin is sent once. If every Pin
                    // is empty, nothing is sent and m_errorNo is returned.
                    if (!string.IsNullOrEmpty(entity.Pin) && !existed_pins.Contains(entity.Pin))
                   {
                        strBuilder.Append("Pin=" + entity.Pin + "\r\n");
                       existed_pins.Add(entity.Pin);
                   }
                }
                if (strBuilder.Length == 0)
                    return m_errorNo;
                try
                {
                    int i = m_devServer.DeleteDeviceData(Tables.templatev10.ToString(), strBuilder.ToString(), "");
                    return i;
                }
                catch
                {
                    return m_errorNo;
                }
            }
            else
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 删除所有数据
        /// </summary>
        /// <returns>返回成功或失败</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public int Delete()
        {
            try
            {
                // Empty filter and options make this the only Delete overload without a Pin
                // condition.
                int i = m_devServer.DeleteDeviceData(Tables.templatev10.ToString(), "", "");
                return i;
            }
            catch
            {
                return m_errorNo;
            }
        }
    }
}
