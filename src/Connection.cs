/*
 * Connection strings of the notification server that CE_CheckForWebMessage and frmNotification
 * query. They are read from the "Connection" section of AppConfig.cfg (entries ConString and
 * ConStringDemo); a missing entry or file gives the default, which points at this machine with a
 * short connect timeout, so that without a server the check fails fast and silently.
 */
namespace ZALBEZO
{
    /// <summary>
    /// The notification server's connection strings: conString for licensed users, conStringDemo
    /// for evaluation users.
    /// </summary>
    public class Connection
    {
        private const string DefaultConString =
            "Data Source=127.0.0.1;Initial Catalog=Notifications;Integrated Security=True;Connect Timeout=3";
        private const string DefaultConStringDemo =
            "Data Source=127.0.0.1;Initial Catalog=NotificationsDemo;Integrated Security=True;Connect Timeout=3";

        public static string conString()
        {
            return Connection.Read("ConString", DefaultConString);
        }

        public static string conStringDemo()
        {
            return Connection.Read("ConStringDemo", DefaultConStringDemo);
        }

        private static string Read(string entry, string defaultValue)
        {
            string value = null;
            try
            {
                AMS.Profile.Profile profConfig = new AMS.Profile.Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                value = (string)profConfig.GetValue("Connection", entry);
            }
            catch
            {
            }
            return value ?? defaultValue;
        }
    }
}
