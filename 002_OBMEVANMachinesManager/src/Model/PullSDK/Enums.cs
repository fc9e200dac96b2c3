namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>The device tables, by the names the pull SDK takes.</summary>
    public enum Tables
    {
        templatev10
    }

    /// <summary>The biometric kind written as Type into the device's template rows and files.</summary>
    public enum BioTemplateType
    {
        AlgVer9_10 = 0,
        Finger9 = 1,
        Face5 = 2
    }

    /// <summary>The event of a transaction; NULL when the device value is not a number.</summary>
    public enum EventType
    {
        NULL = -1,
        Normal = 0,
        Unlock_By_Fingerprint = 1
    }

    /// <summary>How a person was verified, by the device's verify-mode numbers.</summary>
    public enum VerifiedType
    {
        NoUsed = 0,
        Fingerprint = 1,
        Password = 3,
        Mix_Card_Or_Fingerprint = 6,
        Unkhow = 200
    }

    /// <summary>Device field types that SetKValue converts; each names its default.</summary>
    public enum FingerType
    {
        NoUsed = 0
    }

    public enum HolidayType
    {
        Day = 1
    }

    public enum InAddrType
    {
        Door = 1
    }

    public enum LoopType
    {
        Cycle = 1
    }

    public enum OutAddrType
    {
        Lock = 1
    }

    public enum OutType
    {
        AlarmDevice = 0
    }

    public enum ValidType
    {
        Valid = 1
    }
}
