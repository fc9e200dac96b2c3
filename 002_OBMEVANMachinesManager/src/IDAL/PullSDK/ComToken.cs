namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// The token of one serial port: the devices on that port lock on it, so they take turns.
    /// </summary>
    public class ComToken
    {
        public ComToken(int comPort)
        {
        }
    }
}
