namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// A person as the database stores it.
    /// </summary>
    public class UserInfo
    {
        public int UserId { get; set; }
        /// <summary>The number the person enters on the device (the device's PIN).</summary>
        public string BadgeNumber { get; set; }
        public string Name { get; set; }
        public string PassWord { get; set; }
        public string CardNo { get; set; }
        public int Privilege { get; set; }
        public int MorecardGroupId { get; set; }
        public string TimeZones { get; set; }
    }
}
