using System.Configuration;

/// <summary>
/// Settings shared by the pages: connect() returns the connection string named "con" in web.config.
/// </summary>
public class common
{
    public static string connect()
    {
        return ConfigurationManager.ConnectionStrings["con"].ConnectionString;
    }
}
