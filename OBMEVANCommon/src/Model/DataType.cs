namespace OBMEVAN.Model
{
    /// <summary>
    /// The database the program works on; the values are the choices of the Set Database dialog.
    /// </summary>
    public enum DataType
    {
        Access = 1,
        SqlServer = 2
    }
}
