namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// An access or attendance event as the device records it.
    /// </summary>
    public class ObjTransAction
    {
        public string Pin { get; set; }
        public string Cardno { get; set; }
        public string DoorID { get; set; }
        public string Time_second { get; set; }
        /// <summary>The device's state shifted left four bits, plus an InOutStatus.</summary>
        public string InOutState { get; set; }
        public VerifiedType Verified { get; set; }
        public EventType EventType { get; set; }
    }

    /// <summary>A user's door access as the device stores it (no U-disk export yet).</summary>
    public class ObjUserAuthorize
    {
    }

    /// <summary>A first-card-open setting (no U-disk export yet).</summary>
    public class ObjFirstCard
    {
    }

    /// <summary>A multi-card-open setting (no U-disk export yet).</summary>
    public class ObjMultimCard
    {
    }

    /// <summary>An input/output linkage setting (no U-disk export yet).</summary>
    public class ObjInOutFun
    {
    }
}
