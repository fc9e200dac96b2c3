namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// A fingerprint as the database stores it: TEMPLATE3 is the 9.0 algorithm's data, TEMPLATE4
    /// the 10.0 algorithm's. Flag 3 marks a duress finger.
    /// </summary>
    public class Template
    {
        public int USERID { get; set; }
        public int FINGERID { get; set; }
        public byte[] TEMPLATE3 { get; set; }
        public byte[] TEMPLATE4 { get; set; }
        public int Valid { get; set; }
        public short Flag { get; set; }
    }

    /// <summary>
    /// A biometric template of the common format as the database stores it; TemplateData is the
    /// template in Base64 and Version is "major.minor".
    /// </summary>
    public class BioTemplate
    {
        public int UserID { get; set; }
        public string BadgeNumber { get; set; }
        public int TemplateNO { get; set; }
        public int TemplateNOIndex { get; set; }
        public string ValidFlag { get; set; }
        public string IsDuress { get; set; }
        public int BioType { get; set; }
        public string Version { get; set; }
        public int DataFormat { get; set; }
        public string TemplateData { get; set; }
        public int? nOldType { get; set; }
    }

    /// <summary>
    /// A face template as the database stores it.
    /// </summary>
    public class FaceTemp
    {
        public int UserId { get; set; }
        public string Pin { get; set; }
        public int FaceId { get; set; }
        public int Size { get; set; }
        public byte[] Template { get; set; }
        public int Valid { get; set; }
        public int Reserve { get; set; }
        public int ActiveTime { get; set; }
        public int VFCOUNT { get; set; }
        public byte FaceType { get; set; }
    }

    /// <summary>
    /// A finger vein template as the database stores it.
    /// </summary>
    public class FingerVein
    {
        public int UserID { get; set; }
        public string Pin { get; set; }
        public int FingerID { get; set; }
        public byte Fv_ID_Index { get; set; }
        public int Size { get; set; }
        public byte[] Template { get; set; }
        public int Valid { get; set; }
    }
}
