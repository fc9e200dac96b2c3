using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// One device's tables through the pull SDK. Results below 0 are device errors.
    /// </summary>
    public interface IDeviceServer
    {
        /// <summary>The device the calls go to.</summary>
        Machines DevInfo { get; set; }

        /// <summary>
        /// Fills buffer (bufferSize bytes) with a header line of field names and one
        /// comma-separated line per row; returns the row count.
        /// </summary>
        int GetDeviceData(ref byte buffer, int bufferSize, string tableName, string fields, string filter, string options);

        /// <summary>Stores rows given as CRLF lines of tab-separated Key=Value pairs.</summary>
        int SetDeviceData(string tableName, string data, string options);

        /// <summary>Deletes the rows matching any condition line; an empty condition deletes all.</summary>
        int DeleteDeviceData(string tableName, string data, string options);

        int GetDeviceDataCount(string tableName, string filter, string options);
    }
}
