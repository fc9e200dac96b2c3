namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// A row of the device's biometric template table; the property names are the table's
    /// field names, so GetList maps the device's header onto them.
    /// </summary>
    public class ObjBioTemplate
    {
        public string Pin { get; set; }
        public int Valid { get; set; }
        public int Duress { get; set; }
        public int Type { get; set; }
        public int MajorVer { get; set; }
        public int MinorVer { get; set; }
        public int Format { get; set; }
        public int No { get; set; }
        public int Index { get; set; }
        /// <summary>The template in Base64.</summary>
        public string Tmp { get; set; }
    }
}
