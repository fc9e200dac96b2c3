/*
 * A contract between the device data layer and a device's U-disk files. Each import hands back its
 * parsed records through an out parameter. Each export writes a list for a given device into a
 * directory. Several kinds have two exports, one taking their own record list and one taking a
 * BioTemplate list.
 */
using System.Collections.Generic;
using System.IO;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.UDisk
{
    /// <summary>
    /// U-disk files of a device: imports read them from the removable drives, exports write them
    /// into a folder. Each returns how many records (or persons) it handled.
    /// </summary>
    public interface IUDataManager
    {
        /// <summary>
        /// Returns a bool, unlike the imports and exports, which return counts.
        /// </summary>
        bool InitializeFiles(DirectoryInfo dir, Machines Machine);
        /// <summary>
        /// Callers that omit the optional arguments get PinWidth 9 and IsTFT false. The defaults
        /// are compiled into the calling code, so changing them here requires rebuilding the
        /// callers.
        /// </summary>
        int ImportUserInfo(out List<UserInfo> lstUserInfo, int PinWidth = 9, bool IsTFT = false);
        int ImportFingerPrint(int FpVersion, out List<Template> lstTemplate);
        int ImportFingerVein(out List<FingerVein> lstFingerVein);
        int ImportBioTemplate(BioTemplateType bioTemplateType, out List<BioTemplate> lstBioTemplate);
        int ImportFaceTemplate(out List<FaceTemp> lstFaceTemp);
        /// <summary>
        /// Unlike the other imports, transactions come from a named file and also take the device.
        /// </summary>
        int ImportTransaction(string FullFileName, out List<ObjTransAction> lstTransaction, Machines Machine);
        /// <summary>
        /// The dictionary is keyed by int and gives each entry its AccTimeseg of up to three time
        /// zone ids. Omitting useDefaultTZ passes true.
        /// </summary>
        int ExportUserInfo(List<UserInfo> lstUserInfo, DirectoryInfo dir, Machines Machine, Dictionary<int, AccTimeseg> dicUserId_TimeSeg, bool useDefaultTZ = true);
        int ExportFingerPrint(List<Template> lstFPTemplate, DirectoryInfo dir, Machines Machine);
        int ExportFingerPrintTemplate(List<BioTemplate> lstFPTemplate, DirectoryInfo dir, Machines Machine);
        int ExportFingerVein(List<FingerVein> lstFVTemplate, DirectoryInfo dir, Machines Machine);
        int ExportFingerVeinTemplate(List<BioTemplate> lstFVTemplate, DirectoryInfo dir, Machines Machine);
        /// <summary>
        /// ExportFaceTemplate is overloaded on the list type, so a null first argument needs a cast
        /// to pick one of the two overloads.
        /// </summary>
        int ExportFaceTemplate(List<FaceTemp> lstFaceTemplate, DirectoryInfo dir, Machines Machine);
        int ExportFaceTemplate(List<BioTemplate> lstBioTemplate, DirectoryInfo dir, Machines Machine);
        int ExportBioTemplateData(List<BioTemplate> lstBioTemplate, BioTemplateType bioTemplateType, DirectoryInfo dir, Machines Machine);
        int ExportAuthorize(List<ObjUserAuthorize> lstUserAuthorize, DirectoryInfo dir, Machines Machine);
        int ExportTimeZone(List<AccTimeseg> lstTimeZone, DirectoryInfo dir, Machines Machine);
        int ExportHoliday(List<AccHolidays> lstHoliday, DirectoryInfo dir, Machines Machine);
        int ExportFirstCard(List<ObjFirstCard> lstFirstCard, DirectoryInfo dir, Machines Machine);
        int ExportMultiCard(List<ObjMultimCard> lstMultimCard, DirectoryInfo dir, Machines Machine);
        int ExportInOutFun(List<ObjInOutFun> lstInOutFun, DirectoryInfo dir, Machines Machine);
    }
}
